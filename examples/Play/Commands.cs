/*
 * Parses one typed line and acts on it through reflection. Run splits the line into a command
 * word, a target and an optional rest, and Target resolves Type[#n].Member to a class in the
 * game's assembly and one of its components. Tap picks a method, converts the rest to its first
 * parameter, invokes it and then runs a frame; Type sets a label's text; Show prints the active
 * widgets. Input errors are printed and the loop goes on, while exceptions thrown inside an
 * invoked game method are logged.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// The typed commands: tap Type[#n].Method [arg], type Type[#n].field text, wait seconds, show,
// quit; lines starting with # are comments.
public static class Commands
{
    /// <summary>
    /// Private and static members are included, so private handlers and static methods can be
    /// tapped directly.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    // Runs one line; false when the player quits.
    public static bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0)
        {
            return true;
        }
        Console.WriteLine("> " + line);
        if (line.StartsWith("#"))
        {
            return true;
        }
        // With a count of 3 the last part keeps its inner spaces, so "type MenuUI.lbTitle Hello
        // there" sets the text "Hello there"; a missing part makes words[1] throw
        // IndexOutOfRangeException, which is reported below.
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "tap":
                    Tap(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "type":
                    Type(words[1], words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "wait":
                    // The seconds are parsed with the invariant culture, so "wait 0.5" works under
                    // any system culture, and "wait x" is a FormatException.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("commands: tap Type[#n].Method [arg] | type Type[#n].field text | wait seconds | show | quit");
                    break;
            }
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown by the invoked game method arrives wrapped; the inner one is
            // logged with its own stack, and the loop continues.
            Debug.LogException(e.InnerException);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is MissingMemberException)
        {
            // ArgumentException also covers its subclasses, such as the
            // ArgumentOutOfRangeException that Target's Substring throws when the target has no
            // dot; any other exception reaches the caller.
            Console.WriteLine("cannot do that: " + e.Message);
        }
        return true;
    }

    static void Tap(string target, string arg)
    {
        Type type;
        object component;
        string member = Target(target, out type, out component);
        // Candidates are methods with that name whose required parameters the call can supply:
        // none without an argument, at most one with it. Those whose total parameter count matches
        // come first, so with an argument Jump(int) beats Jump(), and without one Jump() beats
        // Jump(int power = 1). The sort is stable, so ties keep the order GetMethods returned.
        MethodInfo method = type.GetMethods(Members)
            .Where(m => m.Name == member && m.GetParameters().Count(p => !p.IsOptional) <= (arg == null ? 0 : 1))
            .OrderByDescending(m => m.GetParameters().Length == (arg == null ? 0 : 1))
            .FirstOrDefault();
        if (method == null)
        {
            throw new MissingMemberException(type.Name + " has no method " + member + " for that");
        }
        // The argument goes to the first parameter, converted to its type, and every other
        // parameter takes its declared default; a method picked with no parameters drops the
        // argument.
        object[] args = method.GetParameters().Select((p, i) => i == 0 && arg != null ? Convert(arg, p.ParameterType) : p.DefaultValue).ToArray();
        // A static method is invoked with no target, so it works even when Target found no
        // component.
        object result = method.Invoke(method.IsStatic ? null : component, args);
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine("= " + result);
        }
        // A press is handled within a frame, which then runs to its end.
        Engine.Frame();
    }

    static void Type(string target, string text)
    {
        Type type;
        object component;
        string member = Target(target, out type, out component);
        FieldInfo field = type.GetField(member, Members);
        // Only a field declared exactly as UILabel qualifies; a field typed as a base or subclass
        // of UILabel is refused.
        if (field == null || field.FieldType != typeof(UILabel))
        {
            throw new MissingMemberException(type.Name + " has no label " + member);
        }
        ((UILabel)field.GetValue(component)).text = text;
    }

    // Splits Type[#n].Member and finds the n-th active component of that type (none for a static
    // member). When none is active, the scene's own hidden ones are taken, as a button on the
    // screen can reach a hidden panel.
    static string Target(string target, out Type type, out object component)
    {
        // The last dot splits off the member: "PlayerController#1.Jump" gives the type
        // "PlayerController", index 1 and member "Jump".
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot);
        int index = 0;
        int hash = typeName.IndexOf('#');
        if (hash >= 0)
        {
            index = int.Parse(typeName.Substring(hash + 1), CultureInfo.InvariantCulture);
            typeName = typeName.Substring(0, hash);
        }
        // Types are matched by simple name within the assembly that holds GameData; if two share a
        // name, the first one returned wins.
        type = typeof(GameData).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
        if (type == null)
        {
            throw new ArgumentException("no type " + typeName);
        }
        component = null;
        if (typeof(Component).IsAssignableFrom(type))
        {
            // FindObjectsOfType<T> is generic, so it is built for the runtime type by reflection;
            // it returns only active objects.
            Array found = (Array)typeof(Object).GetMethod("FindObjectsOfType").MakeGenericMethod(type).Invoke(null, null);
            // The fallback comes from Scenes.Made in creation order, so #0 there is the first one
            // built.
            object[] candidates = found.Length > 0 ? found.Cast<object>().ToArray() : Scenes.Made.Where(type.IsInstanceOfType).ToArray();
            // The index counts from 0 in the order the array came back; without #n the first
            // candidate is taken.
            if (index >= candidates.Length)
            {
                throw new ArgumentException("no " + typeName + "#" + index + " in the scene");
            }
            component = candidates[index];
        }
        return target.Substring(dot + 1);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(UnityEvent))
        {
            // The argument only labels the event: invoking it prints "event <arg> invoked".
            UnityEvent e = new UnityEvent();
            e.AddListener(() => Console.WriteLine("event " + arg + " invoked"));
            return e;
        }
        if (type == typeof(GameObject) || typeof(Collider).IsAssignableFrom(type) || type == typeof(Collision))
        {
            // Only the transforms of active objects are searched, and the first object with
            // exactly that name is used.
            GameObject go = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == arg);
            if (go == null)
            {
                throw new ArgumentException("no active object " + arg);
            }
            if (type == typeof(GameObject))
            {
                return go;
            }
            // Collider and Collision parameters get the object's first Collider, which is null if
            // the object has none.
            Collider collider = go.GetComponent<Collider>();
            return type == typeof(Collision) ? (object)new Collision(collider) : collider;
        }
        if (type.IsEnum)
        {
            // Enum names ignore case, so "flying" parses as FLYING.
            return Enum.Parse(type, arg, true);
        }
        // Everything else goes through ChangeType with the invariant culture: "1.5" becomes a
        // float, "true" a bool and "3" an int.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    // Prints the scene's name, then each active label (path and text) and sprite (path and
    // sprite name).
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (UIWidget w in Object.FindObjectsOfType<UIWidget>())
        {
            if (w is UILabel)
            {
                // Newlines are escaped so that each label stays on one output line.
                Console.WriteLine("  " + Path(w.transform) + ": " + ((UILabel)w).text.Replace("\n", "\\n"));
            }
            else if (w is UISprite)
            {
                Console.WriteLine("  " + Path(w.transform) + " [" + ((UISprite)w).spriteName + "]");
            }
        }
    }

    static string Path(Transform t)
    {
        // Builds the path from the root down, for example "IngameUI/PanelTricks/ScrollView/Grid".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
