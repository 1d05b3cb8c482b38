/*
 * Supplies the English-only step on top of LanguageBase: after ChangeFont has given every title
 * text fontDefault, SpecialSetting swaps the eleven dialog and menu titles to EnglishVanilla.
 */
using UnityEngine;

public class LanguageEnglish : LanguageBase
{
	public override void SpecialSetting() {

		// Text
		UIManager.Instance.CreatePlayer_TitleText.font = UIManager.Instance.EnglishVanilla;
		// Has to run after ChangeFont or it is overwritten; other legacy texts, such as labels and
		// messages, stay on fontDefault.
		UIManager.Instance.EnterName_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.PopMenu_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.Options_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.Help_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.Confirm_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.Credits_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.Retry_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.Score_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.NewFeature_TitleText.font = UIManager.Instance.EnglishVanilla;
		UIManager.Instance.LevelMessage_TitleText.font = UIManager.Instance.EnglishVanilla;
	}
}
