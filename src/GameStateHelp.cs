/*
 * Runs a help dialog that slides horizontally between up to three pages. NextPage and PrevPage go
 * through SetNewPage, which ignores the current page or a page out of range and otherwise starts a
 * 0.02 s timer. On each tick, Update calls MovePage, which shifts the content 5000 × 0.02 = 100
 * units until it lands at -(page - 1) × 992, then updates currentPage and the arrow buttons.
 * SetHelpListVisible runs on entry and sets the page count and the visible list entries from the
 * player's progress.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class GameStateHelp : FSMGameState
{
    private GameObject buttonNext;
    private GameObject buttonPrev;
    private Image helpContent;
    private TimedTask2 newPageTimer = new TimedTask2(false, 0.02f);
    /// <summary>
    /// The target page of a slide in progress. currentPage changes only when the slide lands.
    /// </summary>
    private int newPage = 1;
    /// <summary>
    /// Content movement in units per second, scaled by the timer duration.
    /// </summary>
    private float pageSpeed = 5000;
    private float pageWidth = 992;
    /// <summary>
    /// Rewritten by SetHelpListVisible on every entry.
    /// </summary>
    private int pageNumber = 3;
    private int currentPage = 1;

    public GameStateHelp()
    {
        stateType = GAMESTATETYPE.GameStateHelp;

        // The lookups run in the constructor, so dialogHelp must already exist when this state is
        // built.
        buttonNext = UIManager.Instance.dialogHelp.transform.Find("Help_BtnNext").gameObject;
        buttonPrev = UIManager.Instance.dialogHelp.transform.Find("Help_BtnPrev").gameObject;
        helpContent = UIManager.Instance.dialogHelp.transform.Find("Panel/HelpContent").GetComponent<Image>();
    }

    public void NextPage()
    {
        SetNewPage(currentPage + 1);
        SoundManager.Instance.PlayUINextPage();
    }

    public void PrevPage()
    {
        SetNewPage(currentPage - 1);
        SoundManager.Instance.PlayUIPrevPage();
    }

    public void SetNewPage(int _page)
    {
        if (currentPage == _page)
        {
            return;
        }

        // Bounds are checked against the page count set from progress, not a fixed 3.
        if (_page > pageNumber || _page < 1)
        {
            return;
        }

        // A request made during a slide replaces the target. The direction is still judged against
        // currentPage.
        newPage = _page;
        newPageTimer.SetActive(true);
    }

    public override void OnEnter()
    {
        UIManager.Instance.uiBlack.SetActive(true);
        UIManager.Instance.dialogHelp.SetActive(true);

        // Each entry starts again at page 1, with the content at x = 0 and only the next arrow
        // shown.
        currentPage = 1;
        newPage = 1;
        helpContent.rectTransform.anchoredPosition = new Vector2(0f, helpContent.rectTransform.anchoredPosition.y);
        buttonPrev.SetActive(false);
        buttonNext.SetActive(true);

        SetHelpListVisible();

        SoundManager.Instance.PlayUIDialogPop();
    }

    public override void OnExit()
    {
        UIManager.Instance.uiBlack.SetActive(false);
        UIManager.Instance.dialogHelp.SetActive(false);
    }

    public override void Update()
    {
        if (newPageTimer.GetActive())
        {
            newPageTimer.AddTime();

            if (newPageTimer.IsTimeUp())
            {
                newPageTimer.Reset();
                MovePage();
            }
        }
    }

    public void MovePage()
    {
        float delta = pageSpeed * newPageTimer.GetDuration();
        if (newPage > currentPage)
        {
            helpContent.rectTransform.anchoredPosition = new Vector2(helpContent.rectTransform.anchoredPosition.x - delta, helpContent.rectTransform.anchoredPosition.y);
            // For example, going from page 1 to page 2 targets -992. Ten ticks of 100 reach -1000,
            // which is clamped back to -992.
            if (helpContent.rectTransform.anchoredPosition.x <= -1f * (newPage - 1) * pageWidth)
            {
                helpContent.rectTransform.anchoredPosition = new Vector2(-1f * (newPage - 1) * pageWidth, helpContent.rectTransform.anchoredPosition.y);
                currentPage = newPage;
                newPageTimer.SetActive(false);
                buttonPrev.SetActive(true);
                buttonNext.SetActive(true);
                if (currentPage == pageNumber)
                {
                    buttonNext.SetActive(false);
                }
            }
        }
        else if (newPage < currentPage)
        {
            helpContent.rectTransform.anchoredPosition = new Vector2(helpContent.rectTransform.anchoredPosition.x + delta, helpContent.rectTransform.anchoredPosition.y);
            // Going back to page 1 targets x = 0.
            if (helpContent.rectTransform.anchoredPosition.x >= -1f * (newPage - 1) * pageWidth)
            {
                helpContent.rectTransform.anchoredPosition = new Vector2(-1f * (newPage - 1) * pageWidth, helpContent.rectTransform.anchoredPosition.y);
                currentPage = newPage;
                newPageTimer.SetActive(false);
                buttonPrev.SetActive(true);
                buttonNext.SetActive(true);
                if (currentPage == 1)
                {
                    buttonPrev.SetActive(false);
                }
            }
        }
        else
        {
            // When the target equals the current page, there is nothing to move.
            newPageTimer.SetActive(false);
        }
    }

    public void SetHelpListVisible()
    {
        // All 20 list entries are hidden first, so each branch only needs to show the ones it
        // wants.
        pageNumber = 1;
        for (int i = 1; i <= 10; i++)
        {
            UIManager.Instance.dialogHelp.transform.Find("Panel/HelpContent/Page2/List" + i.ToString()).gameObject.SetActive(false);
            UIManager.Instance.dialogHelp.transform.Find("Panel/HelpContent/Page3/List" + i.ToString()).gameObject.SetActive(false);
        }

        // Once challenge mode is unlocked, progress no longer matters and every entry is shown.
        if (PlayerManager.Instance.challengeModeUnlock)
        {
            pageNumber = 3;
            for (int i = 1; i <= 10; i++)
            {
                UIManager.Instance.dialogHelp.transform.Find("Panel/HelpContent/Page2/List" + i.ToString()).gameObject.SetActive(true);
                UIManager.Instance.dialogHelp.transform.Find("Panel/HelpContent/Page3/List" + i.ToString()).gameObject.SetActive(true);
            }
        }
        else if (PlayerManager.Instance.singleLevelID == 0)
        {
            pageNumber = 1;
        }
        else if (PlayerManager.Instance.singleLevelID >= 1 && PlayerManager.Instance.singleLevelID <= 10)
        {
            // For example, with singleLevelID 4 there are 2 pages, and entries 1 to 4 of page 2
            // are shown.
            pageNumber = 2;
            for (int i = 1; i <= PlayerManager.Instance.singleLevelID; i++)
            {
                UIManager.Instance.dialogHelp.transform.Find("Panel/HelpContent/Page2/List" + i.ToString()).gameObject.SetActive(true);
            }
        }
        else if (PlayerManager.Instance.singleLevelID >= 11 && PlayerManager.Instance.singleLevelID <= ConfigManager.Instance.levelNumber + 1)
        {
            // For example, with singleLevelID 13 page 2 is full and page 3 shows entries 1 to 3.
            // IDs above levelNumber + 1 match no branch and keep a single page.
            pageNumber = 3;
            for (int i = 1; i <= 10; i++)
            {
                UIManager.Instance.dialogHelp.transform.Find("Panel/HelpContent/Page2/List" + i.ToString()).gameObject.SetActive(true);
            }
            // Min caps the loop at the ten entries that page 3 has.
            for (int i = 1; i <= Mathf.Min(PlayerManager.Instance.singleLevelID - 10, 10); i++)
            {
                UIManager.Instance.dialogHelp.transform.Find("Panel/HelpContent/Page3/List" + i.ToString()).gameObject.SetActive(true);
            }
        }
    }
}
