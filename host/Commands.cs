// Plays the engine's part at run time: passes the user's commands on as calls, clicks, typing,
// drags and frames, and shows the active objects as text. See README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each command follows the same path: Split cuts the line into words, Resolve finds objects among
/// the active trees under EngineHost.Roots, Parse turns words into values, and Format turns results
/// into text.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Runs one command line; false on quit. A call, click, type or drag is followed by one frame.
    /// </summary>
    public static bool Run(string line)
    {
        // A blank or comment-only line gives no words and returns at once, with no echo and no
        // frame.
        List<string> words = Split(line);
        if (words.Count == 0)
        {
            return true;
        }
        Console.WriteLine("> " + line.Trim());
        string verb = words[0];
        try
        {
            switch (verb)
            {
                case "quit":
                    return false;
                case "wait":
                    // Seconds become whole frames by rounding: wait 1 gives 1 / 0.1, about
                    // 9.9999999, rounded to 10 Step calls, while wait 0.04 gives 0 and a negative
                    // time gives none; wait returns early, so no extra frame follows.
                    int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / GameWorld.FrameTime);
                    for (int i = 0; i < frames; i++)
                    {
                        EngineHost.Step(GameWorld.FrameTime);
                    }
                    return true;
                case "show":
                    Show(words.Count > 1 ? Resolve(words[1]) : null);
                    return true;
                case "call":
                    Call(words[1], words.Skip(2).ToList());
                    break;
                case "click":
                    Click(Resolve(words[1]));
                    break;
                case "type":
                    // The words after the target are joined with single spaces, then unquoted, and
                    // written to the first InputField; an object without one throws, and the error
                    // is printed.
                    Resolve(words[1]).GetComponents<InputField>()[0].text = Unquote(string.Join(" ", words.Skip(2)));
                    break;
                case "drag":
                    Drag(Resolve(words[1]), Parse<float>(words[2]), Parse<float>(words[3]));
                    break;
                default:
                    throw new ArgumentException("unknown command " + verb);
            }
            EngineHost.Step(GameWorld.FrameTime);
        }
        catch (Exception e)
        {
            // Reflection wraps what an invoked method throws in TargetInvocationException, so the
            // innermost exception is unwrapped to print the game's own message.
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Console.WriteLine("Error: " + e.Message);
        }
        return true;
    }

    // Words split on spaces; a "quoted string" or a JSON {...} / [...] is one word; '#' starts a comment.
    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        // depth counts braces and brackets opened outside quotes, so spaces inside JSON do not
        // split it; quote marks stay in the word for Unquote to strip.
        int depth = 0;
        bool quoted = false;
        foreach (char ch in line)
        {
            if (ch == '#' && word.Length == 0 && depth == 0 && !quoted)
            {
                break;
            }
            if (ch == '"')
            {
                quoted = !quoted;
            }
            else if (!quoted && (ch == '{' || ch == '['))
            {
                depth++;
            }
            else if (!quoted && (ch == '}' || ch == ']'))
            {
                depth--;
            }
            // Runs of whitespace give no empty words. Example: call X.f {"a": 1} "x y" gives call,
            // X.f, {"a": 1} and "x y".
            if (char.IsWhiteSpace(ch) && depth == 0 && !quoted)
            {
                if (word.Length > 0)
                {
                    words.Add(word.ToString());
                    word.Clear();
                }
                continue;
            }
            word.Append(ch);
        }
        if (word.Length > 0)
        {
            words.Add(word.ToString());
        }
        return words;
    }

    static string Unquote(string word)
    {
        // Only a word with a quote at each end loses them and has each backslash-n pair turned
        // into a newline, the form Show prints; other words come back unchanged.
        return word.Length >= 2 && word[0] == '"' && word[word.Length - 1] == '"' ? word.Substring(1, word.Length - 2).Replace("\\n", "\n") : word;
    }

    static T Parse<T>(string word)
    {
        return (T)Parse(word, typeof(T));
    }

    /// <summary>
    /// Checks run in order: string, enum by name ignoring case, primitive in the invariant culture
    /// so 1.5 reads the same everywhere, UnityAction, Sprite, then JSON; a word that does not fit
    /// throws, which Call uses to try the next overload.
    /// </summary>
    static object Parse(string word, Type type)
    {
        if (type == typeof(string))
        {
            return Unquote(word);
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, word, true);
        }
        if (type.IsPrimitive)
        {
            return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        }
        if (type == typeof(UnityAction))
        {
            // The action prints its word when the game invokes it, so the output shows whether and
            // when a callback ran.
            return (UnityAction)(() => Console.WriteLine("Action " + word + " ran"));
        }
        if (type == typeof(Sprite))
        {
            return new Sprite(word, 100, 100);
        }
        return JsonUtility.FromJson(word, type);
    }

    static bool CanParse(Type type)
    {
        // Unity objects other than Sprite cannot come from text, so Call skips methods needing one
        // as a given argument.
        return !typeof(Object).IsAssignableFrom(type) || type == typeof(Sprite);
    }

    static string Format(object value)
    {
        // Case order matters: bool before IConvertible gives lower-case true, strings stay bare,
        // Unity objects show their name, numbers use the invariant culture, and anything else
        // becomes JSON.
        switch (value)
        {
            case null:
                return "null";
            case bool b:
                return b ? "true" : "false";
            case string s:
                return s;
            case Object o:
                return o.name;
            case IConvertible c:
                return c.ToString(CultureInfo.InvariantCulture);
        }
        return JsonUtility.ToJson(value);
    }

    // A public method, property or field: on a Singleton the running instance, else the static member.
    static void Call(string target, List<string> args)
    {
        // Class and member split at the last dot, so Ns.Cls.Member names class Ns.Cls; a target
        // with no dot throws from Substring.
        int dot = target.LastIndexOf('.');
        Type type = typeof(PlayerData).Assembly.GetType(target.Substring(0, dot)) ?? throw new ArgumentException("no class " + target.Substring(0, dot));
        string member = target.Substring(dot + 1);
        object instance = null;
        BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        // Any base class that is Singleton<T> makes the running instance the target and switches
        // lookup to public instance members, so static members of such a class cannot be reached.
        for (Type t = type; t != null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Singleton<>))
            {
                instance = type.GetProperty("Instance", flags).GetValue(null);
                // The cast makes Unity's equality apply, so a destroyed instance also counts as
                // not running.
                if ((Object)instance == null)
                {
                    throw new InvalidOperationException(type.Name + " is not running");
                }
                flags = BindingFlags.Public | BindingFlags.Instance;
            }
        }
        foreach (MethodInfo m in type.GetMethods(flags).Where(m => m.Name == member))
        {
            ParameterInfo[] ps = m.GetParameters();
            // An overload is skipped if it has fewer parameters than arguments, needs an
            // unparsable object for a given argument, or lacks a default for one left out.
            // Example: f(int a, int b = 2) with argument 5 is called as f(5, 2).
            if (args.Count > ps.Length || ps.Take(args.Count).Any(p => !CanParse(p.ParameterType)) || ps.Skip(args.Count).Any(p => !p.IsOptional))
            {
                continue;
            }
            object[] values;
            try
            {
                values = ps.Select((p, i) => i < args.Count ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            }
            catch (Exception)
            {
                // Another overload may take these arguments.
                continue;
            }
            object result = m.Invoke(instance, values);
            if (m.ReturnType != typeof(void))
            {
                Console.WriteLine("= " + Format(result));
            }
            return;
        }
        // Reached when no method of that name took the arguments; with neither a property nor a
        // field of that name the error states the argument count.
        PropertyInfo prop = type.GetProperty(member, flags);
        FieldInfo field = type.GetField(member, flags);
        if (prop == null && field == null)
        {
            throw new ArgumentException("no member " + target + " taking " + args.Count + " arguments");
        }
        Type valueType = prop != null ? prop.PropertyType : field.FieldType;
        // Exactly one argument assigns the parsed value; none or several print the current value.
        if (args.Count == 1)
        {
            object value = Parse(args[0], valueType);
            if (prop != null)
            {
                prop.SetValue(instance, value);
            }
            else
            {
                field.SetValue(instance, value);
            }
            return;
        }
        Console.WriteLine("= " + Format(prop != null ? prop.GetValue(instance) : field.GetValue(instance)));
    }

    static void Click(GameObject go)
    {
        Button button = go.GetComponents<Button>().FirstOrDefault() ?? throw new ArgumentException(go.name + " has no button");
        if (!button.interactable)
        {
            Console.WriteLine(go.name + " is disabled");
            return;
        }
        button.onClick.Invoke();
    }

    static void Drag(GameObject go, float dx, float dy)
    {
        // The object's position serves as the pointer position, z dropped. Example: at (100, 200),
        // drag 30 -10 begins at (100, 200) and drag and end report (130, 190); all begin handlers
        // run first, then drag, then end.
        Vector2 start = go.transform.position;
        var begin = new PointerEventData() { position = start };
        var move = new PointerEventData() { position = start + new Vector2(dx, dy) };
        foreach (var handler in go.GetComponents<IBeginDragHandler>())
        {
            handler.OnBeginDrag(begin);
        }
        foreach (var handler in go.GetComponents<IDragHandler>())
        {
            handler.OnDrag(move);
        }
        foreach (var handler in go.GetComponents<IEndDragHandler>())
        {
            handler.OnEndDrag(move);
        }
    }

    static IEnumerable<KeyValuePair<string, GameObject>> ActiveObjects(Transform t, string path)
    {
        // An inactive object hides its whole subtree; otherwise objects come depth-first, each
        // before its children, with paths built as parent/child.
        if (!t.gameObject.activeSelf)
        {
            yield break;
        }
        yield return new KeyValuePair<string, GameObject>(path, t.gameObject);
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            foreach (var pair in ActiveObjects(child, path + "/" + child.name))
            {
                yield return pair;
            }
        }
    }

    static IEnumerable<KeyValuePair<string, GameObject>> AllActive()
    {
        return EngineHost.Roots.ToList().SelectMany(root => ActiveObjects(root.transform, root.name));
    }

    /// <summary>
    /// The names from a root joined by '/', or any end part of such a path that names one active object.
    /// </summary>
    public static GameObject Resolve(string path)
    {
        // The leading slash makes a suffix match whole names: Panel/Btn matches Root/Panel/Btn,
        // but tn does not match Root/Btn. Exactly one match is needed; zero or several throw with
        // the count.
        var found = AllActive().Where(p => p.Key == path || p.Key.EndsWith("/" + path)).ToList();
        if (found.Count != 1)
        {
            throw new ArgumentException(found.Count == 0 ? "no active object " + path : path + " names " + found.Count + " objects");
        }
        return found[0].Value;
    }

    static void Show(GameObject from)
    {
        foreach (var pair in from == null ? AllActive() : ActiveObjects(from.transform, from.name))
        {
            GameObject go = pair.Value;
            // Indent is two spaces per slash in the path; when showing from an object, paths start
            // at its own name, so it prints unindented.
            var line = new StringBuilder(new string(' ', 2 * pair.Key.Count(c => c == '/')) + go.name);
            foreach (Text text in go.GetComponents<Text>())
            {
                line.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
            }
            foreach (Button button in go.GetComponents<Button>())
            {
                line.Append(button.interactable ? " [button]" : " [button, disabled]");
            }
            foreach (InputField input in go.GetComponents<InputField>())
            {
                line.Append(" [input \"" + input.text + "\"]");
            }
            foreach (Image image in go.GetComponents<Image>().Where(i => i.sprite != null))
            {
                line.Append(" [image " + image.sprite.name + "]");
            }
            Console.WriteLine(line);
        }
    }
}
