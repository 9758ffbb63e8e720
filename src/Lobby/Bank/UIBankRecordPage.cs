using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bank's records page (of the lobby, or of a number game): the deposits and withdrawals; a tap on a record's
/// day (its UIBankRecordPageWlClick) shows the records of that day.
/// </summary>
public class UIBankRecordPage : MonoBehaviour
{
    [SerializeField]
    Button mBackButton;

    /// <summary>The day shown (empty: every day).</summary>
    [SerializeField]
    Text mDayText;

    /// <summary>A record's row: texts "time", "depositWithdraw", "amount", "status", and "day" to tap.</summary>
    [SerializeField]
    GameObject mItemTemplate;

    [SerializeField]
    GameObject mItemContent;

    UIBankRecordPageWlClick.RecordSource mRecordSource;

    void Awake()
    {
        mBackButton.onClick.AddListener(OnBackButtonClick);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.QueryBankRecord, OnQueryBankRecord);
    }

    void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.QueryBankRecord, OnQueryBankRecord);
        }
    }

    /// <summary>Shows the records of the lobby or of the number game: every day's, until a day is tapped.</summary>
    internal void Init(UIBankRecordPageWlClick.RecordSource source)
    {
        mRecordSource = source;
        int recordType = source == UIBankRecordPageWlClick.RecordSource.Lobby ? 67 : 88;
        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankRecords(recordType, string.Empty, 1);
    }

    void OnQueryBankRecord(int eventId, object data)
    {
        SC_CMD_QUERY_BANK_STATUS records = (SC_CMD_QUERY_BANK_STATUS)data;
        mDayText.text = records.body.date;
        for (int i = mItemContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mItemContent.transform.GetChild(i).gameObject);
        }
        foreach (bankTransInfo record in records.body.trans)
        {
            GameObject item = Instantiate(mItemTemplate, mItemContent.transform);
            item.SetActive(true);
            item.transform.Find("time").GetComponent<Text>().text = record.time;
            item.transform.Find("depositWithdraw").GetComponent<Text>().text = record.ket;
            item.transform.Find("amount").GetComponent<Text>().text = record.nominal;
            item.transform.Find("status").GetComponent<Text>().text = record.status;
            item.transform.Find("day").GetComponent<UIBankRecordPageWlClick>().Init(mRecordSource);
        }
    }

    void OnBackButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.BankRecordUI);
    }
}
