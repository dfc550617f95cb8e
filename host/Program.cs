/*
 * Drives the game from text commands read from standard input. Main passes each line to Run until
 * input ends or Engine reports a quit request. The constructor runs first: it points PlayerPrefs
 * at a file, registers the scenes and loads scene 0. Each command sets an input on Engine or hands
 * it an action, then advances frames with Engine.Step. Find resolves objects by a suffix of their
 * path among active objects, Set writes static members found by reflection, and Show prints the
 * active hierarchy with what its UI components display.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player program: does the engine's part for the game's scripts. It builds the scenes,
/// runs frames and takes typed commands, the way a person taps buttons.
/// </summary>
public class Player
{
    public static void Main()
    {
        var player = new Player();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) player.Run(line);
        // Quit is called here only when input ran out, not when a command already requested it.
        if (!Engine.QuitRequested) Application.Quit();
    }

    /// <summary>Reads the settings, registers the scenes and prefabs and starts scene 0.</summary>
    public Player()
    {
        // The GAME_PREFS environment variable picks the prefs file; without it, "playerprefs.txt"
        // is used.
        PlayerPrefs.FilePath = Setting("GAME_PREFS") ?? "playerprefs.txt";
        Scenes.Register();
        Engine.LoadScene(0);
    }

    public static string Setting(string name)
    {
        var value = Environment.GetEnvironmentVariable(name);
        // A variable set to an empty string counts as unset.
        return string.IsNullOrEmpty(value) ? null : value;
    }

    public void Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word starts with '#' are ignored. Commands that read
        // words[1] throw when given no argument.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // rest is everything after the command word, with its inner spacing kept. gui uses it as
        // the label to click.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(words);
                break;
            case "gui":
                Engine.GuiClick = rest;
                Engine.Step();
                break;
            case "key":
                // The key name is matched against KeyCode without regard to case.
                Engine.KeyDown = Enum.Parse<KeyCode>(words[1], true);
                Engine.Step();
                break;
            case "set":
                // words[1] names Type.Member, and the remaining words are rejoined with single
                // spaces to form the value.
                Set(words[1], string.Join(" ", words.Skip(2)));
                break;
            case "off":
                var target = Find(words[1]);
                // The deactivation runs inside a stepped frame. If no object is found, Find has
                // already printed a message and nothing happens.
                if (target != null) Engine.Step(() => target.SetActive(false));
                break;
            case "load":
                Application.LoadLevel(words[1]);
                Engine.Step();
                break;
            case "show":
                Show(words.Length > 1 ? words[1] : null);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0] + " (wait, tap, gui, key, set, off, load, show, quit)");
                break;
        }
    }

    public void Wait(float seconds)
    {
        // The frame count is seconds / FrameStep, rounded; with a FrameStep of 0.02, "wait 1.5"
        // steps 75 frames. The loop stops early once a quit is requested.
        for (int i = (int)Math.Round(seconds / Engine.FrameStep); i > 0 && !Engine.QuitRequested; i--) Engine.Step();
    }

    void Tap(string[] words)
    {
        var go = Find(words[1]);
        if (go == null) return;
        if (words.Length > 2)
        {
            // "tap PATH METHOD ARG" sends METHOD with ARG as an int when it parses as one,
            // otherwise as a string: "3" becomes 3, "x" stays "x". With no ARG, null is sent.
            object arg = words.Length > 3 ? (int.TryParse(words[3], out var n) ? n : (object)words[3]) : null;
            Engine.Step(() => go.SendMessage(words[2], arg));
            return;
        }
        // A plain "tap PATH" clicks the Button there, but only when it exists and is interactable;
        // otherwise it prints why.
        var button = go.GetComponent<Button>();
        if (button == null) Console.WriteLine("No button on " + words[1]);
        else if (!button.interactable) Console.WriteLine(words[1] + " is not interactable");
        else Engine.Step(() => button.onClick.Invoke());
    }

    /// <summary>The active object whose path ends with PATH (names joined by '/').</summary>
    public static GameObject Find(string path)
    {
        // Prefixing both sides with '/' makes the match whole names only. "Results/Title" matches
        // "UIManager/Canvas/Results/Title" but "Title" does not match "SubTitle". The first match
        // in ActiveObjects order wins.
        var go = Engine.ActiveObjects().FirstOrDefault(g => ("/" + Path(g)).EndsWith("/" + path));
        if (go == null) Console.WriteLine("No active object " + path);
        return go;
    }

    /// <summary>
    /// Builds the path by recursing up the parents and joining names with '/'.
    /// </summary>
    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    static void Set(string member, string value)
    {
        // The split is at the last dot, so a member name without a dot makes Substring throw. The
        // type is matched by simple name in the game's and the engine's assemblies, first match
        // taken.
        int dot = member.LastIndexOf('.');
        var type = new[] { typeof(AdConstants).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == member.Substring(0, dot));
        const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        // Static fields are tried before properties, public or not.
        var field = type?.GetField(member.Substring(dot + 1), flags);
        var property = type?.GetProperty(member.Substring(dot + 1), flags);
        var memberType = field?.FieldType ?? property?.PropertyType;
        if (memberType == null) { Console.WriteLine("No static member " + member); return; }
        // Enums parse without regard to case, string[] takes comma-separated items with empty ones
        // dropped, and anything else goes through Convert.ChangeType with the invariant culture.
        // For example "set AdConstants.showAd false" stores a bool.
        object v = memberType.IsEnum ? Enum.Parse(memberType, value, true)
            : memberType == typeof(string[]) ? value.Split(',', StringSplitOptions.RemoveEmptyEntries)
            : Convert.ChangeType(value, memberType, CultureInfo.InvariantCulture);
        if (field != null) field.SetValue(null, v); else property.SetValue(null, v);
    }

    /// <summary>Prints the active objects under path (all when none) with what they show.</summary>
    public static void Show(string path)
    {
        // With no path, every active root is printed; otherwise only the object Find returns, if
        // any. ToList takes a snapshot before printing starts.
        var roots = path == null ? Engine.ActiveObjects().Where(g => g.transform.parent == null) : new[] { Find(path) }.Where(g => g != null);
        foreach (var root in roots.ToList()) Show(root, 0);
    }

    static void Show(GameObject go, int depth)
    {
        // Each level indents two spaces, and only components that Describe recognises are listed.
        // Only children with activeSelf are visited.
        var parts = go.GetComponents<Component>().Select(Describe).Where(d => d != null);
        Console.WriteLine(new string(' ', depth * 2) + go.name + (parts.Any() ? "  " + string.Join("  ", parts) : ""));
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf) Show(child.gameObject, depth + 1);
    }

    /// <summary>
    /// Numbers are printed with two decimals in the invariant culture. An image shows fill and
    /// alpha only when they are below 1, for example "image=Bar fill=0.40". Any other component
    /// type yields null and is skipped.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text t => "text='" + t.text + "'",
        Image i => "image" + (i.enabled ? "" : "(off)") + "=" + (i.sprite == null ? "none" : i.sprite.name) + (i.fillAmount < 1 ? " fill=" + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + (i.color.a < 1 ? " alpha=" + i.color.a.ToString("0.00", CultureInfo.InvariantCulture) : ""),
        Button b => b.interactable ? "button" : "button(not interactable)",
        Slider s => "slider=" + s.value.ToString("0.00", CultureInfo.InvariantCulture),
        CanvasScaler s => "canvas=" + s.referenceResolution.x + "x" + s.referenceResolution.y,
        _ => null,
    };
}
