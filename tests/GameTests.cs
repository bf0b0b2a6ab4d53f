using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test per job of the game, each on the square scene as the example builds it, driven only by
/// input, frames, time and the places and speeds of bodies. The engine's state is global, so the
/// tests stay in this one class, which xunit runs one test at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Matched against Red's death explosion start colour in the out-of-bounds test.
    /// </summary>
    static readonly Color RedColour = new Color(1, .33f, 0);

    static void Load()
    {
        Scenes.Register();
        // A fixed seed gives every run of a test the same random draws, so spawn places and AI
        // choices repeat.
        UnityEngine.Random.InitState(1);
        Application.Start("square");
        Application.Frame();
    }

    /// <summary>Runs frames, keeping the held players still where they are.</summary>
    static void Run(float seconds, params string[] held)
    {
        // Places are read once, so each held player is put back at its starting spot every frame,
        // not where it drifted.
        Vector3[] places = held.Select(name => GameObject.Find(name).transform.position).ToArray();
        // The end time is fixed before the loop and each frame advances Time.time, so a Run can
        // overshoot its end by up to one frame.
        for (float end = Time.time + seconds; Time.time < end;)
        {
            for (int i = 0; i < held.Length; i++)
            {
                // Placing also zeroes the velocity, so gravity and pushes on a held player last
                // only one frame before being undone.
                Place(held[i], places[i].x, places[i].y);
            }
            Application.Frame();
        }
    }

    /// <summary>Puts Blue, Red, Green and Yellow on the floor at x -20, -10, 0 and 10.</summary>
    static void Spread()
    {
        for (int i = 0; i < 4; i++)
        {
            Place(Scenes.Colours[i], i * 10 - 20, 0.5f);
        }
    }

    /// <summary>Loads the square, spreads the players and holds them while their spawn stun wears off.</summary>
    static void Ready()
    {
        Load();
        Spread();
        // Six seconds passes the five seconds by which a fresh spawn can move (see the spawn-flash
        // test), so inputs after Ready take effect.
        Run(6, Scenes.Colours);
    }

    static Rigidbody2D Place(string name, float x, float y)
    {
        // The body is returned so callers can set velocity or angularVelocity right after placing
        // it.
        Rigidbody2D body = Get<Rigidbody2D>(name);
        body.transform.position = new Vector3(x, y, 0);
        body.velocity = Vector2.zero;
        return body;
    }

    /// <summary>Runs frames and tells whether what is watched came true after any of them.</summary>
    static bool Ever(float seconds, Func<bool> watched, params string[] held)
    {
        bool seen = false;
        for (float end = Time.time + seconds; Time.time < end;)
        {
            // Each sample follows at least one frame, and seen is OR-ed, so a flickering state
            // such as a flash to white counts if true even once.
            Run(0.01f, held);
            seen |= watched();
        }
        return seen;
    }

    /// <summary>
    /// Exact colour equality, so a tint only near white counts as not white.
    /// </summary>
    static bool White(string name) => Get<Renderer>(name).material.color.Equals(Color.white);

    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>Sends one player into another, at rest on the floor, at the given speed; they touch in the second frame.</summary>
    static void Hit(string from, string to, float speed)
    {
        Vector3 at = GameObject.Find(to).transform.position;
        // The gap beyond a one-unit centre distance is speed/40, covered in speed/40 ÷ speed =
        // 0.025 s whatever the speed: at 20 the mover starts 1.5 units left and must close 0.5.
        Place(from, at.x - 1 - speed / 40, at.y).velocity = new Vector2(speed, 0);
        Application.Frame();
        Application.Frame();
    }

    /// <summary>The killer touches the victim, then the victim is out of bounds.</summary>
    static void Kill(string victim, string killer)
    {
        Vector3 at = GameObject.Find(killer).transform.position;
        // One unit from the killer's centre, so the first frame records the contact. Moving to x
        // 100 then makes the second frame find the victim out of bounds.
        Place(victim, at.x + 1, at.y);
        Application.Frame();
        Place(victim, 100, 0);
        Application.Frame();
    }

    static Vector3 Mean()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        // Mean position of every object tagged Player; the camera tests compare the camera to it.
        return players.Aggregate(Vector3.zero, (sum, p) => sum + p.transform.position) / players.Length;
    }

    [Fact]
    public void TitleLoadsTheSquare()
    {
        Scenes.Register();
        Application.Start("title");
        Application.Frame();
        // One frame of the title scene is enough to switch to the square, whose players exist and
        // whose title object is gone.
        Assert.Equal("square", SceneManager.GetActiveScene().name);
        Assert.True(GameObject.Find("Blue"));
        Assert.False(GameObject.Find("Title"));
    }

    [Fact]
    public void CountdownShowsGoFromFiveToSevenSeconds()
    {
        Load();
        Text start = Get<Text>("Start Text"), go = Get<Text>("Go!");
        // 4.9 s is still before Go; 0.2 s more lands at about 5.1 s, inside the window; 2 s more
        // is past seven.
        Run(4.9f);
        Assert.True(start.enabled);
        Assert.False(go.enabled);
        Run(0.2f);
        Assert.False(start.enabled);
        Assert.True(go.enabled);
        Run(2);
        Assert.False(go.enabled);
    }

    [Fact]
    public void HumanPlayerRollsAimsJumpsAndDashesTowardTheCursor()
    {
        Ready();
        Rigidbody2D blue = Get<Rigidbody2D>("Blue");
        Input.SetAxis("Horizontal1", 1);
        // The other three are held so nothing bumps Blue and only its own input moves it.
        Run(0.3f, "Red", "Green", "Yellow");
        // Positive horizontal input rolls right: positive x speed with negative, clockwise, spin.
        Assert.True(blue.velocity.x > 0 && blue.angularVelocity < 0);
        Input.SetAxis("Horizontal1", 0);
        // Three quarters across and up a 1920 × 1080 screen; with orthographicSize 5 this maps to
        // the camera plus (4.44, 2.5).
        Input.mousePosition = new Vector3(1440, 810, 0);
        Run(0.1f, "Red", "Green", "Yellow");
        Vector3 aim = GameObject.Find("Blue Triangle").transform.position - blue.transform.position;
        Vector2 toCursor = ((Vector2)(GameObject.Find("Cursor").transform.position - blue.transform.position)).normalized;
        // The triangle sits about one unit from Blue along the cursor direction, checked to one
        // decimal place.
        Assert.Equal(toCursor.x, aim.x, 1);
        Assert.Equal(toCursor.y, aim.y, 1);
        Input.Press("Jump1");
        Run(0.05f, "Red", "Green", "Yellow");
        Assert.True(blue.velocity.y > 5);
        Input.SetAxis("Dash1", 1);
        Run(1, "Red", "Green", "Yellow");
        Input.SetAxis("Dash1", 0);
        Application.Frame();
        // Force 60 after 1 s of charge, along the pointer that sits one unit toward the camera.
        Assert.InRange(blue.velocity.magnitude, 60 / Mathf.Sqrt(2) - 1, 60 / Mathf.Sqrt(2) + 1);
        Assert.True(blue.velocity.x > 0 && blue.velocity.y > 0);
        // Drag is 5 right after the dash and back to 0 within 0.6 s.
        Assert.Equal(5, blue.drag);
        Run(0.6f, "Red", "Green", "Yellow");
        Assert.Equal(0, blue.drag);
    }

    [Fact]
    public void HumanPlayerHasOneJumpInTheAir()
    {
        Ready();
        Rigidbody2D blue = Get<Rigidbody2D>("Blue");
        Input.Press("Jump1");
        // After 0.5 s Blue is in the air, so the next press uses the air jump.
        Run(0.5f, "Red", "Green", "Yellow");
        Input.Press("Jump1");
        Run(0.05f, "Red", "Green", "Yellow");
        float rising = blue.velocity.y;
        Assert.True(rising > 5);
        Input.Press("Jump1");
        Run(0.05f, "Red", "Green", "Yellow");
        // A third press gives no lift: over 0.05 s gravity alone takes off 0.05 × 9.81 ≈ 0.49,
        // more than the 0.3 margin.
        Assert.True(blue.velocity.y < rising - 0.3f);
    }

    [Fact]
    public void HumanChargeHeldFifteenSecondsIsDropped()
    {
        Ready();
        Input.SetAxis("Dash1", 1);
        // Sixteen seconds is past the fifteen-second limit, so on release Blue stays below speed 1
        // instead of dashing.
        Run(16, "Red", "Green", "Yellow");
        Input.SetAxis("Dash1", 0);
        Run(0.05f, "Red", "Green", "Yellow");
        Assert.True(Get<Rigidbody2D>("Blue").velocity.magnitude < 1);
    }

    [Fact]
    public void CursorIsHiddenAndFollowsTheMouse()
    {
        Load();
        Cursor.visible = true;
        Input.mousePosition = new Vector3(1440, 810, 0);
        Vector3 expected = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Application.Frame();
        Vector3 cursor = GameObject.Find("Cursor").transform.position;
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.Equal(expected.x, cursor.x, 3);
        Assert.Equal(expected.y, cursor.y, 3);
        // The cursor is kept at z -1.
        Assert.Equal(-1, cursor.z);
    }

    [Fact]
    public void ComputerPlayerChasesTheNearestPlayerJumpsAndDashes()
    {
        Load();
        Place("Blue", -25, 0.5f);
        Place("Yellow", -22, 0.5f);
        Place("Red", -10, 0.5f);
        // Green sits below the floor at y -3.
        Place("Green", -10, -3);
        // Green, the nearest, is behind the floor: Red rolls toward the centre instead.
        Run(6, "Blue", "Yellow", "Green");
        Rigidbody2D red = Get<Rigidbody2D>("Red");
        Assert.True(red.velocity.x > 0);
        Place("Red", -10, 0.5f);
        Place("Green", -7, 2.5f);
        Run(0.05f, "Blue", "Yellow", "Green");
        Assert.True(red.velocity.y > 5);
        // Rolling toward a target on its other side turns the pointer that aims the dash.
        Place("Red", -10, 0.5f).angularVelocity = 0;
        Place("Green", -16, 0.5f);
        Run(0.1f, "Blue", "Yellow", "Green");
        Assert.True(GameObject.Find("Red Triangle").transform.position.x < red.transform.position.x);
        // A speed of at least 50 within 5.5 s is taken as the dash.
        Assert.True(Ever(5.5f, () => red.velocity.magnitude >= 50, "Blue", "Yellow", "Green"));
    }

    [Fact]
    public void FreshSpawnFlashesAndCannotMoveUntilItsFlashesAreDone()
    {
        Load();
        Spread();
        Input.SetAxis("Horizontal1", 1);
        // Runs until 4.9 s into the scene, still inside the stun. Blue flashes white and its x
        // speed stays 0 despite the held input.
        Assert.True(Ever(4.9f - Time.time, () => White("Blue"), "Red", "Green", "Yellow"));
        Assert.Equal(0, Get<Rigidbody2D>("Blue").velocity.x);
        // By 1.2 s later the stun is over, input moves Blue, and its colour is cyan again.
        Run(1.2f, "Red", "Green", "Yellow");
        Assert.True(Get<Rigidbody2D>("Blue").velocity.x > 0);
        Assert.Equal(Color.cyan, Get<Renderer>("Blue").material.color);
    }

    [Fact]
    public void HitsPushApartMakeGibsAndSparksAndStun()
    {
        Load();
        Vector3[] spawns = Scenes.Colours.Select(c => GameObject.Find(c).transform.position).ToArray();
        // Spawns fall in four different whole-number columns, inside ±30 in x and between 0.9 and
        // 30 in y.
        Assert.Equal(4, spawns.Select(p => Mathf.RoundToInt(p.x)).Distinct().Count());
        Assert.All(spawns, p => Assert.True(p.x >= -30 && p.x < 30 && p.y >= 0.9f && p.y < 30));
        Spread();
        Run(6, Scenes.Colours);
        Rigidbody2D blue = Get<Rigidbody2D>("Blue"), red = Get<Rigidbody2D>("Red");
        Hit("Red", "Blue", 20);
        GameObject gibs = GameObject.Find("Gibs(Clone)");
        Assert.Equal(blue.transform, gibs.transform.parent);
        Assert.Equal(Color.cyan, gibs.GetComponent<ParticleSystem>().startColor);
        // Being hit restarts Blue's five-second flash.
        Assert.Equal(5, Get<PlayerMovement>("Blue").flashTime);
        Application.Frame();
        // A frame after contact the two are moving apart.
        Assert.True(red.velocity.x < 0 && blue.velocity.x > 0);
        Assert.True(Ever(0.3f, () => White("Blue")));
        // Yellow starts 0.8 up, falling at 10, so it strikes the floor within two frames and
        // sparks attach to it.
        Place("Yellow", 10, 0.8f).velocity = new Vector2(0, -10);
        Application.Frame();
        Application.Frame();
        GameObject sparks = GameObject.Find("Sparks(Clone)");
        Assert.Equal(GameObject.Find("Yellow").transform, sparks.transform.parent);
        Assert.InRange(sparks.GetComponent<ParticleSystem>().emission.rate, 1000, 1050);
        Time.timeScale = 0.5f;
        Run(0.1f);
        // The test lowers timeScale to 0.5, and within 0.1 s it is back between 1 and 1.2.
        Assert.InRange(Time.timeScale, 1, 1.2f);
    }

    [Fact]
    public void PlayerOutOfBoundsDiesAndTheLastToTouchItScores()
    {
        Ready();
        Kill("Red", "Green");
        Assert.Equal(1, Get<ScoreText>("Green Text").score);
        Assert.False(GameObject.Find("Red"));
        // A dead player's triangle is moved to x 10000 or beyond.
        Assert.True(GameObject.Find("Red Triangle").transform.position.x >= 10000);
        Assert.Equal(RedColour, Get<ParticleSystem>("DeathExplosion(Clone)").startColor);
        Assert.True(Camera.main.GetComponent<CameraShake>().shakeIntesity > 0.4f);
        // Nobody touched Blue or Yellow: they die without a point for anyone.
        Place("Blue", -20, -31);
        Place("Yellow", 10, -31);
        Application.Frame();
        Assert.False(GameObject.Find("Blue"));
        Assert.False(GameObject.Find("Yellow"));
        // The total is still Green's single point.
        Assert.Equal(1, Scenes.Colours.Sum(c => Get<ScoreText>(c + " Text").score));
    }

    [Fact]
    public void DeadPlayerRespawnsFiveSecondsLater()
    {
        Ready();
        Kill("Blue", "Green");
        float died = Time.time;
        Assert.Equal("SoundSource(Clone)", GameObject.Find("Blue Triangle").transform.GetChild(0).name);
        // Steps frame by frame so the respawn time is known within one frame; it must come 5 to
        // 5.05 s after the death.
        while (!GameObject.Find("Blue"))
        {
            Application.Frame();
        }
        Assert.InRange(Time.time - died, 5, 5.05f);
        GameObject blue = GameObject.Find("Blue");
        // Blue comes back with PlayerMovement and no AI, under human control again.
        Assert.True(blue.GetComponent<PlayerMovement>() && !blue.GetComponent<AI>());
        Assert.Equal(5, blue.GetComponent<PlayerMovement>().flashTime);
        Assert.Equal(Color.cyan, blue.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void FivePointsWinOnceAndTheCameraZoomsOnTheWinner()
    {
        Ready();
        Text green = Get<Text>("Green Text");
        foreach (string victim in new[] { "Red", "Blue", "Yellow" })
        {
            Kill(victim, "Green");
        }
        Assert.Equal("Score: 3", green.text);
        // At three points the score text reads "Score: 3" at size 70. Once the 5.2 s pass it is 27
        // again.
        Assert.Equal(70, green.fontSize);
        // The respawned players are still stunned when this ends.
        Run(5.2f, "Green");
        Assert.Equal(27, green.fontSize);
        Kill("Red", "Green");
        // The fourth and fifth kills bring Green to five points, and the next frame shows the
        // winner text in Green's colour.
        Kill("Blue", "Green");
        Application.Frame();
        Text winner = Get<Text>("Winner Text");
        Assert.True(winner.enabled);
        Assert.Equal("Green Wins!", winner.text);
        Assert.Equal(new Color(0, 1, .42f), winner.color);
        Application.Frame();
        Assert.False(Camera.main.GetComponent<CameraScript>().gameOverBegin);
        Run(2, "Green", "Yellow");
        // Two seconds after the win the camera is at size 5, centred on Green in x, with timeScale
        // slowed to between 0.3 and 0.9.
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.Equal(GameObject.Find("Green").transform.position.x, Camera.main.transform.position.x, 3);
        Assert.InRange(Time.timeScale, 0.3f, 0.9f);
        // A reload starts the next round at full speed.
        Input.Press("Reload");
        Application.Frame();
        Application.Frame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraFollowsThePlayersEasesOnChangeReloadsAndQuits()
    {
        Ready();
        // After Ready the camera sits on the players' mean to three decimals.
        Assert.Equal(Mean().x, Camera.main.transform.position.x, 3);
        Assert.Equal(Mean().y, Camera.main.transform.position.y, 3);
        Kill("Red", "Green");
        Run(0.5f, "Blue", "Green", "Yellow");
        // Red's death moves the mean; 0.5 s later the camera still lags by over a unit, and by 1.2
        // s it has caught up.
        Assert.True(Math.Abs(Mean().x - Camera.main.transform.position.x) > 1);
        Run(0.7f, "Blue", "Green", "Yellow");
        Assert.Equal(Mean().x, Camera.main.transform.position.x, 3);
        Input.Press("Reload");
        Application.Frame();
        // Reload resets Green's score to 0 and brings Red back at once.
        Assert.Equal(0, Get<ScoreText>("Green Text").score);
        Assert.True(GameObject.Find("Red"));
        Input.Press("Reset");
        // Once Reset is pressed, Frame returns false.
        Assert.False(Application.Frame());
    }

    [Fact]
    public void CameraShakeJittersAndFades()
    {
        Ready();
        Hit("Blue", "Red", 5);
        float offset = Math.Abs(Camera.main.transform.position.x - Mean().x);
        // A speed-5 hit shakes the camera by more than 0 and at most 0.1 from the mean, and 0.2 s
        // later the shake has settled.
        Assert.True(offset > 0 && offset <= 0.1f);
        Run(0.2f);
        Assert.Equal(Mean().x, Camera.main.transform.position.x, 4);
    }

    [Fact]
    public void SoundsFollowSpinSpeedAndHits()
    {
        Ready();
        Rigidbody2D blue = Get<Rigidbody2D>("Blue");
        // Spinning at 1500 degrees per second should give a spin pitch of (1500/560)² ≈ 7.17.
        blue.angularVelocity = 1500;
        blue.velocity = new Vector2(30, 0);
        Application.Frame();
        Application.Frame();
        AudioSource spin = Get<AudioSource>("Blue");
        Assert.Equal(0.25f, spin.volume, 3);
        Assert.Equal(Math.Pow(1500 / 560.0, 2), spin.pitch, 2);
        Assert.Equal(4, blue.transform.GetChild(0).GetComponent<AudioSource>().pitch, 3);
        Assert.Equal(14400, blue.transform.GetChild(2).GetComponent<AudioSource>().volume, 0);
        Hit("Red", "Green", 7);
        GameObject sound = GameObject.Find("SoundSource(Clone)");
        Assert.Equal(GameObject.Find("Red").transform, sound.transform.parent);
        // A speed-7 hit spawns a sound under Red at volume 0.04, which is gone 1.05 s later.
        Assert.Equal(0.04f, sound.GetComponent<AudioSource>().volume, 3);
        Run(1.05f);
        Assert.False(sound);
    }

    [Fact]
    public void MusicScalesTheMusicObjectsByLoudness()
    {
        Scenes.Register();
        // 20480 samples at 2048 per second is ten seconds of constant 0.5. Both music slots get
        // it, so either track gives the same loudness.
        AudioClip loud = AudioClip.Create("Loud", 20480, 1, 2048, false);
        loud.SetData(Enumerable.Repeat(0.5f, 20480).ToArray(), 0);
        Resources.Register("sound/Music/Music 1", loud);
        Resources.Register("sound/Music/Music 2", loud);
        Application.Start("square");
        Run(1);
        Assert.Same(loud, Get<AudioSource>("Music").clip);
        // RMS 0.5 times the volume of 2 times 100.
        Assert.Equal(100, GameObject.FindGameObjectsWithTag("Music")[0].transform.localScale.x, 2);
    }

    [Fact]
    public void GibsTaperAndDetachSparksStopAndEffectsExpire()
    {
        Ready();
        Hit("Blue", "Red", 20);
        float made = Time.time;
        GameObject gibs = GameObject.Find("Gibs(Clone)");
        Application.Frame();
        // One frame after the hit the gibs emit 800 to 1000, and by 0.3 s they are no longer
        // parented to a player.
        Assert.InRange(gibs.GetComponent<ParticleSystem>().emissionRate, 800, 1000);
        Run(0.3f);
        Assert.Null(gibs.transform.parent);
        Place("Yellow", 10, 0.8f).velocity = new Vector2(0, -10);
        Application.Frame();
        Application.Frame();
        GameObject sparks = GameObject.Find("Sparks(Clone)");
        // Sliding along the floor keeps the sparks fed until their second is up.
        Get<Rigidbody2D>("Yellow").velocity = new Vector2(8, 0);
        Run(1.05f);
        Assert.Equal(0, sparks.GetComponent<ParticleSystem>().emission.rate);
        // Lifting Yellow to y 5 ends the contact, so the sparks detach and are gone 1.05 s later.
        Place("Yellow", 10, 5);
        Application.Frame();
        Assert.Null(sparks.transform.parent);
        Run(1.05f);
        Assert.False(sparks);
        // The gibs are gone by 5.1 s after they were made.
        Run(made + 5.1f - Time.time);
        Assert.False(gibs);
    }

    [Fact]
    public void PlayerWithAnUnknownNameIsReported()
    {
        Load();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            UnityEngine.Object.Instantiate(Resources.Load("Player"));
            Application.Frame();
        }
        finally
        {
            // Restored in finally, so a throw during Instantiate or Frame still leaves the console
            // as it was for later tests.
            Console.SetOut(console);
        }
        // PlayerMovement and PlayerScoring each report it.
        Assert.Equal(3, log.ToString().Split("There is a player script on something that's not a player").Length);
    }
}
