using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for a scene's main script: builds the scene from the script's public
/// fields as a scene file would, delivers the player's commands, runs a frame after each and tells
/// what changed.
/// </summary>
public class ScenePlayer
{
    const float FrameLength = 1f / 50;
    MonoBehaviour script;
    bool started;
    Look look;
    readonly List<string> changes = new List<string>();
    /// <summary>Where each object stood when the command began, or when it was made.</summary>
    Dictionary<GameObject, string> from;

    /// <summary>A fresh run with the scene of the named script at the given build index.</summary>
    public ScenePlayer(string scriptName, int buildIndex = 0)
    {
        Engine.Reset();
        Admob.Reset();
        script = Open(scriptName, buildIndex) ?? throw new ArgumentException("no script " + scriptName);
    }

    /// <summary>Carries out one command line and tells what changed, one line each.</summary>
    public string Run(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0)
        {
            return "";
        }
        changes.Clear();
        look = new Look();
        from = Engine.Objects.ToDictionary(o => o, Where);
        string said = Do(words);
        if (said == null)
        {
            Compare();
        }
        // Once per command: where a moved object ends up, not each step on the way.
        changes.AddRange(Engine.Objects.Where(o => from.TryGetValue(o, out string was) && Where(o) != was).Select(o => o.name + " " + Where(o)));
        if (said != null)
        {
            changes.Add(said);
        }
        return string.Join(Environment.NewLine, changes);
    }

    /// <summary>What the player sees: each object, the Canvas, the scene, the saves, ads and quit.</summary>
    class Look
    {
        public readonly Dictionary<GameObject, string[]> objects = Engine.Objects.ToDictionary(o => o, o => new[]
        {
            o.activeSelf ? "shown" : "hidden",
            "text " + (o.GetComponent<Text>()?.text ?? o.GetComponent<InputField>()?.text),
            "State " + o.GetComponent<Animator>()?.GetInteger("State"),
            "speed " + o.GetComponent<Animator>()?.speed,
            o.GetComponent<AudioSource>()?.isPlaying == true ? "sound played" : "silent",
        });
        public readonly int canvas = Engine.Objects.FirstOrDefault(o => o.name == "Canvas")?.transform.childCount ?? 0;
        public readonly int loads = Engine.ScenesLoaded.Count;
        public readonly int levelReached = PlayerPrefs.GetInt("LevelReached");
        public readonly int ads = Admob.Instance().InterstitialsShown;
        public readonly bool quit = Engine.HasQuit;
    }

    /// <summary>Adds what changed since the last look, and looks again.</summary>
    void Compare()
    {
        Look before = look;
        look = new Look();
        bool loaded = look.loads > before.loads;
        foreach (GameObject gone in before.objects.Keys.Where(o => !look.objects.ContainsKey(o) && !loaded))
        {
            changes.Add("destroyed " + gone.name);
        }
        foreach (var (obj, facts) in look.objects)
        {
            if (!before.objects.TryGetValue(obj, out string[] old))
            {
                changes.Add("made " + obj.name);
                from.TryAdd(obj, Where(obj));
                continue;
            }
            changes.AddRange(facts.Where((fact, i) => fact != old[i]).Select(fact => obj.name + " " + fact));
        }
        if (look.canvas != before.canvas && !loaded)
        {
            changes.Add("Canvas holds " + look.canvas);
        }
        changes.AddRange(Engine.ScenesLoaded.Skip(before.loads).Select(index => "scene loaded " + index));
        if (look.levelReached != before.levelReached)
        {
            changes.Add("LevelReached " + look.levelReached);
        }
        if (look.ads != before.ads)
        {
            changes.Add("ads shown " + look.ads);
        }
        if (look.quit && !before.quit)
        {
            changes.Add("quit");
        }
    }

    /// <summary>The scene's object of that name, shown or hidden.</summary>
    public GameObject Object(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    string Do(List<string> words)
    {
        string command = words[0];
        int count = words.Count;
        if (!started && command != "set")
        {
            // The engine runs the scene's first frame before the player can act.
            Engine.Frame(FrameLength);
            Compare();
            started = true;
        }
        if (command == "set" && (count == 3 || count == 4))
        {
            return Set(words[1], words[2], count == 4 ? words[3] : null);
        }
        if (command == "add" && (count == 3 || count == 4))
        {
            Type helper = ScriptType(words[1]);
            if (helper == null)
            {
                return "no script " + words[1];
            }
            // The scene's object of that name takes the script, unless it carries one already.
            GameObject obj = Object(words[2]);
            obj = obj == null || obj.GetComponent(helper) != null ? Build(words[2], true) : obj;
            obj.SetActive(true);
            obj.tag = count == 4 ? words[3] : obj.tag;
            Wire((MonoBehaviour)obj.AddComponent(helper));
        }
        else if (command == "tap" && count == 2)
        {
            return Deliver(words[1], "OnMouseEnter", "OnMouseDown", "OnMouseUp");
        }
        else if (command == "drag" && count == 4 && float.TryParse(words[2], out float x) && float.TryParse(words[3], out float y))
        {
            return Deliver(words[1], "OnMouseDown", "OnMouseDrag", "OnMouseUp", new Vector3(x, y, 0));
        }
        else if (command == "drop" && (count == 4 || count == 5) && words[count - 2] == "on")
        {
            // A piece may bear its slot's name.
            GameObject piece = Engine.Objects.FirstOrDefault(o => o.name == words[1] && o != Shown(words[count - 1]));
            if (piece == null)
            {
                piece = Build(words[1], true);
                piece.AddComponent<DragController>();
                Compare();
            }
            piece.tag = count == 5 ? words[2] : piece.tag;
            return Trigger(piece, words[count - 1], "OnTriggerEnter2D");
        }
        else if (command == "leave" && count == 3)
        {
            GameObject piece = Object(words[1]);
            return piece == null ? "no object " + words[1] : Trigger(piece, words[2], "OnTriggerExit2D");
        }
        else if (command == "type" && count == 2)
        {
            InputField field = Engine.Objects.Select(o => o.GetComponent<InputField>()).FirstOrDefault(f => f != null);
            if (field == null)
            {
                return "no InputField in the scene";
            }
            field.text = words[1];
        }
        else if (command == "press" && count == 2)
        {
            if (!Engine.Objects.Contains(script.gameObject))
            {
                return "the scene of " + script.GetType().Name + " is gone; open one";
            }
            script.gameObject.SendMessage(words[1]);
        }
        else if (command == "swipe" && count == 3 && float.TryParse(words[1], out float from) && float.TryParse(words[2], out float to))
        {
            Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(from, 0) } };
            Engine.Frame(FrameLength);
            Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(to, 0) } };
            Engine.Frame(FrameLength);
            Input.touches = new Touch[0];
            return null;
        }
        else if (command == "tilt" && count == 2 && Enum.TryParse(words[1], out DeviceOrientation orientation))
        {
            Input.deviceOrientation = orientation;
        }
        else if (command == "wait" && count == 2 && float.TryParse(words[1], out float seconds))
        {
            for (int i = 0; i < Math.Round(seconds / FrameLength); i++)
            {
                Engine.Frame(FrameLength);
                Compare();
            }
            return null;
        }
        else if (command == "open" && (count == 2 || count == 3))
        {
            MonoBehaviour opened = Open(words[1], count == 3 && int.TryParse(words[2], out int index) ? index : 0);
            if (opened == null)
            {
                return "no script " + words[1];
            }
            // Like the first scene, it starts with the first command that is not set.
            script = opened;
            started = false;
            return null;
        }
        else
        {
            return "unknown command: " + string.Join(" ", words);
        }
        Engine.Frame(FrameLength);
        return null;
    }

    string Set(string fieldName, string value, string objectName)
    {
        IEnumerable<MonoBehaviour> scripts = objectName == null ? new[] { script } : Object(objectName)?.GetComponents<MonoBehaviour>();
        FieldInfo field = null;
        MonoBehaviour owner = scripts?.FirstOrDefault(s => (field = s.GetType().GetField(fieldName)) != null);
        if (owner == null || (field.FieldType != typeof(int) && field.FieldType != typeof(string)))
        {
            return "no int or string field " + fieldName;
        }
        if (field.FieldType == typeof(int) && !int.TryParse(value, out _))
        {
            return fieldName + " takes a whole number";
        }
        // An Inspector value, set before the frames that read it: no frame runs.
        field.SetValue(owner, field.FieldType == typeof(int) ? int.Parse(value) : value);
        return null;
    }

    /// <summary>Mouse messages to a shown object, the pointer moved to the position before the second.</summary>
    string Deliver(string name, string first, string second, string third, Vector3? pointer = null)
    {
        GameObject obj = Shown(name);
        if (obj == null)
        {
            return "no shown object " + name;
        }
        Engine.Send(obj, first, null);
        Input.mousePosition = pointer ?? Input.mousePosition;
        Engine.Send(obj, second, null);
        Engine.Send(obj, third, null);
        Engine.Frame(FrameLength);
        return null;
    }

    string Trigger(GameObject piece, string targetName, string message)
    {
        GameObject target = Shown(targetName);
        if (target == null)
        {
            return "no shown object " + targetName;
        }
        Engine.Send(target, message, piece.GetComponent<Collider2D>());
        Engine.Frame(FrameLength);
        return null;
    }

    /// <summary>Loads the build index and builds the script's scene; null when there is no such script.</summary>
    MonoBehaviour Open(string scriptName, int buildIndex)
    {
        Type type = ScriptType(scriptName);
        if (type == null)
        {
            return null;
        }
        SceneManager.LoadScene(buildIndex);
        Build("Canvas", true);
        GameObject main = Build("GameController", true);
        main.tag = "GameController";
        var opened = (MonoBehaviour)main.AddComponent(type);
        Wire(opened);
        return opened;
    }

    static Type ScriptType(string name)
    {
        Type type = typeof(DragController).Assembly.GetType(name);
        return type != null && type.IsSubclassOf(typeof(MonoBehaviour)) ? type : null;
    }

    /// <summary>An object as the game's prefabs make it: with a sound, an animator and a collider.</summary>
    static GameObject Build(string name, bool shown)
    {
        var obj = new GameObject(name);
        obj.AddComponent<AudioSource>();
        obj.AddComponent<Animator>();
        obj.AddComponent<Collider2D>();
        obj.SetActive(shown);
        return obj;
    }

    /// <summary>
    /// Sets each public field of the script as the Inspector would: the scene's object of the field's
    /// name where there is one, else a new hidden one; a script already in the scene where the field
    /// is of its type, else a new object carrying it; four objects for an array.
    /// </summary>
    void Wire(MonoBehaviour target)
    {
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            if (type == typeof(GameObject[]))
            {
                field.SetValue(target, Enumerable.Range(0, 4).Select(i => Named(field.Name + "[" + i + "]")).ToArray());
            }
            else if (type.IsSubclassOf(typeof(MonoBehaviour)))
            {
                Component found = Engine.Objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
                if (found == null)
                {
                    found = Build(type.Name, false).AddComponent(type);
                    Wire((MonoBehaviour)found);
                }
                field.SetValue(target, found);
            }
            else if (type == typeof(GameObject))
            {
                field.SetValue(target, Named(field.Name));
            }
            else if (type == typeof(Transform))
            {
                field.SetValue(target, Named(field.Name).transform);
            }
            else if (type.IsSubclassOf(typeof(Component)))
            {
                GameObject obj = Named(field.Name);
                field.SetValue(target, obj.GetComponent(type) ?? obj.AddComponent(type));
            }
        }
    }

    static string Where(GameObject obj) => "at " + obj.transform.position.x.ToString("0.##") + " " + obj.transform.position.y.ToString("0.##");

    static GameObject Shown(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeSelf);

    GameObject Named(string name) => Object(name) ?? Build(name, false);

    /// <summary>Words split at spaces, with "quoted words" kept whole.</summary>
    static List<string> Split(string line)
    {
        var words = new List<string>();
        string[] parts = line.Trim().Split('"');
        for (int i = 0; i < parts.Length; i++)
        {
            words.AddRange(i % 2 == 1 ? new[] { parts[i] } : parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        return words;
    }
}
