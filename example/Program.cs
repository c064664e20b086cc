// The example host: plays Unity's part for the game's scripts and no more. It registers the scenes,
// loads "Scene/Intro", runs frames at 60 per second of game time and reads commands on stdin.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        RegisterScenes();
        SceneManager.LoadScene(IntroScene.GetScenePath());
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Execute(line.Trim()))
                break;
        }
        return 0;
    }

    public static void RegisterScenes()
    {
        Engine.RegisterScene(IntroScene.GetScenePath(), Scenes.Intro);
        Engine.RegisterScene(MainScene.GetScenePath(), Scenes.MainMenu);
        Engine.RegisterScene(GameScene.GetScenePath(), Scenes.Game);
        Engine.RegisterScene("GameScene/AgreeScene/AgreeScene", Scenes.Agree);
        Engine.RegisterScene("GameScene/GdprManager/GdprScene", Scenes.Gdpr);
        Engine.RegisterScene("GameScene/MoreManager/MoreScene", Scenes.More);
    }

    /// <summary>
    /// Runs one command line; false ends the host.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "click":
                if (!Click(arg))
                    Console.WriteLine("click: no active button or toggle named " + arg);
                Engine.Frame();
                break;
            case "key":
                Engine.HoldKey(Enum.Parse<KeyCode>(arg, true));
                Engine.Frame();
                break;
            case "press":
            case "drag":
            case "release":
                if (!Touch(words[0], arg))
                    Console.WriteLine(words[0] + ": no active object of that name, or no pointer held");
                Engine.Frame();
                break;
            case "screen":
                Console.Write(ScreenText());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (wait SECONDS, click NAME, key KEYCODE, press NAME X Y, drag X Y, release, screen, quit)");
                break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Clicks the newest active button or toggle of that name, as the event system would.
    /// </summary>
    public static bool Click(string name)
    {
        Selectable target = null;
        foreach (Selectable selectable in UnityEngine.Object.FindObjectsOfType<Selectable>())
        {
            if (selectable.name == name)
                target = selectable;
        }
        if (target == null)
            return false;
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        if (target is Toggle toggle)
            toggle.OnPointerClick(eventData);
        else
            ((Button)target).OnPointerClick(eventData);
        return true;
    }

    static GameObject _touched;
    static Vector2 _position;

    /// <summary>
    /// A touch as the event system delivers it: "press NAME X Y" puts the pointer down at X,Y UI
    /// units from the centre of the active object of that name, holding mouse button 0; "drag X Y"
    /// moves it to X,Y from that centre; "release" lifts it.
    /// </summary>
    public static bool Touch(string command, string arg)
    {
        string[] words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (command == "press")
            _touched = GameObject.Find(words[0]);
        if (_touched == null)
            return false;
        if (command != "release")
        {
            Vector3 centre = _touched.transform.position;
            float x = float.Parse(words[^2], CultureInfo.InvariantCulture), y = float.Parse(words[^1], CultureInfo.InvariantCulture);
            _position = new Vector2((centre.x + x) * Screen.width / 1280, (centre.y + y) * Screen.height / 720);
        }
        PointerEventData eventData = new PointerEventData(EventSystem.current) { position = _position };
        if (command == "press")
        {
            Engine.HoldMouseButton(0);
            _touched.GetComponent<IPointerDownHandler>()?.OnPointerDown(eventData);
        }
        else if (command == "drag")
            _touched.GetComponent<IDragHandler>()?.OnDrag(eventData);
        else
        {
            Engine.ReleaseMouseButton(0);
            _touched.GetComponent<IPointerUpHandler>()?.OnPointerUp(eventData);
            _touched = null;
        }
        return true;
    }

    /// <summary>
    /// The UI as the renderer would show it: each active object under the UI root, indented, less
    /// those whose Canvas is disabled.
    /// </summary>
    public static string ScreenText()
    {
        StringBuilder text = new StringBuilder();
        GameObject uiRoot = GameObject.Find("UIRoot");
        if (uiRoot != null)
            Describe(uiRoot.transform, 0, text);
        return text.ToString();
    }

    static void Describe(Transform node, int depth, StringBuilder text)
    {
        text.Append(' ', depth * 2).Append(node.name);
        Text label = node.GetComponent<Text>();
        if (label != null)
            text.Append(" \"").Append(label.text).Append('"');
        Toggle toggle = node.GetComponent<Toggle>();
        if (toggle != null)
            text.Append(toggle.isOn ? " [on]" : " [off]");
        Selectable selectable = node.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable)
            text.Append(" (disabled)");
        text.AppendLine();
        foreach (Transform child in node)
        {
            Canvas canvas = child.GetComponent<Canvas>();
            if (child.gameObject.activeSelf && (canvas == null || canvas.enabled))
                Describe(child, depth + 1, text);
        }
    }
}
