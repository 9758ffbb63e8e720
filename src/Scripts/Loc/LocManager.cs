using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's texts by key, read from Resources/loc-texts.txt beside the game
/// (one key a line: the key, then its EN, TH and IN texts, separated by tabs).
/// </summary>
public class LocManager : MonoBehaviour
{
    Dictionary<string, string[]> mTexts;

    public void Init()
    {
        mTexts = new Dictionary<string, string[]>();
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "loc-texts.txt");
        if (!File.Exists(file))
        {
            Debug.LogError("LocManager: no text file " + file);
            return;
        }
        foreach (string line in File.ReadAllLines(file))
        {
            string[] parts = line.Split('\t');
            if (parts.Length > 1 && !line.StartsWith("#"))
            {
                mTexts[parts[0]] = parts;
            }
        }
    }

    public string GetText(LocKey key)
    {
        if (mTexts == null)
        {
            Init();
        }
        string[] texts;
        if (!mTexts.TryGetValue(key.ToString(), out texts))
        {
            return key.ToString();
        }
        return texts[1];
    }
}
