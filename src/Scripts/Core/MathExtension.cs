/*
 * Holds shared timing constants and small static helpers used across games. Timing values feed the
 * text tween helpers at the end. OpenBankPage picks between two bank prefabs based on app
 * identifier and platform, and the mute helpers keep the BGM flag in PlayerPrefs and ask
 * SoundManager to reload it.
 */
using UnityEngine;
using DG.Tweening;

static class MathExtension
{
    //遊戲基礎
    public static readonly int BetTypes = 3;
    public static readonly float ROLLING_TIME = 0.25f;
    public static readonly float ROLLING_NEXT_ROW_TIME = 3f;
    public static readonly float ROLLING_MIN_CHECK_TIME = 0.5f;
    public static readonly long BIGJACKPOT_COUNT = 80;

    //定數
    public static readonly float OVERTIME_CHECK = 3.0f;
    public static readonly float SETTING_EFFECT_SCALE = 1.0f;

    public static readonly float SYMBOL_ANIMATION_TIME = 0.5f;

    public static readonly float NUMBER_ANIMATION_TIME = 0.5f;
    public static readonly float BIGNUMBER_ANIMATION_TIME = 1f;
    public static readonly float POINTUP_ANIMATION_TIME = 0.5f;

    public static void OpenBankPage(bool isDeposit)
    {
        // Opens the vertical bank page unless the app identifier equals NORMAL_APP_LIVE_ID and the
        // platform is not the Windows player; in that case it opens the Gartaro page. Nothing
        // happens if the prefab or its component is missing.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject cashPanelPrefabs = UIManager.OpenUI(UIManager.BankVerticalUI, false);

            if (cashPanelPrefabs != null)
            {
                UIBankPageForVertical tempBankPage = cashPanelPrefabs.GetComponent<UIBankPageForVertical>();
                if (tempBankPage != null)
                {
                    tempBankPage.OpenBankPage(isDeposit, true);
                }
            }
        }
        else
        {
            GameObject cashPanelPrefabs = UIManager.OpenUI(UIManager.BankGartaroUI, false);
            if (cashPanelPrefabs != null)
            {
                UIBankGartaroPage tempBankPage = cashPanelPrefabs.GetComponent<UIBankGartaroPage>();
                if (tempBankPage != null)
                {
                    tempBankPage.OpenBankPage(isDeposit, true);
                }
            }
        }
    }

    /// <summary>
    /// Maps type 1 to 4 reels and type 2 to 5; any other value, including 0 or 3, gives 6.
    /// </summary>
    public static int GetReelCountByType(int type)
    {
        if (type == 1)
            return 4;
        if (type == 2)
            return 5;
        return 6;
    }

    public static void SetSoundMute(bool isMute)
    {
        // Stores 1 for muted and 0 for unmuted under the BGM key, then has SoundManager read the
        // new state.
        int muteVal = isMute ? 1 : 0;
        PlayerPrefs.SetInt(SoundDefine.BGM, muteVal);
        LMMonoSingleton<SoundManager>.GetInstance().RefreshBGMMute();
    }

    public static bool IsSoundOn()
    {
        int muteVal = PlayerPrefs.GetInt(SoundDefine.BGM, 0);
        // A missing key defaults to 0 and counts as sound on; any positive stored value counts as
        // off.
        return muteVal <= 0;
    }

    /// <summary>
    /// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
    /// </summary>
    public static long ToLong(this double val)
    {
        long _res = (long)0;
        _res = (long)val;
        return _res;
    }

    public static long ToLong(this float val)
    {
        return ToLong((double)val);
    }

    /// <summary>
    /// "N2" gives group separators and two decimals in the current culture; for example, 1234.5
    /// becomes "1,234.50" in en-US.
    /// </summary>
    public static string ToString(this double val)
    {
        return val.ToString("N2");
    }

    public static string ToString(this float val)
    {
        return val.ToString("N2");
    }

    #region 簡易動畫
    /// <summary>
    /// Counts from startVal to endVal over 0.25 s, or 3 s when isbig, writing each intermediate
    /// value through CoinFormat. The caller owns the returned tween.
    /// </summary>
    public static DG.Tweening.Tweener ToTween(this UnityEngine.UI.Text target, long startVal, long endVal, bool isbig = false)
    {
        float aniTime = (isbig) ? ROLLING_NEXT_ROW_TIME : ROLLING_TIME;
        var tween = DOTween.To(() => startVal, (x) => target.text = NumberFormat.CoinFormat(x), endVal, aniTime);
        return tween;
    }

    /// <summary>
    /// Writes each intermediate value as a plain integer string over the duration given by the
    /// caller.
    /// </summary>
    public static DG.Tweening.Tweener Game17New_ToTween(this Game18.UIGame18ImageNumberText target, long startVal, long endVal, float aniTime)
    {
        var tween = DOTween.To(() => startVal, (x) => target.text = "" + x, endVal, aniTime);
        return tween;
    }
    #endregion
}
