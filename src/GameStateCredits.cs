/*
 * Plays the credits screen: it pauses the level, resets the object pool, fades out the scene and
 * title music, starts the credits music and swaps the UI to the credits dialog. The dialog image,
 * headline and button text start fully transparent and the scrolling text and OK button start
 * hidden. Each time fadeInTimer elapses, DialogFadeIn raises the shared alpha by one step; once it
 * reaches 1 the fade stops, the credits text is shown and starts moving, and showButtonTimer is
 * started to reveal the OK button once. OnExit hides the dialog panels and stops the scrolling.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameStateCredits : FSMGameState
{
    private CreditsTextMove creditsTextMove;
    private Image dialogCreditsImage;
    private Image creditsHeadLineImage;
    private Image creditsButtonImage;
    private GameObject creditsTextGO;
    private Text creditsHeadLineText;
    private TextMeshProUGUI creditsButtonText;
    /// <summary>
    /// Single color shared by every faded element; its alpha is the fade progress from 0 to 1.
    /// </summary>
    private Color color;

    private TimedTask2 showButtonTimer = new TimedTask2(false, 5);
    private TimedTask2 fadeInTimer = new TimedTask2(false, 0.01f);

    public GameStateCredits()
    {
        stateType = GAMESTATETYPE.GameStateCredits;
        color = Color.black;
    }

    public override void OnEnter()
    {
        LevelManager.Instance.isPaused = true;
        ObjectManager.Instance.ResetObjectPool();

        SoundManager.Instance.Scene1FadeOut(0.5f);
        SoundManager.Instance.Scene2FadeOut(0.5f);
        SoundManager.Instance.Scene3FadeOut(0.5f);
        SoundManager.Instance.Scene4FadeOut(0.5f);
        SoundManager.Instance.TitleFadeOut(0.5f);
        
        // The credits music is only started when it is not already playing, so re-entering does
        // not restart it.
        if (!SoundManager.Instance.musicCredit.isPlaying)
            SoundManager.Instance.CreditFadeIn(0.01f);

        UIManager.Instance.dialogMainMenu.SetActive(false);
        UIManager.Instance.dialogMainMenuBackground.SetActive(false);
        UIManager.Instance.windowPlayLevel.SetActive(false);
        UIManager.Instance.dialogPlayLevelToolBar.SetActive(false);
        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.uiBackground.SetActive(true);
        UIManager.Instance.dialogCredits.SetActive(true);

        dialogCreditsImage = UIManager.Instance.dialogCredits.GetComponent<Image>();
        creditsHeadLineImage = UIManager.Instance.dialogCredits.transform.Find("HeadLine").GetComponent<Image>();
        creditsButtonImage = UIManager.Instance.dialogCredits.transform.Find("Credits_BtnOk").GetComponent<Image>();
        creditsTextGO = UIManager.Instance.dialogCredits.transform.Find("Panel/Credits_Text").gameObject;

        creditsHeadLineText = UIManager.Instance.Credits_TitleText;
        creditsButtonText = UIManager.Instance.Credits_ButtonOkText;

        // Takes the RGB of the dialog image with alpha 0 and applies it to the headline image and
        // both texts, so all of them end up tinted with the dialog image's color.
        color = new Color(dialogCreditsImage.color.r, dialogCreditsImage.color.g, dialogCreditsImage.color.b, 0);
        dialogCreditsImage.color = color;
        creditsHeadLineImage.color = color;
        creditsHeadLineText.color = color;
        creditsButtonText.color = color;
        creditsTextGO.SetActive(false);
        fadeInTimer.SetActive(true);
        // The button is hidden rather than only made transparent, so it cannot be clicked until
        // showButtonTimer reveals it.
        creditsButtonImage.gameObject.SetActive(false);

        //CreditsMove
        creditsTextMove = UIManager.Instance.dialogCredits.transform.Find("Panel/Credits_Text").GetComponent<CreditsTextMove>();
        // Stopped here and in OnExit; scrolling only begins with StartMove(true) once the fade
        // completes.
        creditsTextMove.StartMove(false);
        // Keeps the button timer off during the fade in case it was left on by an earlier visit.
        showButtonTimer.SetActive(false);
    }

    public override void OnExit()
    {
        UIManager.Instance.uiBlack.SetActive(false);
        UIManager.Instance.dialogCredits.SetActive(false);
        UIManager.Instance.uiBackground.SetActive(false);
        creditsTextMove.StartMove(false);
    }

    public override void Update()
    {
        if (fadeInTimer.GetActive())
        {
            fadeInTimer.AddTime();
            if (fadeInTimer.IsTimeUp())
            {
                fadeInTimer.Reset();
                DialogFadeIn();
            }
        }

        if (showButtonTimer.GetActive())
        {
            showButtonTimer.AddTime();
            if (showButtonTimer.IsTimeUp())
            {
                showButtonTimer.Reset();
                // One-shot: the timer turns itself off after showing the button once.
                showButtonTimer.SetActive(false);

                creditsButtonImage.gameObject.SetActive(true);
            }
        }
    }

    public void DialogFadeIn()
    {
        // Each call adds 0.001, so a full fade takes about 1000 elapsed intervals of fadeInTimer.
        if (color.a < 1)
            color.a += 0.001f;
        // Float additions may step past 1; clamping to exactly 1 lets the equality check below
        // succeed.
        if (color.a > 1)
            color.a = 1;
        dialogCreditsImage.color = color;
        creditsHeadLineImage.color = color;
        // The button image is faded with the rest even while hidden, so it is fully opaque when
        // shown.
        creditsButtonImage.color = color;
        creditsHeadLineText.color = color;
        creditsButtonText.color = color;
        if (color.a == 1)
        {
            fadeInTimer.SetActive(false);
            creditsTextGO.SetActive(true);
            creditsTextMove.StartMove(true);
            showButtonTimer.SetActive(true);
        }
    }
}
