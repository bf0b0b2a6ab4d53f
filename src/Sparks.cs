using UnityEngine;
/// <summary>
/// Emit sparks
/// </summary>
public class Sparks : MonoBehaviour {
    /// <summary>
    /// The time at which the sparks were created
    /// </summary>
    private float startTime;

	/// <summary>
	/// The object is always removed after five seconds, whatever its emission state.
	/// </summary>
	void Start () {
        Destroy(gameObject, 5);
        startTime = Time.time;

    }

    void Update()
    {
        //Stop emitting if the object has no parent
        if (transform.parent == false)
        {
            var em = gameObject.GetComponent<ParticleSystem>().emission;
            em.rate = 0;
        }
        //Stop emitting after one second
        if (Time.time > startTime + 1)
        {
            var em = gameObject.GetComponent<ParticleSystem>().emission;
            em.rate = 0;
        }
    }
}
