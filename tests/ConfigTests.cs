/*
 * Checks that ConfigManager writes its settings, player list and trial time and reads them back on
 * the next start. Each start resets the engine loop, points the persistent data path at a folder
 * unique to the test instance and adds a new ConfigManager; Dispose resets again and deletes that
 * folder. Saves are also made under the de-DE culture, whose decimal comma must not reach the
 * files.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ConfigTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder; the GUID in N
    /// format adds 32 hex digits without dashes.
    /// </summary>
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid().ToString("N"));

    ConfigManager StartConfig()
    {
        EngineLoop.Reset();
        EngineLoop.PersistentDataPath = dataPath;
        return new GameObject("ConfigManager").AddComponent<ConfigManager>();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        // Deletes the folder with its contents. Directory.Delete throws if the folder is missing,
        // and both tests save before they end.
        Directory.Delete(dataPath, true);
    }

    [Fact]
    public void SettingsAndPlayersSurviveASaveAndTheNextStart()
    {
        ConfigManager config = StartConfig();
        Assert.Equal(LANGUAGETYPE.english, config.Language);
        Assert.Empty(config.userList);
        Assert.Equal(string.Empty, config.GetFirstUser());
        Assert.Equal(384, config.normalCameraSize);

        config.userList.Add("Anna");
        // This name holds the = that separates keys from values in the saved lines, and it must
        // come back whole.
        config.userList.Add("Ben=B");
        config.PlayerName = "Ben=B";
        config.musicVolume = 0.25f;
        config.soundVolume = 0.5f;
        config.isFullScreen = true;
        Play.InCulture("de-DE", () =>
        {
            config.SaveConfigData();
            config = StartConfig();
        });

        Assert.Equal(new[] { "Anna", "Ben=B" }, config.userList);
        Assert.Equal("Anna", config.GetFirstUser());
        Assert.Equal("Ben=B", config.PlayerName);
        Assert.Equal(0.25f, config.musicVolume);
        Assert.Equal(0.5f, config.soundVolume);
        Assert.True(config.isFullScreen);
        // After a start with a saved file, the camera size is half the screen height rather than
        // the 384 of the first start.
        Assert.Equal(Screen.currentResolution.height / 2f, config.normalCameraSize);
        // The loading screen reads the same file and keeps its own settings.
        string saved = File.ReadAllText(Path.Combine(config.configFolder, "Config.txt"), System.Text.Encoding.Unicode);
        Assert.Contains("hasPublisher=False", saved);
        Assert.Contains("musicVolume=0.25", saved);
        Assert.Contains("language=english", saved);
    }

    [Fact]
    public void TheTrialTimeLeftIsReadFromTheTrialFileAndWrittenBack()
    {
        ConfigManager config = StartConfig();
        Assert.True(config.GetSharewareVersion());
        Assert.False(config.sharewareUnlocked);
        Assert.Equal(ConfigManager.trialTime, config.expiredTime);

        config.expiredTime = 42.5f;
        config.SaveTrailData();
        config = StartConfig();

        Assert.Equal(42.5f, config.expiredTime);
        Assert.False(config.sharewareUnlocked);

        // The file gives no more than the full trial; what is not a number leaves nothing.
        string trialPath = Path.Combine(dataPath, "Config", "Trial.txt");
        // 98,38299 counts as not a number even though de-DE would read it, and a negative value
        // also gives 0.
        foreach ((string value, float left) in new[] { ("NaN", 0f), ("abc", 0f), ("98,38299", 0f), ("-5", 0f),
            ("Infinity", ConfigManager.trialTime), ("99999999", ConfigManager.trialTime), ("98.5", 98.5f) })
        {
            File.WriteAllText(trialPath, "expiredTime=" + value, System.Text.Encoding.Unicode);
            Assert.Equal(left, StartConfig().expiredTime);
        }
        // config is still the instance from the restart above, holding 42.5; saving it under de-DE
        // must still write a decimal point.
        Play.InCulture("de-DE", config.SaveTrailData);
        Assert.Equal("expiredTime=42.5", File.ReadAllText(trialPath).Trim());
    }
}
