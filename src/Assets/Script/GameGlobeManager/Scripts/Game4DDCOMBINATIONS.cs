/*
 * Runs a two-digit combination betting panel. The player types a stake digit by digit, picks one
 * of three bet types and can add odd/even and big/small filters. Generate then expands those
 * choices into a list of numbers from 0 to 99 and swaps the main page for a scrolling item page.
 * While openUp is set, Update keeps a small pool of Game4Item rows bound to the numbers in view
 * and places a totals row beneath them. Confirming opens an OK/Cancel box, and OK sends one bet
 * per listed number as JSON; PlayerPrefs "Screen" equal to 1 selects the 80-pixel row layout, any
 * other value the 163-pixel one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game4DDCOMBINATIONS : GameIDManager {

    /// <summary>
    /// Amount field; its children TextNum, TextS, ImageBg and Texth are looked up by name, so those
    /// child names must exist.
    /// </summary>
    [SerializeField]
    private Button betNums;
    [SerializeField]
    private Button Generate;
    /// <summary>
    /// OnToogleType2 loops over exactly three entries, so this array needs at least three buttons.
    /// </summary>
    [SerializeField]
    private Button[] toogleType;
    /// <summary>
    /// Index 0 keeps odd numbers and index 1 keeps even numbers, as applied in HandleEvenAndOdd.
    /// </summary>
    [SerializeField]
    private Button[] oddEvent;
    /// <summary>
    /// Index 0 limits the list to 0–49 and index 1 to 50–99, as applied in GetMyNumberBet.
    /// </summary>
    [SerializeField]
    private Button[] bigSmall;
    
    [SerializeField]
    private GameObject mainPage;

    /// <summary>
    /// Replaced in OnEnable by one of the root's two return buttons, chosen by screen mode.
    /// </summary>
    [SerializeField]
    private Button returnBtn;

    [SerializeField]
    private GameObject itemPage;
    /// <summary>
    /// Row pool reused by the list refresh; ClearList reads the first 8 entries, ClearList1 the
    /// first 9 and CloseItem the first 10, so at least ten are needed.
    /// </summary>
    [SerializeField]
    private GameObject[] objItem;
    [SerializeField]
    private GameObject mContent;

    [SerializeField]
    private Text txtMultiple;
    //总的金额item
    [SerializeField]
    private GameObject allMoney;

    /// <summary>
    /// Selected index of each button group, or -1 when nothing is selected in that group.
    /// </summary>
    int typeLast = -1;
    int oELast = -1;
    int bSLast = -1;
    /// <summary>
    /// Stake digits as typed; OnClickNum keeps it free of a leading zero and within the root's
    /// betCount length.
    /// </summary>
    string curBetNum = string.Empty;
    /// <summary>
    /// Generated numbers stored without zero padding, e.g. "7"; padding is added only when shown or
    /// sent.
    /// </summary>
    List<string> myNumsBet = new List<string>();
    /// <summary>
    /// Taken from the root in OnEnable and null before that, which is why OnBtnActive checks them.
    /// </summary>
    private GameObject btnConbet;
    private GameObject btnConbetS;

    /// <summary>
    /// Room settings from SetRoomListInfo; disc.disc_2d is used as a discount in ten-thousandths.
    /// </summary>
    LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();
    /// <summary>
    /// Reused for every send and cleared first, so bets from an earlier send are not sent again.
    /// </summary>
    List<LotteryProto.oneBet> onebtes = new List<LotteryProto.oneBet>();

    /// <summary>
    /// Stays 0 until SetRoomListInfo runs, so every stake computed before that is 0.
    /// </summary>
    int multiple = 0;

    private int minCoin = 0;
    private int maxCoin = 0;

    GameObject curBtn = null;
    /// <summary>
    /// Set by OnGenerate and cleared by MainPage; while true, Update refreshes the item list every
    /// frame.
    /// </summary>
    bool openUp = false;

    /// <summary>
    /// Blinks the TextS prompt, 0.7 s on and 0.7 s off, until stopped; it is started by its string
    /// name so that StopCoroutine("LoopFlash") can find it.
    /// </summary>
    private IEnumerator LoopFlash()
    {
        while (true)
        {
            betNums.transform.Find("TextS").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.7f);
            betNums.transform.Find("TextS").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.7f);
        }
    }

    /// <summary>
    /// Adds index to myNumsBet if it passes the odd/even filter: with oELast 0 only odd values pass
    /// (7 passes, 8 does not), with 1 only even ones, with -1 all.
    /// </summary>
    void HandleEvenAndOdd(int index)
    {
        var indexs = string.Empty;
        indexs = index.ToString();
        switch (oELast)
        {
            case -1:
                myNumsBet.Add(indexs);
                break;
            case 0:
                if (index % 2 != 0)
                {
                    myNumsBet.Add(indexs);
                }
                break;
            case 1:
                if (index % 2 == 0)
                {
                    myNumsBet.Add(indexs);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Select-or-clear toggle: clicking the selected type sets typeLast back to -1, clicking
    /// another selects it and clears the rest. It ends by leaving stake-entry mode through
    /// OnBetNum(null).
    /// </summary>
    private void OnToogleType2(int index)
    {
        for (int i = 0; i < 3; i++)
        {
            if (index == i)
            {
                if (typeLast == index)
                {
                    typeLast = -1;
                    toogleType[index].transform.Find("Image").gameObject.SetActive(false);
                    toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
                    continue;
                }
                typeLast = index;
                toogleType[index].transform.Find("Image").gameObject.SetActive(true);
                toogleType[i].transform.Find("Checkmark").gameObject.SetActive(true);
                continue;
            }
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
        }
        OnBetNum(null);
    }
    private void OnGenerate()
    {
        string tips = "has the wrong type or amount";
        // The return button is shown before validation, so it appears even when generation is
        // refused.
        returnBtn.gameObject.SetActive(true);
        if (typeLast == -1 || curBetNum == string.Empty)
        {
            UIGame40Root.Instance().MessageError(tips);
            return;
        }
        else
        {
            // Checks the real stake, typed amount times room multiple: with "5" and multiple 100,
            // the stake 500 must lie within minCoin and maxCoin.
            if (int.Parse(curBetNum) * multiple < minCoin || int.Parse(curBetNum) * multiple > maxCoin)
            {
                UIGame40Root.Instance().MessageError(tips);
                return;
            }
        }

        // Shows the root's confirm buttons; MainPage hides them again.
        OnBtnActive(true);

        //清空上一波记录
        myNumsBet.Clear();

        // Clearing first matters because GetMyNumberBet only appends.
        GetMyNumberBet();



        for (int i = 0; i < myNumsBet.Count; i++)
        {
            Debug.Log("当前数字为: " + myNumsBet[i]);
        }

        mainPage.SetActive(false);
        itemPage.SetActive(true);

        // Starts the per-frame list refresh in Update.
        openUp = true;
    }

    public override void setRoomType(int iType)
    {
        // Stores the value in the inherited curRoomType field.
        curRoomType = iType;
    }
    /// <summary>
    /// Virtualized refresh for the 80-pixel layout. The first visible row is the content's y offset
    /// divided by 80, so at y 250 rows 3 to 10 are in view. One pooled row outside that window may
    /// be released, then AddItem binds each in-view row that the pool does not show yet.
    /// </summary>
    void ClearList()
    {
        float ht = mContent.transform.localPosition.y;

        // The cast applies to the clamped offset before integer division, so a negative offset
        // counts as row 0.
        int index = (int)(ht < 0 ? 0 : ht) / 80;
        int maxIndex = index + 8;

        for (int i = 0; i < 8; i++)
        {
            int curIndex = objItem[i].GetComponent<Game4Item>().curItemId;
            if (curIndex < index || curIndex >= maxIndex)
            {
                objItem[i].gameObject.SetActive(false);
                // Leaves after the first release, so other out-of-view rows are released on later
                // frames.
                break;
            }
        }

        string Num;
        Game4Item gitem = null;
        for (int i = index >= 0 ? index : 0; i < myNumsBet.Count; i++)
        {
            if (i >= maxIndex)
            {
                break;
            }
            Num = myNumsBet[i];
            AddItem(gitem, i, Num);


        }

        // Content height is count × 80 plus 160 for the totals row, but never below 438: 5 numbers
        // give 438 and 100 give 8160.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(300, myNumsBet.Count * 80 < 438 ? 438 : myNumsBet.Count * 80 + 160);

        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        // Places the totals row 60 pixels below the last number row.
        allMoney.transform.localPosition = new Vector2(529, -myNumsBet.Count * 80 - 60);
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = NumberFormat.CoinFormat(long.Parse(curBetNum) * multiple * myNumsBet.Count);
        // With a stake of 1000 and disc_2d 500, each number costs 1000 × 9500 / 10000 = 950, so
        // its discount is 50. The per-number value is truncated before it is multiplied by the
        // count, and 50 numbers give 2500.
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = NumberFormat.CoinFormat((long.Parse(curBetNum) * multiple - long.Parse(curBetNum) * multiple * (10000 - curRoomList.disc.disc_2d) / 10000) * myNumsBet.Count);
        // Net total: the discounted per-number stake times the count, 47500 in the example above.
        allMoney.transform.Find("TextSub").GetComponent<Text>().text = NumberFormat.CoinFormat(long.Parse(curBetNum) * multiple * (10000 - curRoomList.disc.disc_2d) / 10000 * myNumsBet.Count);

    }
    /// <summary>
    /// Must run before Generate, since it supplies the multiple and the stake bounds checked there.
    /// </summary>
    public override void SetRoomListInfo(LotteryProto.oneRoom iNum)
    {
        curRoomList = iNum;
        txtMultiple.text = "(" + iNum.multiple + ")";
        minCoin = iNum.minBet;
        maxCoin = iNum.maxBet;
        multiple = iNum.multiple;
    }
    /// <summary>
    /// Same virtualized refresh as ClearList for the other screen mode, with 163-pixel rows, nine
    /// rows in view, items at x 570 and a wider content area; at y 400 rows 2 to 10 are in view.
    /// </summary>
    void ClearList1()
    {
        float ht = mContent.transform.localPosition.y;

        int index = (int)(ht < 0 ? 0 : ht) / 163;
        int maxIndex = index + 9;

        for (int i = 0; i < 9; i++)
        {
            int curIndex = objItem[i].GetComponent<Game4Item>().curItemId;
            if (curIndex < index || curIndex >= maxIndex)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }

        string Num;
        Game4Item gitem = null;
        for (int i = index >= 0 ? index : 0; i < myNumsBet.Count; i++)
        {
            if (i >= maxIndex)
            {
                break;
            }
            Num = myNumsBet[i];
            AddItem(gitem, i, Num, 570);


        }

        // Height is count × 163 plus 230, but never below 438.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(1100, myNumsBet.Count * 163 < 438 ? 438 : myNumsBet.Count * 163 + 230);

        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        allMoney.transform.localPosition = new Vector2(571.5f, -myNumsBet.Count * 163 - 80);
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = NumberFormat.CoinFormat(long.Parse(curBetNum) * multiple * myNumsBet.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = NumberFormat.CoinFormat((long.Parse(curBetNum) * multiple - long.Parse(curBetNum) * multiple * (10000 - curRoomList.disc.disc_2d) / 10000) * myNumsBet.Count);
        allMoney.transform.Find("TextSub").GetComponent<Text>().text = NumberFormat.CoinFormat(long.Parse(curBetNum) * multiple * (10000 - curRoomList.disc.disc_2d) / 10000 * myNumsBet.Count);

    }

    /// <summary>
    ///点击数字事件
    /// </summary>
    /// <param name="index"></param>
    public override void OnClickNum(int index)
    {
        // -1 acts as backspace and does nothing on an empty stake.
        if (index == -1)
        {
            if (curBetNum != string.Empty)
            {
                curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
            }

        }
        else if (curBetNum == string.Empty && index != 0)
        {
            // A first digit of 0 is refused by the condition above, so the stake never starts with
            // zero.
            curBetNum += index;
        }
        else if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.Instance().betCount)
        {
            // Later digits are appended only while the length is under betCount: with betCount 4,
            // "123" becomes "1234" and then stops growing.
            curBetNum += index;
        }

        // A non-empty stake stops the blinking prompt and shows the digits; an empty one hides
        // them and restarts the blink.
        if (curBetNum != string.Empty)
        {
            StopCoroutine("LoopFlash");
            betNums.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;

            betNums.transform.Find("TextS").gameObject.SetActive(false);
            betNums.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            betNums.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
        }

    }

    /// <summary>
    /// Binds row i to a free pooled item unless an active item already shows that row. If every
    /// pooled item is in use, the row stays unbound for this frame. Numbers below 10 get a leading
    /// zero, so "5" is shown as "05".
    /// </summary>
    void AddItem(Game4Item item, int i, string num, int iAji = 540)
    {
        bool isOnly = false;
        item = null;
        if (int.Parse(num) < 10)
        {
            num = "0" + num;
        }
        for (int j = 0; j < objItem.Length; j++)
        {
            if (objItem[j].gameObject.activeSelf && objItem[j].GetComponent<Game4Item>().curItemId == i)
            {
                isOnly = true;
                break;
            }
        }
        if (!isOnly)
        {
            for (int m = 0; m < objItem.Length; m++)
            {
                if (!objItem[m].gameObject.activeSelf)
                {
                    item = objItem[m].GetComponent<Game4Item>();
                    break;
                }
            }
            if (item != null && num != string.Empty && num != null)
            {
                item.gameObject.SetActive(true);
                float yLoc = 0;

                // Row centres: in screen mode 1, row 2 sits at y −200; otherwise it sits at −408.
                if (PlayerPrefs.GetInt("Screen") == 1)
                {
                    yLoc = i * -80 - 40;
                }
                else
                {
                    yLoc = i * -163 - 82;
                }
                item.GetComponent<Game4Item>().workDataInit(i, curBetNum, num, typeLast, curRoomList);
                item.GetComponent<RectTransform>().anchoredPosition = new Vector2(iAji, yLoc);
            }

        }
    }

    /// <summary>
    /// Same select-or-clear toggle as the type buttons, over the two big/small buttons.
    /// </summary>
    private void OnbigSmall(int index)
    {
        for (int i = 0; i < 2; i++)
        {
            if (index == i)
            {
                if (bSLast == index)
                {
                    bSLast = -1;
                    bigSmall[index].transform.Find("Image").gameObject.SetActive(false);
                    continue;
                }
                bSLast = index;
                bigSmall[index].transform.Find("Image").gameObject.SetActive(true);
                continue;
            }
            bigSmall[i].transform.Find("Image").gameObject.SetActive(false);
        }
        OnBetNum(null);
    }

    /// <summary>
    /// Click handler of the amount field. It switches the root into stake-entry mode, highlights
    /// the field through OnBetNum(Transform), and blinks the prompt if no digits are typed yet.
    /// </summary>
    private void OnBetNum()
    {
        UIGame40Root.Instance().btnData = UIGame40Root.numBet.bet;
        OnBetNum(betNums.transform);
        if (curBetNum != string.Empty)
        {
            betNums.transform.Find("TextS").gameObject.SetActive(false);
            betNums.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            betNums.transform.Find("TextNum").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 清空
    /// </summary>
    public override void ClearPage()
    {
        // Clears every selection highlight, hides all rows and returns the amount field to its
        // placeholder. It then resets the selection state and goes back to the main page.
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
        }
        for (int i = 0; i < oddEvent.Length; i++)
        {

            oddEvent[i].transform.Find("Image").gameObject.SetActive(false);

        }
        for (int i = 0; i < bigSmall.Length; i++)
        {

            bigSmall[i].transform.Find("Image").gameObject.SetActive(false);
        }

        for (int i = 0; i < objItem.Length; i++)
        {

            objItem[i].SetActive(false);
        }

        betNums.transform.Find("TextNum").gameObject.SetActive(false);
        betNums.transform.Find("ImageBg").gameObject.SetActive(false);
        betNums.transform.Find("TextS").gameObject.SetActive(false);
        betNums.transform.Find("Texth").gameObject.SetActive(true);
        typeLast = -1;
        oELast = -1;
        bSLast = -1;
        curBetNum = string.Empty;
        curBtn = null;
        MainPage();
    }

    public override void OnClickChip(int index)
    {
    }

    public override void OnSelectType(int index)
    {
    }

    public override void OnShowPage(bool isShow)
    {
    }

    public override void OnChangeSpeace(int index)
    {
    }

    public override void OnCancelBet()
    {
    }

    /// <summary>
    /// Only asks for confirmation; the bet is sent from OnMessageBox when OK is pressed.
    /// </summary>
    public override void OnConfirmBet()
    {
        GameObject msgBox = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        Debug.Log("没有不合法的 押注");
        if (msgBox != null)
        {
            UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
            if (page != null)
            {
                page.ShowBoxContent(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.Instance().sendText, OnMessageBox);
            }
        }
    }

    public override void OnResetPage()
    {
    }

    /// <summary>
    /// While the item page is open, refreshes the visible rows every frame using the layout for the
    /// current screen mode.
    /// </summary>
    private void Update()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (openUp)
            {
                ClearList();
            }
        }
        else if (openUp)
        {
            ClearList1();
        }
    }

    /// <summary>
    /// Removes each subscription made in OnEnable and shows the confirm buttons again. The return
    /// button unhooked here is the one chosen at enable time.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < oddEvent.Length; i++)
        {
            oddEvent[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < bigSmall.Length; i++)
        {
            bigSmall[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game4Item>().clearD -= CloseItem;
        }

        OnBtnActive(true);
        Generate.onClick.RemoveListener(OnGenerate);
        betNums.onClick.RemoveListener(OnBetNum);
        returnBtn.onClick.RemoveListener(MainPage);
    }

    /// <summary>
    /// Subscribes the handlers on every enable, matched by the removals in OnDisable. Each lambda
    /// captures its own copy temp, because the for-loop variable i is shared across iterations and
    /// would hold its final value when a button is clicked.
    /// </summary>
    private void OnEnable()
    {
        btnConbet = UIGame40Root.Instance().ButtonConbet.gameObject;
        btnConbetS = UIGame40Root.Instance().ButtonConbetS.gameObject;

        for (int i = 0; i < toogleType.Length; i++)
        {
            int temp = i;
            toogleType[i].onClick.AddListener(delegate()
            {
                OnToogleType2(temp);
            });
        }
        for (int i = 0; i < oddEvent.Length; i++)
        {
            int temp = i;
            oddEvent[i].onClick.AddListener(delegate()
            {
                OnOddEvent(temp);
            });
        }
        for (int i = 0; i < bigSmall.Length; i++)
        {
            int temp = i;
            bigSmall[i].onClick.AddListener(delegate()
            {
                OnbigSmall(temp);
            });
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game4Item>().clearD += CloseItem;
        }
        // Confirm buttons stay hidden until a list is generated.
        OnBtnActive(false);

        Generate.onClick.AddListener(OnGenerate);
        betNums.onClick.AddListener(OnBetNum);

        // Picks the root's return button for the current screen mode, replacing the serialized
        // one.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            returnBtn = UIGame40Root.Instance().btnReturnScend;
        }
        else
        {
            returnBtn = UIGame40Root.Instance().btnReturnScendS;
        }
        returnBtn.onClick.AddListener(MainPage);
        mainPage.SetActive(true);
        itemPage.SetActive(false);
    }

    /// <summary>
    /// 关闭 删除item
    /// </summary>
    /// <param name="index"></param>
    void CloseItem(int index)
    {
        // Removing an entry shifts later numbers up by one. Every active row showing this index or
        // a later one is hidden, and the next Update rebinds those rows with the shifted numbers.
        myNumsBet.RemoveAt(index);

        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game4Item>().curItemId >= index)
            {
                objItem[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnMessageBox(MessageButtonType eResult)
    {
        // The box closes on either button, but only OK sends.
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
        if (eResult == MessageButtonType.OK)
        {
            Debug.Log("向服务器发送 赌注信息");
            UpdateMsgToHttp();
        }
    }

    void MainPage()
    {
        // Returns to the entry page: stops the list refresh and hides the pooled rows, the confirm
        // buttons and the return button. myNumsBet is kept until the next Generate.
        mainPage.SetActive(true);
        itemPage.SetActive(false);
        openUp = false;

        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].SetActive(false);
        }

        OnBtnActive(false);
        if (returnBtn != null)
        {
            returnBtn.gameObject.SetActive(false);
        }

    }





    void Start()
    {

    }

    /// <summary>
    /// 通过组合的玩法转化出相应的下注数字
    /// </summary>
    void GetMyNumberBet()
    {
        //根据单双 大小 转译出相应的数字
        switch (bSLast)
        {
            //全部
            case -1:
                // All values from 0 to 99 are offered to the odd/even filter.
                for (int x = 0; x <= 99; x++)
                {
                    HandleEvenAndOdd(x);
                }
                break;
            //小
            case 0:
                for (int x = 0; x <= 49; x++)
                {
                    HandleEvenAndOdd(x);
                }

                break;
            //大
            case 1:
                // Big with even selected keeps 50, 52 … 98, which is 25 numbers.
                for (int x = 50; x <= 99; x++)
                {
                    HandleEvenAndOdd(x);
                }
                break;
        }
    }

    /// <summary>
    /// Select-or-clear toggle over the two odd/even buttons, the same pattern as the type buttons.
    /// </summary>
    private void OnOddEvent(int index)
    {
        for (int i = 0; i < 2; i++)
        {
            if (index == i)
            {
                if (oELast == index)
                {
                    oELast = -1;
                    oddEvent[index].transform.Find("Image").gameObject.SetActive(false);
                    continue;
                }
                oELast = index;
                oddEvent[index].transform.Find("Image").gameObject.SetActive(true);
                continue;
            }
            oddEvent[i].transform.Find("Image").gameObject.SetActive(false);
        }
        OnBetNum(null);
    }
    
    /// <summary>
    /// Shows or hides both confirm buttons; they stay null until OnEnable sets them.
    /// </summary>
    void OnBtnActive(bool iType)
    {
        if (btnConbet != null)
        {
            btnConbet.gameObject.SetActive(iType);
        }
        if (btnConbetS != null)
        {
            btnConbetS.gameObject.SetActive(iType);
        }
    }

    void OnBetNum(Transform obj)
    {
        // Stops the blink and resets the root's other buttons first. A transform named ButtonBet
        // enters stake-entry mode with the field highlighted and the placeholder hidden. Any other
        // argument, including null from the filter buttons, returns the root to chip mode and
        // restores the placeholder if no digits are typed.
        StopCoroutine("LoopFlash");
        betNums.transform.Find("TextS").gameObject.SetActive(false);
        //点击前先让其他下注恢复成正常
        UIGame40Root.Instance().NormalBtuuton();
        if (obj != null && obj.name == "ButtonBet")
        {
            UIGame40Root.Instance().SelectBetBtnCB();
            obj.Find("ImageBg").gameObject.SetActive(true);
            obj.Find("Texth").gameObject.SetActive(false);
        }
        else
        {
            UIGame40Root.Instance().SelectChipBtnCB();
            betNums.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBetNum == string.Empty)
            {
                betNums.transform.Find("Texth").gameObject.SetActive(true);
            }
        }
    }
    private void UpdateMsgToHttp()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        LotteryProto.CS_SUBS_SEND_BET sendBets = new LotteryProto.CS_SUBS_SEND_BET();
        onebtes.Clear();

        for (int i = 0; i < myNumsBet.Count; i++)
        {
            LotteryProto.oneBet bets = new LotteryProto.oneBet();
            bets.countryType = UIGame40Root.Instance().curCountryId;
            bets.roomType = UIGame40Root.Instance().speace4D;
            // Maps the selected type to a protocol bet type: 0 gives 3, 1 gives 4 and any other
            // value gives 5. When speace4D is 2, 20 is added, so type 1 becomes 24.
            int type = typeLast == 0 ? 3 : (typeLast == 1 ? 4 : 5);
            bets.betType = UIGame40Root.Instance().speace4D == 2 ? type + 20 : type;
            // Same zero padding as the rows: "7" is sent as "07".
            bets.betNumber = int.Parse(myNumsBet[i]) < 10 ? "0" + myNumsBet[i] : myNumsBet[i];
            // Each number carries the full stake, typed amount times multiple.
            bets.betJetton = long.Parse(curBetNum) * multiple;
            onebtes.Add(bets);
        }

        sendBets.betLists = onebtes.ToArray();

        // Serialized with Unity's JsonUtility, and the waiting screen is opened before the send.
        string tempData = JsonUtility.ToJson(sendBets);

        UIManager.OpenUI(UIManager.WaitingUI, false);
        JokerPokerHandle.Send("40", 1, tempData);
    }
}
