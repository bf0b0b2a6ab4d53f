/*
 * Shakes the camera: each LateUpdate adds a random x and y offset up to shakeIntesity, which
 * decays one unit per second within 0 to 1.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public bool startShake;
    public float shakeIntesity;
    int index;
    Vector3 startPos;

    void LateUpdate()
    {
        if (startShake)
        {
            startPos = transform.position;
            startShake = false;
        }

        shakeIntesity -= Time.deltaTime;
        shakeIntesity = Mathf.Clamp(shakeIntesity, 0, 1);

        RandomLerp();
    }

    void RandomLerp()
    {
        transform.position = Vector3.Lerp(startPos, transform.position + new Vector3(Random.Range(-1 * shakeIntesity, shakeIntesity), Random.Range(-1 * shakeIntesity, shakeIntesity), 0), 1);
    }
}
