using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key in the language the player chose (EN, TH or IN), read from
/// the Resources text asset loc-texts.txt (one key a line: the key, then its EN, TH and IN texts, separated
/// by tabs; a text left empty falls back to English).
/// </summary>
public partial class LocManager : LMMonoSingleton<LocManager>
{
    /// <summary>
    /// The order fixes the columns: a language at index i reads column i + 1 of a line, so EN reads
    /// 1, TH 2, IN 3.
    /// </summary>
    static readonly List<LocalizationItem> mLanguages = new List<LocalizationItem>
    {
        new LocalizationItem("EN", "English"),
        new LocalizationItem("TH", "ภาษาไทย"),
        new LocalizationItem("IN", "Bahasa Indonesia"),
    };

    Dictionary<string, string[]> mTexts;

    public void Init()
    {
        mTexts = new Dictionary<string, string[]>();
        TextAsset asset = Resources.Load<TextAsset>("loc-texts");
        if (asset == null)
        {
            Debug.LogError("LocManager: no text file loc-texts");
            return;
        }
        // Lines without a tab and lines starting with "#" are skipped. For a repeated key, the
        // later line wins.
        foreach (string line in asset.text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
        {
            string[] parts = line.Split('\t');
            if (parts.Length > 1 && !line.StartsWith("#"))
            {
                // The key stays at index 0, so language columns start at 1.
                mTexts[parts[0]] = parts;
            }
        }
    }

    public List<LocalizationItem> GetLanguageList()
    {
        return mLanguages;
    }

    public string GetText(LocKey key)
    {
        if (mTexts == null)
        {
            // Init always leaves a dictionary, even an empty one when the file is missing, so the
            // file is not read again.
            Init();
        }
        string[] texts;
        if (!mTexts.TryGetValue(key.ToString(), out texts))
        {
            return key.ToString();
        }
        // A language not in the list gives -1, which makes the column 0, and that falls back to
        // English.
        int column = 1 + mLanguages.FindIndex(l => l.mLanguage == UIDropDown.getNowLanguageStr());
        // For example, "KEY\tHi" with TH chosen has no column 2, so it gives "Hi". An empty TH
        // cell also gives the English text.
        return column > 0 && column < texts.Length && texts[column].Length > 0 ? texts[column] : texts[1];
    }
}

/// <summary>A language the player can choose: its code and its name in that language.</summary>
public class LocalizationItem
{
    public string mLanguage;
    public string mLanguageDes;

    public LocalizationItem(string language, string description)
    {
        mLanguage = language;
        mLanguageDes = description;
    }
}

/// <summary>The language sent to the server with login and register.</summary>
public enum GoogleFontLanguageType
{
    enLanguage_EN,
    enLanguage_TH,
    enLanguage_IN,
}
