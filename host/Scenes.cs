/*
 * Registers two scene builders with EngineLoop and, when a scene loads, creates its objects in
 * code. Manager<T> puts each manager on its own object and Fill sets that manager's public
 * Unity-object fields by reflection, mostly to placeholders named after the field. BuildMain then
 * reaches into those placeholders through UIManager's fields. It adds the controls that GameHost's
 * commands act on and moves objects under the dialogs that hide or cover them. BuildMain depends
 * on the managers being filled first, so SoundManager's sources and UIManager's dialogs exist
 * before it touches them.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// What the game's two scenes hold, built in code in place of the scene files: the objects, the
/// components on them and the inspector references, filled with placeholders named after their fields.
/// </summary>
public static class Scenes
{
    // The buttons that ButtonHover routes by name, under the dialog that holds each.
    static readonly string[,] buttons =
    {
        { "dialogMainMenu", "MenuFramework/MainMenu_BtnPlayAdventure" },
        { "dialogMainMenu", "MenuFramework/MainMenu_BtnTimeTrial" },
        { "dialogMainMenu", "MenuFramework/MainMenu_BtnChallenge" },
        { "dialogMainMenu", "MenuFramework/MainMenu_BtnOption" },
        { "dialogMainMenu", "MenuFramework/MainMenu_BtnRanking" },
        { "dialogMainMenu", "MenuFramework/MainMenu_BtnExit" },
        { "dialogMainMenu", "MainMenu_BtnChangePlayer" },
        { "dialogCreatePlayer", "CreatePlayer_BtnCreate" },
        { "dialogCreatePlayer", "CreatePlayer_BtnDelete" },
        { "dialogCreatePlayer", "CreatePlayer_BtnOk" },
        { "dialogCreatePlayer", "CreatePlayer_BtnCancel" },
        { "dialogEnterName", "EnterName_BtnOk" },
        { "dialogEnterName", "EnterName_BtnCancel" },
        { "dialogPlayLevelToolBar", "PlayLevelToolBar_BtnMenu" },
        { "dialogPopMenu", "PopMenu_BtnContinue" },
        { "dialogPopMenu", "PopMenu_BtnOption" },
        { "dialogPopMenu", "PopMenu_BtnHelp" },
        { "dialogPopMenu", "PopMenu_BtnMainMenu" },
        { "dialogOption", "Option_BtnOK" },
        { "dialogOption", "Option_BtnHelp" },
        { "dialogHelp", "Help_BtnClose" },
        { "dialogHelp", "Help_BtnPrev" },
        { "dialogHelp", "Help_BtnNext" },
        { "dialogConfirm", "Confirm_BtnYes" },
        { "dialogConfirm", "Confirm_BtnNo" },
        { "dialogCredits", "Credits_BtnOk" },
        { "dialogRetry", "Retry_BtnRetry" },
        { "dialogScore", "Score_BtnMainMenu" },
        { "dialogScore", "Score_BtnNext" },
        { "dialogNewFeature", "NewFeature_BtnMainMenu" },
        { "dialogNewFeature", "NewFeature_BtnNext" },
        { "dialogTimeTrial", "TimeTrial_BtnClose" },
        { "dialogChallenge", "Challenge_BtnClose" },
        { "dialogTimeTrialRank", "TimeTrialRank_BtnClose" },
        { "dialogChallengeRank", "ChallengeRank_BtnClose" },
        { "dialogRanking", "Ranking_BtnClose" },
        { "dialogRanking", "Ranking_BtnAdventure" },
        { "dialogRanking", "Ranking_BtnTimeTrial" },
        { "dialogRanking", "Ranking_BtnChallenge" },
        { "dialogRanking", "Ranking_BtnPersonal" },
        { "dialogLevelMessage", "BackgroundBottom/LevelMessage_BtnOk" },
    };

    static readonly string[] toolBarIcons = { "Clock", "Points", "Length", "Coin", "Killed", "Chest", "Rank", "Diamond", "Boss" };

    public static void Register()
    {
        // These names are what EngineLoop.LoadScene takes, so Register must run before the
        // GameHost constructor loads "Loading".
        EngineLoop.RegisterScene("Loading", BuildLoading);
        EngineLoop.RegisterScene("Main", BuildMain);
    }

    static void BuildLoading()
    {
        MainCamera();
        LoadingManager loading = Manager<LoadingManager>();
        // GameHost.ReportLoading reads these logos' SpriteRenderer alpha to tell whether each one
        // fades in, fades out or is shown.
        loading.publisherLogo.AddComponent<PublisherLogoFade>();
        loading.studioLogo.AddComponent<StudioLogoFade>();
        // Fills the window's own references, such as the progressImage whose fill ReportLoading
        // prints in steps of 25%. The name "loadingWindow" does not begin with "window", so Fill
        // leaves it active.
        Fill(loading.loadingWindow.AddComponent<LoadingWindow>());
    }

    static void BuildMain()
    {
        GameObject camera = MainCamera();
        camera.AddComponent<CameraLookat>();
        camera.AddComponent<CameraZoom>();
        // GameHost.Type reads the selected object from EventSystem.current, so no input field
        // counts as selected until this exists.
        new GameObject("EventSystem").AddComponent<EventSystem>();

        // Every manager on its own object. Starts run in this order: UIManager finds its controls
        // before LanguageManager fills them, and StateManager enters the menu after both.
        Manager<ConfigManager>();
        Manager<ObjectManager>();
        Manager<GameManager>();
        Manager<LevelManager>();
        SoundManager sound = Manager<SoundManager>();
        Manager<PlayerManager>();
        Manager<SkinManager>();
        Manager<RankManager>();
        Manager<AnalyticsManager>();
        UIManager ui = Manager<UIManager>();
        Manager<LanguageManager>();
        Manager<StateManager>();

        // Music loops and lasts; every other clip is a one-second sound.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            // The sources are already set, because Manager filled SoundManager before this loop
            // ran.
            AudioSource source = field.GetValue(sound) as AudioSource;
            if (source != null && field.Name.StartsWith("music"))
            {
                source.loop = true;
                source.clip.length = 120f;
            }
        }

        foreach (string icon in toolBarIcons)
        {
            // For example, "Clock" reads UIManager's toolBarClock field. Putting each bar under
            // dialogPlayLevelToolBar means GameHost.Covered refuses its controls while the overlay
            // is up.
            GameObject toolBar = (GameObject)typeof(UIManager).GetField("toolBar" + icon).GetValue(ui);
            toolBar.transform.SetParent(ui.dialogPlayLevelToolBar.transform);
            // For "Clock", the BarToolTip goes on the child "ClockToolTip".
            toolBar.transform.Find(icon + "ToolTip").gameObject.AddComponent<BarToolTip>();
        }
        // A non-empty text makes this label appear among the texts that GameHost.Show prints.
        ui.godModeText.text = "God mode";
        // Under windowPlayLevel, the hint bar is hidden with that window, which Fill starts
        // inactive.
        ui.levelHintBar.transform.SetParent(ui.windowPlayLevel.transform);
        ui.UIFadeBlack.gameObject.AddComponent<BlackFade>();

        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            GameObject button = Child(ui, buttons[i, 0], buttons[i, 1]);
            // The Button is what lets GameHost.Click find the object by name and invoke its
            // onClick listeners.
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            button.AddComponent<ButtonHover>();
            if (buttons[i, 0] == "dialogMainMenu")
                button.AddComponent<MainMenuToolTip>();
        }
        Child(ui, "dialogMainMenu", "CoinText").AddComponent<MainMenuToolTip>();
        // For each level number, "Level3" for example, this adds a button to both the time-trial
        // and challenge dialogs and adds "Feature3" to the new-feature dialog. That gives 40 level
        // buttons and 20 feature buttons in all.
        for (int level = 1; level <= 20; level++)
        {
            foreach (string dialog in new[] { "dialogTimeTrial", "dialogChallenge" })
            {
                GameObject levelButton = Child(ui, dialog, "Level" + level);
                levelButton.AddComponent<Button>();
                levelButton.AddComponent<LevelButton>();
            }
            GameObject feature = Child(ui, "dialogNewFeature", "Feature" + level);
            feature.AddComponent<Button>();
            feature.AddComponent<FeatureButton>();
        }
        // The score dialog's seven unit labels.
        for (int unit = 1; unit <= 7; unit++)
            Child(ui, "dialogScore", "Unit/Unit" + unit).AddComponent<Text>();
        // GameHost.Slide sets the slider value and then sends pointer up to enabled
        // IPointerUpHandler components such as this one. GameHost.Click sends pointer up to the
        // toggle before it flips it.
        Child(ui, "dialogOption", "Option_SliderMusic").AddComponent<PointerUp>();
        Child(ui, "dialogOption", "Option_SliderSound").AddComponent<PointerUp>();
        Child(ui, "dialogOption", "Option_ToggleIsFullScreen").AddComponent<PointerUp>();
        Child(ui, "dialogCredits", "Panel/Credits_Text").AddComponent<CreditsTextMove>();
        Child(ui, "dialogMainMenuBackground", "MouseBox").AddComponent<MouseMaker>();
        Child(ui, "dialogMainMenuBackground", "ParticleBox").AddComponent<ParticleMaker>();
        Child(ui, "dialogMainMenuBackground", "Snake").AddComponent<UISnakeEffect>();
    }

    static GameObject MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        // The tag is what Camera.main looks for.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        // Half the screen height gives one world unit per pixel, matching ConfigManager's
        // normalCameraSize.
        camera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
        return camera;
    }

    static GameObject Child(UIManager ui, string dialog, string path)
    {
        // The dialog name is a UIManager field name read by reflection, and the path must exist
        // beneath that placeholder.
        GameObject parent = (GameObject)typeof(UIManager).GetField(dialog).GetValue(ui);
        return parent.transform.Find(path).gameObject;
    }

    static T Manager<T>() where T : Component
    {
        // The object carries the type's name, for example "StateManager", and it is filled at once
        // so that later builder steps find its references set.
        T manager = new GameObject(typeof(T).Name).AddComponent<T>();
        Fill(manager);
        return manager;
    }

    /// <summary>
    /// Fills each empty inspector reference with a placeholder named after its field. Dialogs,
    /// windows and the dark overlay start hidden, as the game shows them; prefab fields are left
    /// for ObjectManager.Init and transforms for the code that sets them.
    /// </summary>
    static void Fill(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            Type type = field.FieldType;
            // Plain values, Transform fields and references that are already set are all left
            // alone.
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || typeof(Transform).IsAssignableFrom(type)
                || (UnityEngine.Object)field.GetValue(component) != null)
                continue;
            if (type == typeof(GameObject))
            {
                // The match ignores case, so "PrefabSnake" and "prefabCandy" are both skipped.
                if (field.Name.StartsWith("prefab", StringComparison.OrdinalIgnoreCase))
                    continue;
                GameObject go = EngineLoop.Placeholder(field.Name);
                // For example, "dialogOption", "windowPlayLevel" and "uiBlack" start inactive,
                // while "toolBarClock" starts active. Because uiBlack starts hidden,
                // GameHost.Covered refuses nothing until a dialog shows the overlay.
                go.SetActive(!field.Name.StartsWith("dialog") && !field.Name.StartsWith("window") && field.Name != "uiBlack");
                field.SetValue(component, go);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // The component of the field's type is taken from a placeholder named after the
                // field. An AudioSource also gets its clip from Resources under that same name.
                Component placeholder = EngineLoop.Placeholder(field.Name).GetComponent(type);
                AudioSource source = placeholder as AudioSource;
                if (source != null)
                    source.clip = Resources.Load<AudioClip>(field.Name);
                field.SetValue(component, placeholder);
            }
            else
            {
                // Other assets load from Resources by field name, so ConfigManager's
                // defaultMaterial loads "defaultMaterial".
                field.SetValue(component, Resources.Load(field.Name, type));
            }
        }
    }
}
