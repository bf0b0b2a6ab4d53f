/*
 * Builds in code, through the engine's registries, the two scenes and the named assets that the
 * game's scripts load. Register must run before Application.Start, since loading a scene only
 * calls the builder registered under its name. It registers assets in an order that matters: the
 * materials and the Sparks and Gibs prefabs exist before Ball reads them by Resources.Load. Each
 * game object handed to Resources.Register leaves the scene as a prefab, so it runs no scripts
 * until copied. The "title" scene holds one LoadLevel object, which asks for "square", and Square
 * then creates every object that Program watches through Texts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part that its editor files held: the "title" and "square" scenes and the Resources.
/// The art is missing, so materials are plain colours and the sounds silent placeholders.
/// </summary>
public static class Scenes
{
    public static readonly string[] Colours = { "Blue", "Red", "Green", "Yellow" };

    /// <summary>The objects whose Text the start prints.</summary>
    public static readonly string[] Texts = { "Start Text", "Go!", "Blue Text", "Red Text", "Green Text", "Yellow Text", "Winner Text" };

    public static void Register()
    {
        SceneManager.Register("title", () => new GameObject("Title").AddComponent<LoadLevel>());
        SceneManager.Register("square", Square);
        // Paired by index with Colours, so both arrays need the same length: Blue gets cyan, Red
        // gets (1, .33, 0) and so on, and each material is registered under its colour's name.
        Color[] colours = { Color.cyan, new Color(1, .33f, 0), new Color(0, 1, .42f), Color.yellow };
        for (int i = 0; i < Colours.Length; i++)
        {
            Resources.Register(Colours[i], new Material { name = Colours[i], color = colours[i] });
        }
        Clips("sound/hits/Hit", 10);
        Clips("sound/Explosions/Explosion", 6);
        Clips("sound/Music/Music ", 2);
        Resources.Register("SoundSource", new GameObject("SoundSource").AddComponent<AudioSource>().gameObject);
        Resources.Register("DeathExplosion", Particles("DeathExplosion").AddComponent<KillSelf>().gameObject);
        Resources.Register("Sparks", Particles("Sparks").AddComponent<Sparks>().gameObject);
        // Built in steps because it carries two scripts; it is registered only after both are
        // added, so its copies get both.
        GameObject gibs = Particles("Gibs");
        gibs.AddComponent<Gibs>();
        gibs.AddComponent<KillSelf>();
        Resources.Register("Gibs", gibs);
        Resources.Register("Player", Ball("Player", false));
        Resources.Register("AI", Ball("AI", true));
    }

    static void Clips(string path, int count)
    {
        for (int i = 1; i <= count; i++)
        {
            // The loop runs from 1, so Clips("sound/hits/Hit", 10) registers "sound/hits/Hit1" to
            // "sound/hits/Hit10" and names the clips "Hit1" to "Hit10"; each is 44100 mono samples
            // at 44100 Hz, one second long.
            Resources.Register(path + i, AudioClip.Create(path.Substring(path.LastIndexOf('/') + 1) + i, 44100, 1, 44100, false));
        }
    }

    static GameObject Particles(string name)
    {
        GameObject particles = new GameObject(name);
        particles.AddComponent<ParticleSystem>();
        return particles;
    }

    static GameObject Ball(string name, bool ai)
    {
        GameObject ball = new GameObject(name) { tag = "Player" };
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = 0.5f;
        ball.AddComponent<Renderer>().material = Resources.Load(name) as Material;
        ball.AddComponent<AudioSource>();
        PlayerScoring scoring = ball.AddComponent<PlayerScoring>();
        scoring.sparksPrefab = Resources.Load("Sparks") as GameObject;
        scoring.gibsPrefab = Resources.Load("Gibs") as GameObject;
        ball.AddComponent<HitSounds>();
        ball.AddComponent<PlayerMovement>();
        if (ai)
        {
            ball.AddComponent<AI>();
        }
        for (int i = 0; i < 3; i++)
        {
            // Both the new object and the ball are at the origin here, so each of the three
            // sources ends up with no offset from the ball.
            new GameObject(name + " Sound").AddComponent<AudioSource>().transform.parent = ball.transform;
        }
        return ball;
    }

    static Text Label(string name, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Square()
    {
        foreach (string colour in Colours)
        {
            // Blue is the only ball left without an AI script.
            Ball(colour, colour != "Blue");
        }
        foreach (string colour in Colours)
        {
            new GameObject(colour + " Triangle").AddComponent<RespawnScript>();
            Label(colour + " Text", "").gameObject.AddComponent<ScoreText>();
        }
        Label("Winner Text", "");
        Label("Go!", "Go!");
        Label("Start Text", "Ready?").gameObject.AddComponent<StartText>();
        new GameObject("Cursor").AddComponent<CursorScript>();
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicBeat>();
        new GameObject("Beat") { tag = "Music" };
        GameObject floor = new GameObject("Floor") { tag = "Obstacle" };
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.AddComponent<BoxCollider2D>().size = new Vector2(60, 1);
        // Made last, the camera's scripts run after ScoreText's in each frame and see a win at once.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 15;
        camera.AddComponent<CameraScript>();
        camera.AddComponent<CameraShake>();
    }
}
