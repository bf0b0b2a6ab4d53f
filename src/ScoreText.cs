using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Updates the score of a certain player
/// </summary>
public class ScoreText : MonoBehaviour
{
    /// <summary>
    /// The player score
    /// </summary>
    public int score;
    /// <summary>
    /// The last player score
    /// </summary>
    private int lastScore;
    /// <summary>
    /// The name of the player
    /// </summary>
    private string playerName;
    /// <summary>
    /// The lerp of the text resizing
    /// </summary>
    private float lerp = 1;

    void Start()
    {
        // Any other name leaves playerName unset, and that value is what gets written as the
        // winner.
        switch (name)
        {
            case "Blue Text":
                playerName = "Blue";
                break;
            case "Red Text":
                playerName = "Red";
                break;
            case "Green Text":
                playerName = "Green";
                break;
            case "Yellow Text":
                playerName = "Yellow";
                break;
            default:
                break;
        }
    }

    private void Update()
    {
        //Update the text
        GetComponent<Text>().text = "Score: " + score;
        //Restart the text zoom if the score has changed
        if (lastScore != score)
        {
            // Restarts the pop effect, so the font jumps to 70 and shrinks to 27 over one second.
            lerp = 0;
        }
        
        //If the score is 5 or more, declare this player the winner
        if (score >= 5 && Camera.main.GetComponent<CameraScript>().winner == "none")
        {
            Camera.main.GetComponent<CameraScript>().winner = playerName;
            Camera.main.GetComponent<CameraScript>().gameOverBegin = true;
        }

        // Mathf.Lerp clamps t, so the size rests at 27 once lerp passes 1. At lerp 0.5 the size is
        // 48.
        GetComponent<Text>().fontSize = Mathf.RoundToInt(Mathf.Lerp(70, 27, lerp));

        lerp += Time.deltaTime;
        // This is stored after the comparison so a change is noticed for exactly one frame.
        lastScore = score;
    }
}
