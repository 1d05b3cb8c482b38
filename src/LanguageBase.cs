/*
 * Sets the fonts and TextMeshPro outline materials of the game's menu, tool bar and dialog texts,
 * all reached through UIManager.Instance, which every method reads field by field with no null
 * checks. ChangeFont gives legacy texts fontDefault and TextMeshPro texts fontTMProDefault.
 * ChangeFontMaterial then recolours button and tool bar texts by assigning shared outline
 * materials, and a subclass's SpecialSetting overrides whatever its language needs. ChangeFont has
 * to come before both of the others, because it reassigns fonts on texts they also touch and would
 * undo their work.
 */
using UnityEngine;

/// <summary>
/// Subclasses inherit the common font and material steps and supply only SpecialSetting; the class
/// keeps no fields, so every effect lands on the texts held by UIManager.Instance.
/// </summary>
public abstract class LanguageBase
{
	/// <summary>
	/// Language-specific overrides applied on top of ChangeFont; since ChangeFont writes the same
	/// text fields, an override made first is lost if ChangeFont runs afterwards.
	/// </summary>
	public abstract void SpecialSetting();

	// Functions in common for all languages
	public void ChangeFont() {

		// Replace default fonts
		UIManager.Instance.MainMenu_ChangePlayerText.font = UIManager.Instance.fontDefault;
		// ChangeFont works by plain reassignment, so calling it again resets every listed text to
		// the defaults, including titles a subclass may have replaced. A missing UIManager
		// instance or an unassigned text field throws NullReferenceException at its line, leaving
		// earlier texts changed and later ones untouched.
		UIManager.Instance.ToolBar_LevelText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.LevelHintBarText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.CreatePlayer_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.EnterName_TitleText.font = UIManager.Instance.fontDefault;
		// Non-title texts such as this limit label, the options labels, the credits message and
		// the rich box keep fontDefault, since LanguageEnglish only replaces the title fonts.
		UIManager.Instance.EnterName_CharacterLimitText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.PopMenu_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Options_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Options_MusicText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Options_SoundText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Options_FullScreenText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Help_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Confirm_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Credits_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Credits_MessageText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Retry_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.Score_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.NewFeature_TitleText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.NewFeature_RichBoxText.font = UIManager.Instance.fontDefault;
		UIManager.Instance.LevelMessage_TitleText.font = UIManager.Instance.fontDefault;

		// Replace TMPro fonts
		UIManager.Instance.MainMenu_ToolTipText.font = UIManager.Instance.fontTMProDefault;

		// The TextMeshPro group reads fontTMProDefault because these texts take a TMP font asset
		// rather than a legacy Font; the four help blocks and twenty help list texts are all set
		// alike, so a new help text needs its own line here to follow the language.
		UIManager.Instance.Help_Block1Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_Block2Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_Block3Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_Block4Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List1Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List2Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List3Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List4Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List5Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List6Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List7Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List8Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List9Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List10Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List11Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List12Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List13Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List14Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List15Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List16Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List17Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List18Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List19Text.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_List20Text.font = UIManager.Instance.fontTMProDefault;

		// Message bodies of the confirm, retry and level message dialogs, whose titles got the
		// legacy font above.
		UIManager.Instance.Confirm_MessageText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Retry_MessageText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.LevelMessage_MessageText.font = UIManager.Instance.fontTMProDefault;

		// From here the button texts are laid out in the same five groups, in the same order, as
		// the colour blocks in ChangeFontMaterial: six blue, six brown, twelve green, eight red
		// and three yellow. A button added to one list needs a matching line in the other, or it
		// keeps the font asset's own material.
		UIManager.Instance.CreatePlayer_ButtonNewText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.PopMenu_ButtonOptionsText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Ranking_ButtonAdventureText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Ranking_ButtonTimeTrialText.font = UIManager.Instance.fontTMProDefault; ;
		UIManager.Instance.Ranking_ButtonChallengeText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Ranking_ButtonPersonalText.font = UIManager.Instance.fontTMProDefault;

		UIManager.Instance.MainMenu_ButtonPlayText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.MainMenu_ButtonTimeTrialText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.MainMenu_ButtonChallengeText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.MainMenu_ButtonOptionsText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.MainMenu_ButtonRankingText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.MainMenu_ButtonQuitText.font = UIManager.Instance.fontTMProDefault;

		// Green group of twelve, from the tool bar menu button through the level message OK
		// button.
		UIManager.Instance.ToolBar_ButtonMenuText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.CreatePlayer_ButtonOkText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.EnterName_ButtonOkText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.PopMenu_ButtonResumeText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Options_ButtonOkText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_ButtonOkText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Confirm_ButtonYesText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Credits_ButtonOkText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Retry_ButtonRetryText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Score_ButtonNextText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.NewFeature_ButtonNextText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.LevelMessage_ButtonOkText.font = UIManager.Instance.fontTMProDefault;

		UIManager.Instance.CreatePlayer_ButtonCancelText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.EnterName_ButtonCancelText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.PopMenu_ButtonMainMenuText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_ButtonPrevText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Help_ButtonNextText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Confirm_ButtonNoText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Score_ButtonMenuText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.NewFeature_ButtonMenuText.font = UIManager.Instance.fontTMProDefault;

		UIManager.Instance.CreatePlayer_ButtonDeleteText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.PopMenu_ButtonHelpText.font = UIManager.Instance.fontTMProDefault;
		UIManager.Instance.Options_ButtonHelpText.font = UIManager.Instance.fontTMProDefault;
	}

