using UnityEngine;

/// <summary>
/// Controls player scoring as well as most player behaviors
/// </summary>
public class PlayerScoring : MonoBehaviour
{
    /// <summary>
    /// The sparks prefab.
    /// </summary>
    public GameObject sparksPrefab;
    /// <summary>
    /// The gibs prefab.
    /// </summary>
    public GameObject gibsPrefab;
    private Rigidbody2D rigid;
    /// <summary>
    /// The sparks gameObject.
    /// </summary>
    private GameObject sparks;
    /// <summary>
    /// The gibs gameObject.
    /// </summary>
    private GameObject gibs;
    /// <summary>
    /// The velocity vector.
    /// </summary>
    private Vector2 velocityVector;
    /// <summary>
    /// The player's speed.
    /// </summary>
    private float speed;
    /// <summary>
    /// The audio source who's sound will be played on concrete contact
    /// </summary>
    public AudioSource concrete;
    /// <summary>
    /// A boolean that determines when time should be stopped
    /// </summary>
    private bool timeStop;
    /// <summary>
    /// The force multiplier applied when hitting another player
    /// </summary>
    private float colForce = 40;
    /// <summary>
    /// What to multiply the shake amount by(Number higher will weaken the shake)
    /// </summary>
    private float impactReductionModifier = 5f;
    private CameraShake shakeScript;

    // Use this for initialization
    void Start()
    {
        // Only an unexpected name is reported. The gib colours and respawn lookups rely on the
        // object being named exactly Blue, Red, Green or Yellow.
        switch (name)
        {
            case "Blue":
                break;
            case "Red":
                break;
            case "Green":
                break;
            case "Yellow":
                break;
            default:
                Debug.Log("There is a player script on something that's not a player");
                break;
        }
        //Get embedded scripts
        shakeScript = Camera.main.GetComponent<CameraShake>();
        rigid = GetComponent<Rigidbody2D>();
        // The integer Random.Range excludes its maximum, so the spawn point is x -30..29 and y
        // 1..29.
        transform.position = new Vector3(Random.Range(-30, 30), Random.Range(1, 30), 0);
    }
    private float hitTimer;

    /// <summary>
    /// This uses speed as sampled in the last LateUpdate, which is before this collision changed
    /// the velocity. Each player pushes itself away from the other, scaled by its own approach
    /// speed.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            //Calculate impact direction
            rigid.AddForce(((Vector2)transform.position - (Vector2)col.transform.position) * colForce * speed);

            //Shake the camera if the hit was valuable enough
            if (speed > 1)
            {
                // At speed 10 the shake is .1 * 10 / 5 = 0.2.
                shakeScript.shakeIntesity = .1f * speed / impactReductionModifier;
            }

            //If the hit was valuable enough, create gibs and flash the hit player
            if (speed > 5f)
            {

                //Instantiate gibs
                gibs = Instantiate(gibsPrefab, col.transform.position, Quaternion.LookRotation(col.transform.position - transform.position), col.transform) as GameObject;

                //Flash hit guy
                if (col.gameObject.GetComponent<AI>())
                {
                    // This is integer division after flooring. Since speed > 5, the result is at
                    // least 1: speed 7.9 gives 7 / 4 = 1, and speed 12 gives 3.
                    col.gameObject.GetComponent<AI>().flashTime = Mathf.FloorToInt(speed) / 4;
                    col.gameObject.GetComponent<AI>().stunned = true;
                }
                // This check is separate from the AI one, so an object holding both components has
                // both flashed and stunned.
                if (col.gameObject.GetComponent<PlayerMovement>())
                {
                    col.gameObject.GetComponent<PlayerMovement>().flashTime = Mathf.FloorToInt(speed) / 4;
                    col.gameObject.GetComponent<PlayerMovement>().stunned = true;
                }

                //Special gibs for special players
                switch (col.gameObject.name)
                {
                    // The gib colour comes from the hit player's name, not this one's.
                    case "Blue":
                        gibs.GetComponent<ParticleSystem>().startColor = Color.cyan;
                        break;
                    case "Red":
                        gibs.GetComponent<ParticleSystem>().startColor = new Color(1, .33f, 0);
                        break;
                    case "Green":
                        gibs.GetComponent<ParticleSystem>().startColor = new Color(0, 1, .42f);
                        break;
                    case "Yellow":
                        gibs.GetComponent<ParticleSystem>().startColor = Color.yellow;
                        break;
                    default:
                        Debug.Log("Not real");
                        break;
                }
            }
        }

        // Sparks appear only on obstacles and only above speed 6.
        if (col.gameObject.tag == "Obstacle" && speed > 6f)
        {
            if (speed > 10f)
            {
                concrete = GetComponent<AudioSource>();
            }
            // The sparks are parented to this player so they travel with it while scraping. Their
            // rotation keeps z forward and points up along the current velocity.
            sparks = Instantiate(sparksPrefab, col.contacts[0].point, Quaternion.LookRotation(new Vector3(0, 0, 1), rigid.velocity), transform) as GameObject;
            var em = sparks.GetComponent<ParticleSystem>().emission;
            // At speed 8 this gives an emission rate of 800 and a start speed of 80.
            em.rate = (speed * 100);
            sparks.GetComponent<ParticleSystem>().startSpeed = speed * 10;
        }
    }
    /// <summary>
    /// While touching, emission follows the current speed and is capped at 1000, which is reached
    /// at speed 10.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag != "Player" && sparks)
        {
            var em = sparks.GetComponent<ParticleSystem>().emission;
            em.rate = (Mathf.Clamp(speed * 100, 0, 1000));
            sparks.GetComponent<ParticleSystem>().startSpeed = speed * 1;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag != "Player" && sparks)
        {
            // Unparenting after scheduling the destroy leaves the last particles at the wall
            // instead of dragging them along. It also makes Sparks stop emitting.
            Destroy(sparks, 1);
            sparks.transform.parent = null;
        }
    }
    private void LateUpdate()
    {

        if (Time.timeScale < 1)
        {
            // Time.deltaTime is scaled, so a slowed time scale climbs back slowly at first and
            // faster as it nears 1.
            Time.timeScale = Mathf.Clamp(Time.timeScale + Time.deltaTime * 4, 0, 1);
        }
        // Speed is read after physics, so the next frame's collision callbacks see the speed from
        // before impact.
        speed = rigid.velocity.magnitude;
        velocityVector = rigid.velocity;
    }
}
