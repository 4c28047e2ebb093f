// The start: loads scene 0, then reads typed commands, one a line, until the input ends or the game quits.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    const string Help = "commands: frames N | key NAME | mouse X Y | click | scene NAME | show NAME | list";

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("0");
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            // Split at the first space only, so the argument keeps its own spaces, as in "show
            // Main Camera"; with RemoveEmptyEntries it can still begin with spaces, hence the Trim
            // below.
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0)
                {
                    Run(words[0], words.Length > 1 ? words[1].Trim() : "");
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                // Only unreadable input is caught here; any other exception thrown by a scene's
                // scripts still ends the program.
                Console.WriteLine("error: can't read '" + line + "'; " + Help);
            }
        }
        if (Engine.Quit)
        {
            Console.WriteLine("quit");
        }
    }

    static void Run(string command, string argument)
    {
        switch (command)
        {
            case "frames":
                // A count of zero or less runs no frames, and the loop stops early once a script
                // quits.
                for (int n = int.Parse(argument, CultureInfo.InvariantCulture); n > 0 && !Engine.Quit; n--)
                {
                    Engine.Frame();
                }
                break;
            case "key":
                // The name is matched ignoring case; None is refused as if unreadable.
                Engine.PressKey(Enum.TryParse(argument, true, out KeyCode key) && key != KeyCode.None ? key : throw new FormatException());
                break;
            case "mouse":
                var xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                // Arguments are evaluated left to right, so the length check throws before xy[1]
                // is read when there are not exactly two numbers.
                Engine.MoveMouse(xy.Length == 2 ? xy[0] : throw new FormatException(), xy[1]);
                break;
            case "click":
                Engine.Click();
                break;
            case "scene":
                Engine.Load(argument.Length > 0 ? argument : throw new FormatException());
                break;
            case "show":
                // The first object with exactly this name; when there is none, the help text is
                // printed.
                Show(Engine.Objects.FirstOrDefault(g => g.name == argument) ?? throw new FormatException());
                break;
            case "list":
                Engine.Objects.ForEach(g => Console.WriteLine(g.name));
                break;
            default:
                throw new FormatException();
        }
    }

    static void Show(GameObject g)
    {
        var t = g.transform;
        Console.WriteLine($"{g.name} {(g.activeInHierarchy ? "active" : "inactive")} position {t.position} rotation {t.rotation.eulerAngles} scale {t.localScale} parent {(t.parent ? t.parent.name : "none")}");
        foreach (var component in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Public instance fields only, so properties and private fields are not listed.
            var fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Text(f.GetValue(component)));
            Console.WriteLine("  " + component.GetType().Name + " " + string.Join(" ", fields));
        }
    }

    /// <summary>
    /// Destroyed Unity objects print as null. The string and dictionary cases come before
    /// IEnumerable, which would otherwise catch them. Dictionary values use their own ToString, not
    /// Text.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => s,
        IDictionary d => string.Join(",", d.Keys.Cast<object>().Select(k => k + ":" + d[k])),
        IEnumerable items => "[" + string.Join(",", items.Cast<object>().Select(Text)) + "]",
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    };
}
