using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LanguageTChinese : LanguageBase
{
	/// <summary>
	/// Traditional Chinese keeps the default interface styles; nothing is overridden.
	/// </summary>
	public override void SpecialSetting()
	{
		
	}
}
