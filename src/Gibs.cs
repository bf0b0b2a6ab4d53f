/*
 * Sets its particle emission from the parent body's speed at start (100 per unit), cuts it 5000
 * per second, and detaches once it reaches zero.
 */
using UnityEngine;

public class Gibs : MonoBehaviour
{
    ParticleSystem system;

    // Use this for initialization
    void Start ()
    {
        system = gameObject.GetComponent<ParticleSystem>();
        if (transform.parent)
        {
            system.emissionRate = transform.parent.GetComponent<Rigidbody2D>().velocity.magnitude * 100;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        system.emissionRate -= Time.deltaTime * 5000;

        if (system.emissionRate <= 0)
        {
            transform.parent = null;
        }
	}
}
