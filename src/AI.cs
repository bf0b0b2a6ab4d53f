/*
 * Drives a computer-controlled ball each frame. It picks the nearest other Player-tagged object as
 * its target and casts a ray from its pointer to see whether an Obstacle blocks the view. It then
 * rolls toward the target, or toward the stage center when blocked. It jumps when the target is
 * more than one unit higher, and charges a dash whose force builds until it fires an impulse along
 * the pointer. Collision callbacks restore the jump and dash allowances and record the last player
 * touched, who scores when this ball leaves the arena bounds and is destroyed.
 */
using System;
using UnityEngine;

public class AI : MonoBehaviour
{
    /// <summary>
    /// Refetched every frame, so destroyed players drop out of the search; NearestPlayer still
    /// skips null entries.
    /// </summary>
    GameObject[] players;
    /// <summary>
    /// Kept one unit from the body along the aim direction; each dash reads its direction from this
    /// offset.
    /// </summary>
    GameObject pointer;
    GameObject target;

    Rigidbody2D rigid;

    /// <summary>
    /// inAir turns true only after 0.3 s without any collision contact, and hasJumped is set only
    /// by a jump made while inAir. The result is one ground jump plus one air jump until
    /// OnCollisionStay2D resets them.
    /// </summary>
    bool inAir;
    /// <summary>
    /// Set as soon as the body touches no layer; a dash fired while it is true uses up hasDashed.
    /// </summary>
    bool inAirDash;
    bool hasJumped;
    bool hasDashed;

    bool obstructed;
    bool charging;
    /// <summary>
    /// Updated only when a target exists; with no target it keeps its last value.
    /// </summary>
    float targetDist;

    float cooldown;
    float jumpCooldown;

    float timeStamp;
    float stunTimer;
    float dragTimer;
    /// <summary>
    /// Holds an absolute Time.time, set 0 to 5 s after a charge starts, before which a normal
    /// release cannot fire.
    /// </summary>
    float chargeAmount;

    /// <summary>
    /// Grows 10 per second; above 150, which is 15 s of charging, the charge is dropped.
    /// </summary>
    float chargeTimer;

    /// <summary>
    /// One-shot trigger that starts a new flash sequence, while isStunned holds the ongoing state.
    /// Both start true, so the ball begins stunned.
    /// </summary>
    public bool stunned = true;
    bool isStunned = true;

    float jumpPower = 400;
    float dashForce = 50;

    int flashIndex;
    float flashTimer;
    string lastHit;
    /// <summary>
    /// Slerp progress for the pointer: rotLerp while obstructed, rotLerp2 while the target is
    /// visible. Each rises 4 per second, so a turn completes in 0.25 s from the rotation captured
    /// in startRot or startRot2.
    /// </summary>
    float rotLerp;
    float rotLerp2;

    Quaternion startRot;
    Quaternion startRot2;

    Color color;
    Color defaultColor;

    AudioSource chargingSound;

    /// <summary>
    /// Number of flash ticks FlashColor counts before the stun ends.
    /// </summary>
    public int flashTime = 5;

    void Start()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        // The pointer must exist under the name "<this name> Triangle"; Update uses it without a
        // null check.
        pointer = GameObject.Find(name + " Triangle");
        rigid = gameObject.GetComponent<Rigidbody2D>();
        defaultColor = gameObject.GetComponent<Renderer>().material.color;
        color = gameObject.GetComponent<Renderer>().material.color;
        chargingSound = transform.GetChild(1).GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        //Flashing sequence
        if (stunned)
        {
            // Converts the trigger into state and restarts the tick count.
            isStunned = true;
            flashIndex = 0;
            stunned = false;
        }

        if (isStunned)
        {
            // Ticks every 0.1 s. With flashTime 5 the stun lasts roughly 0.4 s, and it cancels any
            // charge and resets the dash force.
            FlashColor(0.1f);
            charging = false;
            chargeTimer = 0;
            dashForce = 50;
        }
        else
        {
            // A charge flash later in the same frame can still override this color.
            gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", color);
            gameObject.GetComponent<Renderer>().material.SetColor("_Color", color);
        }

