using System;

/// <summary>A game's sounds by its sound enum: each name plays the clip of the same name in lower case (the
/// counterpart of RemoveSounds).</summary>
public partial class SoundManager
{
    internal void LoadSounds(SoundDefine.SoundType soundType, Type enumType)
    {
        if (mEffectSoundDictionary == null)
        {
            Init();
        }
        foreach (object value in Enum.GetValues(enumType))
        {
            // The indexer overwrites, so loading an enum twice is harmless. For example, the value
            // BtnClick maps to "btnclick".
            mEffectSoundDictionary[value.ToString()] = value.ToString().ToLowerInvariant();
        }
    }
}
