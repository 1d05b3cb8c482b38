/*
 * Walks the menus through Play commands and checks the output text and saved files. The tests
 * cover naming the first player, creating, switching and deleting players, the options, help
 * pages, ranking boards, the credits after the last level, exit, and tooltips with their sounds.
 * Restart starts a second GameHost on the same data folder to show what survives a new start.
 * Tests that start with a named player pass the lines in anna to Play.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuJobTests
{
    /// <summary>
    /// Config lines for a start with Anna as the current player and no publisher.
    /// </summary>
    static readonly string[] anna = { "hasPublisher=False", "playerName=Anna", "user=Anna" };

    /// <summary>Starts the game again in the same data folder and plays the commands.</summary>
    static string Restart(Play play, params string[] commands)
    {
        // A new GameHost on the same data path writes to its own StringWriter, so only this
        // start's output is returned.
        StringWriter output = new StringWriter();
        GameHost host = new GameHost(play.DataPath, output);
        foreach (string command in commands)
            host.Run(command);
        return output.ToString();
    }

    static string LastShow(string output)
    {
        // Cuts the output from the last Game state: header of a show onward; without any show,
        // LastIndexOf gives -1 and Substring throws.
        return output.Substring(output.LastIndexOf("Game state:"));
    }

    [Fact]
    public void TheFirstPlayerNamesHerselfAndLevelOneStarts()
    {
        using (Play play = new Play())
        {
            string output = play.Run("wait 7", "click MainMenu_BtnPlayAdventure", "click EnterName_BtnCancel", "show");
            // Cancel leads straight back to the main menu and saves nothing, so no Config.txt
            // exists yet; carriage returns are dropped before comparing.
            Assert.Contains("State: GameStateEnterName\nState: GameStateMainMenu", output.Replace("\r", ""));
            Assert.False(File.Exists(Path.Combine(play.ConfigFolder, "Config.txt")));

            // Return with no name typed keeps the name dialog open.
            output = play.Run("click MainMenu_BtnPlayAdventure", "key Return", "show");
            Assert.Contains("Game state: GameStateEnterName", output);

            output = play.Run("type Anna", "key Return", "wait 1", "show");
            Assert.Contains("State: GameStatePlayLevel", output);
            Assert.Contains("LevelText: Level 1", output);
            Assert.Contains("user=Anna", play.ReadConfigFile("Config.txt"));
            Assert.Contains("currentLevelID=1", play.ReadConfigFile("user_Anna.txt"));
        }
    }

    [Fact]
    public void PlayersAreCreatedSwitchedDeletedAndKeptAcrossStarts()
    {
        // Anna and eight more: Ben makes ten, the most there may be.
        using (Play play = new Play(anna.Concat(Enumerable.Range(2, 8).Select(i => "user=P" + i)).ToArray()))
        {
            // Range(2, 8) adds P2 to P9; Anna's user file puts her at level 3 before the start.
            play.WriteConfigFile("user_Anna.txt", "currentLevelID=3", "singleLevelID=3");
            string output = play.Run("wait 7", "click MainMenu_BtnChangePlayer", "show");
            Assert.Contains("Content/PreFabUIPlayerName(Clone)/Text: Anna", output);

            play.Run("click CreatePlayer_BtnCreate", "type Ben", "click EnterName_BtnOk");
            Assert.Contains("playerName=Ben", play.ReadConfigFile("Config.txt"));
            Assert.True(File.Exists(Path.Combine(play.ConfigFolder, "user_Ben.txt")));
            // With ten players, Create no longer opens the name dialog.
            output = play.Run("click CreatePlayer_BtnCreate", "show");
            Assert.Contains("Game state: GameStateCreatePlayer", output);
            Assert.DoesNotContain("State: GameStateEnterName", output);

            output = play.Run("click Anna", "click CreatePlayer_BtnOk", "show");
            Assert.Contains("Welcome Anna", LastShow(output));
            output = play.Run("click MainMenu_BtnChangePlayer", "click Ben", "click CreatePlayer_BtnCancel", "show");
            Assert.Contains("Welcome Anna", LastShow(output));

            // Deleting Anna, the current player, removes her user file and leaves P2, next in the
            // saved list, as the welcomed player.
            output = play.Run("click MainMenu_BtnChangePlayer", "click CreatePlayer_BtnDelete", "click CreatePlayer_BtnOk", "show");
            Assert.Contains("Welcome P2", LastShow(output));
            Assert.False(File.Exists(Path.Combine(play.ConfigFolder, "user_Anna.txt")));

            // After a restart, P2 is still welcomed and the list shows Ben but not Anna.
            output = Restart(play, "wait 7", "click MainMenu_BtnChangePlayer", "show");
            Assert.Contains("Welcome P2", output);
            Assert.Contains("Content/PreFabUIPlayerName(Clone)/Text: Ben", output);
            Assert.DoesNotContain("Text: Anna", output);
        }
    }

    [Fact]
    public void OptionsChangeTheVolumesAndScreenModeAndAreSaved()
    {
        using (Play play = new Play(anna))
        {
            string output = play.Run("wait 7", "click MainMenu_BtnOption", "show");
            Assert.Contains("Slider dialogOption/Option_SliderMusic: 1.00", output);
            Assert.Contains("Toggle dialogOption/Option_ToggleIsFullScreen: off", output);

            // The show comes before Option_BtnOK, so the output holds the sounds played at the new
            // volumes, the screen mode and then the return to the main menu.
            output = play.Run("slide Option_SliderMusic 0.3", "slide Option_SliderSound 0.6", "click Option_ToggleIsFullScreen", "show", "click Option_BtnOK");
            Assert.Contains("Playing musicTitle volume 0.30", output);
            Assert.Contains("Playing uiOptionVolumeClick volume 0.60", output);
            Assert.Contains("Screen: 1920x1080 full screen", output);
            Assert.Contains("State: GameStateMainMenu", output);

            output = Restart(play, "wait 7", "click MainMenu_BtnOption", "show");
            Assert.Contains("Slider dialogOption/Option_SliderMusic: 0.30", output);
            Assert.Contains("Slider dialogOption/Option_SliderSound: 0.60", output);
            Assert.Contains("Toggle dialogOption/Option_ToggleIsFullScreen: on", output);
            Assert.Contains("Screen: 1920x1080 full screen", output);

            // Options opened from the pause menu return to the pause menu; carriage returns are
            // dropped so the ending compares line by line.
            output = Restart(play, "wait 7", "click MainMenu_BtnPlayAdventure", "wait 1", "click LevelMessage_BtnOk", "key Escape", "wait 0.1",
                "click PopMenu_BtnOption", "click Option_BtnOK");
            Assert.EndsWith("State: GameStateOption\nState: GameStatePopMenu\n", output.Replace("\r", ""));
        }
    }

    [Fact]
    public void HelpPagesThroughTheTipsThePlayerHasReached()
    {
        using (Play play = new Play(anna))
        {
            string output = play.Run("wait 7", "click MainMenu_BtnOption", "click Option_BtnHelp", "show");
            // A new player sees one entry in the lists on help pages 2 and 3.
            Assert.Single(Regex.Matches(output, "HelpContent/Page[23]/List"));
            Assert.Contains("Page1/TMPText1: Move the mouse", output);

            // This user file, with challenge mode unlocked, gives twenty entries and no Prev
            // button on the first page.
            play.WriteConfigFile("user_Anna.txt", "currentLevelID=0", "singleLevelID=0", "challengeModeUnlock=True");
            output = Restart(play, "wait 7", "click MainMenu_BtnOption", "click Option_BtnHelp", "show");
            Assert.Equal(20, Regex.Matches(output, "HelpContent/Page[23]/List").Count);
            Assert.DoesNotContain("Help_BtnPrev", output);

            // After two Next clicks half a second apart, the last show has a Prev button and no
            // Next, so that page is the last one.
            output = Restart(play, "wait 7", "click MainMenu_BtnOption", "click Option_BtnHelp",
                "click Help_BtnNext", "wait 0.5", "click Help_BtnNext", "wait 0.5", "show");
            Assert.Contains("Help_BtnPrev/Text", LastShow(output));
            Assert.DoesNotContain("Help_BtnNext/Text", LastShow(output));
        }
    }

    [Fact]
    public void RankingShowsTheBoardsAndALevelClearedInPlay()
    {
        using (Play play = new Play(anna))
        {
            string output = play.Run("wait 7", "click MainMenu_BtnRanking", "show");
            // The boards hold preset names and values before anyone plays.
            Assert.Contains("Level1/Rank0PlayerName: Sweet Cookie", output);
            Assert.Contains("Level20/Rank4PlayerValue: 29:00", output);
            output = play.Run("click Ranking_BtnTimeTrial", "show", "click Ranking_BtnChallenge", "show", "click Ranking_BtnClose");
            Assert.Contains("Level1/Rank0PlayerValue: 1760", output);
            Assert.Contains("Level1/Rank0PlayerValue: 4:00", output);
            Assert.Contains("State: GameStateMainMenu", output);

            // God mode clears level 1 at once, in a time with a fraction saved on a decimal-comma system.
            Play.InCulture("de-DE", () =>
            {
                output = play.Run("key LeftControl+LeftAlt+J", "click MainMenu_BtnPlayAdventure", "wait 1", "click LevelMessage_BtnOk",
                    "wait 2", "key RightArrow", "wait 20", "click NewFeature_BtnMainMenu", "click MainMenu_BtnRanking", "show");
                Assert.Contains("Level1/Rank0PlayerName: Anna", output);

                // Restarts under the same culture and opens the personal board.
                output = Restart(play, "wait 7", "click MainMenu_BtnRanking", "click Ranking_BtnPersonal", "show");
            });
            // The clear took under ten seconds, shown as 0:0 and one digit; level 2 was never
            // played.
            Assert.Matches("AdventureBox/Level1Value: 0:0\\d", output);
            Assert.Contains("AdventureBox/Level2Value: --- --- ---", output);
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void TheCreditsFollowTheLastLevelAndUnlockTheChallenge()
    {
        using (Play play = new Play(anna))
        {
            // Level 21 is saved as current, so clearing it with RightArrow in god mode must lead
            // to the credits within the 24 seconds waited.
            play.WriteConfigFile("user_Anna.txt", "currentLevelID=21", "singleLevelID=21");
            string output = play.Run("wait 7", "key LeftControl+LeftAlt+J", "click MainMenu_BtnPlayAdventure", "wait 1",
                "click LevelMessage_BtnOk", "wait 2", "key RightArrow", "wait 24", "show");
            Assert.Contains("State: GameStateCredits", output);
            Assert.Contains("Credits_Text: Credits", output);
            // The OK button is not shown yet.
            Assert.DoesNotContain("Credits_BtnOk/Text", output);
            Assert.Contains("Playing musicCredit", output);

            // The credits text scrolls upward, more than 150 units in five seconds, and after that
            // OK shows.
            RectTransform text = UIManager.Instance.dialogCredits.transform.Find("Panel/Credits_Text").GetComponent<RectTransform>();
            float y = text.anchoredPosition.y;
            output = play.Run("wait 5", "show");
            Assert.True(text.anchoredPosition.y > y + 150);
            Assert.Contains("Credits_BtnOk/Text: OK", output);

            // The same keys turn god mode off before Challenge, so Challenge opens through the
            // unlock saved after the credits.
            output = play.Run("click Credits_BtnOk", "key LeftControl+LeftAlt+J", "click MainMenu_BtnChallenge");
            Assert.EndsWith("State: GameStateMainMenu\nState: GameStateChallenge\n", output.Replace("\r", ""));
            Assert.Contains("challengeModeUnlock=True", play.ReadConfigFile("user_Anna.txt"));
        }
    }

    [Fact]
    public void ExitAsksFirstAndYesEndsTheProgram()
    {
        using (Play play = new Play())
        {
            string output = play.Run("wait 7", "click MainMenu_BtnExit", "show");
            Assert.Contains("Comfirm_Text: Do you really want to quit?", output);
            output = play.Run("click Confirm_BtnNo", "click MainMenu_BtnExit");
            // No returns to the main menu and Exit opens the confirm dialog again; these two lines
            // are the whole output.
            Assert.Equal("State: GameStateMainMenu\nState: GameStateConfirm\n", output.Replace("\r", ""));
            // The host keeps running until Yes.
            Assert.True(play.Host.Running);
            play.Run("click Confirm_BtnYes");
            Assert.False(play.Host.Running);
        }
    }

    [Fact]
    public void MenuTooltipsAndSoundsFollowThePointer()
    {
        using (Play play = new Play())
        {
            // Hovering shows the tooltip and plays the hover sound while the title music runs.
            string output = play.Run("wait 7", "hover MainMenu_BtnPlayAdventure", "show");
            Assert.Contains("ToolTipText: Play the adventure", output);
            Assert.Contains("Playing uiButtonWoodHover", output);
            Assert.Contains("Playing musicTitle", output);

            output = play.Run("leave MainMenu_BtnPlayAdventure", "show");
            Assert.DoesNotContain("ToolTipText", output);

            // Hovering the coin text sends an analytics event with the coin count 0. The option
            // dialog's last show then holds its pop sound, the click of the menu button and the
            // hover sound of its OK button.
            output = play.Run("hover CoinText", "show", "leave CoinText", "wait 1", "click MainMenu_BtnOption", "hover Option_BtnOK", "show");
            Assert.Contains("Analytics: coinTextHover coins=0", output);
            Assert.Contains("ToolTipText: Your coins", output);
            Assert.Contains("Playing uiDialogPop", LastShow(output));
            Assert.Contains("Playing uiButtonWoodClick", LastShow(output));
            Assert.Contains("Playing uiButtonBubbleHover", LastShow(output));
        }
    }
}
