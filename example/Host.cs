// The engine's part for the game: starts it at its first scene, runs the frames and feeds the input
// from typed commands, one a line (see the README).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Static driver for the game: Start loads the first scene, and Run turns one typed command into
/// input and, for most commands, one engine frame.
/// </summary>
public static class Host
{
    public static void Start()
    {
        // The scene builders must be registered before the first load is asked for; the Step below
        // then runs the first frame.
        Scenes.Register();
        SceneManager.LoadScene("StartMenu");
        Engine.Step();
    }

    static void Wait(float seconds)
    {
        // Counts frames at 0.02 seconds each and always runs at least one: 1 second gives 50
        // steps, and 0.005 rounds to 0, so it still gives one.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / 0.02f)); i++) Engine.Step();
    }

    /// <summary>
    /// Inactive objects are searched too, and index picks the n-th object with exactly that name in
    /// the order FindObjectsOfType returns them. No match throws ArgumentException, which Program
    /// prints without stopping.
    /// </summary>
    public static GameObject Find(string name, int index = 0) =>
        Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).Where(go => go.name == name).ElementAtOrDefault(index)
        ?? throw new ArgumentException("no object " + name);

    public static void Run(string line)
    {
        // Splits on whitespace but keeps a double-quoted run as one word without its quotes: type
        // WorldName "My World" gives type, WorldName, My World.
        var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
        int at = 1;
        GameObject Next()
        {
            var name = words[at++];
            // An integer right after a name is always read as that name's index: touch Player
            // Chest 1 takes Player, then the second Chest.
            if (at < words.Count && int.TryParse(words[at], out var index)) { at++; return Find(name, index); }
            return Find(name);
        }
        // The invariant culture makes 0.5 parse the same under every locale.
        float Number(int i) => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            // An empty line runs no frame.
            case null: return;
            case "key": Input.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "button": Input.Press(words[1]); break;
            case "axis": Input.SetAxis("Horizontal", Number(1)); Input.SetAxis("Vertical", Number(2)); break;
            case "mouse": Input.mousePosition = new Vector3(Number(1), Number(2), 0); break;
            // The index is read only when there are at least four words, and the text is always
            // the last word: type WorldName 1 Home fills the second WorldName, and type WorldName
            // Home fills the first.
            case "type": Find(words[1], words.Count > 3 ? int.Parse(words[2]) : 0).GetComponent<InputField>().text = words[^1]; break;
            // wait, show and room return here without the extra frame at the end; Wait has already
            // stepped.
            case "wait": Wait(Number(1)); return;
            case "show": Show(Next()); return;
            case "room": PhotonCloud.AddRoom(words[1], int.Parse(words[2])); return;
            case "other": PhotonCloud.Join(words[1]); break;
            case "touch": case "leave":
                // Arguments are evaluated left to right, so the first name given becomes the first
                // collider; the flag is true only for touch.
                Engine.Touch(Next().GetComponent<Collider2D>(), Next().GetComponent<Collider2D>(), words[0] == "touch");
                break;
            case "click":
                var clicked = Next();
                // The click is queued and runs inside the Step below, after the fixed update and
                // before Update. An object without a Button gets OnMouseOver and then OnMouseDown.
                Engine.inputs.Add(() =>
                {
                    if (clicked.GetComponent<Button>() is Button button) button.onClick.Invoke();
                    else { clicked.SendMessage("OnMouseOver"); clicked.SendMessage("OnMouseDown"); }
                });
                break;
            case "drag":
                GameObject dragged = Next(), target = Next();
                // delta is the world offset from the dragged object to the target. The handlers
                // then run in begin, drag, drop, end order, and a missing handler is skipped.
                var pointer = new PointerEventData { pointerDrag = dragged, delta = target.transform.position - dragged.transform.position };
                Engine.inputs.Add(() =>
                {
                    dragged.GetComponent<IBeginDragHandler>()?.OnBeginDrag(pointer);
                    dragged.GetComponent<IDragHandler>()?.OnDrag(pointer);
                    target.GetComponent<IDropHandler>()?.OnDrop(pointer);
                    dragged.GetComponent<IEndDragHandler>()?.OnEndDrag(pointer);
                });
                break;
            default: Console.WriteLine("unknown command: " + line); return;
        }
        // Each command that reaches here runs one frame, in which its queued input and pressed
        // keys are seen. The engine clears keys and buttons at the end of that frame.
        Engine.Step();
    }

    static void Show(GameObject go)
    {
        Console.WriteLine($"{go.name}: active {go.activeInHierarchy}, position {go.transform.position}");
        foreach (var c in go.GetComponents<Component>())
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? "" : " (disabled)") : "") + ": " + string.Join(", ",
                c.GetType().GetFields().Where(f => !f.IsStatic).Select(f => f.Name + " = " + Format(f.GetValue(c)))));
    }

    /// <summary>
    /// A destroyed engine object prints as null through its bool conversion. Strings are matched
    /// before IEnumerable so they are not split into characters, and collections are formatted
    /// element by element.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        Object o => o ? o.name : "null",
        string s => "\"" + s + "\"",
        System.Collections.IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        _ => value.ToString()
    };
}
