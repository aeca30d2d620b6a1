// The host's part, standing in for Unity's player: it builds what the game's first scene holds (the camera-space
// Canvas and the object with LaunchGame), runs frames of 1/30 s and takes a user's commands from standard input,
// one a line: wait S, tap PATH, drag FROM TO, type PATH TEXT, pause, resume, show [PATH].
// PATH matches the end of an object's path with "(Clone)" left out; NAME#k picks the k-th sibling of that name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static bool s_Paused;

    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Console.InputEncoding = Encoding.UTF8;

        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        new GameObject("LaunchGame").AddComponent<LaunchGame>();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                Run(words[0], rest);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    static void Run(string command, string rest)
    {
        switch (command)
        {
            case "wait":
                float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
                // While paused, wait only sleeps in real time and runs no frames; otherwise it
                // runs round(S / deltaTime) frames back to back with no real delay, so wait 1 runs
                // 30 frames, unlike Unity's player, whose frames follow the clock.
                if (s_Paused)
                    Thread.Sleep(TimeSpan.FromSeconds(seconds));
                else
                    for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) PlayerLoop.RunFrame();
                break;
            case "tap":
                Tap(rest);
                break;
            case "drag":
                string[] ends = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (ends.Length == 2) Drag(ends[0], ends[1]);
                else Console.WriteLine("drag takes FROM and TO");
                break;
            case "type":
                string[] parts = rest.Split(' ', 2);
                Type(parts[0], parts.Length > 1 ? parts[1] : "");
                break;
            case "pause":
                s_Paused = true;
                PlayerLoop.SetApplicationPaused(true);
                break;
            case "resume":
                s_Paused = false;
                PlayerLoop.SetApplicationPaused(false);
                break;
            case "show":
                Show(rest);
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    /// <summary>An input lands inside a frame; the game goes on with the next one.</summary>
    static void AfterInput()
    {
        if (!s_Paused) PlayerLoop.RunFrame();
    }

    static void Tap(string path)
    {
        GameObject go = Find(path, g => g.activeInHierarchy && (Usable(g.GetComponent<Button>()) || Usable(g.GetComponent<Toggle>())));
        if (go == null)
        {
            Console.WriteLine("tap: no active button or toggle at " + path);
            return;
        }
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            if (!(toggle.isOn && toggle.group != null && !toggle.group.allowSwitchOff)) toggle.isOn = !toggle.isOn;
        }
        else
        {
            // A tap calls onClick directly, with no raycast, so an object covering the button,
            // which would block it in Unity, does not block it here, and no other pointer handler
            // on the object runs.
            go.GetComponent<Button>().onClick.Invoke();
        }
        AfterInput();
    }

    static bool Usable(Selectable s) => s != null && s.enabled && s.interactable;

    static void Drag(string fromPath, string toPath)
    {
        GameObject from = Find(fromPath, g => g.activeInHierarchy && g.GetComponentInParent<IBeginDragHandler>() != null);
        if (from == null)
        {
            Console.WriteLine("drag: nothing to drag at " + fromPath);
            return;
        }
        GameObject to = null;
        if (toPath != "-")
        {
            to = Find(toPath, g => g.activeInHierarchy);
            if (to == null)
            {
                Console.WriteLine("drag: nothing at " + toPath);
                return;
            }
        }
        var handler = from.GetComponentInParent<IBeginDragHandler>();
        var dragged = ((Component)handler).gameObject;
        var data = new PointerEventData { position = RectTransformUtility.WorldToScreenPoint(null, dragged.transform.position) };
        handler.OnBeginDrag(data);
        // The drag moves in a single OnDrag step, and the drop raycast is set to the target
        // itself, with its count of ancestors as depth, rather than to what a Unity raycast would
        // hit; with "-" the pointer ends off screen at (-100, -100) and the raycast hits nothing.
        data.position = to == null ? new Vector2(-100, -100) : RectTransformUtility.WorldToScreenPoint(null, to.transform.position);
        foreach (IDragHandler h in dragged.GetComponents<IDragHandler>()) h.OnDrag(data);
        data.pointerCurrentRaycast = new RaycastResult { gameObject = to, depth = to == null ? 0 : Depth(to) };
        foreach (IEndDragHandler h in dragged.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
        AfterInput();
    }

    static int Depth(GameObject go)
    {
        int depth = 0;
        for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
        return depth;
    }

    static void Type(string path, string text)
    {
        GameObject go = Find(path, g => g.GetComponent<TMP_InputField>() != null);
        if (go == null)
        {
            Console.WriteLine("type: no input field at " + path);
            return;
        }
        go.GetComponent<TMP_InputField>().text = text;
        AfterInput();
    }

    static void Show(string path)
    {
        IEnumerable<GameObject> tops = path.Length == 0
            ? PlayerLoop.SceneObjects().Where(g => g.transform.parent == null)
            : PlayerLoop.SceneObjects().Where(g => Matches(g, path));
        bool any = false;
        foreach (GameObject top in tops.Where(g => g.activeInHierarchy).ToArray())
        {
            any = true;
            Print(top, 0);
        }
        if (!any) Console.WriteLine("show: nothing active at " + path);
    }

    static void Print(GameObject go, int indent)
    {
        if (!go.activeSelf) return;
        var line = new StringBuilder(new string(' ', indent * 2)).Append(go.name);
        string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMeshProUGUI>()?.text ?? go.GetComponent<TMP_InputField>()?.text;
        if (!string.IsNullOrEmpty(text)) line.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
        var image = go.GetComponent<Image>();
        if (image != null && image.fillAmount < 1f) line.Append(" fill=").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) line.Append(toggle.isOn ? " [on]" : " [off]");
        Console.WriteLine(line);
        foreach (Transform child in go.transform) Print(child.gameObject, indent + 1);
    }

    static GameObject Find(string path, Func<GameObject, bool> usable) =>
        PlayerLoop.SceneObjects().FirstOrDefault(g => Matches(g, path) && usable(g));

    /// <summary>The object's path ends with PATH, "(Clone)" left out; a segment NAME#k is the k-th sibling named NAME.</summary>
    static bool Matches(GameObject go, string path)
    {
        string[] pattern = path.Trim('/').Split('/');
        Transform t = go.transform;
        for (int i = pattern.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null) return false;
            string name = t.name.Replace("(Clone)", "");
            string want = pattern[i];
            int hash = want.LastIndexOf('#');
            if (hash > 0 && int.TryParse(want.Substring(hash + 1), out int index))
            {
                if (name != want.Substring(0, hash) || SameNameIndex(t) != index) return false;
            }
            else if (name != want) return false;
        }
        return true;
    }

    static int SameNameIndex(Transform t)
    {
        if (t.parent == null) return 0;
        int index = 0;
        foreach (Transform sibling in t.parent)
        {
            if (sibling == t) return index;
            if (sibling.name == t.name) index++;
        }
        return index;
    }
}
