/*
 * Shows this text for the first five seconds of play, then hides it and shows the "Go!" text,
 * which is hidden again from seven seconds on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class StartText : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        GameObject.Find("Go!").GetComponent<UnityEngine.UI.Text>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= 5)
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().enabled = false;
            GameObject.Find("Go!").GetComponent<UnityEngine.UI.Text>().enabled = true;
        }
        if (Time.time >= 7)
        {
            GameObject.Find("Go!").GetComponent<UnityEngine.UI.Text>().enabled = false;
        }
    }
}
