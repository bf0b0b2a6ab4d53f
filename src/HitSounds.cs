/*
 * Drives a 2D rigidbody's sounds from its motion: spin sets the main source, speed sets a dash
 * child source, and contacts set a grind child source and spawn one-shot impact sounds. LateUpdate
 * stores the velocity magnitude each frame, so Update and the collision callbacks read the
 * previous frame's speed. Start fetches children 0 and 2 and mutes the grind source, so those
 * children must exist.
 */
using UnityEngine;

public class HitSounds : MonoBehaviour
{
    /// <summary>
    /// The hit or 'scrape' audioSource
    /// </summary>
    private AudioSource source;
    private AudioSource playerSource;
    private AudioSource dashSource;
    private AudioSource grindSource;
    private AudioClip Impact;
    private float speed;
    private int min = 1;
    private int max = 11;
    private float lerp;
    private float lastValue;

    // Use this for initialization
    void Start()
    {
        playerSource = GetComponent<AudioSource>();
        dashSource = transform.GetChild(0).GetComponent<AudioSource>();
        grindSource = transform.GetChild(2).GetComponent<AudioSource>();
        grindSource.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Above 600 degrees per second the spin sound follows angular velocity directly. For
        // example, 1500 gives volume (1500/3000)^2 = 0.25 and pitch (1500/560)^2, about 7.2,
        // before time scale. The value is kept and the fade is restarted.
        if (Mathf.Abs(GetComponent<Rigidbody2D>().angularVelocity) > 600)
        {
            playerSource.volume = Mathf.Pow((Mathf.Abs(GetComponent<Rigidbody2D>().angularVelocity) / 3000), 2);
            playerSource.pitch = Mathf.Pow((Mathf.Abs(GetComponent<Rigidbody2D>().angularVelocity) / 560), 2) * Time.timeScale;
            lastValue = Mathf.Abs(GetComponent<Rigidbody2D>().angularVelocity);
            lerp = 0;
        }
        else
        {
            // Below the threshold, the last loud volume and pitch fade to zero over one second as
            // lerp grows by elapsed time.
            playerSource.volume = Mathf.Lerp(Mathf.Pow((lastValue / 3000), 2), 0, lerp);
            playerSource.pitch = Mathf.Lerp(Mathf.Pow((lastValue / 560), 2), 0, lerp) * Time.timeScale;
            lerp += Time.deltaTime;
        }
        dashSource.pitch = Mathf.Pow(speed / 15, 2) * Time.timeScale;
        dashSource.volume = Mathf.Pow(speed / 65, 2);

    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Integer Random.Range excludes the max, so one of Hit1 through Hit10 is loaded.
        Impact = Resources.Load("sound/hits/Hit" + Random.Range(min, max)) as AudioClip;
        GameObject Sound = Instantiate(Resources.Load("SoundSource"), transform) as GameObject;
        AudioSource source = Sound.GetComponent<AudioSource>();
        source.volume = Mathf.Pow(speed / 35, 2);
        source.pitch = Random.Range(.8f, 1.2f) * Time.timeScale;
        source.PlayOneShot(Impact);
        Destroy(Sound, 1f);
    }

    private void OnCollisionStay2D(Collision2D col)
    {
        grindSource.pitch = Mathf.Pow(speed / 15, 2) * Time.timeScale;
        grindSource.volume = Mathf.Pow(speed * 4, 2);
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        grindSource.volume = 0;
    }

    private void LateUpdate()
    {
        speed = GetComponent<Rigidbody2D>().velocity.magnitude;
    }
}
