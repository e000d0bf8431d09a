// The start: loads the scene into the engine stand-in and plays it with typed commands, in frames
// of 1/60 s of game time with no real-time waiting. What the game logs is printed as it happens.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    public const string Commands = "tap NAME | swipe left|right | key A|S | wait SECONDS | pause | resume | show | quit";

    /// <summary>Loads the scene and runs its first frame, where the scripts start.</summary>
    public static void Load()
    {
        Engine.Load(Scene.Build);
        // The skins window makes its buttons as copies; give them clear names.
        foreach (PlayerButton button in Engine.Objects.Select(o => o.GetComponent<PlayerButton>()).Where(b => b != null))
        {
            button.name = "Skin" + button.Number;
        }
        Engine.Frame();
    }

    /// <summary>Runs one command; false when the game should quit.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "tap": Say(Tap(argument)); break;
            case "swipe" when argument == "left" || argument == "right": Swipe(argument == "left"); break;
            case "key" when Enum.TryParse(argument, out KeyCode key): Key(key); break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds): Wait(seconds); break;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            case "show": Say(Show()); break;
            case "quit": return false;
            default: Say("unknown command; commands: " + Commands); break;
        }
        return true;
    }

    static void Say(string text) { if (text != null) Console.WriteLine(text); }

    public static void Quit() { PlayerPrefs.Save(); }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Frame();
    }

    /// <summary>The active object of that name, or "parent/name".</summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy &&
        (o.name == name || (o.transform.parent != null && o.transform.parent.name + "/" + o.name == name)));

    /// <summary>
    /// Presses and releases the left button a few frames apart over the object, at a point of it
    /// on the screen where it is the topmost button, so InputController routes it as a finger would.
    /// </summary>
    public static string Tap(string name)
    {
        Collider2D collider = Find(name)?.GetComponent<Collider2D>();
        if (collider == null || !collider.enabled) return name + ": no such button on the screen";
        Vector3? point = TapPoint(collider);
        if (point == null) return name + ": covered or off the screen";
        Input.SetMouse(true, false, point.Value);
        Wait(3 * Engine.FrameTime);
        Input.SetMouse(false, true, point.Value);
        Engine.Frame();
        return null;
    }

    static Vector3? TapPoint(Collider2D collider)
    {
        Bounds bounds = collider.bounds;
        float[] steps = { 0.5f, 0.3f, 0.7f, 0.1f, 0.9f };
        foreach (float fx in steps)
        {
            foreach (float fy in steps)
            {
                Vector3 screen = Camera.main.WorldToScreenPoint(bounds.min + new Vector3(bounds.size.x * fx, bounds.size.y * fy));
                bool onScreen = screen.x >= 0 && screen.y >= 0 && screen.x <= Screen.width && screen.y <= Screen.height;
                if (onScreen && Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(screen), 1 << collider.gameObject.layer) == collider) return screen;
            }
        }
        return null;
    }

    /// <summary>A touch that begins low on the screen, moves 200 px and ends; a phone also sends it as the mouse.</summary>
    public static void Swipe(bool left)
    {
        var start = new Vector2(Screen.width / 2f, Screen.height * 0.2f);
        var end = start + new Vector2(left ? -200 : 200, 0);
        Input.SetTouch(new Touch { position = start, phase = TouchPhase.Began });
        Input.SetMouse(true, false, start);
        Engine.Frame();
        Input.SetTouch(new Touch { position = end, phase = TouchPhase.Moved });
        Engine.Frame();
        Input.SetTouch(new Touch { position = end, phase = TouchPhase.Ended });
        Input.SetMouse(false, true, end);
        Engine.Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.SetKeyDown(key);
        Engine.Frame();
    }

    /// <summary>The states, where the player and the rings on the screen are, each shown text, the buttons on the screen and the last GUI label.</summary>
    public static string Show()
    {
        var text = new StringBuilder($"game: {GameController.State}, menu: {GUIController.State}\n");
        Player player = MonoSingleton<Player>.Instance;
        if (player.gameObject.activeInHierarchy) text.Append($"player: {(Vector2)player.CachedTransform.position}\n");
        var rings = PoolCollection.GetPool(LevelGenerator.EElementType.Ring).Elements.Select(r => r.CachedTransform.position).Where(p => p.x < 9).OrderBy(p => p.x);
        text.Append("rings: " + string.Join(" ", rings.Select(p => (Vector2)p)) + "\n");
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            TextMesh mesh = o.GetComponent<TextMesh>();
            if (mesh != null && mesh.text != "") text.Append($"{o.name}: {mesh.text}\n");
        }
        var buttons = Engine.Objects.Where(o => o.activeInHierarchy && o.layer == Scene.UI_LAYER && o.name != "Background" &&
            o.GetComponent<Collider2D>()?.enabled == true && TapPoint(o.GetComponent<Collider2D>()) != null);
        text.Append("buttons: " + string.Join(", ", buttons.Select(o => o.name)) + "\n");
        return text.Append("label: " + GUI.LastLabel).ToString();
    }
}
