/*
 * Checks the game's data against its code. Every language file must define every key the source
 * reads, with no blank value. Every level file must load on a decimal-comma culture into a level
 * with a border, a player, an enemy, scened power-ups and a candy goal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>The keys the game reads from its language files, taken from its source.</summary>
    static HashSet<string> KeysTheCodeReads()
    {
        // Climbs from the test's base folder to the first folder holding src/Game.csproj. It then
        // scans each .cs file directly in src, not its subfolders, for keys read literally as
        // baseLanguageDict["..."].
        string folder = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(folder, "src", "Game.csproj")))
            folder = Path.GetDirectoryName(folder.TrimEnd('/'));
        HashSet<string> keys = new HashSet<string>();
        foreach (string file in Directory.GetFiles(Path.Combine(folder, "src"), "*.cs"))
            foreach (Match match in Regex.Matches(File.ReadAllText(file), "baseLanguageDict\\[\"([^\"]+)\"\\]"))
                keys.Add(match.Groups[1].Value);
        // Keys built from a number: a random retry tip 1 to 9 and the twenty new features.
        for (int i = 1; i <= 9; i++)
            keys.Add("Retry-Tips" + i);
        for (int i = 1; i <= 20; i++)
            keys.Add("NewFeature-Feature" + i);
        return keys;
    }

    [Fact]
    public void EveryLanguageFileHoldsEveryKeyTheCodeReads()
    {
        HashSet<string> keys = KeysTheCodeReads();
        EngineLoop.Reset();
        LanguageManager languages = new GameObject("LanguageManager").AddComponent<LanguageManager>();

        foreach (LANGUAGETYPE language in Enum.GetValues(typeof(LANGUAGETYPE)))
        {
            // Loads each language by the path Language/<enum name>/Base; each missing key appears
            // in the failure as language: key.
            languages.LoadBaseLanguage("Language/" + language + "/Base");
            Assert.Empty(keys.Where(k => !languages.baseLanguageDict.ContainsKey(k)).Select(k => language + ": " + k));
            Assert.DoesNotContain(languages.baseLanguageDict, pair => pair.Value.Trim() == string.Empty);
        }
        // Checks that the scan found more than 150 keys, since an empty scan would pass the checks
        // above.
        Assert.True(keys.Count > 150);
        EngineLoop.Reset();
    }

    [Fact]
    public void EveryLevelFileLoadsAndBuildsItsLevel()
    {
        // The files are read on a decimal-comma system.
        using (Play play = new Play())
        Play.InCulture("de-DE", () =>
        {
            play.Run("wait 7");
            // Levels 1 to 21 plus 101 and 102, 23 in all, are opened one after another in the same
            // game.
            foreach (int level in Enumerable.Range(1, 21).Concat(new[] { 101, 102 }))
            {
                // A goal left over from the level before, as if it had asked for kills.
                LevelManager.Instance.successData.Dict["levelKilled"] = 3;
                PlayerManager.Instance.currentLevelID = level;
                // Each level is opened by setting its number and switching the state directly,
                // without the menus.
                StateManager.Instance.GetGameStateSystem().ChangeState(GAMESTATETYPE.GameStatePlayLevel);
                ((GameStatePlayLevel)StateManager.Instance.GetGameStateSystem().CurrentState).OpenLevel();

                // Five seconds let each level build before the checks.
                string output = play.Run("wait 5");

                Assert.DoesNotContain("Exception", output);
                Assert.True(LevelManager.Instance.sceneData.BackgroundID >= 1 && LevelManager.Instance.sceneData.BackgroundID <= 4);
                Assert.True(UIManager.Instance.levelBorder.transform.childCount > 0, "level " + level + " has no border");
                Assert.Contains(ObjectManager.Instance.allSnakesList, snake => snake.isPlayer);
                Assert.True(ObjectManager.Instance.allSnakesList.Count > 1, "level " + level + " has no enemy");
                Assert.Contains(ObjectManager.Instance.pooledExtendObjects, ego => ego.groupName == GROUPNAME.Scened && ego.mainBehaviour is PowerUps);
                Assert.True(LevelManager.Instance.successData.CandyPoints > 0);
                // Opening the level must replace the left-over 3 with -1.
                Assert.Equal(-1, LevelManager.Instance.successData.Dict["levelKilled"]);
                Assert.Equal(0.1f, LevelManager.Instance.player.growRate);
            }
        });
    }
}