        //Define the player array and player pointers
        players = GameObject.FindGameObjectsWithTag("Player");
        NearestPlayer();
        if (target)
        {
            // Only the first collider hit counts, so the view is obstructed only when that
            // collider is tagged Obstacle.
            RaycastHit2D hit = Physics2D.Raycast(pointer.transform.position, target.transform.position - pointer.transform.position, Mathf.Infinity);
            Debug.DrawRay(pointer.transform.position, target.transform.position - pointer.transform.position, Color.red);

            if (hit && hit.transform.tag == "Obstacle")
            {
                obstructed = true;
            }
            else
            {
                obstructed = false;
            }
        }
        else
        {
            // With no target, the pointer's up axis is aimed at the world origin, so the Translate
            // moves it one unit toward the stage center.
            pointer.transform.position = transform.position;
            pointer.transform.rotation = Quaternion.Slerp(startRot2, Quaternion.LookRotation(new Vector3(0, 0, 1), -transform.position), rotLerp2);
            pointer.transform.Translate(Vector3.up);
        }

        if (target && !obstructed)
        {

            pointer.transform.position = transform.position;
            // The up axis is turned toward the target, so Translate(Vector3.up) in local space
            // leaves the pointer one unit toward it.
            pointer.transform.rotation = Quaternion.Slerp(startRot2, Quaternion.LookRotation(new Vector3(0, 0, 1), target.transform.position - pointer.transform.position), rotLerp2);
            pointer.transform.Translate(Vector3.up);
            // Resets the obstructed-mode slerp and saves its start, so switching modes turns the
            // pointer smoothly from here.
            rotLerp = 0;
            startRot = pointer.transform.rotation;
            rotLerp2 += Time.deltaTime * 4;

            //Roll towards the target
            if (rigid.angularVelocity < 500 && rigid.angularVelocity > -500 && !isStunned)
            {
                // Forces are only added while spin stays under 500 deg/s. The torque sign follows
                // the side of the origin the ball is on, while the force pushes toward the target;
                // at 60 fps that push is about 8.3 per frame.
                if (transform.position.x > 0)
                {
                    rigid.AddTorque(Time.deltaTime * 500);
                    rigid.AddForce((target.transform.position - transform.position).normalized * Time.deltaTime * 500);
                }
                else
                {
                    rigid.AddTorque(Time.deltaTime * -500);
                    rigid.AddForce((target.transform.position - transform.position).normalized * Time.deltaTime * 500);
                }
                rotLerp += Time.deltaTime * 4;
            }
        }
        if (target && obstructed)
        {
            pointer.transform.position = transform.position;

            //Roll towards the middle of the stage
            if (rigid.angularVelocity < 500 && rigid.angularVelocity > -500 && !isStunned)
            {
                // With its view blocked, the ball rolls toward x = 0 and the pointer turns to face
                // horizontally toward the center.
                if (transform.position.x < 0)
                {
                    rigid.AddTorque(Time.deltaTime * -500);
                    rigid.AddForce(Vector2.right * Time.deltaTime * 500);
                    pointer.transform.rotation = Quaternion.Slerp(startRot, Quaternion.LookRotation(new Vector3(0, 0, 1), Vector2.right), rotLerp);
                }
                else
                {
                    rigid.AddTorque(Time.deltaTime * 500);
                    rigid.AddForce(Vector2.right * Time.deltaTime * -500);
                    pointer.transform.rotation = Quaternion.Slerp(startRot, Quaternion.LookRotation(new Vector3(0, 0, 1), Vector2.left), rotLerp);
                }
            }
            pointer.transform.Translate(Vector3.up);
            rotLerp += Time.deltaTime * 4;
            // Resets the target-mode slerp so the pointer turns smoothly back once the view
            // clears.
            rotLerp2 = 0;
            startRot2 = pointer.transform.rotation;
        }
        if (!rigid.IsTouchingLayers())
        {
            inAirDash = true;

            // The 0.3 s grace lets a jump just after leaving the ground still count as a ground
            // jump.
            if (timeStamp < Time.time - 0.3f)
            {
                inAir = true;
            }
        }

