using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LanguageSwedish : LanguageBase
{
	/// <summary>
	/// Swedish keeps the default interface styles; nothing is overridden.
	/// </summary>
	public override void SpecialSetting()
	{
		
	}
}
