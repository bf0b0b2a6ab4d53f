using UnityEngine;
/// <summary>
/// Destroys the object after 5 seconds
/// </summary>
public class KillSelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The lifetime is fixed at five seconds from Start.
        Destroy(gameObject, 5);
    }
}
