/*
 * Shows the challenge level-select dialog while pausing the level, and sets each level's
 * three-star display from the current player's best rank. On entry it hides the main menu panels,
 * shows the background, black overlay and challenge dialog, then ActiveStarIcon asks RankManager,
 * level by level, for the highest challenge-mode rank of the player named in PlayerManager and
 * hands it to ActiveLevelStar. ActiveLevelStar toggles the yellow and gray star objects under that
 * level's child in the dialog. On exit only the background, overlay and dialog are hidden; the
 * pause flag and main menu are left as they are.
 */
using UnityEngine;

public class GameStateChallenge : FSMGameState
{
    public GameStateChallenge()
    {
        stateType = GAMESTATETYPE.GameStateChallenge;
    }

    public override void OnEnter()
    {
        LevelManager.Instance.isPaused = true;
        UIManager.Instance.dialogMainMenuBackground.SetActive(false);
        UIManager.Instance.dialogMainMenu.SetActive(false);
        UIManager.Instance.uiBackground.SetActive(true);
        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.dialogChallenge.SetActive(true);
        ActiveStarIcon();
    }

    public override void OnExit()
    {
        UIManager.Instance.uiBackground.SetActive(false);
        UIManager.Instance.uiBlack.SetActive(false);
        UIManager.Instance.dialogChallenge.SetActive(false);
    }

    public override void Update()
    {

    }

    public void ActiveStarIcon()
    {
        // Levels are numbered 1 through 20 because the bound 21 is exclusive; adding a level needs
        // both a larger bound and a matching "LevelN" child in the dialog.
        for (int i = 1; i < 21; i++)
        {
            int rank = RankManager.Instance.GetHighestRankNumber(GameMode.Challenge, i, PlayerManager.Instance.playerName);

            ActiveLevelStar(i, rank);
        }
    }

    /// <summary>
    /// Maps a rank to stars: 1 gives three yellow, 2 gives two yellow and one gray, 3 gives one
    /// yellow and two gray, 4 or 5 gives three gray, and any other value, such as 0 or 6, hides all
    /// six. Every branch sets all six objects, so nothing from an earlier visit stays visible.
    /// </summary>
    public void ActiveLevelStar(int _levelID, int _rank)
    {
        // Paths are relative to the challenge dialog, e.g. level 7 looks up "Level7/Star1Yellow";
        // a missing child makes Find return null and the SetActive calls below throw.
        Transform star1Yellow = UIManager.Instance.dialogChallenge.transform.Find("Level" + _levelID.ToString() + "/Star1Yellow");
        Transform star1Gray = UIManager.Instance.dialogChallenge.transform.Find("Level" + _levelID.ToString() + "/Star1Gray");
        Transform star2Yellow = UIManager.Instance.dialogChallenge.transform.Find("Level" + _levelID.ToString() + "/Star2Yellow");
        Transform star2Gray = UIManager.Instance.dialogChallenge.transform.Find("Level" + _levelID.ToString() + "/Star2Gray");
        Transform star3Yellow = UIManager.Instance.dialogChallenge.transform.Find("Level" + _levelID.ToString() + "/Star3Yellow");
        Transform star3Gray = UIManager.Instance.dialogChallenge.transform.Find("Level" + _levelID.ToString() + "/Star3Gray");

        if (_rank == 1)
        {
            star1Yellow.gameObject.SetActive(true);
            star1Gray.gameObject.SetActive(false);
            star2Yellow.gameObject.SetActive(true);
            star2Gray.gameObject.SetActive(false);
            star3Yellow.gameObject.SetActive(true);
            star3Gray.gameObject.SetActive(false);
        }
        else if (_rank == 2)
        {
            star1Yellow.gameObject.SetActive(true);
            star1Gray.gameObject.SetActive(false);
            star2Yellow.gameObject.SetActive(true);
            star2Gray.gameObject.SetActive(false);
            star3Yellow.gameObject.SetActive(false);
            star3Gray.gameObject.SetActive(true);
        }
        else if (_rank == 3)
        {
            star1Yellow.gameObject.SetActive(true);
            star1Gray.gameObject.SetActive(false);
            star2Yellow.gameObject.SetActive(false);
            star2Gray.gameObject.SetActive(true);
            star3Yellow.gameObject.SetActive(false);
            star3Gray.gameObject.SetActive(true);
        }
        else if (_rank == 4 || _rank == 5)
        {
            star1Yellow.gameObject.SetActive(false);
            star1Gray.gameObject.SetActive(true);
            star2Yellow.gameObject.SetActive(false);
            star2Gray.gameObject.SetActive(true);
            star3Yellow.gameObject.SetActive(false);
            star3Gray.gameObject.SetActive(true);
        }
        else
        {
            star1Yellow.gameObject.SetActive(false);
            star1Gray.gameObject.SetActive(false);
            star2Yellow.gameObject.SetActive(false);
            star2Gray.gameObject.SetActive(false);
            star3Yellow.gameObject.SetActive(false);
            star3Gray.gameObject.SetActive(false);
        }
    }
}