        //Jump when the target is higher than the player
        if (target)
        {
            // Jumps are at least 0.5 s apart. Zeroing the vertical velocity first gives every jump
            // the same 400 push regardless of a fall.
            if ((target.transform.position.y - transform.position.y) > 1 && !hasJumped && jumpCooldown < Time.time && !isStunned)
            {
                jumpCooldown = Time.time + 0.5f;
                rigid.velocity = new Vector2(rigid.velocity.x, 0);
                rigid.AddForce(Vector2.up * jumpPower);

                if (inAir)
                {
                    hasJumped = true;
                }
            }
        }

        //CHARGE!
        if (!hasDashed && cooldown < Time.time && !isStunned && !obstructed && !charging)
        {
            // A charge starts when the target is within 15 units or the ball is more than 25 units
            // from the center.
            if (targetDist < 15 || Mathf.Abs(transform.position.x) > 25)
            {
                charging = true;
                chargeAmount = Time.time + UnityEngine.Random.Range(0f, 5f);
            }
        }

        if (charging)
        {
            // Force starts at 50 and grows 10 per second, so 3 s of charging gives 80.
            dashForce += Time.deltaTime * 10;
            dashForce = Mathf.Clamp(dashForce, 0, 1000);

            // Pitch rises about 1 per second of unscaled time, up to 10; volume rises 0.25 per
            // second and reaches its 0.2 cap after 0.8 s.
            chargingSound.pitch += Time.deltaTime * Time.timeScale;
            chargingSound.pitch = Mathf.Clamp(chargingSound.pitch, 0, 10);

            chargingSound.volume += (Time.deltaTime / 4);
            chargingSound.volume = Mathf.Clamp(chargingSound.volume, 0, 0.2f);

            chargeTimer += Time.deltaTime * 10;

            // The flash period is 10 / dashForce: 0.2 s at 50 and 0.125 s at 80, so flashing
            // speeds up as the charge builds.
            FlashColor(10 / dashForce);

            if (chargeTimer > 150)
            {
                charging = false;
                dashForce = 50;
                cooldown = Time.time + 1.5f;
                chargeTimer = 0;
            }
        }
        else
        {
            // When not charging, pitch drops quickly and is held between 0 and 1 while volume
            // fades.
            chargingSound.pitch -= (Time.deltaTime * 100) * Time.timeScale;
            chargingSound.pitch = Mathf.Clamp(chargingSound.pitch, 0, 1);

            chargingSound.volume -= (Time.deltaTime / 4);
            chargingSound.volume = Mathf.Clamp(chargingSound.volume, 0, 0.2f);
        }


        //Dash in the direction of the pointer when near an edge or close to the target
        if (Mathf.Abs(transform.position.x) > 25 && charging)
        {
            // Beyond 25 units from the center, a charge fires at once without waiting for
            // chargeAmount.
            charging = false;
            cooldown = Time.time + 1.5f;
            // Zeroing the velocity lets the impulse alone set the new motion; at dashForce 60 the
            // impulse is 60 along the pointer direction.
            rigid.velocity = new Vector2(0, 0);
            rigid.AddForce(dashForce * (pointer.transform.position - transform.position).normalized, ForceMode2D.Impulse);

            // This random 1.5 to 3 s value is the cooldown that takes effect.
            cooldown = Time.time + UnityEngine.Random.Range(1.5f, 3f);
            dragTimer = Time.time + 1.5f;
            if (inAirDash)
            {
                hasDashed = true;
            }

            dashForce = 50;
        }
        else if (charging && Time.time > chargeAmount && !obstructed)
        {
            // A normal release needs the random wait over, a clear view and the target within 7
            // units.
            if (targetDist < 7 || Mathf.Abs(transform.position.x) > 25)
            {
                charging = false;
                cooldown = Time.time + 1.5f;
                rigid.velocity = new Vector2(0, 0);
                rigid.AddForce(dashForce * (pointer.transform.position - transform.position).normalized, ForceMode2D.Impulse);

                cooldown = Time.time + UnityEngine.Random.Range(1.5f, 3f);
                dragTimer = Time.time + 1.5f;
                if (inAirDash)
                {
                    hasDashed = true;
                }

                dashForce = 50;
            }
        }

