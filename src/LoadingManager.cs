/*
 * Sets up the startup screen. Start hides every logo and loading object, makes sure a Config
 * folder exists under the persistent data path, and reads key=value settings from it. It then uses
 * those settings to choose fullscreen or windowed resolution and to show either the publisher or
 * the studio logo. ReadSteamData can replace the configured language with the Steam client's
 * language, and ActiveLoadingScreen uses that language to pick the Chinese or English logo.
 */
using System.IO;
using System;
using System.Globalization;
using UnityEngine;

public class LoadingManager : UnitySingletonPersistent<LoadingManager>
{
    public GameObject publisherLogo;
    public GameObject studioLogo;
    public GameObject loadingWindow;
    public GameObject logoEnglish;
    public GameObject logoChinese;
    public GameObject loadingBarBackground;

    /// <summary>
    /// Defaults that apply when the config does not set hasPublisher or isFullScreen.
    /// </summary>
    bool hasPublisher = true;
    public float publisherDuration;

    bool isFullScreen = true;
    public string configFolder = "";

    LANGUAGETYPE language;

    void Start()
    {
        publisherLogo.SetActive(false);
        studioLogo.SetActive(false);
        loadingWindow.SetActive(false);
        logoEnglish.SetActive(false);
        logoChinese.SetActive(false);
        loadingBarBackground.SetActive(false);

        // The config has to be read before the resolution and logo choices below, because both
        // depend on the values it sets.
        GetConfigFolder();
        ReadConfigData();

        if (isFullScreen)
        {
            Resolution currentResolution = Screen.currentResolution;
            Screen.SetResolution(currentResolution.width, currentResolution.height, true);
            // The orthographic size is half the view height in world units, so a height of 1080
            // gives 540 and one unit equals one pixel vertically.
            Camera.main.orthographicSize = currentResolution.height / 2f;
        }
        else
        {
            // Windowed mode is fixed at 1024x768, and 384 is half of 768.
            Screen.SetResolution(1024, 768, false);
            Camera.main.orthographicSize = 384;
        }

        if (hasPublisher)
        {
            publisherLogo.SetActive(true);
        }
        else
        {
            publisherLogo.SetActive(false);
            studioLogo.SetActive(true);
        }
    }

    public void GetConfigFolder()
    {
        configFolder = Path.Combine(Application.persistentDataPath , "Config");

        if (!Directory.Exists(configFolder))
        {
            Directory.CreateDirectory(configFolder);
        }

    }

    void ReadConfigData()
    {
        foreach (string line in ReadConfigLines(configFolder))
        {
            string trimLine = line.Trim();

            // Blank lines, including the empty entries produced by splitting the bundled text, are
            // skipped.
            if (trimLine == string.Empty)
            {
                continue;
            }

            // Keys are compared after trimming and unknown keys are ignored. If a key appears
            // twice, the later line wins.
            string[] wordArray = trimLine.Split('=');

            if (wordArray[0].Trim() == "hasPublisher")
            {
                hasPublisher = Convert.ToBoolean(wordArray[1].Trim());
            }
            else if (wordArray[0].Trim() == "publisherDuration")
            {
                // Invariant culture makes "1.5" parse the same way on every system locale.
                publisherDuration = Convert.ToSingle(wordArray[1].Trim(), CultureInfo.InvariantCulture);
            }
            else if (wordArray[0].Trim() == "isFullScreen")
            {
                isFullScreen = Convert.ToBoolean(wordArray[1].Trim());
            }
            else if (wordArray[0].Trim() == "language")
            {
                // The language name is matched to an enum value without regard to case.
                language =(LANGUAGETYPE)System.Enum.Parse(typeof(LANGUAGETYPE), wordArray[1].Trim(), true);
            }
        }
    }

    /// <summary>
    /// The lines of the local Config.txt in the config folder, or of the bundled config when there
    /// is none. ConfigManager reads the same file.
    /// </summary>
    public static string[] ReadConfigLines(string configFolder)
    {
        string[] configLines;

        string configPath = Path.Combine(configFolder, "Config.txt");

        if (File.Exists(configPath))
        {
            // The local file is read as UTF-16.
            configLines = File.ReadAllLines(configPath, System.Text.Encoding.Unicode);
        }
        else
        {
            TextAsset textAsset = (TextAsset)Resources.Load("Config/Config", typeof(TextAsset));
            // The split covers Windows, old Mac and Unix line endings, so a bundled file with any
            // of these styles breaks into lines.
            configLines = textAsset.text.Split(new string[] { System.Environment.NewLine,"\r\n" ,"\r", "\n" }, StringSplitOptions.None);
        }
        return configLines;
    }

    public void ReadSteamData()
    {
        if (SteamManager.Initialized)
        {
            string current_language = Steamworks.SteamApps.GetCurrentGameLanguage();
            try
            {
                // A Steam language name that matches no enum value falls back to english.
                language = (LANGUAGETYPE)Enum.Parse(typeof(LANGUAGETYPE), current_language.Trim(), true);
            }
            catch
            {
                language = LANGUAGETYPE.english;
            }
        }
    }

    public void ActiveLoadingScreen(bool _active)
    {
        loadingWindow.SetActive(_active);

        // Only schinese shows the Chinese logo. Every other language shows the English one, and
        // the unused logo is always hidden.
        if(language == LANGUAGETYPE.schinese)
        {
            logoEnglish.SetActive(false);
            logoChinese.SetActive(_active);
        }
        else
        {
            logoChinese.SetActive(false);
            logoEnglish.SetActive(_active);
        }

        loadingBarBackground.SetActive(_active);
    }
}
