using System.Collections.Generic;

/// <summary>The new Five Dragon's data tables (read by GameRes): texts by id, sound names, the symbols, the symbol
/// pool and the reels' probabilities; a table holds its rows.</summary>
namespace FenbeNex
{
    /// <summary>
    /// Rows are read into Language_FIVEDRAGONNEWItem, and GameRes keys the loaded table by that
    /// item type.
    /// </summary>
    public class Language_FIVEDRAGONNEW
    {
        public List<Language_FIVEDRAGONNEWItem> items;
    }

    public class Language_FIVEDRAGONNEWItem
    {
        /// <summary>
        /// Field names must match the table's header cells exactly, because GameRes finds each
        /// public field by its column name. GetText matches rows by mID, not by row position.
        /// </summary>
        public int mID;
        public string enValue;
        public string thValue;
        public string inValue;
    }

    public class Sound_FiveDragonNew
    {
        public List<Sound_FiveDragonNewItem> items;
    }

    public class Sound_FiveDragonNewItem
    {
        public string mSoundName;
    }

    public class Dragon_SymbolNew
    {
        public List<Dragon_SymbolNewItem> items;
    }

    public class Dragon_SymbolNewItem
    {
        public string mShorthand;
        public string mIconSprite;
        public string mIconJackpot;
        public string mDragonWhite;
        public string mDragonRed;
        public string mDragonBlack;
        public string mDragonBlue;
        public string mDragonYellow;
        public string mSymbols;
    }

    public class Dragon_SymbolPoolNew
    {
        public List<Dragon_SymbolPoolNewItem> items;
    }

    /// <summary>
    /// This type has no fields, so Load sets nothing on it. Each non-empty row still adds one item.
    /// </summary>
    public class Dragon_SymbolPoolNewItem
    {
    }

    public class Dragon_ReelProbabilityNew
    {
        public List<Dragon_ReelProbabilityNewItem> items;
    }

    public class Dragon_ReelProbabilityNewItem
    {
    }

    /// <summary>A text of the language table by its id (UGUIGame17NewLocText.locType).</summary>
    public enum GameLocType
    {
        None = 0,
    }
}

/// <summary>The new Five Dragon's symbols, in the order of its symbol table.</summary>
public enum Dragon_SymbolList
{
    Nine,
    Ten,
    Jack,
    Queen,
    King,
    Ace,
    Fish,
    Turtle,
    Coin,
    Wild,
    Scatter,
}

/// <summary>The reels' probability rows: the main game's and the free game's.</summary>
public enum ReelMode
{
    /// <summary>
    /// The value is the row index: Normal reads row 0 and Free reads row 1.
    /// </summary>
    Normal,
    Free,
}
