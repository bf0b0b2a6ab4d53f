using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadLevel : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs on the first Update, so the "square" scene loads right after this object starts.
        SceneManager.LoadScene("square");
    }
}
