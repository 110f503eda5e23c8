// Does the Unity engine's part and no more: builds the scenes, runs frames on standard input, fires
// the triggers and prints what the level shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Program
{
    /// <summary>
    /// Every lookup searches this list. BuildMenu and BuildLevel clear and refill it, so objects
    /// from an earlier scene drop out of Find and Frame.
    /// </summary>
    public static List<GameObject> scene = new();
    /// <summary>
    /// started holds objects that have already been sent Start, so each gets it once. touching
    /// holds the (a, b) pairs that were within range last frame, so enter and exit messages fire
    /// only when that changes.
    /// </summary>
    static HashSet<object> started = new(), touching = new();
    /// <summary>
    /// frames is never reset, so Time.time keeps rising across scene rebuilds and test runs.
    /// </summary>
    static int frames;

    static Program()
    {
        SceneManager.sceneLoading += index =>
        {
            // The handler reads Play, Quit and Loading before rebuilding, so it expects the menu
            // to be loaded; Find throws if they are gone.
            bool buttons = Find("Play").activeSelf || Find("Quit").activeSelf;
            Console.WriteLine($"load scene {index}, buttons shown: {buttons}, loading shown: {Find("Loading").activeSelf}");
            // Index 1 builds the level; any other index rebuilds the menu.
            if (index == 1) BuildLevel();
            else BuildMenu();
        };
    }

    static void Main()
    {
        Application.quitting += () => Environment.Exit(0);
        var menu = BuildMenu();
        string line;
        // Input is read until it ends. "play" and "quit" always go to the menu built here, and
        // every other line runs frames.
        while ((line = Console.ReadLine()) != null)
        {
            if (line == "play") menu.LoadLevel(1);
            else if (line == "quit") menu.QuitLevel();
            else Run(line);
        }
    }

    /// <summary>
    /// First throws on a missing name, and with duplicate names the earliest one added wins.
    /// </summary>
    public static GameObject Find(string name) => scene.First(obj => obj.name == name);

    static GameObject Add(string name, bool collider, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        obj.transform.localPosition = new Vector3(x, y, z);
        // Only objects with a Collider are tested for triggers in Frame.
        if (collider) obj.AddComponent<Collider>();
        scene.Add(obj);
        return obj;
    }

    /// <summary>
    /// Each clip lasts 0.5 s, so at 1/60 s a frame, AudioSource reports it playing for about 30
    /// frames after Play.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => names.Select(name => new AudioClip(name, 0.5f)).ToArray();

    public static MenuUI BuildMenu()
    {
        scene.Clear();
        var menu = Add("Menu", false).AddComponent<MenuUI>();
        menu.buttons = new[] { Add("Play", false), Add("Quit", false) };
        menu.loadingText = Add("Loading", false);
        menu.loadingText.SetActive(false);
        return menu;
    }

    public static void BuildLevel()
    {
        scene.Clear();
        var player = Add("Player", true).AddComponent<Player>();
        player.footstepAudioClips = Clips("gravel1", "gravel2", "gravel3", "gravel4", "metal1", "metal2", "metal3", "metal4");
        // The radio starts inactive at z=7, two units past radioPoint at z=5, and the player
        // stands at the origin.
        player.radio = Add("Radio", true, 0, 0, 7);
        player.radio.tag = "Radio";
        player.radio.AddComponent<Radio>();
        player.radio.SetActive(false);
        // The Door has no collider, so it takes part in no triggers.
        player.gameObject.AddComponent<AnimationTest>().test = Add("Door", false, 5).AddComponent<Animator>();
        player.gameObject.AddComponent<MeshCollider>();
        Add("radioPoint", true, 0, 0, 5);
        var speaker = Add("Speaker", true, 0, 0.5f, 7);
        speaker.AddComponent<AudioSource>();
        speaker.AddComponent<AudioSwitch>().audioClips = Clips("song1", "song2");
        var ambience = Add("Ambience", false);
        ambience.AddComponent<AudioSource>();
        ambience.AddComponent<SoundSwitcher>().audioClips = Clips("wind");
        Add("FinishLine", true, 4).tag = "Finish";
        Add("Wall", true, -4).tag = "Enviro";
    }

    /// One frame of 1/60 s: Start and Update on the active objects, then the triggers.
    public static void Frame()
    {
        Time.deltaTime = 1f / 60;
        // The first frame sets time to 1/60, and each later frame adds 1/60.
        Time.time = ++frames / 60f;
        // The snapshot lets an Update rebuild the scene without breaking this loop. activeSelf is
        // checked lazily, so an object that an earlier object enables in this frame still runs
        // now.
        foreach (var obj in scene.ToArray().Where(obj => obj.activeSelf))
        {
            if (started.Add(obj)) obj.SendMessage("Start");
            obj.SendMessage("Update");
        }
        // Bodies are gathered after every Update, so the distances use this frame's moves.
        var bodies = scene.Where(obj => obj.GetComponent<Collider>() != null).ToList();
        for (int i = 0; i < bodies.Count; i++)
        {
            for (int j = i + 1; j < bodies.Count; j++)
            {
                GameObject a = bodies[i], b = bodies[j];
                var d = a.transform.localPosition - b.transform.localPosition;
                // The test is squared distance under 1. For example, (0,0,4.2) against (0,0,5)
                // gives 0.64, so they touch. Deactivating either object ends the touch and sends
                // an exit.
                bool touch = a.activeSelf && b.activeSelf && d.x * d.x + d.y * d.y + d.z * d.z < 1;
                // Add fails for a pair that is already touching, and Remove fails for a pair that
                // wasn't, so both cases skip. The tuple stays the same only while the list order
                // is stable.
                if (touch ? !touching.Add((a, b)) : !touching.Remove((a, b))) continue;
                string message = touch ? "OnTriggerEnter" : "OnTriggerExit";
                a.SendMessage(message, b.GetComponent<Collider>());
                b.SendMessage(message, a.GetComponent<Collider>());
            }
        }
    }

    /// One input line: W A S D held throughout, x=N and y=N mouse on the first frame, a count of frames.
    public static void Run(string line)
    {
        // A word that fails to parse leaves count at 0, hence the reset. The last number wins, so
        // "W 60" runs 60 frames but "60 W" runs one.
        int count = 1;
        // Keys apply only to the line that names them, so an empty line releases all keys.
        Input.keys.Clear();
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (word.StartsWith("x=")) Input.mouseX = float.Parse(word[2..]);
            else if (word.StartsWith("y=")) Input.mouseY = float.Parse(word[2..]);
            else if (!int.TryParse(word, out count))
            {
                count = 1;
                Input.keys.UnionWith(word.ToUpper().Where("WASD".Contains).Select(c => Enum.Parse<KeyCode>(c.ToString())));
            }
        }
        for (int i = 0; i < count; i++)
        {
            Frame();
            // Mouse movement applies to the first frame only, whatever the count.
            Input.mouseX = Input.mouseY = 0;
        }
        // The report needs the level scene, because Find throws if the Player is absent.
        var player = Find("Player").transform;
        var radio = Find("Radio");
        string height = radio.activeSelf ? radio.transform.localPosition.y.ToString("0.00") : "off";
        Console.WriteLine($"at {Show(player.localPosition)} angles {Show(player.localEulerAngles)} step {Playing("Player")} radio {height} speaker {Playing("Speaker")} ambience {Playing("Ambience")} check {Find("Door").GetComponent<Animator>().GetBool("Check")}");
    }

    // Adding 0 shows -0 as 0.
    static string Show(Vector3 v) => $"({v.x + 0:0.##}, {v.y + 0:0.##}, {v.z + 0:0.##})";

    public static string Playing(string name)
    {
        var source = Find(name).GetComponent<AudioSource>();
        return source.isPlaying ? source.clip.name : "-";
    }
}
