// The example host: it does the engine host's part. It places the game's own scripts on objects as
// the scene files would, runs the frame loop of the engine stand-in, reads the player's input from
// standard input and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each token in this table marks a key as held for every frame of its line; "lmb" and "rmb"
    /// stand for Mouse0 and Mouse1, which GetMouseButton(0) and GetMouseButton(1) read as the left
    /// and right buttons.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        { "shift", KeyCode.LeftShift }, { "alt", KeyCode.LeftAlt }, { "enter", KeyCode.Return },
        { "m", KeyCode.M }, { "lmb", KeyCode.Mouse0 }, { "rmb", KeyCode.Mouse1 }
    };
    /// <summary>
    /// Each letter sets one axis to plus or minus one, and an axis not named on a line reads 0. W
    /// and S write the same key of Engine.axes, so on "5 W S" the later word wins and Vertical is
    /// -1.
    /// </summary>
    static readonly Dictionary<string, (string axis, float value)> moves = new Dictionary<string, (string, float)>
    {
        { "W", ("Vertical", 1) }, { "S", ("Vertical", -1) }, { "D", ("Horizontal", 1) }, { "A", ("Horizontal", -1) }
    };

    /// <summary>
    /// Loading happens once at start, from the first argument or "menu". Lines are then read until
    /// input ends or a frame calls Application.Quit, and a state report follows each line that
    /// parses.
    /// </summary>
    public static void Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "menu";
        if (!Load(scene))
        {
            Console.WriteLine("no scene " + scene + ": menu, world or gameover");
            return;
        }
        string line;
        while (!Engine.quitAsked && (line = Console.ReadLine()) != null)
        {
            // Only a '#' in the very first column marks a comment; " #x" reaches Play, fails to
            // parse as a frame count and prints "cannot read".
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            if (Play(line)) Report();
            else Console.WriteLine("cannot read: " + line);
        }
    }

    /// <summary>
    /// Clear runs before the name is checked, so an unknown name still leaves the scene empty. Main
    /// then stops, and Play only passes "menu" or "world".
    /// </summary>
    static bool Load(string scene)
    {
        Engine.Clear();
        if (scene == "menu") Menu();
        else if (scene == "world") World();
        else if (scene == "gameover") new GameObject("Game Over").AddComponent<GameOver>();
        else return false;
        return true;
    }

    /// <summary>
    /// Level 0: the main menu, its wallpaper and the six lines of directions, hidden.
    /// </summary>
    public static MainMenu Menu()
    {
        var menu = new GameObject("Main Menu").AddComponent<MainMenu>();
        menu.MySkin = new GUISkin();
        menu.Wallpaper = new GameObject("Wallpaper").AddComponent<GUITexture>();
        var lines = menu.stringToEdit.Split('\n');
        // Index 0 stays null so that texts[n] matches DirectionsN.
        var texts = new GUIText[7];
        for (int i = 1; i < texts.Length; i++)
        {
            texts[i] = new GameObject("Directions" + i).AddComponent<GUIText>();
            texts[i].text = lines[i].Trim();
            // Engine.Step records only enabled behaviours as drawn labels, so these lines stay out
            // of the report until a script enables them.
            texts[i].enabled = false;
        }
        menu.Directions1 = texts[1];
        menu.Directions2 = texts[2];
        menu.Directions3 = texts[3];
        menu.Directions4 = texts[4];
        menu.Directions5 = texts[5];
        menu.Directions6 = texts[6];
        return menu;
    }

    /// <summary>
    /// Level 1: the arena. The player stands at the centre facing +z, ten cows stand around it,
    /// the crate behind it, the gates to level 2 and to the win screen to its right and left, and
    /// the wolf far ahead on the right.
    /// </summary>
    public static void World()
    {
        // The tag is what Camera.mainCamera searches for, and Report prints a camera line only
        // when one is found.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var player = Character("Player", "Player", 0, 0);
        player.AddComponent<PlayerInput>();
        player.AddComponent<AudioSource>();
        new GameObject("Hand") { tag = "sword_follow" };
        new GameObject("Right Arm") { tag = "Right Arm" };
        new GameObject("Sword").AddComponent<SwordAnimation>();
        new GameObject("Shield").AddComponent<ShieldAnimation>();
        var bar = new GameObject("HUD").AddComponent<HealthBar>();
        bar.progressBarEmpty = new Texture2D { name = "health bar empty" };
        bar.progressBarFull = new Texture2D { name = "health bar full" };

        // At (10, 35) the wolf is 35 ahead of the player and 10 to its right.
        Wolf(10, 35);
        for (int i = 0; i < 10; i++)
        {
            // The cows sit 36 degrees apart on a circle of radius 3. For i = 0 the angle is 0 and
            // the cow stands at (0, 3), straight ahead; for i = 1 it stands near (1.76, 2.43).
            float angle = i * 36 * (float)Math.PI / 180;
            Cow("Cow" + i, 3 * (float)Math.Sin(angle), 3 * (float)Math.Cos(angle));
        }

        var crate = new GameObject("Crate") { tag = "Destructible" };
        crate.transform.position = new Vector3(0, 0, -1.5f);
        // The default radius of 0.5 makes the crate a sphere that Physics.Raycast can hit.
        crate.AddComponent<Collider>();
        crate.AddComponent<Destructible>();
        var clips = crate.AddComponent<Animation>();
        clips.AddClip("crack", 0.5f);
        clips.AddClip("break", 0.5f);
        new GameObject("Door").AddComponent<DoorOpen>();
        // Each gate's trigger has radius 1 and the player's controller 0.5, so the player enters a
        // gate once its centre is within 1.5 of x = ±6.
        Gate<LoadLevel2>("Gate to level 2", 6);
        Gate<LoadWin>("Gate to the win screen", -6);
    }

    /// <summary>
    /// A character as the arena's prefabs make one: body, health, combat, movement, animations and
    /// blood.
    /// </summary>
    public static GameObject Character(string name, string tag, float x, float z)
    {
        var body = new GameObject(name) { tag = tag };
        body.transform.position = new Vector3(x, 0, z);
        // CharacterController is a Collider, so every character can be hit by a raycast and can
        // set off gate triggers.
        body.AddComponent<CharacterController>();
        body.AddComponent<StatusManager>();
        body.AddComponent<CombatSystem>();
        body.AddComponent<CharacterMovement>();
        var clips = body.AddComponent<Animation>();
        // These five names are the only clips a character has, and the stub's CrossFade looks
        // clips up by name.
        foreach (var clip in new[] { "idle", "walk", "run", "attack1", "defend" }) clips.AddClip(clip, 1.0f);
        body.AddComponent<ParticleSystem>();
        body.AddComponent<BloodSpray>();
        return body;
    }

    public static GameObject Wolf(float x, float z)
    {
        var wolf = Character("Wolf", "Enemy", x, z);
        wolf.AddComponent<WolfAI>();
        wolf.GetComponent<CharacterMovement>().moveSpeed = 5.0f;
        wolf.GetComponent<CombatSystem>().ragdoll = Ragdoll("Wolf ragdoll");
        return wolf;
    }

    /// <summary>
    /// A slow, big cow that a few blows kill.
    /// </summary>
    public static GameObject Cow(string name, float x, float z)
    {
        var cow = Character(name, "Enemy", x, z);
        cow.AddComponent<CowAI>();
        cow.GetComponent<StatusManager>().maxHealthLevel = 60;
        cow.GetComponent<CharacterMovement>().moveSpeed = 1.0f;
        // A radius of 1, twice the default 0.5, widens both the cow's raycast target and its
        // trigger reach.
        cow.GetComponent<CharacterController>().radius = 1.0f;
        cow.GetComponent<CombatSystem>().ragdoll = Ragdoll("Cow ragdoll");
        return cow;
    }

    /// <summary>
    /// Engine.Prefab takes the new object back out of the scene, so the ragdoll gets no frames and
    /// is never reported; Instantiate only copies it.
    /// </summary>
    public static GameObject Ragdoll(string name)
    {
        var body = new GameObject(name);
        body.AddComponent<Rigidbody>();
        body.AddComponent<KillForce>();
        Engine.Prefab(body);
        return body;
    }

    /// <summary>
    /// T needs a public parameterless constructor only to satisfy AddComponent&lt;T&gt;'s
    /// constraint.
    /// </summary>
    public static void Gate<T>(string name, float x) where T : MonoBehaviour, new()
    {
        var gate = new GameObject(name);
        gate.transform.position = new Vector3(x, 0, 0);
        var trigger = gate.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = 1.0f;
        gate.AddComponent<T>();
    }

    /// <summary>
    /// Runs a line "N [token ...]": N frames with those inputs.
    /// </summary>
    static bool Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Zero frames is allowed: the inputs are set and a report is printed, but no frame runs
        // and any click is dropped.
        if (!int.TryParse(words[0], out int frames) || frames < 0) return false;
        // Input is cleared on each line, so keys and axes last only as long as their line. A key
        // named on two lines in a row stays held, and GetKeyDown fires only on the first frame it
        // appears.
        Engine.held.Clear();
        Engine.axes.Clear();
        Vector2? click = null;
        foreach (var word in words.Skip(1))
        {
            string[] xy = word.StartsWith("click=") ? word.Substring(6).Split(',') : null;
            // The first form that matches a word is used, and any word that fits none rejects the
            // whole line before a single frame runs, e.g. "30 W shift click=512,300".
            if (keys.TryGetValue(word, out KeyCode key)) Engine.held.Add(key);
            else if (moves.TryGetValue(word, out var move)) Engine.axes[move.axis] = move.value;
            else if (word.StartsWith("turn=") && Number(word.Substring(5), out float turn)) Engine.axes["Mouse X"] = turn;
            else if (word.StartsWith("look=") && Number(word.Substring(5), out float look)) Engine.axes["Mouse Y"] = look;
            else if (xy != null && xy.Length == 2 && Number(xy[0], out float x) && Number(xy[1], out float y)) click = new Vector2(x, y);
            else return false;
        }
        for (int i = 0; i < frames && !Engine.quitAsked; i++)
        {
            // The click is set only before the first frame, and Step clears it at the end of that
            // frame, so it reaches a single frame's OnGUI.
            if (i == 0) Engine.click = click;
            Engine.Step();
            object level = Engine.levelAsked;
            // The request is cleared after each frame, so a level is loaded between frames. The
            // frames left on the line then run in the new scene with the same input.
            Engine.levelAsked = null;
            // levelAsked is a boxed object, so "is 0" matches only LoadLevel(0); a level asked for
            // by name never matches and gets the message.
            if (level is 0) Load("menu");
            else if (level is 1) Load("world");
            else if (level != null) Console.WriteLine("level " + level + " is not in this example; play goes on here");
        }
        return true;
    }

    static bool Number(string text, out float value)
    {
        // The invariant culture makes "0.5" parse the same on any system locale, and
        // NumberStyles.Float also accepts a sign and an exponent.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Report()
    {
        Console.WriteLine(FormattableString.Invariant($"time {Time.time:0.00}"));
        if (Camera.mainCamera != null)
        {
            Vector3 eye = Camera.mainCamera.transform.position, aim = Camera.mainCamera.transform.forward;
            Console.WriteLine(FormattableString.Invariant(
                $"  camera at ({eye.x:0.0}, {eye.y:0.00}, {eye.z:0.0}) looking ({aim.x:0.00}, {aim.y:0.00}, {aim.z:0.00})"));
        }
        foreach (var o in Engine.objects)
        {
            var status = o.GetComponent<StatusManager>();
            // Only characters, objects with a Rigidbody such as spawned ragdolls, and the crate
            // are listed, each by x and z.
            if (status == null && o.GetComponent<Rigidbody>() == null && o.GetComponent<Destructible>() == null) continue;
            Vector3 at = o.transform.position;
            Console.WriteLine(FormattableString.Invariant($"  {o.name} at ({at.x:0.0}, {at.z:0.0})") +
                (status != null ? " health " + status.Health : ""));
        }
        // GUIDraw is a record, so Distinct merges draws that are equal in kind, text and rect, and
        // draws without text are left out.
        foreach (var draw in Engine.drawn.Where(d => !string.IsNullOrEmpty(d.text)).Distinct())
        {
            Console.WriteLine("  " + draw.kind + ": " + draw.text + (draw.kind == "texture" ? ", " + draw.rect.width + " wide" : ""));
        }
        foreach (var entry in Engine.log) Console.WriteLine("  > " + entry);
        // Clearing the log after printing means each report shows only what happened since the
        // last one.
        Engine.log.Clear();
    }
}
