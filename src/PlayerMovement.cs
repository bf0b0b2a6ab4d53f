/*
 * Drives a human-controlled ball. Start maps the object's name (Blue, Red, Green or Yellow) to its
 * numbered input axes and pointer, and turns this component off when an AI component is present.
 * Each frame it aims the pointer at the cursor for Blue or along the right stick for the others.
 * It then rolls along the horizontal axis, jumps on button press, and charges a dash while the
 * dash axis is held, firing it on release. Collision callbacks restore jump and dash and record
 * the last player touched, who scores when this ball leaves the arena and is destroyed.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    string playerColor;
    string xAxis;

    string RStickX;
    string RStickY;

    string jump;
    string dash;
    string triName;
    string lastHit;

    GameObject pointer;
    Rigidbody2D rigid;

    bool inAir;
    bool inAirDash;
    bool hasJumped;
    bool hasDashed;
    bool charging;

    /// <summary>
    /// One-shot trigger for a new flash sequence; isStunned holds the ongoing state, and both start
    /// true so the ball spawns stunned.
    /// </summary>
    public bool stunned = true;
    bool isStunned = true;

    float jumpPower = 400;
    float dashForce = 50;
    float stunTimer;
    float chargeTimer;
    float timeStamp;
    float cooldown;

    public int flashTime = 5;

    int flashIndex;
    float flashTimer;

    Color color;
    Color defaultColor;

    AudioSource chargingSound;

    // Use this for initialization
    void Start ()
    {
        // Any other name logs a message and leaves the input names and pointer name unset.
        switch (name)
        {
            case "Blue":
                xAxis = "Horizontal1";
                RStickX = "RStickX1";
                RStickY = "RStickY1";
                jump = "Jump1";
                dash = "Dash1";
                triName = "Blue Triangle";
                break;
            case "Red":
                xAxis = "Horizontal2";
                RStickX = "RStickX2";
                RStickY = "RStickY2";
                jump = "Jump2";
                dash = "Dash2";
                triName = "Red Triangle";
                break;
            case "Green":
                xAxis = "Horizontal3";
                RStickX = "RStickX3";
                RStickY = "RStickY3";
                jump = "Jump3";
                dash = "Dash3";
                triName = "Green Triangle";
                break;
            case "Yellow":
                xAxis = "Horizontal4";
                RStickX = "RStickX4";
                RStickY = "RStickY4";
                jump = "Jump4";
                dash = "Dash4";
                triName = "Yellow Triangle";
                break;
            default:
                Debug.Log("There is a player script on something that's not a player");
                break;
        }

        rigid = gameObject.GetComponent<Rigidbody2D>();
        pointer = GameObject.Find(triName);

        defaultColor = gameObject.GetComponent<Renderer>().material.color;
        color = gameObject.GetComponent<Renderer>().material.color;
        if (gameObject.GetComponent<AI>())
        {
            // When an AI component is present, this script stands down so only one controller
            // drives the ball.
            enabled = false;
        }

        chargingSound = transform.GetChild(1).GetComponent<AudioSource>();


    }

    // Update is called once per frame
    void Update ()
    {
        //Flashing sequence
        if (stunned)
        {
            isStunned = true;
            flashIndex = 0;
            stunned = false;
        }

        if (isStunned)
        {
            FlashColor(0.1f);
            charging = false;
            chargeTimer = 0;
        }
        else
        {
            gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", color);
            gameObject.GetComponent<Renderer>().material.SetColor("_Color", color);
        }


        //Position the pointer towards the mouse from the player; mouse for blue, right thumb stick for all other players
        if (name == "Blue")
        {
            // z -1 places the pointer in front of the ball.
            pointer.transform.position = transform.position + new Vector3(0, 0, -1);
            // The pointer's up axis turns toward the Cursor object, which CursorScript keeps at
            // the mouse position.
            pointer.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1), GameObject.Find("Cursor").transform.position - transform.position);
            pointer.transform.Translate(Vector2.up);
        }
        else
        {
            pointer.transform.position = transform.position + new Vector3(0, 0, -1);
            // Stick y is negated so pushing up aims up.
            pointer.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1), new Vector3(Input.GetAxis(RStickX), -Input.GetAxis(RStickY), -1).normalized);
            pointer.transform.Translate(Vector2.up);
        }

        //Roll along the horizontal input axis
        if (rigid.angularVelocity < 500 && rigid.angularVelocity > -500 && !isStunned)
        {
            // Torque is the negative of the axis and the force is its positive, so axis +1 spins
            // clockwise and pushes right. At 60 fps that push is about 8.3 per frame, applied only
            // while spin is under 500 deg/s.
            rigid.AddTorque(Input.GetAxis(xAxis) * Time.deltaTime * -500);
            rigid.AddForce(Vector2.left * Input.GetAxis(xAxis) * Time.deltaTime * -500);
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

        //Jump when the jump button is pressed and the player has not used its jump
        if (Input.GetButtonDown(jump) && !hasJumped && !isStunned)
        {
            // Jumps have no cooldown here; only a jump made while inAir uses up the single air
            // jump.
            rigid.velocity = new Vector2(rigid.velocity.x, 0);
            rigid.AddForce(Vector2.up * jumpPower);

            if (inAir)
            {
                hasJumped = true;
            }
        }

        //Charge up the dash while the right trigger is held down
        if (Input.GetAxis(dash) > 0.1f && !hasDashed && cooldown < Time.time && !isStunned)
        {
            // Force starts at 50, grows 10 per second and caps at 100 after 5 s of holding.
            charging = true;
            dashForce += Time.deltaTime * 10;
            dashForce = Mathf.Clamp(dashForce, 0, 100);

            chargingSound.pitch += Time.deltaTime * Time.timeScale;
            chargingSound.pitch = Mathf.Clamp(chargingSound.pitch, 0, 10);

            chargingSound.volume += (Time.deltaTime / 4);
            chargingSound.volume = Mathf.Clamp(chargingSound.volume, 0, 0.2f);
        }

        //Dash in the direction of the pointer when the button is released
        if (Input.GetAxis(dash) == 0 && charging)
        {
            charging = false;
            cooldown = Time.time + 1.5f;
            rigid.velocity = new Vector2(0, 0);
            // Zeroing the velocity lets the impulse alone set the new motion; after 2 s of
            // charging the impulse is 70 along the pointer.
            rigid.AddForce(dashForce * (pointer.transform.position - transform.position).normalized, ForceMode2D.Impulse);

            cooldown = Time.time + 1.5f;
            if (inAirDash)
            {
                hasDashed = true;
            }

            dashForce = 50;
        }

        if (charging)
        {
            // Above 150, which is 15 s, the charge is dropped without a dash and the cooldown
            // starts.
            chargeTimer += Time.deltaTime * 10;

            // The flash period is 10 / dashForce: 0.2 s at 50 and 0.1 s at 100, so flashing speeds
            // up with the charge.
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

        //Adds drag for a brief instant after the player dashes
        if (cooldown - 1 > Time.time)
        {
            rigid.drag = 5;
        }
        else
        {
            rigid.drag = 0;
        }

        //DEATH
        if (Mathf.Abs(transform.position.x) > 70 || Mathf.Abs(transform.position.y) > 30)
        {
            // Credit goes to the last player touched, if it still exists, through its "<name>
            // Text" ScoreText.
            if (lastHit != null && GameObject.Find(lastHit))
            {
                GameObject.Find(lastHit + " Text").GetComponent<ScoreText>().score += 1;
            }
            pointer.GetComponent<RespawnScript>().dead = true;
            pointer.transform.position = new Vector2(10000, 10000);
            GameObject explosion = Instantiate(Resources.Load("DeathExplosion"), transform.position, Quaternion.LookRotation(new Vector3(0, 0, 1), -transform.position)) as GameObject;
            explosion.GetComponent<ParticleSystem>().startColor = color;
            Camera.main.GetComponent<CameraShake>().shakeIntesity = 0.5f;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Keeps the name of the most recent player collided with.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            lastHit = col.gameObject.name;
        }
    }

    /// <summary>
    /// Any contact restores jump and dash and stamps the time for the inAir grace.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        inAir = false;
        hasJumped = false;
        hasDashed = false;
        timeStamp = Time.time;
    }

    /// <summary>
    /// Alternates white and the ball color by the parity of flashIndex between ticks, and ends the
    /// stun once flashIndex reaches flashTime.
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
