/*
 * Language variant whose SpecialSetting override makes no UI changes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LanguageDutch : LanguageBase
{
	public override void SpecialSetting()
	{
		
	}
}
