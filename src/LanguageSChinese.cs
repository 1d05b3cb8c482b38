/*
 * Language variant that sets bold text on the shared UIManager's titles, hint bar and button
 * labels. It writes straight to the singleton's components, so the change stays on them after this
 * call returns.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LanguageSChinese : LanguageBase
{
	/// <summary>
	/// Needs UIManager.Instance and every listed field to be assigned, or the first missing one
	/// throws and later lines are skipped.
	/// </summary>
	public override void SpecialSetting()
	{
		// These title and hint fields take Unity's FontStyle enum, while the button labels below
		// take TextMeshPro's FontStyles, so the two enum types can't be swapped between groups.
		UIManager.Instance.LevelHintBarText.fontStyle = FontStyle.Bold;
		UIManager.Instance.CreatePlayer_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.EnterName_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.PopMenu_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.Options_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.Help_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.Confirm_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.Credits_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.Retry_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.Score_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.NewFeature_TitleText.fontStyle = FontStyle.Bold;
		UIManager.Instance.LevelMessage_TitleText.fontStyle = FontStyle.Bold;

		// The button labels are set in groups by screen. Adding a new label means adding its own
		// line here, since nothing else in this method reaches it.
		UIManager.Instance.CreatePlayer_ButtonNewText.fontStyle = FontStyles.Bold;
		UIManager.Instance.PopMenu_ButtonOptionsText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Ranking_ButtonAdventureText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Ranking_ButtonTimeTrialText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Ranking_ButtonChallengeText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Ranking_ButtonPersonalText.fontStyle = FontStyles.Bold;
		UIManager.Instance.MainMenu_ButtonPlayText.fontStyle = FontStyles.Bold;
		UIManager.Instance.MainMenu_ButtonTimeTrialText.fontStyle = FontStyles.Bold;
		UIManager.Instance.MainMenu_ButtonChallengeText.fontStyle = FontStyles.Bold;
		UIManager.Instance.MainMenu_ButtonOptionsText.fontStyle = FontStyles.Bold;
		UIManager.Instance.MainMenu_ButtonRankingText.fontStyle = FontStyles.Bold;
		UIManager.Instance.MainMenu_ButtonQuitText.fontStyle = FontStyles.Bold;
		UIManager.Instance.ToolBar_ButtonMenuText.fontStyle = FontStyles.Bold;

		// This group holds the confirming labels: Ok, Yes, Resume, Retry and Next.
		UIManager.Instance.CreatePlayer_ButtonOkText.fontStyle = FontStyles.Bold;
		UIManager.Instance.EnterName_ButtonOkText.fontStyle = FontStyles.Bold;
		UIManager.Instance.PopMenu_ButtonResumeText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Options_ButtonOkText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Help_ButtonOkText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Confirm_ButtonYesText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Credits_ButtonOkText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Retry_ButtonRetryText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Score_ButtonNextText.fontStyle = FontStyles.Bold;
		UIManager.Instance.NewFeature_ButtonNextText.fontStyle = FontStyles.Bold;
		UIManager.Instance.LevelMessage_ButtonOkText.fontStyle = FontStyles.Bold;

		// This group holds the cancelling and navigating labels: Cancel, No, Prev, Next and Menu.
		UIManager.Instance.CreatePlayer_ButtonCancelText.fontStyle = FontStyles.Bold;
		UIManager.Instance.EnterName_ButtonCancelText.fontStyle = FontStyles.Bold;
		UIManager.Instance.PopMenu_ButtonMainMenuText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Help_ButtonPrevText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Help_ButtonNextText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Confirm_ButtonNoText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Score_ButtonMenuText.fontStyle = FontStyles.Bold;
		UIManager.Instance.NewFeature_ButtonMenuText.fontStyle = FontStyles.Bold;

		// The last group holds the Delete and Help labels.
		UIManager.Instance.CreatePlayer_ButtonDeleteText.fontStyle = FontStyles.Bold;
		UIManager.Instance.PopMenu_ButtonHelpText.fontStyle = FontStyles.Bold;
		UIManager.Instance.Options_ButtonHelpText.fontStyle = FontStyles.Bold;
	}
}
