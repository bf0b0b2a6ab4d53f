/*
 * Respawns one named player after it dies. Start maps this object's name to a player name and
 * color, checks that player for an AI component to pick the prefab loaded later, and sets its
 * flash time. Setting dead from elsewhere starts a five-second countdown in Update, moves this
 * object far away and plays a random explosion. When the timer passes, a new prefab is
 * instantiated at a random position and given the same name and a material loaded by that name.
 */
using UnityEngine;
/// <summary>
/// Everything that happens after a person dies
/// </summary>
public class RespawnScript : MonoBehaviour
{
    /// <summary>
    /// The last list of active players
    /// </summary>
    private GameObject[] players;
    /// <summary>
    /// The newly respawned player
    /// </summary>
    private GameObject player;
    /// <summary>
    /// The past player count
    /// </summary>
    int pastPlayers;

    /// <summary>
    /// Name of the player object this script follows, also used as the resource name of its
    /// material.
    /// </summary>
    private string newName;
    /// <summary>
    /// The name of the prefab to respawn
    /// </summary>
    private string prefabName;
    public bool dead;
    private bool spawn;
    private Color playerColor;
    private float timer;

    void Start()
    {
        players = GameObject.FindGameObjectsWithTag("Player");
        pastPlayers = GameObject.FindGameObjectsWithTag("Player").Length;

        switch (name)
        {
            case "Blue Triangle":
                playerColor = Color.cyan;
                newName = "Blue";
                break;
            case "Red Triangle":
                playerColor = new Color(255, 84, 0);
                newName = "Red";
                break;
            case "Green Triangle":
                playerColor = new Color(0, 255, 107);
                newName = "Green";
                break;
            case "Yellow Triangle":
                playerColor = Color.yellow;
                newName = "Yellow";
                break;
        }
        // Checks the live player for an AI component to decide whether later respawns load the AI
        // or the Player prefab.
        if (GameObject.Find(newName).GetComponent<AI>())
        {
            prefabName = "AI";
        }
        else
        {
            prefabName = "Player";
        }
        player = GameObject.Find(newName);
        if (player.GetComponent<AI>())
        {
            player.GetComponent<AI>().flashTime = 50;
        }
        else
        {
            player.GetComponent<PlayerMovement>().flashTime = 50;
        }
    }

    void Update()
    {
        //Start the respawn countdown
        if (dead)
        {
            // Clearing dead at once makes this block run only one frame per death, while spawn
            // keeps the respawn pending until the timer passes.
            dead = false;
            spawn = true;
            timer = Time.time + 5;
            // Moves this object far outside the play area during the countdown.
            transform.position = new Vector3(100000, 100000, 10);
            //Play random explosion sound
            int min = 1;
            int max = 7;
            // Integer Random.Range excludes 7, so one of Explosion1 to Explosion6 plays.
            AudioClip Impact = Resources.Load("sound/Explosions/Explosion" + Random.Range(min, max)) as AudioClip;
            GameObject Sound = Instantiate(Resources.Load("SoundSource"), transform) as GameObject;
            AudioSource source = Sound.GetComponent<AudioSource>();
            source.pitch = Random.Range(.8f, 1.2f);
            source.PlayOneShot(Impact);
            Destroy(Sound, 3);
        }
        if (Time.time >= timer && spawn)
        {
            spawn = false;
            //Spawn a new player/ai
            player = Instantiate(Resources.Load(prefabName), new Vector3(Random.Range(-20, 20), Random.Range(1, 30), 0), transform.rotation) as GameObject;
            //Set a new name
            player.name = newName;
            player.GetComponent<Renderer>().material = Resources.Load(newName) as Material;
            if (player.GetComponent<AI>())
            {
                player.GetComponent<AI>().flashTime = 5;
            }
            else
            {
                player.GetComponent<PlayerMovement>().flashTime = 5;
            }
        }

        pastPlayers = GameObject.FindGameObjectsWithTag("Player").Length;
    }
}
