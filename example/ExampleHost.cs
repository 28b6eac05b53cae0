// The commands the example reads, standing in for screen, mouse and keyboard:
//   click PATH              a Button's onClick, or a Toggle
//   call PATH METHOD [ARG]  a method of a component on that object (a prefab's persistent onClick listener;
//                           a component argument is named by its object's PATH; null passes null)
//   type PATH TEXT          an InputField's text
//   add PATH TYPE           adds a component, as a scene that is not written would have it
//   dump [PATH]             the active hierarchy with each Text's text and whether each Toggle is on
//   frames N                runs N frames, 30 a second
//   quit
// PATH is the GameObject path from a root, as GameObject.Find takes it; a step NAME#N is the Nth (from 1) active
// object of that name among its siblings, as the same-named rows of a list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class ExampleHost
{
    public static GameObject Start(string platform)
    {
        GameObject main = new GameObject("GameMain");
        main.AddComponent<GameMain>();
        main.SendMessage("StartGame", platform);
        return main;
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        try
        {
            switch (words[0])
            {
                case "quit": return false;
                case "frames": for (int i = int.Parse(words[1]); i > 0; i--) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep((int)(EngineLoop.FrameTime * 1000)); } break;
                case "dump": Console.Write(Dump(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null)); break;
                case "click": Click(Find(words[1])); break;
                case "type": Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? string.Join(" ", words.Skip(2)) : ""; break;
                case "add": Find(words[1]).AddComponent(FindType(words[2])); break;
                case "call": Call(Find(words[1]), words[2], words.Length > 3 ? words[3] : null); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("command failed: " + e.Message);
        }
        return true;
    }

    private static GameObject Find(string path)
    {
        GameObject go = path.Contains('#') ? FindNth(path) : GameObject.Find(path);
        if (go == null) throw new ArgumentException("no active object " + path);
        return go;
    }

    private static GameObject FindNth(string path)
    {
        IEnumerable<Transform> siblings = EngineLoop.RootObjects.Select(r => r.transform);
        Transform found = null;
        foreach (string step in path.Trim('/').Split('/'))
        {
            int hash = step.LastIndexOf('#');
            string name = hash < 0 ? step : step.Substring(0, hash);
            int n = hash < 0 ? 1 : int.Parse(step.Substring(hash + 1));
            found = siblings.Where(t => t.name == name && t.gameObject.activeInHierarchy).Skip(n - 1).FirstOrDefault();
            if (found == null) return null;
            siblings = found.Cast<Transform>();
        }
        return found.gameObject;
    }

    private static Type FindType(string name)
    {
        return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
    }

    public static void Click(GameObject go)
    {
        Button button = go.GetComponents<Button>().FirstOrDefault();
        Toggle toggle = go.GetComponents<Toggle>().FirstOrDefault();
        if (button != null && button.interactable) button.onClick.Invoke();
        else if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn || (toggle.group != null && !toggle.group.allowSwitchOff);
        else Console.WriteLine("nothing to click on " + go.name);
    }

    public static void Call(GameObject go, string method, string arg)
    {
        foreach (Component c in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            m.Invoke(c, args);
            return;
        }
        Console.WriteLine("no method " + method + " on " + go.name);
    }

    private static object Convert(string text, Type type)
    {
        if (text == "null") return null;
        if (type.IsEnum) return Enum.Parse(type, text);
        if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type);
        return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string Dump(string path)
    {
        StringBuilder sb = new StringBuilder();
        if (path != null) Dump(Find(path).transform, 0, sb);
        else foreach (GameObject root in EngineLoop.RootObjects) if (root.activeSelf) Dump(root.transform, 0, sb);
        return sb.ToString();
    }

    private static void Dump(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(t.name);
        Text text = t.GetComponents<Text>().FirstOrDefault();
        if (text != null && text.text.Length > 0) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        Toggle toggle = t.GetComponents<Toggle>().FirstOrDefault();
        if (toggle != null) sb.Append(toggle.isOn ? " [on]" : " [off]");
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Dump(t.GetChild(i), depth + 1, sb);
    }
}
