/*
 * Plays adventure levels through text commands sent to Play and checks the returned output text,
 * the state of the game's singletons and the saved files. One test clears level 1 by steering in a
 * loop and follows the coins, save and ranking into level 2, then probes the object pool and the
 * AI on a long snake. A second test pauses a level and walks the dialogs of the pause menu. A
 * third uses the god mode keys to reload, switch, hide, fail and clear levels. Each test opens and
 * disposes its own Play.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdventureJobTests
{
    /// <summary>
    /// Four pointer targets spaced around the point 512,384, each held for two seconds, so one pass
    /// through the list is eight seconds of play.
    /// </summary>
    static readonly string[] square = { "mouse 800 384", "wait 2", "mouse 512 700", "wait 2", "mouse 224 384", "wait 2", "mouse 512 68", "wait 2" };

    /// <summary>Runs the commands until the output holds the text, at most that many times.</summary>
    static string RunUntil(Play play, string text, int times, params string[] commands)
    {
        string output = string.Empty;
        // The output of every pass is kept, so a caller can assert on text from any pass; if the
        // text never appears, the loop stops after the given number of passes without failing and
        // leaves the verdict to the caller's asserts.
        for (int i = 0; i < times && !output.Contains(text); i++)
            output += play.Run(commands);
        return output;
    }

    static Vector3 PlayerPosition()
    {
        // The player's head position, compared before and after pausing and resuming.
        return PlayerManager.Instance.playerSnake.transform.position;
    }

    [Fact]
    public void AnAdventureLevelIsPlayedAndClearedAndPlayGoesOnFromTheNextLevel()
    {
        using (Play play = new Play())
        {
            play.Run("wait 7");
            // Counters left over from an earlier round, as if its clocks and eggs had been eaten.
            PlayerManager.Instance.currentChangeSkin = PlayerManager.Instance.currentAddTime = PlayerManager.Instance.currentSpreadCandy = 4;
            string output = play.Run("click MainMenu_BtnPlayAdventure", "type Anna", "key Return", "wait 1", "show");
            Assert.Contains("Text dialogLevelMessage/BackgroundMiddle/Message: Your goals: | <sprite index=8> Collect 100 candy points", output);
            Assert.Contains("Text dialogPlayLevelToolBar/LevelText: Level 1", output);

            // Straight to the right the head meets the wall (or a snake on the way) and the player relives.
            play.Run("click LevelMessage_BtnOk", "mouse 1000 384");
            // Polls in quarter-second steps, at most 40 times or ten seconds of play, and stops as
            // soon as the player is dead, so the assert below fails only if no death comes in that
            // time.
            for (int i = 0; i < 40 && !PlayerManager.Instance.isPlayerDead; i++)
                play.Run("wait 0.25");
            Assert.True(PlayerManager.Instance.isPlayerDead);
            // Two more seconds must be enough for the player to be alive and active again.
            play.Run("wait 2");
            Assert.False(PlayerManager.Instance.isPlayerDead);
            Assert.True(PlayerManager.Instance.playerSnake.gameObject.activeInHierarchy);

            // Each pass of the square is eight seconds, so up to 40 passes give the level 320
            // seconds to be cleared and reach the new-feature state. The output of all passes is
            // then searched for the level-over event and the success cut scene.
            output = RunUntil(play, "State: GameStateNewFeature", 40, square);
            Assert.Contains("Analytics: levelOver levelID=1", output);
            Assert.Contains("State: GameStateCutSceneSuccess", output);
            PlayerManager player = PlayerManager.Instance;
            // The counters set to 4 before the level must be back at zero once it is won.
            Assert.Equal(0, player.currentChangeSkin + player.currentAddTime + player.currentSpreadCandy);
            Assert.Equal(0, player.timeLeftCoins);
            Assert.True(player.currentPlayerLength >= 9);
            // Length coins are three per whole segment: a length of 9 gives 27, and the cast drops
            // any fraction first.
            Assert.Equal((int)player.currentPlayerLength * 3, player.lengthCoins);
            Assert.True(player.candyCoins > 0);
            string saved = play.ReadConfigFile("user_Anna.txt");
            Assert.Contains("singleLevelID=2", saved);
            // The pattern also accepts a negative total. For this player the saved total must
            // equal the coins of this one level, and it is reused below for the coin text of the
            // main menu.
            int coins = int.Parse(Regex.Match(saved, @"totalCoins=(-?\d+)").Groups[1].Value);
            Assert.Equal(player.levelCoins, coins);
            // The rank file must list Anna, with a value starting with a digit, on the line for
            // adventure level 1.
            Assert.Matches(@"adventurelevel1=[^\r\n]*Anna:\d", play.ReadConfigFile("rank.txt"));
            output = play.Run("wait 3", "show");
            Assert.Contains("Text dialogNewFeature/HeadLine/HeadLine_Text: New feature", output);

            output = play.Run("click NewFeature_BtnMainMenu", "show");
            Assert.Contains("State: GameStateMainMenu", output);
            // N0 formats with the culture of the test thread, for example 1234 as 1,234 under
            // English.
            Assert.Contains("Text dialogMainMenu/CoinText: " + coins.ToString("N0"), output);
            output = play.Run("click MainMenu_BtnPlayAdventure", "wait 1", "show");
            Assert.Contains("Text dialogPlayLevelToolBar/LevelText: Level 2", output);
            Assert.Contains("Collect 150 candy points", output);
            Assert.DoesNotContain("Exception", output);

            // A pooled object pushed back early and handed out again is left to its new user when
            // the delay of the first push ends.
            ExtendGameObject cross = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.MAPREDCROSS);
            ObjectManager.Instance.PushObjectToPool(cross.gameObject, 1f);
            ObjectManager.Instance.PushObjectToPool(cross);
            Assert.Same(cross, ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.MAPREDCROSS));
            // The 1.5 seconds outlast the one-second delay of the first push; when that delay
            // ends, the object must stay in the Scened group of its new user.
            play.Run("wait 1.5");
            Assert.Equal(GROUPNAME.Scened, cross.groupName);

            // The AI measures a snake of the hundred segments that the longest levels allow.
            SnakeHead snake = PlayerManager.Instance.playerSnake;
            // GrowLength(true) is called until the body holds 100 parts; the minimum radius around
            // the snake's mass centre must still come out positive.
            while (snake.bodyList.Count < 100)
                snake.GrowLength(true);
            Assert.True(SensorSystem.CalcSnakeMinRadius(snake, SensorSystem.CalcMassCenter(snake)) > 0);
        }
    }

    /// <summary>
    /// Covers pausing by Escape, by right click and by the toolbar button, the dialogs reached from
    /// the pause menu, and leaving the level through the confirm dialog.
    /// </summary>
    [Fact]
    public void PauseStopsTheLevelAndItsMenuLeadsToOptionsHelpAndTheMainMenu()
    {
        using (Play play = new Play())
        {
            play.Run("wait 7", "click MainMenu_BtnPlayAdventure", "type Anna", "key Return", "wait 1");
            // While the level message is open, its overlay covers the toolbar, so the menu button
            // refuses the click until LevelMessage_BtnOk closes the message.
            Assert.Contains("click PlayLevelToolBar_BtnMenu: refused, the overlay covers it", play.Run("click PlayLevelToolBar_BtnMenu"));
            // The pointer at x 800 lies to the right, and the check after resuming expects the
            // head to move that way.
            play.Run("click LevelMessage_BtnOk", "mouse 800 384", "wait 1");

            string output = play.Run("key Escape", "show");
            Assert.Contains("State: GameStatePopMenu", output);
            Assert.Contains("Text dialogPopMenu/HeadLine/HeadLine_Text: Paused", output);
            // Position and time left are taken once the pause is on and are compared exactly after
            // two seconds, so nothing may move or count down.
            Vector3 stood = PlayerPosition();
            float timeLeft = PlayerManager.Instance.currentLeftTime;
            play.Run("wait 2");
            Assert.Equal(stood, PlayerPosition());
            Assert.Equal(timeLeft, PlayerManager.Instance.currentLeftTime);

            // Escape toggles the pause off; one second later the head must stand more than 100
            // units to the right of where it stood.
            Assert.Contains("State: GameStatePlayLevel", play.Run("key Escape", "wait 1"));
            Assert.True(PlayerPosition().x > stood.x + 100);

            // A right click also pauses, and each dialog opened from the pause menu returns to the
            // pause menu rather than to the main menu.
            Assert.Contains("State: GameStatePopMenu", play.Run("rclick"));
            Assert.Contains("State: GameStatePlayLevel", play.Run("click PopMenu_BtnContinue"));
            Assert.Contains("State: GameStatePopMenu", play.Run("click PlayLevelToolBar_BtnMenu"));
            Assert.Contains("State: GameStateOption", play.Run("click PopMenu_BtnOption"));
            Assert.Contains("State: GameStatePopMenu", play.Run("click Option_BtnOK"));
            Assert.Contains("State: GameStateHelp", play.Run("click PopMenu_BtnHelp"));
            Assert.Contains("State: GameStatePopMenu", play.Run("click Help_BtnClose"));
            output = play.Run("click PopMenu_BtnMainMenu", "show");
            Assert.Contains("State: GameStateConfirm", output);
            Assert.Contains("Text dialogConfirm/BackgroundMiddle/Comfirm_Text: Back to the main menu?", output);
            Assert.Contains("State: GameStatePopMenu", play.Run("click Confirm_BtnNo"));
            // Yes ends level 1 as cancelled in analytics and returns to the main menu.
            output = play.Run("click PopMenu_BtnMainMenu", "click Confirm_BtnYes", "show");
            Assert.Contains("Analytics: levelOver levelID=1", output);
            Assert.Contains("isSuccess=Cancel", output);
            Assert.Contains("State: GameStateMainMenu", output);
            Assert.Contains("Text dialogMainMenu/MenuFramework/MainMenu_BtnPlayAdventure/Text: Play", output);
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void GodModeOpensTheLockedModesAndItsKeysReloadChangeClearAndFailALevel()
    {
        using (Play play = new Play())
        {
            play.Run("wait 7");
            // Control, Alt and J together turn god mode on, shown by its own text. Only then do
            // Time Trial and Challenge open; once it is off again at the end, Time Trial gives a
            // message instead.
            Assert.Contains("Text godModeText: God mode", play.Run("key LeftControl+LeftAlt+J", "show"));
            Assert.Contains("State: GameStateTimeTrial", play.Run("click MainMenu_BtnTimeTrial"));
            play.Run("click TimeTrial_BtnClose");
            Assert.Contains("State: GameStateChallenge", play.Run("click MainMenu_BtnChallenge"));
            play.Run("click Challenge_BtnClose", "click MainMenu_BtnPlayAdventure", "type Anna", "key Return", "wait 1", "click LevelMessage_BtnOk", "wait 1");

            // R reloads the level: its goals show again.
            Assert.Contains("Collect 100 candy points", play.Run("key R", "wait 1", "show"));
            // Each key reloads a level and shows its goals, so LevelMessage_BtnOk closes them
            // before the next key: DownArrow goes to level 2 and UpArrow goes back to level 1.
            Assert.Contains("Text dialogPlayLevelToolBar/LevelText: Level 2", play.Run("click LevelMessage_BtnOk", "key DownArrow", "wait 1", "show"));
            Assert.Contains("Text dialogPlayLevelToolBar/LevelText: Level 1", play.Run("click LevelMessage_BtnOk", "key UpArrow", "wait 1", "show"));
            play.Run("click LevelMessage_BtnOk");
            // Space hides the toolbar, so its level text is missing from the show output, and a
            // second Space brings it back.
            Assert.DoesNotContain("LevelText", play.Run("key Space", "show"));
            Assert.Contains("Text dialogPlayLevelToolBar/LevelText: Level 1", play.Run("key Space", "show"));

            // LeftArrow fails the level. Up to ten one-second waits let it pass the retry cut
            // scene into the retry dialog, and that output is joined with the key's output and a
            // final show.
            string output = play.Run("key LeftArrow") + RunUntil(play, "State: GameStateRetry", 10, "wait 1") + play.Run("show");
            Assert.Contains("isSuccess=Fail", output);
            Assert.Contains("State: GameStateCutSceneRetry", output);
            Assert.Contains("State: GameStateRetry", output);
            Assert.Contains("Text dialogRetry/BackgroundMiddle/Hint_Text: Tip:", output);
            // Retry reopens level 1 with its goals.
            Assert.Contains("Collect 100 candy points", play.Run("click Retry_BtnRetry", "wait 1", "show"));

            play.Run("click LevelMessage_BtnOk");
            // RightArrow clears the level, and by the time the new-feature state is reached, the
            // saved next level is 2.
            output = play.Run("key RightArrow") + RunUntil(play, "State: GameStateNewFeature", 10, "wait 1");
            Assert.Contains("State: GameStateCutSceneSuccess", output);
            Assert.Contains("singleLevelID=2", play.ReadConfigFile("user_Anna.txt"));
            // Waits up to five seconds until the dialog's Next button shows; the next line
            // overwrites this output.
            output = RunUntil(play, "NewFeature_BtnNext", 5, "wait 1", "show");
            output = play.Run("click NewFeature_BtnNext", "wait 1", "show");
            Assert.Contains("Text dialogPlayLevelToolBar/LevelText: Level 2", output);

            // Back in the menu the same keys turn god mode off and lock the modes again.
            output = play.Run("click LevelMessage_BtnOk", "key Escape", "click PopMenu_BtnMainMenu", "click Confirm_BtnYes", "key LeftControl+LeftAlt+J", "show");
            Assert.DoesNotContain("God mode", output);
            // With god mode off again, Time Trial gives a message instead of its dialog.
            Assert.Contains("State: GameStateMessage", play.Run("click MainMenu_BtnTimeTrial"));
            Assert.DoesNotContain("Exception", output);
        }
    }
}
