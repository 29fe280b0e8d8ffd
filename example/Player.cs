// Plays the Unity player's part: builds each scene's objects from the real scripts, loads "Menu", then
// turns typed commands into button, mouse and physics events and prints what is seen and heard.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game from typed commands in place of the Unity player. Start installs Build as the
/// scene builder, loads Menu and runs one frame; Build then makes each scene's GameObjects and
/// wires their script fields as a scene file would. Run turns one command into a public method call
/// on the current canvas, mouse messages plus a pointer position, or a pair of collision messages,
/// then advances time through Time.Pass and returns Describe's one-line report. The dragged ball is
/// kept in a static field from its first drag until release, so a release only acts after a drag.
/// </summary>
public static class Player
{
    /// <summary>
    /// Name last passed to Build; Describe prints it and the tests compare it after a load.
    /// </summary>
    public static string scene;

    /// <summary>
    /// Ball grabbed by the first drag; null when nothing is held. Start clears it, since static
    /// state outlives a restart.
    /// </summary>
    static Ball held;

    public static void Main()
    {
        Start();
        string line;
        // quitRequested is tested before the next line is read, so a command typed after a quit is
        // never run.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    // Sets the scene builder, loads "Menu" and runs its first frame.
    public static void Start()
    {
        // Numbers are parsed and printed with a dot whatever the machine's culture, so "wait 2.2"
        // means 2.2 seconds.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.builder = Build;
        SceneManager.LoadScene("Menu");
        held = null;
        // Pass(0) still runs one frame, because Pass runs at least one, so Menu's Start methods
        // have run before the first command.
        Time.Pass(0);
    }

    // Runs one command, then a frame (or the time that wait names), and tells what is seen and heard.
    public static string Run(string command)
    {
        // Runs of spaces collapse; an empty command gives verb "" and ends in the unknown-command
        // reply.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        float x = 0, y = 0;
        // The menu scene has a MainMenu canvas, the levels a UI_Controller; the cast gives both
        // sides of ?? one type.
        MonoBehaviour canvas = Object.FindObjectOfType<MainMenu>() ?? (MonoBehaviour)Object.FindObjectOfType<UI_Controller>();
        // Only public, parameterless instance methods declared on the canvas's own class can be
        // clicked, so "click StartCoroutine" or a misspelt name falls through to the
        // unknown-command reply.
        if (verb == "click" && words.Length == 2 && canvas.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) is MethodInfo method)
        {
            method.Invoke(canvas, null);
        }
        else if (verb == "drag" && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y))
        {
            // Only the first drag grabs: the first enabled Ball among active objects, in creation
            // order, gets OnMouseDown; later drags just move the pointer. If no ball qualifies,
            // held stays null and the pointer still moves.
            if (held == null)
            {
                held = Object.FindObjectsOfType<Ball>().FirstOrDefault(b => b.enabled);
                held?.gameObject.SendMessage("OnMouseDown");
            }
            // The pointer is set after OnMouseDown, so the ball reads the new position in the
            // frame run below.
            Input.mousePosition = new Vector3(x, y, 0);
        }
        else if (verb == "release" && words.Length == 1 && held != null)
        {
            // Without a held ball, "release" falls to the unknown-command reply and no frame runs.
            held.gameObject.SendMessage("OnMouseUp");
            held = null;
        }
        else if (verb == "hit" && words.Length == 4 && Find(words[1]) is GameObject a && Find(words[2]) is GameObject b && Number(words[3], out x))
        {
            // Each side is told the other hit it, with the speed as the x of relativeVelocity;
            // "hit Ball1 Wood3 0.5" gives Ball1 a collision with Wood3 and Wood3 one with Ball1,
            // both at (0.5, 0).
            a.SendMessage("OnCollisionEnter2D", Touch(b, x));
            b.SendMessage("OnCollisionEnter2D", Touch(a, x));
        }
        else if (!(verb == "wait" && words.Length == 2 && Number(words[1], out x)))
        {
            // A rejected command returns before Time.Pass, so no frame passes.
            return "unknown command, or nothing to act on: " + command;
        }
        // "wait 2.2" runs 110 frames of 0.02 s; every other command runs one frame.
        Time.Pass(verb == "wait" ? x : 0);
        return Describe();
    }

    // What physics tells one side of a hit.
    static Collision2D Touch(GameObject other, float speed)
    {
        // collider is the other object's first Collider2D, or null if it has none.
        return new Collision2D { gameObject = other, collider = other.GetComponent<Collider2D>(), relativeVelocity = new Vector2(speed, 0) };
    }

    static bool Number(string word, out float number)
    {
        // Parses with the invariant culture that Start sets.
        return float.TryParse(word, out number);
    }

    public static GameObject Find(string name)
    {
        // Matches the exact name among active GameObjects still in the scene; gives null for an
        // inactive or destroyed object, which the tests read as not shown.
        return Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name);
    }

    static string Describe()
    {
        // Objects appear in creation order; one whose renderer is off is marked hidden, and the
        // held ball adds its position, e.g. "Ball1 at 1.5,0".
        string objects = string.Join(", ", Object.FindObjectsOfType<GameObject>().Select(g =>
        {
            string seen = g.GetComponent<Renderer>()?.enabled == false ? g.name + " hidden" : g.name;
            return held?.gameObject == g ? $"{seen} at {held.rb.position.x:0.##},{held.rb.position.y:0.##}" : seen;
        }));
        AudioManager audio = Object.FindObjectOfType<AudioManager>();
        // Names only the sounds whose source reports isPlaying, e.g. "playing: Theme".
        string sounds = string.Join(", ", audio.sounds.Where(s => s.source.isPlaying).Select(s => s.name));
        return $"{scene} at {Time.time:0.00} s | {objects} | playing: {sounds}";
    }

    // Makes the objects of a scene, as its scene file would.
    static void Build(string name)
    {
        // Any name other than "Menu" builds the same level layout, so Level_1, Level_2 and Level_3
        // look alike here.
        scene = name;
        if (name == "Menu")
        {
            AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            // Six named sounds, each with a new clip at volume 1 and pitch 1.
            audio.sounds = new[] { "Menu", "Theme", "Choque", "EnemyDeath", "LevelFailed", "LevelComplete" }
                .Select(s => new Sound { name = s, clip = new AudioClip(), volume = 1, pitch = 1 }).ToArray();
            MainMenu menu = new GameObject("Canvas").AddComponent<MainMenu>();
            menu.panel_Instrucciones = new GameObject("Instrucciones");
            return;
        }
        UI_Controller ui = new GameObject("Canvas").AddComponent<UI_Controller>();
        ui.ui_Panel = new GameObject("PausePanel");
        ui.winPanel = new GameObject("WinPanel");
        ui.losePanel = new GameObject("LosePanel");
        ui.button = new GameObject("PauseButton");

        // One hook body at the origin, shared by all three balls.
        Rigidbody2D hook = new GameObject("Hook").AddComponent<Rigidbody2D>();
        Ball[] balls = new Ball[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject ball = new GameObject("Ball" + (i + 1));
            ball.tag = "Player";
            balls[i] = ball.AddComponent<Ball>();
            balls[i].rb = ball.AddComponent<Rigidbody2D>();
            balls[i].hook = hook;
            balls[i].bola = ball.AddComponent<Renderer>();
            ball.AddComponent<SpringJoint2D>();
            ball.AddComponent<Collider2D>();
            // Only Ball1 starts active; Ball1 points to Ball2 and Ball2 to Ball3, and Ball3 has no
            // next ball.
            ball.SetActive(i == 0);
        }
        balls[0].nextBall = balls[1].gameObject;
        balls[1].nextBall = balls[2].gameObject;

        // Three star renderers, shared by every enemy.
        Renderer[] stars = Enumerable.Range(1, 3).Select(i => new GameObject("Star" + i).AddComponent<Renderer>()).ToArray();
        GameObject poof = new GameObject("Poof");
        // Poof is a prototype kept inactive; its AnimController points at Poof itself, and the
        // Instantiate stub remaps that field to each clone.
        poof.AddComponent<AnimController>().personaje = poof;
        poof.SetActive(false);
        for (int i = 1; i <= 3; i++)
        {
            // Each of the three rounds makes Enemy i and Wood i, the wood tagged "Structure" and
            // both with a collider.
            GameObject enemyObject = new GameObject("Enemy" + i);
            Enemy enemy = enemyObject.AddComponent<Enemy>();
            enemy.deathEffect = poof;
            enemy.star = stars[0];
            enemy.star_1 = stars[1];
            enemy.star_2 = stars[2];
            enemyObject.AddComponent<Collider2D>();
            GameObject wood = new GameObject("Wood" + i);
            wood.tag = "Structure";
            wood.AddComponent<Structures>();
            wood.AddComponent<Collider2D>();
        }
    }
}
