using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The live video of the draw on the lottery table, through the Universal Media Player (pu): it plays the
/// draw's stream while shown; paused when the table's video is closed.</summary>
public class UILotteryLiveStream : MonoBehaviour
{
    [SerializeField] private RawImage mVideoImage;
    /// <summary>The address of the draw's stream.</summary>
    [SerializeField] private string mLiveUrl;

    pu mPlayer;

    private void OnEnable()
    {
        if (mPlayer == null)
        {
            try
            {
                mPlayer = new pu(this, new GameObject[] { mVideoImage.gameObject }, new pz());
            }
            catch (Exception e)
            {
                Debug.LogError("no video player: " + e.Message);
                return;
            }
        }
        OnApplicationPause(false);
    }

    public void OnApplicationPause(bool pause)
    {
        if (mPlayer == null)
        {
            return;
        }
        if (pause)
        {
            mPlayer.Pause();
        }
        else if (!string.IsNullOrEmpty(mLiveUrl))
        {
            mPlayer.SourcePath = mLiveUrl;
            mPlayer.Play();
        }
    }

    private void OnDestroy()
    {
        if (mPlayer != null)
        {
            mPlayer.Release();
            mPlayer = null;
        }
    }
}
