using System;
using UnityEngine;

/// <summary>On a slot room item: the game's own data, downloaded before the game opens. The games of this build ship
/// with the app, so there is nothing to fetch: no forced download.</summary>
internal sealed class UIDoItemDownScp : MonoBehaviour
{
    private bool _isDownloaded = true;

    internal void Init()
    {
        _isDownloaded = true;
    }

    internal bool IsNeedDownLoad()
    {
        return !_isDownloaded;
    }

    /// <summary>Asks the player to download the game's data; true when the dialog is shown (the game waits).</summary>
    internal bool ShowForceDownloadUI(string tipsContent, Action onDownload)
    {
        if (_isDownloaded)
        {
            return false;
        }
        UIManager.OpenUI(UIManager.GetTipsUI(), false).GetComponent<UITipsPage>().OpenTipsPage(tipsContent, 2f);
        return true;
    }

    internal void Redownload()
    {
        _isDownloaded = true;
    }
}
