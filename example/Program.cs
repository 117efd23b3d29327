// The program's start: plays Unity's part for the game. It registers the scenes, loads the first one
// and reads typed player input, one command a line, running frames (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each command runs at least one frame of FrameSeconds, except show, unknown commands, a blank
/// line and a wait too short for one frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame advances time by 1/60 s, about 0.0167 s, and every frame any command runs has this
    /// length.
    /// </summary>
    public const float FrameSeconds = 1f / 60;

    /// <summary>
    /// Options are read as flag and value pairs. A trailing flag with no value is ignored because
    /// the loop needs i + 1 &lt; args.Length. Any other flag prints the usage and returns 2 before
    /// anything launches. Commands are read until standard input ends, and then Main returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // The default save folder is "story-game" under the user's local application data, and
        // --save replaces it.
        string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "story-game");
        string scenario = Path.Combine(AppContext.BaseDirectory, "scenario");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--save") save = args[i + 1];
            else if (args[i] == "--scenario") scenario = args[i + 1];
            else if (args[i] == "--screen")
            {
                // --screen expects WIDTHxHEIGHT, so "1280x720" sets width 1280 and height 720, and
                // int.Parse throws on any part that is not a number.
                string[] size = args[i + 1].Split('x');
                UnityHost.screenWidth = int.Parse(size[0]);
                UnityHost.screenHeight = int.Parse(size[1]);
            }
            else { Console.Error.WriteLine("usage: [--save DIR] [--scenario DIR] [--screen WxH]"); return 2; }
        }
        // Launch finishes, including its half second of frames, before the first command is read.
        Launch(save, scenario);
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        return 0;
    }

    /// <summary>Registers the scenes and starts the game as a new launch.</summary>
    public static void Launch(string saveFolder, string scenarioFolder)
    {
        // The folder is made absolute before Scenes stores it, so the chapter scenes that later
        // combine file paths from it don't depend on the working directory.
        Scenes.Register(Path.GetFullPath(scenarioFolder));
        UnityHost.Launch(saveFolder);
        // Wait(0.5f) runs 30 frames, since t counts 0, 1/60, … up to 29/60, which is still below
        // 0.4999.
        Wait(0.5f);
    }

    /// <summary>Runs one typed command.</summary>
    public static void Run(string line)
    {
        // The line is split only at its first space, so the argument keeps its own spaces: "type
        // NameInput Taro Yamada" gives "type" and "NameInput Taro Yamada". A blank line gives an
        // empty command, which falls to case "".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "": break;
            case "click": Click(arg); break;
            case "type":
                // The object path ends at the next space, so it can't contain spaces, and with no
                // text after it the field is set to empty.
                string[] parts = arg.Split(new[] { ' ' }, 2);
                GameObject field = GameObject.Find(parts[0]);
                if (field == null || field.GetComponent<InputField>() == null) Console.WriteLine("no active input field at " + parts[0]);
                else field.GetComponent<InputField>().text = parts.Length > 1 ? parts[1] : string.Empty;
                // A frame runs even when the field was not found, so time still advances by one
                // frame.
                UnityHost.Frame(FrameSeconds);
                break;
            case "compose":
                // The whole argument, spaces included, goes to UnityHost.composition before one
                // frame runs.
                UnityHost.composition = arg;
                UnityHost.Frame(FrameSeconds);
                break;
            case "swipe":
                // A swipe takes two frames: first a Moved touch whose horizontal delta is the
                // argument ("swipe -200" gives -200), parsed with the invariant culture so '.' is
                // the decimal point, then an Ended touch.
                UnityHost.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(arg, CultureInfo.InvariantCulture), 0) });
                UnityHost.Frame(FrameSeconds);
                // Index 0 is the touch just added only when the list was empty before the swipe.
                // Clearing it afterwards leaves later frames with no touch.
                UnityHost.touches[0] = new Touch { phase = TouchPhase.Ended };
                UnityHost.Frame(FrameSeconds);
                UnityHost.touches.Clear();
                break;
            // "wait 1" runs 60 frames, and "wait 0" runs none.
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "show": Show(arg); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// Runs whole frames until the elapsed time reaches seconds. The 1e-4 margin keeps float
    /// rounding in the sum of 1/60 steps from adding an extra frame.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += FrameSeconds) UnityHost.Frame(FrameSeconds);
    }

    // A mouse press on this frame; the button at the path is pressed if it is active and interactable.
    static void Click(string path)
    {
        // The press lasts exactly one frame. It is set before the handler and the frame, and
        // cleared afterwards, even for a bare "click" with no path.
        UnityHost.mouseDown = true;
        if (path.Length > 0)
        {
            GameObject go = GameObject.Find(path);
            Button button = go == null ? null : go.GetComponent<Button>();
            if (go == null) Console.WriteLine("no active object at " + path);
            else if (button == null) Console.WriteLine(path + " is not a button");
            else if (!button.interactable) Console.WriteLine(path + " is not interactable");
            else
            {
                // The handler runs at once, before the frame. Its exception is logged with
                // Debug.LogError, so a failing listener doesn't end the command loop.
                try { button.onClick.Invoke(); }
                catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
            }
        }
        UnityHost.Frame(FrameSeconds);
        UnityHost.mouseDown = false;
    }

    // Prints the active objects under the path (all when empty) with the state the game sets on them.
    static void Show(string path)
    {
        // With no path, every root object from UnityHost.Roots() is printed.
        if (path.Length == 0)
        {
            foreach (GameObject root in UnityHost.Roots()) Print(root.transform, 0);
            return;
        }
        GameObject go = GameObject.Find(path);
        if (go == null) Console.WriteLine("no active object at " + path);
        else Print(go.transform, 0);
    }

    /// <summary>
    /// Prints one line per active object, indented two spaces per depth, then recurses into the
    /// children in order. An inactive object returns at once, so its whole subtree is hidden.
    /// Position, rotation and scale appear only when they differ from zero, zero and one.
    /// </summary>
    static void Print(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var sb = new StringBuilder(new string(' ', depth * 2) + t.gameObject.name);
        if (t.localPosition != Vector3.zero) sb.Append(" pos=" + t.localPosition);
        // Rotation is printed from the world eulerAngles, while position and scale are printed as
        // local values.
        if (t.eulerAngles != Vector3.zero) sb.Append(" rot=" + t.eulerAngles);
        if (t.localScale != Vector3.one) sb.Append(" scale=" + t.localScale);
        foreach (Component c in t.gameObject.GetComponents<Component>()) sb.Append(Describe(c));
        Console.WriteLine(sb);
        foreach (Transform child in t) Print(child, depth + 1);
    }

    /// <summary>
    /// Adds one piece for each check a component matches, so one component can contribute several.
    /// An Image is also a Graphic, so it can print color, sprite and fill together.
    /// </summary>
    static string Describe(Component c)
    {
        string s = string.Empty;
        if (c is Graphic g && (g.color.r != 1 || g.color.g != 1 || g.color.b != 1 || g.color.a != 1)) s += " color=" + g.color;
        if (c is Text text) s += " text=\"" + text.text + "\"";
        if (c is Image image && image.sprite != null) s += " sprite=" + image.sprite.name;
        // The fill is printed with up to three decimals in the invariant culture, so 0.33333
        // prints as 0.333 and 0.5 as 0.5.
        if (c is Image filled && filled.fillAmount != 1) s += " fill=" + filled.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
        if (c is RawImage raw && raw.texture != null) s += " texture=" + raw.texture.name;
        if (c is Selectable sel && !sel.interactable) s += " interactable=false";
        if (c is Selectable tint && tint.colors.normalColor.a != 1) s += " normalColor=" + tint.colors.normalColor;
        if (c is Slider slider) s += " value=" + slider.value;
        if (c is InputField input) s += " input=\"" + input.text + "\"";
        // SoundManager prints all five of its volumes every time, whatever their values.
        if (c is Utage.SoundManager sm) s += string.Format(" volumes: se={0} voice={1} ambience={2} bgm={3} default={4}", sm.SeVolume, sm.VoiceVolume, sm.AmbienceVolume, sm.BgmVolume, sm.DefaultVolume);
        // LWF objects print only when their lwf field is set, showing scale, offset and sorting
        // order in invariant-culture numbers.
        if (c is LWFObject lwf && lwf.lwf != null)
            s += string.Format(CultureInfo.InvariantCulture, " lwf scale=({0}, {1}) offset=({2}, {3}) order={4}", lwf.lwf.property.scaleX, lwf.lwf.property.scaleY, lwf.lwf.property.moveX, lwf.lwf.property.moveY, lwf.sortingOrder);
        return s;
    }
}
