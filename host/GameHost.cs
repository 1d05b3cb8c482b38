using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Does the engine's part for the game: starts it at the loading scene, runs the frame loop and
/// plays the commands of a script, printing the game's log, its state changes and what it shows.
/// </summary>
public class GameHost
{
    readonly TextWriter output;
    StateManager stateManager;
    GAMESTATETYPE lastState = GAMESTATETYPE.NullStateType;
    string loadingScreen;
    float logoAlpha;

    /// <summary>Starts the game afresh with its persistent data in the given folder.</summary>
    public GameHost(string dataPath, TextWriter output)
    {
        this.output = output;
        EngineLoop.Reset();
        EngineLoop.Log = output;
        EngineLoop.PersistentDataPath = dataPath;
        Scenes.Register();
        EngineLoop.LoadScene("Loading");
    }

    public bool Running { get { return !EngineLoop.QuitRequested; } }

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public bool Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return Running;
        string argument = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            // The pointer and typing commands are handled as the event system does within a frame.
            case "click":
                Click(argument);
                Frame();
                break;
            case "hover":
                Pointer<IPointerEnterHandler>(argument, "hover", h => h.OnPointerEnter(new PointerEventData()));
                Frame();
                break;
            case "leave":
                Pointer<IPointerExitHandler>(argument, "leave", h => h.OnPointerExit(new PointerEventData()));
                Frame();
                break;
            case "slide":
                Slide(argument);
                Frame();
                break;
            case "type":
                Type(argument);
                Frame();
                break;
            case "key":
                Key(argument);
                break;
            case "mouse":
                string[] xy = argument.Split(' ');
                Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
                break;
            case "rclick":
                Input.ReleaseMouseButton(1);
                Frame();
                break;
            case "show":
                Show();
                break;
            default:
                output.WriteLine("Unknown command: " + line);
                break;
        }
        ReportState();
        return Running;
    }

    /// <summary>Ends the run as the engine does: the behaviours hear that the program quits.</summary>
    public void Quit()
    {
        EngineLoop.Quit();
    }

    public void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / EngineLoop.FrameTime);
        for (int i = 0; i < frames && Running; i++)
            Frame();
    }

    void Frame()
    {
        EngineLoop.Frame();
        ReportState();
    }

    void ReportState()
    {
        if (stateManager == null)
            stateManager = (StateManager)UnityEngine.Object.FindObjectOfType(typeof(StateManager));
        if (stateManager == null)
        {
            ReportLoading();
            return;
        }
        GAMESTATETYPE state = stateManager.GetGameStateSystem().CurrentStateType;
        if (state != lastState)
            output.WriteLine("State: " + state);
        lastState = state;
    }

    /// <summary>Before the menu: which logo fades or shows, and how far the loading bar is.</summary>
    void ReportLoading()
    {
        LoadingManager loading = (LoadingManager)UnityEngine.Object.FindObjectOfType(typeof(LoadingManager));
        if (loading == null)
            return;
        string screen = null;
        foreach (GameObject logo in new[] { loading.publisherLogo, loading.studioLogo })
        {
            if (logo != null && logo.activeSelf && Get<SpriteRenderer>(logo) != null)
            {
                float alpha = Get<SpriteRenderer>(logo).color.a;
                screen = logo.name + (alpha >= 1f ? " shown" : alpha > logoAlpha ? " fades in" : " fades out");
                logoAlpha = alpha;
            }
        }
        if (screen == null && loading.loadingWindow != null && loading.loadingWindow.activeSelf)
            screen = "loading " + (int)(loading.loadingWindow.GetComponent<LoadingWindow>().progressImage.fillAmount * 4) * 25 + "%";
        if (screen != null && screen != loadingScreen)
            output.WriteLine("Loading screen: " + screen);
        loadingScreen = screen ?? loadingScreen;
    }

    /// <summary>The active object of that name, or the active button whose text reads so.</summary>
    GameObject Find(string name)
    {
        List<GameObject> active = EngineLoop.SceneObjects().Where(go => go.activeInHierarchy).ToList();
        GameObject found = active.FirstOrDefault(go => go.name == name);
        if (found != null)
            return found;
        return active.FirstOrDefault(go => Get<Button>(go) != null && Texts(go).Any(t => t.Value == name));
    }

    GameObject Target(string name, string command)
    {
        // What became active in the last frame has started before the event system reaches it.
        EngineLoop.SendStarts();
        GameObject target = Find(name);
        if (target == null)
        {
            bool exists = EngineLoop.SceneObjects().Any(go => go.name == name);
            output.WriteLine(command + " " + name + ": refused, " + (exists ? "it is not active" : "there is no such object"));
        }
        else if (Covered(target))
        {
            output.WriteLine(command + " " + name + ": refused, the overlay covers it");
            return null;
        }
        return target;
    }

    /// <summary>The event system's raycast stops at the dark overlay shown with every dialog.</summary>
    static bool Covered(GameObject target)
    {
        UIManager ui = (UIManager)UnityEngine.Object.FindObjectOfType(typeof(UIManager));
        if (ui == null || ui.uiBlack == null || !ui.uiBlack.activeInHierarchy)
            return false;
        GameObject[] beneath = { ui.dialogMainMenu, ui.dialogPlayLevelToolBar, ui.windowPlayLevel };
        for (Transform t = target.transform; t != null; t = t.parent)
            if (beneath.Contains(t.gameObject))
                return true;
        return false;
    }

    void Pointer<T>(string name, string command, Action<T> send)
    {
        GameObject target = Target(name, command);
        if (target == null)
            return;
        foreach (MonoBehaviour handler in Handlers<T>(target))
            send((T)(object)handler);
    }

    /// <summary>A component the object has, without making one on a placeholder.</summary>
    static T Get<T>(GameObject go)
    {
        return go.GetComponents<T>().FirstOrDefault();
    }

    static List<MonoBehaviour> Handlers<T>(GameObject go)
    {
        return go.GetComponents<MonoBehaviour>().Where(mb => mb is T && mb.enabled).ToList();
    }

    /// <summary>Pointer up, then the click: a button invokes its listeners, a toggle flips.</summary>
    void Click(string name)
    {
        GameObject target = Target(name, "click");
        if (target == null)
            return;
        Button button = Get<Button>(target);
        if (button != null && !button.enabled)
        {
            output.WriteLine("click " + name + ": refused, the button is disabled");
            return;
        }
        foreach (MonoBehaviour handler in Handlers<IPointerUpHandler>(target))
            ((IPointerUpHandler)handler).OnPointerUp(new PointerEventData());
        Toggle toggle = Get<Toggle>(target);
        if (toggle != null)
            toggle.isOn = !toggle.isOn;
        if (button != null)
            button.onClick.Invoke();
    }

    void Slide(string argument)
    {
        int split = argument.LastIndexOf(' ');
        GameObject target = Target(argument.Substring(0, split), "slide");
        if (target == null)
            return;
        Get<Slider>(target).value = float.Parse(argument.Substring(split + 1), CultureInfo.InvariantCulture);
        foreach (MonoBehaviour handler in Handlers<IPointerUpHandler>(target))
            ((IPointerUpHandler)handler).OnPointerUp(new PointerEventData());
    }

    void Type(string text)
    {
        GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
        InputField field = selected == null ? null : Get<InputField>(selected);
        if (field == null)
            output.WriteLine("type: refused, no input field is selected");
        else
            field.text += text;
    }

    /// <summary>Presses the keys together for one frame and releases them in the next.</summary>
    void Key(string argument)
    {
        KeyCode[] keys = argument.Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k.Trim())).ToArray();
        foreach (KeyCode key in keys)
            Input.PressKey(key);
        Frame();
        foreach (KeyCode key in keys)
            Input.ReleaseKey(key);
        Frame();
    }

    static IEnumerable<KeyValuePair<GameObject, string>> Texts(GameObject root)
    {
        foreach (Component c in root.GetComponents<Component>())
        {
            if (c is Text && c.gameObject.activeInHierarchy)
                yield return new KeyValuePair<GameObject, string>(c.gameObject, ((Text)c).text);
            if (c is TMP_Text && c.gameObject.activeInHierarchy)
                yield return new KeyValuePair<GameObject, string>(c.gameObject, ((TMP_Text)c).text);
        }
        foreach (Transform child in root.transform)
            foreach (KeyValuePair<GameObject, string> text in Texts(child.gameObject))
                yield return text;
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    /// <summary>Prints the game state, the texts on screen with their object paths, the sliders and toggles, the screen mode and the sounds playing.</summary>
    void Show()
    {
        output.WriteLine("Game state: " + (stateManager == null ? "loading" : lastState.ToString()));
        foreach (GameObject root in EngineLoop.SceneObjects().Where(go => go.transform.parent == null))
            foreach (KeyValuePair<GameObject, string> text in Texts(root))
                if (!string.IsNullOrEmpty(text.Value))
                    output.WriteLine("Text " + Path(text.Key) + ": " + text.Value.Replace(Environment.NewLine, " | "));
        // The controls on the dialogs; a loose inspector placeholder is not on screen.
        foreach (GameObject go in EngineLoop.SceneObjects().Where(go => go.activeInHierarchy && go.transform.parent != null))
        {
            if (Get<Slider>(go) != null)
                output.WriteLine("Slider " + Path(go) + ": " + Get<Slider>(go).value.ToString("0.00", CultureInfo.InvariantCulture));
            if (Get<Toggle>(go) != null)
                output.WriteLine("Toggle " + Path(go) + ": " + (Get<Toggle>(go).isOn ? "on" : "off"));
        }
        output.WriteLine("Screen: " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " window"));
        // The volume heard: the listener volume scales every source that does not ignore it.
        foreach (GameObject go in EngineLoop.SceneObjects())
        {
            AudioSource source = Get<AudioSource>(go);
            if (source != null && source.isPlaying)
                output.WriteLine("Playing " + source.clip.name + " volume " + (source.volume * (source.ignoreListenerVolume ? 1f : AudioListener.volume)).ToString("0.00", CultureInfo.InvariantCulture));
        }
    }
}
