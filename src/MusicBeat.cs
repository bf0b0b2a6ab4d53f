using UnityEngine;

/// <summary>
/// Plays a random music track and scales every "Music" tagged object to the output loudness.
/// </summary>
public class MusicBeat : MonoBehaviour {

    GameObject[] boxes;
    AudioSource source;

    int qSamples = 1024; // array size
    float refValue = 0.1f; // RMS value for 0 dB

    float rmsValue; // sound level - RMS
    float dbValue; // sound level - dB
    float volume = 2;

    float[] samples; // audio samples

    int min = 1;
    int max = 3;

    // Use this for initialization
    void Start()
    {
        samples = new float[qSamples]; // array of audio samples
        boxes = GameObject.FindGameObjectsWithTag("Music"); // game object to display sound level
        source = GetComponent<AudioSource>();
        // Random.Range with ints excludes max, so only tracks 1 and 2 are picked.
        AudioClip clip = Resources.Load("sound/Music/Music " + Random.Range(min, max)) as AudioClip;
        Debug.Log(clip);
        source.clip = clip;
        source.Play(); // play audio sound
    }

    void GetVolume()
    {
        // Reads the last 1024 output samples of channel 0.
        source.GetOutputData(samples, 0); // fill array with samples
        float sum = 0;
        for (int i = 0; i < qSamples; i++)
        {
            sum += samples[i] * samples[i]; // sum squared samples
        }
        rmsValue = Mathf.Sqrt(sum / qSamples); // rms = square root of average
        dbValue = 20 * Mathf.Log10(rmsValue / refValue); // calculate dB
        dbValue = Mathf.Clamp(dbValue, -160, Mathf.Infinity); // clamp at -160dB (don't use "-Infinity")
    }

    // Update is called once per frame
    void Update()
    {
        GetVolume();
        for (int i = 0; i < boxes.Length; i++)
        {
            // scale object
            boxes[i].transform.localScale = new Vector3(volume * rmsValue * 100, volume * rmsValue * 100, 1);
        }
    }
}
