using System;
using System.Collections.Generic;

/// <summary>The texts of a game with its own language table (a LocManagerBase, such as LocManager_FIVEDRAGONNEW):
/// Init reads its tables, GetText gives a text by id in the player's language (LocKey.KEY_EN, KEY_TH or KEY_IN).</summary>
public partial class LocManager
{
    readonly Dictionary<Type, LocManagerBase> mGameTexts = new Dictionary<Type, LocManagerBase>();

    internal void Init<T>() where T : LocManagerBase, new()
    {
        T manager = new T();
        manager.Init();
        mGameTexts[typeof(T)] = manager;
    }

    internal void UnInit<T>() where T : LocManagerBase
    {
        mGameTexts.Remove(typeof(T));
    }

    internal string GetText<T>(int id) where T : LocManagerBase, new()
    {
        if (!mGameTexts.ContainsKey(typeof(T)))
        {
            Init<T>();
        }
        LocKey language = LocKey.KEY_IN;
        switch (UIDropDown.getNowLanguageStr())
        {
            case "EN":
                language = LocKey.KEY_EN;
                break;
            case "TH":
                language = LocKey.KEY_TH;
                break;
        }
        string text = mGameTexts[typeof(T)].GetText(id, language);
        return string.IsNullOrEmpty(text) && language != LocKey.KEY_EN ? mGameTexts[typeof(T)].GetText(id, LocKey.KEY_EN) : text;
    }
}
