// The engine host's part, and no more: it makes the scene object with Launch (and the scene's Icon and ShareImage
// textures), runs frames, turns typed commands into input and prints the screen. Unity does this on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>Reads commands from standard input, one a line; at the end of input the application quits.</summary>
    public static void Main()
    {
        string data = Environment.GetEnvironmentVariable("SPINNER_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "spinner");
        var host = new GameHost(data, Console.Out);
        string line;
        while (Engine.Running && (line = Console.ReadLine()) != null) host.Run(line);
        Engine.Quit();
    }
}

/// <summary>Starts the game the way the engine does and drives it with typed commands.</summary>
public class GameHost
{
    readonly TextWriter output;
    GameObject pressed;

    public GameHost(string persistentDataPath, TextWriter output)
    {
        this.output = output;
        Engine.Out = output;
        Engine.Start(persistentDataPath);
        var scene = new GameObject("Launch");
        var launch = scene.AddComponent<Launch>();
        launch.Icon = new Texture2D(512, 512);
        launch.ShareImage = new Texture2D(720, 1280);
        Engine.Frame();
    }

    /// <summary>Runs one command: click, press, move, release, drag, wait, key escape or show.</summary>
    public void Run(string command)
    {
        string[] a = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "click":
                var button = Find(a[1])?.GetComponent<Button>();
                if (button == null) { output.WriteLine("no active button " + a[1]); return; }
                button.onClick.Invoke();
                break;
            case "press":
                var target = Find(a[1]);
                if (target == null) { output.WriteLine("no active object " + a[1]); return; }
                Engine.SetMouse(new Vector3(float.Parse(a[2]), float.Parse(a[3])));
                Engine.PressKey(KeyCode.Mouse0);
                pressed = Handler<IPointerDownHandler>(target);
                pressed?.GetComponent<IPointerDownHandler>().OnPointerDown(Pointer(target));
                break;
            case "move":
                Vector3 from = Input.mousePosition, to = new Vector3(float.Parse(a[1]), float.Parse(a[2]));
                int frames = a.Length > 3 ? int.Parse(a[3]) : 1;
                for (int i = 1; i <= frames; i++)
                {
                    Engine.SetMouse(Vector3.LerpUnclamped(from, to, (float)i / frames));
                    Engine.Frame();
                }
                return;
            case "release":
                if (pressed != null) pressed.GetComponent<IPointerUpHandler>()?.OnPointerUp(Pointer(pressed));
                pressed = null;
                break;
            case "drag":
                var dragged = Handler<IDragHandler>(Find(a[1]));
                if (dragged == null) { output.WriteLine("nothing to drag at " + a[1]); return; }
                var drag = new PointerEventData { delta = new Vector2(float.Parse(a[2]), 0), pointerEnter = dragged };
                dragged.GetComponent<IBeginDragHandler>()?.OnBeginDrag(drag);
                dragged.GetComponent<IDragHandler>().OnDrag(drag);
                dragged.GetComponent<IEndDragHandler>()?.OnEndDrag(drag);
                break;
            case "wait":
                for (int i = (int)Math.Round(double.Parse(a[1]) * 60); i > 0 && Engine.Running; i--) Engine.Frame();
                return;
            case "key":
                Engine.PressKey(a[1] == "escape" ? KeyCode.Escape : Enum.Parse<KeyCode>(a[1], true));
                break;
            case "show":
                output.Write(Show());
                return;
            default:
                output.WriteLine("unknown command: " + a[0]);
                return;
        }
        Engine.Frame();
    }

    /// <summary>The active object of that name, looked for from the topmost panel down.</summary>
    public static GameObject Find(string name)
    {
        var canvas = GameObject.Find("Canvas");
        if (canvas == null || name == null) return null;
        for (int i = canvas.transform.childCount - 1; i >= 0; i--)
        {
            var found = Search(canvas.transform.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }

    static GameObject Search(Transform t, string name)
    {
        if (!t.gameObject.activeSelf) return null;
        if (t.name == name) return t.gameObject;
        foreach (Transform child in t)
        {
            var found = Search(child, name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The object itself or the nearest one above it that handles T.</summary>
    static GameObject Handler<T>(GameObject g)
    {
        for (Transform t = g?.transform; t != null; t = t.parent)
            if (t.GetComponent<T>() != null) return t.gameObject;
        return null;
    }

    static PointerEventData Pointer(GameObject enter)
    {
        Vector2 position = Input.mousePosition;
        return new PointerEventData { position = position, pressPosition = position, pointerEnter = enter };
    }

    /// <summary>The active UI, each object indented by its depth, with its text, sprite and slider value.</summary>
    public static string Show()
    {
        var text = new StringBuilder();
        var canvas = GameObject.Find("Canvas");
        if (canvas != null) Print(canvas.transform, 0, text);
        return text.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder text)
    {
        if (!t.gameObject.activeSelf) return;
        text.Append(' ', depth * 2).Append(t.name);
        var label = t.GetComponent<Text>();
        if (label != null) text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        var image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) text.Append(" [").Append(image.sprite.name).Append(']');
        var slider = t.GetComponent<Slider>();
        if (slider != null) text.Append(" =").Append(slider.value.ToString("0.00"));
        text.AppendLine();
        foreach (Transform child in t) Print(child, depth + 1, text);
    }
}
