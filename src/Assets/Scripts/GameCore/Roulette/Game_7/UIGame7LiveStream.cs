using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>The live video of the wheel: plays the address the server gives for the round through the Universal
    /// Media Player (pu); the same address again keeps the video running.</summary>
    public class UIGame7LiveStream : MonoBehaviour
    {
        [SerializeField]
        private RawImage mVideoImage;

        pu mPlayer;

        /// <summary>The address of the video playing (or last asked for).</summary>
        public string CurAddress { get; private set; }

        public bool IsPlaying
        {
            get { return mPlayer != null && mPlayer.IsPlaying; }
        }

        public void MyStart()
        {
            CurAddress = string.Empty;
            if (mPlayer != null)
            {
                return;
            }
            try
            {
                mPlayer = new pu(this, new GameObject[] { mVideoImage.gameObject }, new pz());
            }
            catch (Exception e)
            {
                Debug.LogError("no video player: " + e.Message);
                mPlayer = null;
            }
        }

        /// <summary>Plays the video at the address (autoPlay: at once), unless it is the one already playing.</summary>
        public void PlayLive(string address, bool autoPlay)
        {
            if (string.IsNullOrEmpty(address) || address == CurAddress)
            {
                return;
            }
            CurAddress = address;
            if (mPlayer == null)
            {
                return;
            }
            mPlayer.Stop();
            mPlayer.SourcePath = address;
            if (autoPlay)
            {
                mPlayer.Play();
            }
        }

        void OnDestroy()
        {
            if (mPlayer != null)
            {
                mPlayer.Release();
                mPlayer = null;
            }
        }
    }
}
