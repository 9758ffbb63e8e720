/*
 * Wraps five data tables for one game: language text, sound names, symbols, symbol pool and reel
 * probabilities. Init loads each table through GameRes by resource name and keeps the returned
 * item lists. Every lookup reads those lists by position, except GetText, which searches by row
 * id. Until Init runs, the lists are empty and each lookup returns its fallback: an empty string,
 * "xx", null or an empty array.
 */
using System.Collections.Generic;

class LocManager_FIVEDRAGONNEW : LocManagerBase
{


    List<FenbeNex.Language_FIVEDRAGONNEWItem> mLanObjectList = new List<FenbeNex.Language_FIVEDRAGONNEWItem>();
    List<FenbeNex.Sound_FiveDragonNewItem> mSoundObjectList = new List<FenbeNex.Sound_FiveDragonNewItem>();
    List<FenbeNex.Dragon_SymbolNewItem> mSymbolList = new List<FenbeNex.Dragon_SymbolNewItem>();
    List<FenbeNex.Dragon_SymbolPoolNewItem> mSymbolPoolList = new List<FenbeNex.Dragon_SymbolPoolNewItem>();
    List<FenbeNex.Dragon_ReelProbabilityNewItem> mReelProbabilityList = new List<FenbeNex.Dragon_ReelProbabilityNewItem>();

    /// <summary>
    /// Returns one shorthand per symbol row, in table order, so array positions match the symbol
    /// rows.
    /// </summary>
    public string[] SymbolShort()
    {
        string[] ShortName = new string[mSymbolList.Count];
        for (int i = 0; i < ShortName.Length; i++)
        { ShortName[i] = mSymbolList[i].mShorthand; }

        return ShortName;
    }
    /// <summary>
    /// Selects a row by the enum's integer value and returns nine columns in fixed order:
    /// shorthand, icon sprite, jackpot icon, the white, red, black, blue and yellow dragon entries,
    /// then symbols. A value at or beyond the row count returns null.
    /// </summary>
    public string[] Symbol(Dragon_SymbolList listNum)
    {
        if ((int)listNum < mSymbolList.Count)
        {
            string[] str = new string[9];

            str[0] = mSymbolList[(int)listNum].mShorthand;
            str[1] = mSymbolList[(int)listNum].mIconSprite;
            str[2] = mSymbolList[(int)listNum].mIconJackpot;
            str[3] = mSymbolList[(int)listNum].mDragonWhite;
            str[4] = mSymbolList[(int)listNum].mDragonRed;
            str[5] = mSymbolList[(int)listNum].mDragonBlack;
            str[6] = mSymbolList[(int)listNum].mDragonBlue;
            str[7] = mSymbolList[(int)listNum].mDragonYellow;
            str[8] = mSymbolList[(int)listNum].mSymbols;

            return str;
        }
        return null;
    }
    /// <summary>
    /// Returns the row at the mode's integer position, or null when the table has fewer rows.
    /// </summary>
    public FenbeNex.Dragon_ReelProbabilityNewItem ReelProbability(ReelMode ReelMode)
    {
        if ((int)ReelMode < mReelProbabilityList.Count)
            return mReelProbabilityList[(int)ReelMode];
        return null;
    }

    /// <summary>
    /// Finds the first row whose mID equals type, so with duplicate ids the earliest row wins; it
    /// then picks the EN, TH or IN column. An unknown id or any other key gives an empty string.
    /// </summary>
    internal override string GetText(int type, LocKey textidx)
    {
        int idx = mLanObjectList.FindIndex(x => x.mID == type);
        if (idx != -1)
        {
            switch (textidx)
            {
                case LocKey.KEY_EN: return mLanObjectList[idx].enValue;
                case LocKey.KEY_TH: return mLanObjectList[idx].thValue;
                case LocKey.KEY_IN: return mLanObjectList[idx].inValue;
                default:
                    break;
            }


        }
        return string.Empty;
    }
    public FenbeNex.Dragon_SymbolPoolNewItem[] GetSymbolPool()
    {
        // Builds a new array on each call, so adding to or removing from it leaves the stored list
        // unchanged.
        return mSymbolPoolList.ToArray();
    }

    internal override GameName GetGameName()
    {
        return GameName.FiveDragonNew;
    }
    internal override string GetSoundName(int type)
    {
        // Indexes the sound list by position; an index at or beyond the count returns "xx".
        if (type < mSoundObjectList.Count)
            return mSoundObjectList[type].mSoundName;
        return "xx";
    }

    public int SymbolCount()
    {
        return mSymbolList.Count;
    }
    /// <summary>
    /// Each Load is paired with GetContainers for the same item type, replacing the lists that were
    /// empty before Init.
    /// </summary>
    internal override void Init()
    {
        LMMonoSingleton<GameRes>.GetInstance().Load<FenbeNex.Language_FIVEDRAGONNEW, FenbeNex.Language_FIVEDRAGONNEWItem>("Language_fivedragonnew", false, false);
        mLanObjectList = LMMonoSingleton<GameRes>.GetInstance().GetContainers<FenbeNex.Language_FIVEDRAGONNEWItem>();
        LMMonoSingleton<GameRes>.GetInstance().Load<FenbeNex.Sound_FiveDragonNew, FenbeNex.Sound_FiveDragonNewItem>("5DragonNewSound", false, false);
        mSoundObjectList = LMMonoSingleton<GameRes>.GetInstance().GetContainers<FenbeNex.Sound_FiveDragonNewItem>();

        LMMonoSingleton<GameRes>.GetInstance().Load<FenbeNex.Dragon_SymbolNew, FenbeNex.Dragon_SymbolNewItem>("DragonNewSymbols", false, false);
        mSymbolList = LMMonoSingleton<GameRes>.GetInstance().GetContainers<FenbeNex.Dragon_SymbolNewItem>();

        LMMonoSingleton<GameRes>.GetInstance().Load<FenbeNex.Dragon_SymbolPoolNew, FenbeNex.Dragon_SymbolPoolNewItem>("DragonNewSymbolPool", false, false);
        mSymbolPoolList = LMMonoSingleton<GameRes>.GetInstance().GetContainers<FenbeNex.Dragon_SymbolPoolNewItem>();

        LMMonoSingleton<GameRes>.GetInstance().Load<FenbeNex.Dragon_ReelProbabilityNew, FenbeNex.Dragon_ReelProbabilityNewItem>("DragonNewReelProbability", false, false);
        mReelProbabilityList = LMMonoSingleton<GameRes>.GetInstance().GetContainers<FenbeNex.Dragon_ReelProbabilityNewItem>();
    }
}
