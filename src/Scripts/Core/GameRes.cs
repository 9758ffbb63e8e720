using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>The games' data tables, shipped with the game as tab-separated text (the Resources text asset
/// Tables/NAME.txt: a header line of the item's field names, then a row an item). Load reads a table into items of its item type;
/// GetContainers gives the items of a type loaded last.</summary>
public class GameRes : LMMonoSingleton<GameRes>
{
    readonly Dictionary<Type, object> mTables = new Dictionary<Type, object>();

    /// <summary>Reads table name into TItem rows (TContainer is the table's type); a table read before is kept unless
    /// reload; a missing file gives an empty table (logged unless quiet).</summary>
    public void Load<TContainer, TItem>(string name, bool reload, bool quiet) where TItem : new()
    {
        // Tables are keyed by item type, not by name. Loading another name with the same item
        // type, without reload, keeps the first table.
        if (mTables.ContainsKey(typeof(TItem)) && !reload)
        {
            return;
        }
        List<TItem> items = new List<TItem>();
        TextAsset asset = Resources.Load<TextAsset>("Tables/" + name);
        if (asset == null)
        {
            if (!quiet)
            {
                Debug.LogError("GameRes: no table Tables/" + name);
            }
            // The empty table is stored, so a later Load without reload does not look for the file
            // again.
            mTables[typeof(TItem)] = items;
            return;
        }
        // Splitting on "\r\n" before "\n" keeps a carriage return out of the last cell. A trailing
        // newline gives an empty line, which is skipped below.
        string[] lines = asset.text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        string[] header = lines.Length > 0 ? lines[0].Split('\t') : new string[0];
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }
            string[] cells = lines[i].Split('\t');
            TItem item = new TItem();
            // A row with fewer cells than the header leaves the remaining fields at their
            // defaults. Cells past the header are ignored.
            for (int c = 0; c < header.Length && c < cells.Length; c++)
            {
                FieldInfo field = typeof(TItem).GetField(header[c]);
                if (field != null)
                {
                    // InvariantCulture reads "1.5" the same on every device locale. A cell that
                    // cannot convert, such as "" for an int, throws and ends the whole load.
                    field.SetValue(item, Convert.ChangeType(cells[c], field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            items.Add(item);
        }
        mTables[typeof(TItem)] = items;
    }

    public List<TItem> GetContainers<TItem>()
    {
        object items;
        // A type that was never loaded gives a new empty list, which is not stored.
        return mTables.TryGetValue(typeof(TItem), out items) ? (List<TItem>)items : new List<TItem>();
    }
}