        //Adds drag for a brief instant after the player dashes
        if (dragTimer - 1 > Time.time)
        {
            rigid.drag = 5;
        }
        else
        {
            rigid.drag = 0;
        }

        //DEATH
        if (Mathf.Abs(transform.position.x) > 60 || Mathf.Abs(transform.position.y) > 30)
        {
            // Credit goes to the last player touched, if it still exists, through its "<name>
            // Text" ScoreText.
            if (lastHit != null && GameObject.Find(lastHit))
            {
                GameObject.Find(lastHit + " Text").GetComponent<ScoreText>().score += 1;
            }
            // The pointer is flagged dead for RespawnScript and moved far off screen.
            pointer.GetComponent<RespawnScript>().dead = true;
            pointer.transform.position = new Vector2(10000, 10000);
            // The explosion's up axis faces the origin, and it is tinted with the ball's color.
            GameObject explosion = Instantiate(Resources.Load("DeathExplosion"), transform.position, Quaternion.LookRotation(new Vector3(0, 0, 1), -transform.position)) as GameObject;
            explosion.GetComponent<ParticleSystem>().startColor = color;
            Camera.main.GetComponent<CameraShake>().shakeIntesity = 0.5f;
            Destroy(gameObject);
        }

    }

    void NearestPlayer()
    {
        // Linear scan for the closest non-self player, starting from a very large bound; on a tie
        // the earlier entry wins.
        float minDistance = 1000000000f;
        GameObject closestPlayer = null;

        for (int i = 0; i < players.Length; i++)
        {
            if (players[i])
            {
                if ((players[i].transform.position - transform.position).magnitude < minDistance)
                {
                    if (players[i] != gameObject)
                    {
                        minDistance = (players[i].transform.position - transform.position).magnitude;
                        closestPlayer = players[i];
                    }
                }
            }
        }

        if (closestPlayer)
        {
            target = closestPlayer;
            targetDist = (target.transform.position - transform.position).magnitude;
        }
        else
        {
            // targetDist is left unchanged here.
            target = null;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            lastHit = col.gameObject.name;
        }
    }

    /// <summary>
    /// Any contact, whether ground, wall or player, restores the jump and dash allowances and
    /// stamps the time for the inAir grace.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        inAir = false;
        hasJumped = false;
        hasDashed = false;
        timeStamp = Time.time;
    }

    /// <summary>
    /// Alternates white and the ball color by the parity of flashIndex between ticks; on a tick
    /// frame only the counter advances. Reaching flashTime ends the stun.
    /// </summary>
    void FlashColor(float flashFrequency)
    {
        if (Time.time > flashTimer)
        {
            flashTimer = Time.time + flashFrequency;
            flashIndex++;
        }
        else
        {
            if (flashIndex % 2 == 0)
            {
                gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.white);
                gameObject.GetComponent<Renderer>().material.SetColor("_Color", Color.white);
            }
            else
            {
                gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", color);
                gameObject.GetComponent<Renderer>().material.SetColor("_Color", color);
            }
        }

        if (flashIndex >= flashTime)
        {
            isStunned = false;
        }
    }
}
