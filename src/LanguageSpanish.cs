using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LanguageSpanish : LanguageBase
{
	/// <summary>
	/// Spanish keeps the default interface styles; nothing is overridden.
	/// </summary>
	public override void SpecialSetting()
	{
		
	}
}
