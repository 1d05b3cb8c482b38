/*
 * Fills baseLanguageDict with localized strings from a text resource chosen by the configured
 * language, then has UIManager switch language and reload its text controls. Loading runs first so
 * those calls see a filled dictionary, and each reload clears the old entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LanguageManager : UnitySingletonPersistent<LanguageManager>
{
    public Dictionary<string,string> baseLanguageDict = new Dictionary<string, string>();

    public void Start()
    {
        LoadLanguage();
        UIManager.Instance.ChangeLanguage();
        UIManager.Instance.LoadTextControlContent();
    }

    public void LoadLanguage()
    {
        LoadBaseLanguage("Language/" + ConfigManager.Instance.Language.ToString() + "/Base");
    }

    public void LoadBaseLanguage(string languagePath)
    {
        baseLanguageDict.Clear();
        char[] charArray = { '=' };
        TextAsset textAsset = (TextAsset)Resources.Load(languagePath, typeof(TextAsset));
        // Splitting on every newline form handles files saved with any line ending.
        string[] allLines = textAsset.text.Split(new string[] { Environment.NewLine, "\r\n", "\r", "\n" }, StringSplitOptions.None);
        foreach (var item in allLines)
        {
            string tempStr = item.Trim();
            if (tempStr == string.Empty)
                continue;
            if (tempStr[0] == '#')
                continue;
            // Splitting into at most two parts keeps later '=' signs in the value, so "a=b=c"
            // gives key "a" and value "b=c"; the value is not trimmed.
            var splitArray = tempStr.Split(charArray, 2);
            if (splitArray.Length < 2)
                continue;
            // On a duplicate key the first entry is kept and the later line is only logged.
            if (baseLanguageDict.ContainsKey(splitArray[0].Trim()))
            {
                Debug.LogError(languagePath + " has same key: " + splitArray[0].Trim());
                continue;
            }
            baseLanguageDict.Add(splitArray[0].Trim(), splitArray[1]);
        }
    }
}
