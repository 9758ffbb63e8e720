/*
 * Shows one history row. It parses a history JSON entry and displays its time as a date and time,
 * and it shows or hides a selection image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIHistoryPageItem : MonoBehaviour
{
    [SerializeField]
    private Text mDateText;
    [SerializeField]
    private Image mSelectImage;

    public void SetItemInfo(string itemInfo)
    { 
        TexaspokerProto.GameHistory gameHisInfo = JsonUtility.FromJson<TexaspokerProto.GameHistory>(itemInfo);

        // time is read as seconds since the start of 1970, then shifted forward seven hours before
        // it is formatted. For example, t = 3600 shows 08:00.
        int t = gameHisInfo.time;

        DateTime timeStamp = new DateTime(1970, 1, 1);
        timeStamp = timeStamp.AddSeconds(t);
        timeStamp = timeStamp.AddHours(7);

        mDateText.text = timeStamp.ToString("yyyy-MM-dd  HH:mm");



    }
    // Use this for initialization
    void Start()
    {

    }

    public void SetIsChoose()
    {

        mSelectImage.gameObject.SetActive(true);
    }


    private void OnEnable()
    {
    }

    /// <summary>
    /// Uses the same parsing and formatting as SetItemInfo.
    /// </summary>
    public void SetItemDate(string itemInfo)
    {
        TexaspokerProto.GameHistory gameHisInfo = JsonUtility.FromJson<TexaspokerProto.GameHistory>(itemInfo);

        int t = gameHisInfo.time;

        DateTime timeStamp = new DateTime(1970, 1, 1);
        timeStamp = timeStamp.AddSeconds(t);
        timeStamp = timeStamp.AddHours(7);

        mDateText.text = timeStamp.ToString("yyyy-MM-dd  HH:mm");
    }


    private void OnDisable()
    {
    }

    /// <summary>
    /// SetNoChoose and SetChoose hide the selection image; SetIsChoose and SetIsChooseNo show it.
    /// </summary>
    public void SetNoChoose()
    {
        mSelectImage.gameObject.SetActive(false);
    }

    public void SetChoose()
    {
        mSelectImage.gameObject.SetActive(false);
    }

    public void SetIsChooseNo()
    {

        mSelectImage.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        mDateText = null;
        mSelectImage = null;
    }

}
