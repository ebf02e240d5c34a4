// The start: does Unity's part for the game's scripts. It builds the scene, then reads one input
// line at a time, runs it and one frame of the engine loop, and prints what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? "data";
        AdsWL.listUrl = Environment.GetEnvironmentVariable("GAME_WL_URL") ?? new Uri(Path.GetFullPath("stubs/promotion/WL.xml")).ToString();
        Run(Console.In);
    }

    /// <summary>Starts the game in a fresh scene and plays the lines of input until they end.</summary>
    public static void Run(TextReader input)
    {
        Engine.Reset(Environment.TickCount);
        MessengerInternal.eventTable.Clear();
        PlayerPrefs.Reload();
        GameData.Load();
        SceneBuilder scene = SceneBuilder.Build();
        var before = Snapshot(scene);
        Engine.Step();
        Report(scene, before);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Engine.Print("> " + line);
            before = Snapshot(scene);
            try
            {
                if (!Execute(scene, line.Trim())) Engine.Print("unknown input: " + line);
                Engine.Step();
            }
            catch (Exception e)
            {
                Engine.Print("[exception] " + e.GetType().Name + ": " + e.Message);
            }
            Report(scene, before);
        }
    }

    static bool Execute(SceneBuilder scene, string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                return true;
            case "tap":
                GUI.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                return true;
            case "set":
                return Set(scene, words[1], From(words, 2));
            case "call":
                GameObject target = scene.Find(words[1]);
                if (target == null) return false;
                object arg = null;
                if (words.Length > 3)
                {
                    var m = target.GetComponents().Select(c => Engine.Receiver(c.GetType(), words[2], 1)).FirstOrDefault(r => r != null && r.GetParameters().Length == 1);
                    arg = m == null ? From(words, 3) : Convert(From(words, 3), m.GetParameters()[0].ParameterType);
                }
                target.SendMessage(words[2], arg, SendMessageOptions.RequireReceiver);
                return true;
            default:
                return Broadcast(words[0], words.Skip(1).ToArray());
        }
    }

    /// <summary>The words from the i-th on, joined again, e.g. a popup item "Mixed Mode"; null when there are none.</summary>
    static string From(string[] words, int i)
    {
        return words.Length > i ? string.Join(" ", words.Skip(i)) : null;
    }

    /// <summary>A Messenger broadcast, each argument converted to the type the event's listeners take;
    /// a last string argument takes the rest of the line ("ShowMsg Not now").</summary>
    static bool Broadcast(string eventType, string[] args)
    {
        if (!MessengerInternal.eventTable.TryGetValue(eventType, out Delegate d) || d == null) return false;
        Type[] types = d.GetType().GetGenericArguments();
        if (types.Length > 0 && types[types.Length - 1] == typeof(string) && args.Length > types.Length)
            args = args.Take(types.Length - 1).Append(string.Join(" ", args.Skip(types.Length - 1))).ToArray();
        if (types.Length != args.Length) return false;
        Type messenger = types.Length switch
        {
            0 => typeof(Messenger),
            1 => typeof(Messenger<>).MakeGenericType(types),
            2 => typeof(Messenger<,>).MakeGenericType(types),
            _ => typeof(Messenger<,,>).MakeGenericType(types),
        };
        var method = messenger.GetMethod("Broadcast", new[] { typeof(string) }.Concat(types).ToArray());
        object[] values = new object[] { eventType }.Concat(args.Select((a, i) => Convert(a, types[i]))).ToArray();
        try
        {
            method.Invoke(null, values);
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    static object Convert(string value, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The value a player gives a slider, popup list or input field (no value empties a field);
    /// the widget then tells its receiver, as NGUI does in the scene.</summary>
    public static bool Set(SceneBuilder scene, string name, string value)
    {
        GameObject go = scene.Find(name);
        if (go == null) return false;
        UIWidget widget = (UIWidget)go.GetComponent<UISlider>() ?? (UIWidget)go.GetComponent<UIPopupList>() ?? go.GetComponent<UIInput>();
        if (widget is UIInput field) field.label.text = value ?? string.Empty;
        else if (value == null) return false;
        else if (widget is UISlider slider) slider.sliderValue = float.Parse(value, CultureInfo.InvariantCulture);
        else if (widget is UIPopupList popup) popup.selection = value;
        else return false;
        if (scene.labels.TryGetValue(widget, out string label) && SceneBuilder.Functions.TryGetValue(label, out string function))
            scene.game.SendMessage(function, value, SendMessageOptions.RequireReceiver);
        return true;
    }

    static Dictionary<Object, string> Snapshot(SceneBuilder scene)
    {
        var shown = new Dictionary<Object, string>();
        foreach (GameObject go in Engine.SceneObjects)
        {
            shown[go] = go.active ? "shown" : "hidden";
            foreach (Component c in go.GetComponents())
            {
                if (c is UILabel label) shown[c] = "\"" + label.text + "\"";
                else if (c is UISprite sprite) shown[c] = "sprite " + sprite.spriteName;
                else if (c is UISlider s) shown[c] = "slider " + s.sliderValue.ToString("0.00", CultureInfo.InvariantCulture);
                else if (c is BBFull)
                {
                    Vector3 turn = go.transform.rotation.eulerAngles;
                    shown[c] = string.Format(CultureInfo.InvariantCulture, "turn {0:0} {1:0} {2:0}", turn.x, turn.y, turn.z);
                }
            }
        }
        return shown;
    }

    /// <summary>The game state, coins and soul stones, then every label, sprite, slider, object or billboard turn that changed.</summary>
    static void Report(SceneBuilder scene, Dictionary<Object, string> before)
    {
        Engine.Print("state " + GameData.gameState + ", coins " + GameData.coinCount + ", soul stones " + GameData.mineralCount[(int)MineralClassify.SoulStone]);
        foreach (var p in Snapshot(scene))
        {
            if (before.TryGetValue(p.Key, out string old) && old == p.Value) continue;
            if (!before.ContainsKey(p.Key) && p.Value == "shown" && p.Key is GameObject g && g.transform.parent != null) continue;
            Object owner = p.Key is GameObject o ? o.GetComponents().FirstOrDefault(scene.labels.ContainsKey) ?? p.Key : p.Key;
            string name = scene.labels.TryGetValue(p.Key, out string l) || scene.labels.TryGetValue(owner, out l) ? l : p.Key.name;
            Engine.Print("  " + name + ": " + p.Value);
        }
    }
}