	public void ChangeFontStyle() {

	}

	/// <summary>
	/// Must run after ChangeFont: assigning a TextMeshPro font switches the text to that font
	/// asset's default material, so running these lines first would have them replaced. Each line
	/// assigns fontSharedMaterial rather than an instance copy, so all texts given the same
	/// material share one material object, and a runtime edit to it shows on all of them.
	/// </summary>
	public void ChangeFontMaterial() {

		// Tool Bar Icons
		UIManager.Instance.toolBarIconClock_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;
		// The nine tool bar icon counters are not in ChangeFont, so they keep whatever font they
		// already have and only get the tool bar outline material, which has to be built for that
		// font's atlas.
		UIManager.Instance.toolBarIconPoints_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;
		UIManager.Instance.toolBarIconLength_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;
		UIManager.Instance.toolBarIconCoin_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;
		UIManager.Instance.toolBarIconKilled_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;
		UIManager.Instance.toolBarIconChest_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;
		UIManager.Instance.toolBarIconRank_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;
		UIManager.Instance.toolBarIconDiamond_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;
		UIManager.Instance.toolBarIconBoss_Text.fontSharedMaterial = UIManager.Instance.fontEnglishOutlineToolBar;

		// Blue Buttons
		UIManager.Instance.CreatePlayer_ButtonNewText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBlue;
		UIManager.Instance.PopMenu_ButtonOptionsText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBlue;
		UIManager.Instance.Ranking_ButtonAdventureText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBlue;
		UIManager.Instance.Ranking_ButtonTimeTrialText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBlue;
		UIManager.Instance.Ranking_ButtonChallengeText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBlue;
		UIManager.Instance.Ranking_ButtonPersonalText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBlue;

		// Brown Buttons
		UIManager.Instance.MainMenu_ButtonPlayText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBrown;
		// The six main menu buttons form the brown group, the only colour drawn entirely from one
		// screen.
		UIManager.Instance.MainMenu_ButtonTimeTrialText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBrown;
		UIManager.Instance.MainMenu_ButtonChallengeText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBrown;
		UIManager.Instance.MainMenu_ButtonOptionsText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBrown;
		UIManager.Instance.MainMenu_ButtonRankingText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBrown;
		UIManager.Instance.MainMenu_ButtonQuitText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineBrown;

		// Green Buttons
		UIManager.Instance.ToolBar_ButtonMenuText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		// Twelve green texts, one per button in ChangeFont's third block; each line is
		// independent, so order does not matter, but dropping one leaves that text on the font's
		// default material.
		UIManager.Instance.CreatePlayer_ButtonOkText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.EnterName_ButtonOkText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.PopMenu_ButtonResumeText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.Options_ButtonOkText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.Help_ButtonOkText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.Confirm_ButtonYesText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.Credits_ButtonOkText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.Retry_ButtonRetryText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.Score_ButtonNextText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.NewFeature_ButtonNextText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;
		UIManager.Instance.LevelMessage_ButtonOkText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineGreen;

		// Red Buttons
		UIManager.Instance.CreatePlayer_ButtonCancelText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineRed;
		// Eight red texts, matching ChangeFont's fourth block.
		UIManager.Instance.EnterName_ButtonCancelText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineRed;
		UIManager.Instance.PopMenu_ButtonMainMenuText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineRed;
		UIManager.Instance.Help_ButtonPrevText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineRed;
		UIManager.Instance.Help_ButtonNextText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineRed;
		UIManager.Instance.Confirm_ButtonNoText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineRed;
		UIManager.Instance.Score_ButtonMenuText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineRed;
		UIManager.Instance.NewFeature_ButtonMenuText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineRed;

		// Yellow Buttons
		UIManager.Instance.CreatePlayer_ButtonDeleteText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineYellow;
		// The last two yellow lines, which with the one above match ChangeFont's final block of
		// three.
		UIManager.Instance.PopMenu_ButtonHelpText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineYellow;
		UIManager.Instance.Options_ButtonHelpText.fontSharedMaterial = UIManager.Instance.fontMaterialOutlineYellow;
	}
}
