/*
 * Keeps the camera on the mean position of all Player-tagged objects and blends it when the player
 * count changes or the match ends. A frame where that count differs from the last one captures the
 * camera pose and starts a one-second blend in ResetCam. The public gameOverBegin flag, read with
 * winner, switches to game-over mode: it shows the winner text, zooms in on the winner and slows
 * global time in LateUpdate. Reset quits and Reload reloads the active scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CameraScript : MonoBehaviour
{
    GameObject[] players;
    Vector3 averagePos;
    Vector3 startPos;
    int lastPlayerLength;
    /// <summary>
    /// Time scale applied during game over; it falls from 1 until it drops below 0.4.
    /// </summary>
    float timeLerp = 1;
    /// <summary>
    /// Blend progress, advanced by scaled deltaTime, so a blend takes about one second of game
    /// time.
    /// </summary>
    float lerp;
    float startSize;

    public bool gameOverBegin;
    bool gameOver;
    /// <summary>
    /// When true, the next can't-follow frame captures the start pose; ResetCam sets it again once
    /// a blend finishes.
    /// </summary>
    bool start = true;
    public string winner = "none";

    GameObject winnerText;

    // Use this for initialization
    void Start ()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        // Seeding the count keeps the first Update from counting as a change.
        lastPlayerLength = players.Length;
        // The time scale is global: a reload during the game-over slow motion would carry it over.
        Time.timeScale = 1;
        winnerText = GameObject.Find("Winner Text");
        winnerText.GetComponent<Text>().enabled = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetButtonDown("Reset"))
        {
            Application.Quit();
        }

        if (Input.GetButtonDown("Reload"))
        {
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        }

        //Find the average position of every player
        players = GameObject.FindGameObjectsWithTag("Player");
        averagePos = Vector3.zero;
        for (int i = 0; i < players.Length; i++)
        {
            averagePos += players[i].transform.position;
        }
        averagePos /= players.Length;
        // Camera y is held to -3..8; the z set here is replaced by -10 when applied.
        averagePos = new Vector3(averagePos.x, Mathf.Clamp(averagePos.y, -3, 8), 1);
        // After game over the camera targets the winner while that object exists.
        if (gameOver && GameObject.Find(winner))
        {
            averagePos = GameObject.Find(winner).transform.position;
        }
        //Can Follow
        if (players.Length > 0 && players.Length == lastPlayerLength)
        {
            // During a blend, ResetCam overwrites this with the slerped position.
            transform.position = new Vector3(averagePos.x, averagePos.y, -10);
        }
        //Can't Follow
        else
        {
            // The flag is consumed once, so the text setup and game-over switch happen a single
            // time.
            if (gameOverBegin)
            {
                start = true;
                gameOverBegin = false;
                gameOver = true;
                winnerText.GetComponent<Text>().enabled = true;
                winnerText.GetComponent<Text>().text = winner + " Wins!";
                // A winner outside these four names keeps the text's current color.
                switch (winner)
                {
                    case "Blue":
                        winnerText.GetComponent<Text>().color = Color.cyan;
                        break;
                    case "Red":
                        winnerText.GetComponent<Text>().color = new Color(1, 0.33f, 0);
                        break;
                    case "Green":
                        winnerText.GetComponent<Text>().color = new Color(0, 1, 0.42f);
                        break;
                    case "Yellow":
                        winnerText.GetComponent<Text>().color = Color.yellow;
                        break;
                }
            }

            // A count change during a running blend does not restart it, because start stays false
            // until lerp reaches 1.
            if (start)
            {
                lerp = 0;
                startPos = transform.position;
                startSize = gameObject.GetComponent<Camera>().orthographicSize;
                start = false;
            }
        }
        // Only the frame in which the count changes, or a frame with no players, takes the
        // can't-follow branch.
        lastPlayerLength = players.Length;
        //Lerp to current position if Can follow, lerp out if can't follow
        ResetCam();
    }

    /// <summary>
    /// Blends from startPos toward the players while playing, toward the winner at size 5 after
    /// game over, or otherwise to the origin at size 15. Slerp clamps t, so once lerp passes 1 the
    /// camera sits at the goal; at lerp 0.5 it is halfway there.
    /// </summary>
    void ResetCam()
    {
        if (players.Length > 0 && !gameOver)
        {
            transform.position = Vector3.Slerp(startPos, new Vector3(averagePos.x, averagePos.y, -10), lerp);
        }
        else if (gameOver && GameObject.Find(winner))
        {
            gameObject.GetComponent<Camera>().orthographicSize = Mathf.Lerp(startSize, 5, lerp);
            transform.position = Vector3.Slerp(startPos, new Vector3(averagePos.x, averagePos.y, -10), lerp);
        }
        else
        {
            transform.position = Vector3.Slerp(startPos, new Vector3(0, 0, -10), lerp);
            gameObject.GetComponent<Camera>().orthographicSize = Mathf.Lerp(startSize, 15, lerp);
        }

        lerp += Time.deltaTime;

        if (lerp >= 1)
        {
            start = true;
        }
    }

    void LateUpdate()
    {
        if (gameOver)
        {
            Time.timeScale = timeLerp;

            if (timeLerp > 0.4f)
            {
                // Decreases by half the scaled deltaTime, so it slows more gently as time slows,
                // then holds once under 0.4.
                timeLerp -= Time.deltaTime / 2;
            }
        }
    }
}
