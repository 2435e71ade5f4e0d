// The example start: it does the engine's part that Unity's scene files and player would do.
// It lays out the four scenes in code, with the scripts' fields set as the editor would, then reads
// commands (frames N, key K, click/hover/leave NAME, show) and runs frames on the stand-in engine.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Register has to run before Load(0), since Load calls the builder stored for that scene, and
    /// log is set first so the opening "scene 0" line is printed. The loop ends when a script's
    /// Application.Quit sets Engine.quit, or when input runs out.
    /// </summary>
    public static void Main()
    {
        Register();
        Engine.log = Console.WriteLine;
        Engine.Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Register()
    {
        Engine.builders[0] = Menu;
        Engine.builders[1] = Game;
        Engine.builders[2] = Credits;
        Engine.builders[3] = GameOver;
    }

    public static void Run(string line)
    {
        // Splitting at the first space only keeps the rest as one argument, so "click Play Button"
        // names "Play Button"; an empty line leaves words[0] empty and ends at the unknown-command
        // message.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        var mouse = words[0] == "click" ? "OnMouseDown" : words[0] == "hover" ? "OnMouseEnter" : words[0] == "leave" ? "OnMouseExit" : null;
        if (words[0] == "frames" && int.TryParse(arg, out var n))
            for (var i = 0; i < n; i++) Engine.Frame();
        else if (words[0] == "key" && Enum.TryParse(arg, out KeyCode key) && char.IsLetter(arg[0]))
        {
            // Enum.TryParse runs before arg[0] is read, so an empty argument is refused without an
            // index error. The letter test refuses numeric text that TryParse accepts, such as
            // "key 3", which would give F. Parsing is case-sensitive, so "key a" is unknown.
            Input.Press(key);
            // Frame clears the pressed keys at its end, so GetKeyDown sees this key during exactly
            // this one frame.
            Engine.Frame();
        }
        else if (mouse != null && GameObject.Find(arg) is GameObject target)
        {
            // Find searches only the live scene, so prefabs cannot be targeted. The frame that
            // follows lets a scene load or destruction queued by the handler take effect before
            // the next command.
            Engine.Send(target, mouse);
            Engine.Frame();
        }
        else if (mouse != null) Console.WriteLine("no object named " + arg + " in the scene");
        else if (line.Trim() == "show") Show();
        else Console.WriteLine("unknown command: " + line + " (frames N, key K, click NAME, hover NAME, leave NAME, show)");
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.level + " holds:");
        foreach (var g in Engine.scene)
        {
            var p = g.transform.position;
            var s = g.transform.localScale;
            var line = $"  {g.name} ({F(p.x)}, {F(p.y)}) scale ({F(s.x)}, {F(s.y)}, {F(s.z)})";
            if (g.GetComponent<Text>() is Text text) line += $" text \"{text.text}\"";
            if (g.GetComponent<Animator>() is Animator animator && animator.triggers.Count > 0)
            {
                line += " triggers " + string.Join(", ", animator.triggers);
                // Clearing after printing makes each show list only the triggers set since the
                // previous show.
                animator.triggers.Clear();
            }
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Invariant culture keeps a decimal point in any host locale, so 3.1f prints as "3.10".
    /// </summary>
    static string F(float v) => v.ToString("0.00", CultureInfo.InvariantCulture);

    static void Menu()
    {
        Bobbing<MenuTitleController>("Title", 2);
        Button<PlayButton>("PlayButton", 0, 3, "playText");
        Button<CreditsButton>("CreditsButton", -1.5f, 3.5f, "creditsText");
        Button<ExitButton>("ExitButton", -3, 3.3f, "exitText");
    }

    static void Credits()
    {
        Bobbing<CreditsTextController>("CreditsText", 0);
        Button<BackButton>("BackButton", -3.5f, 3);
    }

    static void GameOver()
    {
        Bobbing<GameOverTextController>("GameOverText", 2);
        Button<RestartButton>("RestartButton", -1.5f, 3.9f);
        Button<MenuButton>("MenuButton", -3, 3);
    }

    static void Game()
    {
        var camera = Make("Main Camera", 0, 0);
        var game = camera.AddComponent<GameController>();
        game.gO = camera;
        game.hp = 5;
        game.Back = Make("Back", 0, 0);
        Body(game.Back, 0);
        var back = game.Back.AddComponent<BackgroundController>();
        // Prefab takes Back out of the scene, so the tile plays only through copies. Instantiate
        // points any public field that names an object inside the copied tree at its copy, so
        // fields naming the prefab itself come to name each new copy.
        back.gO = back.Back = Engine.Prefab(game.Back);
        game.scoreText = Make("ScoreText", 0, 4);
        game.scoreText.AddComponent<Text>().text = "Score: 0";
        for (var i = 1; i <= 4; i++)
        {
            Set(game, "HP" + i, Make("HP" + i, -9 + i, 4, .05f, .05f, 1));
            // A barrier, the jump trigger ahead of it that meets the player first, and the tall score
            // trigger behind it, which a jumping player passes in the air.
            var barrier = Make("Barrier" + i, 0, 0);
            Box(barrier, 1, 2, true);
            // A body with gravity 0 keeps its height and moves only by its velocity. Having a body
            // also stops the barrier counting as ground, since Physics rests falling bodies only
            // on solid colliders without one.
            Body(barrier, 0);
            barrier.AddComponent<BarrierController>().gO = barrier;
            var jump = Make("JumpTrigger", -2, 0);
            Box(jump, 1, 2, true);
            Body(jump, 0);
            jump.AddComponent<JumpController>();
            // Parenting makes the triggers part of the barrier's copies. Instantiate shifts every
            // object of the tree by the same amount, so a copy placed at (10, -2.6) has its jump
            // trigger at (8, -2.6) and its score trigger at (12, -2.6).
            jump.transform.parent = barrier.transform;
            var score = Make("ScoreTrigger", 2, 0);
            Box(score, .5f, 20, true);
            Body(score, 0);
            score.AddComponent<ScoreAdder>().gO = score;
            score.transform.parent = barrier.transform;
            Set(game, "barrier" + i, Engine.Prefab(barrier));
        }
        var playerObject = Runner("Player", -5, "Player");
        var player = playerObject.AddComponent<PlayerController>();
        player.gO = playerObject;
        player.good = Popup<Destroy>("Good");
        player.wrong = Popup<Destroy>("Wrong");
        for (var i = 1; i <= 7; i++)
        {
            Set(player, "rune" + i, Engine.Prefab(Make("Rune" + i, 0, 0)));
            Set(player, "mem" + i, Popup<Destruction>("Memory" + i));
        }
        var enemy = Runner("Enemy1", -8, "Enemy");
        enemy.AddComponent<EnemyController>().gO = enemy;
        // The ground's top is at -3.6 + 1 = -2.6, so a runner of height 1 rests at -2.6 + 0.5 =
        // -2.1, where Runner places it. Because the overlap test is strict, a runner first sinks
        // by one gravity step and is then put back at -2.1.
        Box(Make("Ground", 0, -3.6f), 40, 2, false);
    }

    static GameObject Make(string name, float x, float y, float width = 1, float height = 1, float depth = 1)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y);
        g.transform.localScale = new Vector3(width, height, depth);
        return g;
    }

    static void Body(GameObject g, float gravity) => g.AddComponent<Rigidbody2D>().gravityScale = gravity;

    static void Box(GameObject g, float width, float height, bool trigger)
    {
        var box = g.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    // Sets a script's field by its name, as the editor's inspector does.
    static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    static void Bobbing<T>(string name, float y) where T : MonoBehaviour, new()
    {
        var g = Make(name, 0, y);
        Body(g, 0);
        // T must declare a public field named gameObject. Component's own gameObject link is
        // internal, so GetField would not find it, would return null, and SetValue would then
        // throw.
        Set(g.AddComponent<T>(), "gameObject", g);
    }

    static void Button<T>(string name, float y, float width, string label = null) where T : MonoBehaviour, new()
    {
        var g = Make(name, 0, y, width);
        var script = g.AddComponent<T>();
        Set(script, "gameObject", g);
        Set(script, "audio", g.AddComponent<AudioSource>());
        if (label != null) Set(script, label, Make(name + "Label", 0, y, .05f, .05f, .05f));
    }

    // The player or an enemy: standing on the ground, with an animator and a body that falls.
    static GameObject Runner(string name, float x, string tag)
    {
        var g = Make(name, x, -2.1f);
        g.tag = tag;
        g.AddComponent<Animator>();
        Body(g, 1);
        Box(g, 1, 1, false);
        return g;
    }

    // A pop-up or memory prefab whose script destroys it after a while.
    static GameObject Popup<T>(string name) where T : MonoBehaviour, new()
    {
        var g = Make(name, 0, 0);
        Set(g.AddComponent<T>(), "go", g);
        return Engine.Prefab(g);
    }
}
