/*
 * Shows a signal-strength sprite for the first server address in the login server list. OnEnable
 * starts a Ping to that address and a coroutine that, every mCurFlashingRate seconds, checks
 * whether the ping has finished. When it has, the coroutine stores and displays the time, releases
 * that Ping and starts a new one to the same address. If the server list or its address list is
 * null or empty, no ping starts and the image keeps its sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINetPing : MonoBehaviour
{
    public UINetPing()
    {
    }

    /// <summary>
    /// Maps a time to a sprite index: up to 110 gives 4, up to 220 gives 3, up to 330 gives 2, and
    /// anything higher gives 1, so 150 gives 3. Index 4 is read, so mSpriteArray needs at least
    /// five entries.
    /// </summary>
    private int GetSignalLevel(int ping)
    {
        if (ping <= mLevel1)
        {
            return 4;
        }
        if (ping <= mLevel2 && ping > mLevel1)
        {
            return 3;
        }
        if (ping <= mLevel3 && ping > mLevel2)
        {
            return 2;
        }
        return 1;
    }

    private IEnumerator UpdatePing()
    {
        while (mIsPing)
        {
            yield return new WaitForSeconds((float)mCurFlashingRate);
            if (mPing.isDone)
            {
                mCurPing = mPing.time;
                ShowPing(mPing.time);
                mPing.DestroyPing();
                mPing = new Ping(mCurIp);
            }
        }
    }

    private void OnDestroy()
    {
        mSpriteArray = null;
        mNetImage = null;
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        ClientProto.SC_CMD_SERVERLIST_body josnConfigData = LMMonoSingleton<LoginManager>.GetInstance().getServerList();
        if (josnConfigData != null)
        {
            List<IPData> ip_data = josnConfigData.ip_data;
            if (ip_data != null && ip_data.Count > 0)
            {
                IPData iPData = ip_data[0];
                mCurIp = iPData.ip;
                mPing = new Ping(iPData.ip);
                StartCoroutine(UpdatePing());
            }
        }
    }

    private void OnDisable()
    {
    }

    public void ShowPing(int ping)
    {
        int index = GetSignalLevel(ping);
        mNetImage.sprite = mSpriteArray[index];
    }

    public void SetPing(int ping)
    {
        int index = GetSignalLevel(ping);
        mNetImage.sprite = mSpriteArray[index];
    }

    [SerializeField]
    private Sprite[] mSpriteArray;
    [SerializeField]
    private Image mNetImage;
    private Ping mPing;
    public int mCurPing;
    private bool mIsPing = true;
    private int mCurFlashingRate = 1;
    public string mCurIp = string.Empty;
    private int mLevel1 = 110;
    private int mLevel2 = 220;
    private int mLevel3 = 330;
    private int mLevel4 = 460;
}
