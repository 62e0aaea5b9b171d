// The host's part: the game's scene as a Unity scene would hold it, built in code; the input lines
// that play it; and the status line that tells what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    AudioSource[] music;
    GameObject background, player, rocket;
    Animator intro;

    public Host() => Engine.Load(Build);

    void Build()
    {
        var camera = new GameObject("Main Camera");
        // Above the track, so that the pointer never reaches it.
        camera.transform.position = new Vector3(0, 10, -10);
        camera.AddComponent<Camera>();
        var manager = new GameObject("GameManager");
        camera.AddComponent<Loader>().gameManager = manager;
        var game = manager.AddComponent<GameManager>();

        // End (lost and won), menu, game: the order in which GameManager plays them.
        var audio = new GameObject("AudioManager");
        music = audio.AddComponent<AudioManager>().bgmusic =
            new[] { audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>() };

        game.StartScreen = new GameObject("StartScreen");
        var menu = game.StartScreen.AddComponent<MenuScreen>();
        background = menu.background = Child(game.StartScreen, "background");
        foreach (var shown in new[] { "newgame", "quit", "continue", "default" })
            Child(background, shown);
        // The menu's buttons, under the screen spots 400,300 (new game), 400,250 (continue) and 400,200 (quit).
        Box(Child(game.StartScreen, "newghover"), 400, 310, 0, 200, 40);
        Box(Child(game.StartScreen, "conthover"), 400, 260, 0, 200, 40);
        Box(Child(game.StartScreen, "quithover"), 400, 210, 0, 200, 40);

        game.IntroScreen = new GameObject("IntroScreen");
        intro = game.IntroScreen.AddComponent<Animator>();
        game.IntroScreen.AddComponent<SmashAnimation>().introAnim = intro;
        game.GameScreen = new GameObject("GameScreen");
        game.m_countdown = Child(game.GameScreen, "countdown");
        game.m_countdown.AddComponent<CountDown>().countdown = game.m_countdown.AddComponent<Text>();
        game.GameWonScreen = new GameObject("GameWonScreen");
        game.GameLostScreen = new GameObject("GameLostScreen");
        rocket = new GameObject("Rocket");
        var detector = new GameObject("LRDetector").AddComponent<LRDetector>();
        detector.m_smashThreshold = 0.5f;
        game.Player = detector.player = player = new GameObject("Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<CharacterControl>();
        player.AddComponent<CharacterScript>();
        player.AddComponent<CharacterJump>();
        player.AddComponent<CharaterMovementSwipe>();
        player.AddComponent<swiping>();
        // Steady mashing runs at about 30 and reaches the finish in some 75 of the countdown's 120 s.
        var run = player.AddComponent<VerticalMovement>();
        run.LRDetector = detector.gameObject;
        run.m_maxSpeed = 30;
        run.m_acceleration = 1;
        run.m_deceleration = 0.5f;
        player.AddComponent<PlayerCollisions>();
        player.AddComponent<RocketControl>().Rocket = rocket;
        var animation = player.AddComponent<PlayerAnimationManager>();
        animation.chara = Child(player, "sprite");
        animation.anim = animation.chara.AddComponent<Animator>();

        // The track, in the middle lane, and the finish across all lanes.
        Box(new GameObject("sticky") { tag = "sticky" }, 0, 0, 100);
        Box(new GameObject("static") { tag = "static" }, 0, 0, 160);
        Box(new GameObject("finish") { tag = "Won" }, 0, 0, 2142.51f, 10);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void Box(GameObject box, float x, float y, float z, float width = 1, float height = 1)
    {
        box.transform.position = new Vector3(x, y, z);
        box.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
    }

    // Runs one input line and gives the status line after it; a comment, a blank line or a line
    // that cannot be read gives none, and the last is named on standard error.
    public string Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return null;
        if (Step(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            return Status();
        Console.Error.WriteLine("cannot read: " + line);
        return null;
    }

    bool Step(string[] words)
    {
        var args = words.Skip(1).ToArray();
        float x = 0, y = 0;
        switch (words[0])
        {
            case "keys" when args.Length > 0 && args.All(Enum.GetNames<KeyCode>().Contains):
                // Each key is pressed in a frame of its own and let go in the next.
                foreach (var key in args)
                {
                    Input.PressKey(Enum.Parse<KeyCode>(key));
                    Frame();
                }
                Frame();
                return true;
            case "wait" when args.Length == 1 && Number(args[0], out x):
                for (int i = 0; i < Math.Round(x * 60); i++)
                    Frame();
                return true;
            case "mouse" or "click" when args.Length == 2 && Number(args[0], out x) && Number(args[1], out y):
                Input.mousePosition = new Vector3(x, y, 0);
                if (words[0] == "click")
                    Input.Click();
                Frame();
                return true;
            case "repeat" when args.Length > 1 && int.TryParse(args[0], out int times):
                for (int i = 0; i < times; i++)
                    if (!Step(args.Skip(1).ToArray()))
                        return false;
                return true;
        }
        return false;
    }

    static bool Number(string text, out float value) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static void Frame()
    {
        if (Application.isPlaying)
            Engine.Frame();
    }

    public string Status()
    {
        var game = GameManager.instance;
        var screen = new[] { game.StartScreen, game.IntroScreen, game.GameScreen, game.GameWonScreen, game.GameLostScreen }
            .FirstOrDefault(s => s.activeSelf);
        var playing = new[] { "end", "menu", "game" }.Where((_, i) => music[i].isPlaying).FirstOrDefault();
        var shown = Enumerable.Range(0, 4).Select(background.transform.GetChild).FirstOrDefault(c => c.gameObject.activeSelf);
        var state = player.GetComponent<PlayerAnimationManager>().anim.state;
        var position = player.transform.position;
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:F2} state={1} screen={2} music={3} menu={4} lane={5} x={6:F2} y={7:F2} z={8:F2} speed={9:F2} run={10} anim={11} countdown={12} rocket={13:F2} intro={14:F2}",
            Time.time, game.GetGameState(), screen?.name ?? "none", playing ?? "none", shown?.name ?? "none",
            player.GetComponent<CharaterMovementSwipe>().onCurrentLine, position.x, position.y, position.z,
            player.GetComponent<VerticalMovement>().m_speed, player.GetComponent<CharacterScript>().canRun,
            state?.Substring(state.LastIndexOf('.') + 1) ?? "none", game.m_countdown.GetComponent<Text>().text,
            rocket.transform.position.y, intro.speed);
    }
}
