/*
 * Plays the game through the Play harness to check the time trial, challenge, trial countdown and
 * attract demo modes end to end. Each test seeds a user or trial file in the config folder, drives
 * the game with text commands, and asserts on three things: the printed output, state read
 * straight from the manager singletons, and the files the game writes back. PlayAs starts a
 * windowed session for one player. PlayUntil advances time one frame at a time until a state line
 * appears, and StarShown reads a level button's star objects by reflection.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeJobTests
{
    /// <summary>
    /// Config.txt settings are written by the Play constructor before the host is created, but the
    /// user file is written only afterwards.
    /// </summary>
    static Play PlayAs(string userFile)
    {
        Play play = new Play("hasPublisher=False", "isFullScreen=False", "language=english", "playerName=Anna", "user=Anna");
        // Each space-separated setting becomes its own line, so "currentLevelID=5 singleLevelID=5"
        // gives two lines.
        play.WriteConfigFile("user_Anna.txt", userFile.Split(' '));
        return play;
    }

    /// <summary>
    /// Plays frame by frame until the state is entered (so the next click comes at once), steering
    /// the mouse to the nearest candy every ten frames when asked.
    /// </summary>
    static string PlayUntil(Play play, string state, bool steer)
    {
        string output = string.Empty;
        // 600 * 60 = 36000 waits of about 1/60 s each caps the loop at roughly ten minutes of game
        // time. The check runs before every wait, so the loop stops right after the wait whose
        // output holds the state line.
        for (int frame = 0; frame < 600 * 60 && !output.Contains("State: " + state); frame++)
        {
            SnakeHead player = PlayerManager.Instance.playerSnake;
            // Steering only every tenth frame keeps the mouse commands few, and the null check
            // covers frames with no player snake.
            if (steer && player != null && frame % 10 == 0)
            {
                // FirstOrDefault yields null when no active object carries a Candy component, and
                // then the mouse is left where it is.
                GameObject candy = EngineLoop.SceneObjects().Where(go => go.activeInHierarchy && go.GetComponents<Candy>().Any())
                    .OrderBy(go => (go.transform.position - player.transform.position).magnitude).FirstOrDefault();
                if (candy != null)
                {
                    // The mouse command takes screen coordinates, and the invariant culture keeps
                    // the decimal point a dot whatever the current culture is.
                    Vector3 point = Camera.main.WorldToScreenPoint(candy.transform.position);
                    play.Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", point.x, point.y));
                }
            }
            // 0.0167 s is about one frame at 60 frames per second.
            output += play.Run("wait 0.0167");
        }
        return output;
    }

    static bool StarShown(string dialog, string level)
    {
        // The dialog name must match a public field of UIManager. A wrong name, or a missing level
        // or star child, ends in a NullReferenceException rather than false.
        Transform button = ((GameObject)typeof(UIManager).GetField(dialog).GetValue(UIManager.Instance)).transform.Find(level);
        return new[] { "Star1Yellow", "Star1Gray" }.Any(star => button.Find(star).gameObject.activeSelf);
    }

    [Fact]
    public void TimeTrialUnlocksAtLevelSixAndRanksTheScoreWhenTheTimeIsUp()
    {
        using (Play play = PlayAs("currentLevelID=5 singleLevelID=5"))
        {
            // Seven seconds take the start screens to the main menu. Dismissing the lock message
            // must leave the main menu as the last printed line.
            string output = play.Run("wait 7", "click MainMenu_BtnTimeTrial", "show", "click LevelMessage_BtnOk");
            Assert.Contains("Message: Time Trial is locked.", output);
            Assert.EndsWith("State: GameStateMainMenu" + Environment.NewLine, output);

            // Level 5 cleared (god mode's Right key) brings the adventure to level 6.
            play.Run("key LeftControl+LeftAlt+J", "click MainMenu_BtnPlayAdventure", "wait 1", "click LevelMessage_BtnOk",
                     "key RightArrow", "wait 10", "click NewFeature_BtnMainMenu", "key LeftControl+LeftAlt+J");
            // The unlock is written to the player's file, not just held in memory.
            Assert.Contains("timeTrialUnlock=True", play.ReadConfigFile("user_Anna.txt"));
            output = play.Run("click MainMenu_BtnTimeTrial", "click Level1", "wait 1", "show", "click LevelMessage_BtnOk");
            Assert.Contains("State: GameStateTimeTrial", output);
            Assert.False(StarShown("dialogTimeTrial", "Level1"));
            Assert.Contains("Time limit: 3 min", output);

            // Without steering, the run ends when the time limit runs out, and "show" then prints
            // the rank dialog.
            output = PlayUntil(play, "GameStateRank", false) + play.Run("show");
            Assert.True(PlayerManager.Instance.currentLeftTime <= 0);
            Assert.Contains("State: GameStateCutSceneSuccess", output);
            // A score below the fifth place (1166) shows in the last row and stays off the board.
            Assert.Contains("dialogTimeTrialRank/Rank5/PlayerName: Anna", output);

            output = play.Run("click TimeTrialRank_BtnClose", "click TimeTrial_BtnClose");
            Assert.Contains("State: GameStateTimeTrial" + Environment.NewLine + "State: GameStateMainMenu", output);
            // A score that stays off the board still earns no star.
            Assert.False(StarShown("dialogTimeTrial", "Level1"));
            // The level 1 line in rank.txt must end with the fifth-place score, a comma and a
            // space. The optional \r accepts either line ending.
            Assert.Matches("timetriallevel1=[^\n]*Cottina Candy:1166, \r?\n", play.ReadConfigFile("rank.txt"));
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void ChallengeUnlocksWhenTheAdventureIsFinishedAndItsGoalRises()
    {
        // Level 21 with time trial already unlocked leaves only the challenge locked.
        using (Play play = PlayAs("currentLevelID=21 singleLevelID=21 timeTrialUnlock=True"))
        {
            string output = play.Run("wait 7", "click MainMenu_BtnChallenge", "show", "click LevelMessage_BtnOk");
            Assert.Contains("Message: Challenge is locked.", output);

            // The last level cleared finishes the adventure; the credits lead back to the menu.
            play.Run("key LeftControl+LeftAlt+J", "click MainMenu_BtnPlayAdventure", "wait 1", "click LevelMessage_BtnOk",
                     "key RightArrow", "wait 30", "click Credits_BtnOk", "key LeftControl+LeftAlt+J");
            output = play.Run("click MainMenu_BtnChallenge", "click Level2", "wait 1", "show");
            Assert.Contains("State: GameStateChallenge", output);
            Assert.Contains("toolBarPoints/Text: 0/150", output);
            // After 5.1 seconds of play the goal shown after the slash has risen from 150 to 152.
            output = play.Run("click LevelMessage_BtnOk", "wait 5.1", "show");
            Assert.Contains("/152", output);

            // Steering toward the nearest candy lets the points reach the goal before the run
            // ends.
            output = PlayUntil(play, "GameStateRank", true) + play.Run("show");
            Assert.True(PlayerManager.Instance.currentCandyPoints >= LevelManager.Instance.successData.CandyPoints);
            // Any of the five rows may hold the player, since the score depends on how well the
            // steering went.
            Assert.Matches(@"dialogChallengeRank/Rank[1-5]/PlayerName: Anna", output);

            output = play.Run("click ChallengeRank_BtnClose", "click Challenge_BtnClose");
            Assert.Contains("State: GameStateChallenge" + Environment.NewLine + "State: GameStateMainMenu", output);
            Assert.True(StarShown("dialogChallenge", "Level2"));
        }
    }

    /// <summary>
    /// Takes the text after the first '=' in Trial.txt, so "expiredTime=100" gives 100. A file
    /// without '=' throws.
    /// </summary>
    static float TrialLeft(Play play)
    {
        return float.Parse(play.ReadConfigFile("Trial.txt").Trim().Split('=')[1], CultureInfo.InvariantCulture);
    }

    [Fact]
    public void TheTrialCountsDownInEveryStateAndQuitsThroughTheLauncherWhenItEnds()
    {
        using (Play play = new Play())
        {
            play.WriteConfigFile("Trial.txt", "expiredTime=100");
            play.Run("wait 7", "click MainMenu_BtnOption", "wait 1", "click Option_BtnOK", "wait 1");
            // The host is quit before reading, so the file holds the time left after the menu and
            // the options were shown.
            play.Host.Quit();
            // Quitting keeps what is left: the menu and the options both took their share.
            Assert.InRange(TrialLeft(play), 96f, 99f);
        }

        // The exhausted trial file is carried into the third session.
        string trialFile;
        using (Play play = new Play())
        {
            play.WriteConfigFile("Trial.txt", "expiredTime=3");
            string output = play.Run("wait 7");
            // After seven seconds the game is still running, and three more seconds end it.
            Assert.True(play.Host.Running);
            output += play.Run("wait 3");
            // The launcher started (or the quit would not be reached) and the game quit.
            Assert.False(play.Host.Running);
            Assert.DoesNotContain("Exception", output);
            // Less than 0.017 s, about one frame, may remain once the game has quit.
            Assert.True(TrialLeft(play) < 0.017f);
            trialFile = play.ReadConfigFile("Trial.txt").Trim();
        }

        using (Play play = new Play())
        {
            // Restarting with the used-up file still reaches the main menu, but the host stops
            // running.
            play.WriteConfigFile("Trial.txt", trialFile);
            string output = play.Run("wait 7");
            Assert.Contains("State: GameStateMainMenu", output);
            Assert.False(play.Host.Running);
        }
    }

    /// <summary>
    /// Zero means the player snake has no AIControl component. A null playerSnake throws.
    /// </summary>
    static int PlayerAIStates()
    {
        AIControl ai = PlayerManager.Instance.playerSnake.GetComponent<AIControl>();
        return ai == null ? 0 : ai.fsmSys.states.Count;
    }

    [Fact]
    public void TheAttractDemoPlaysLevels101And102UnderAIBeforeTheRealLevel()
    {
        // showMarketVideo=True makes the adventure button start the demo levels first.
        using (Play play = PlayAs("currentLevelID=1 singleLevelID=1 showMarketVideo=True"))
        {
            string output = play.Run("wait 7", "click MainMenu_BtnPlayAdventure", "wait 1");
            Assert.Contains("Analytics: showVideo", output);
            Assert.Equal(101, PlayerManager.Instance.currentLevelID);
            Assert.True(PlayerAIStates() > 0);

            output = play.Run("wait 7", "show");
            Assert.Equal(102, PlayerManager.Instance.currentLevelID);
            Assert.True(PlayerAIStates() > 0);
            Assert.Contains("Playing musicScene4", output);

            // Once the demo ends, level 1 starts under the player's control. The flag is saved as
            // False so the demo is not shown again.
            output = play.Run("wait 10", "show");
            Assert.Equal(1, PlayerManager.Instance.currentLevelID);
            Assert.Equal(0, PlayerAIStates());
            Assert.False(ConfigManager.Instance.isMarketVideoMode);
            Assert.Contains("Message: Your goals:", output);
            Assert.Contains("showMarketVideo=False", play.ReadConfigFile("user_Anna.txt"));
            Assert.DoesNotContain("Exception", output);
        }
    }
}
