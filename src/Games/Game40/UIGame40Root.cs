/*
 * Drives the lottery game-40 screen, in a horizontal and a vertical layout that are both kept
 * updated. RevertGame rebuilds everything from the room-enter data: it parses the room status,
 * picks the watermark and play mode, builds the parallel options/record lists, creates one game
 * page per entry and hands each page its room odds. Update then polls the active dropdown and
 * swaps the visible page whenever its index moves away from currentItem. Server replies arrive
 * through OnProcess, which checks logicSeq before passing bet, back-lobby and balance results on.
 * MyStart must run once to register the events and do the first RevertGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



public partial class UIGame40Root : MonoBehaviour
{
    /// <summary>
    /// State of the number keyboard panels: ShowKeys tweens them up and ShowKeysEvent or OnBack
    /// sends them down, so a panel is never moved twice in the same direction.
    /// </summary>
    [HideInInspector]
    public enum keys
    {
        down = 0,
        up = 1,
    }
    /// <summary>
    /// Read by ReturnBtnConfirmOn: num closes the current page's keys and bet reopens them.
    /// </summary>
    [HideInInspector]
    public enum numBet
    {
        num = 0,
        bet = 1,
    }
    public struct BetRecord
    {
        public string date;
        public string gameName;
        public int countryType;
        public int roomType;
        public string periode;
        public int betType;
        public string betNumber;
        public string betJetton;
        public string winJetton;
    }
    public enum ScreenType
    {
        Horizontal = 0,
        vertical = 1,
    }
    public Sprite[] betNums;
    public Sprite[] animalSprite;
    /// <summary>
    /// Type of the shown page, taken from record: 3 and above is a room type, while the 4D group
    /// holds speace4D (1 or 2). -1 until a page is chosen.
    /// </summary>
    [HideInInspector]
    public int curGameId = -1;
    /// <summary>
    /// 1 when the room status has isPlayModeA and 2 otherwise; set in RevertGame before AddOptions
    /// runs. It is both the record value for the 4D entries and the roomType sent with 4D bets.
    /// </summary>
    [HideInInspector]
    public int speace4D = -1;
    [HideInInspector]
    public readonly int betCount = 5;
    /// <summary>
    /// Localized send-bet title with "{CM}" replaced by a comma, built in MyStart.
    /// </summary>
    [HideInInspector]
    public string sendText = string.Empty;

    /// <summary>
    /// Horizontal page prefabs. 4D entries use position i-1 and every other entry uses its type
    /// number, so the array must reach index 14 (QUICK BET).
    /// </summary>
    [SerializeField]
    private GameObject[] AllGame;
    /// <summary>
    /// Vertical counterpart of AllGame, indexed the same way.
    /// </summary>
    [SerializeField]
    private GameObject[] AllGameS;
    /// <summary>
    /// Indexed by the country mapping in RevertGame (0 to 3), so it needs at least four sprites.
    /// </summary>
    [SerializeField]
    private Sprite[] Watermark;

    //中间部分
    [SerializeField]
    public Sprite[] shioName;

    /// <summary>
    /// Horizontal layout references; each has a vertical twin under the Vertical header.
    /// </summary>
    [Space(10)]
    [Header("Horizontal")]
    public GameObject imageMask;
    [SerializeField]
    private Text myName;
    [SerializeField]
    private Text myCoin;
    [SerializeField]
    private Image myHead;
    [SerializeField]
    private Button btnBack;
    [SerializeField]
    private GameObject keysObj;
    [SerializeField]
    private GameObject gamePage;
    [SerializeField]
    private Transform gameMiddle;
    [SerializeField]
    private Dropdown dropDown;
    /// <summary>
    /// Points at allGameH or allGameS depending on the "Screen" preference; indexed by currentItem,
    /// which matches the dropdown and record index.
    /// </summary>
    List<GameObject> allGame = new List<GameObject>();
    /// <summary>
    /// Room status parsed from the room-enter data; holds the room list used for every odds and
    /// discount lookup.
    /// </summary>
    LotteryProto.SC_SUBS_GAME_STATUS gameStatus = new LotteryProto.SC_SUBS_GAME_STATUS();
    [SerializeField]
    private GameObject imgMask;
    [SerializeField]
    private GameObject rotary;

    [SerializeField]
    public Button ButtonConbet;

    [SerializeField]
    private UILotteryGamePage smallGamePage;
    [SerializeField]
    private UILotteryLiveStream m_LiveStream;
    [SerializeField]
    private Button closeVideo;
    [SerializeField]
    private Button openVideo;
    [SerializeField]
    GameObject videoObj;
    [SerializeField]
    Image[] waterMark;
    [SerializeField]
    private GameObject china4Dimag;
    [SerializeField]
    private GameObject indoImage;

    [SerializeField]
    Button refershCoin;

    public Button btnReturnScend;

    /// <summary>
    /// Vertical layout references, mirroring the horizontal block above.
    /// </summary>
    [Space(10)]
    [Header("Vertical")]
    public GameObject imageMaskS;
    [SerializeField]
    private Text myNameS;
    [SerializeField]
    private Text myCoinS;
    [SerializeField]
    private Image myHeadS;
    [SerializeField]
    private Button btnBackS;
    [SerializeField]
    private GameObject keysObjS;
    [SerializeField]
    private GameObject gamePageS;
    [SerializeField]
    private Transform gameMiddleS;
    [SerializeField]
    private Dropdown dropDownS;
    [SerializeField]
    private GameObject imgMaskS;
    [SerializeField]
    private GameObject rotaryS;

    [SerializeField]
    public Button ButtonConbetS;

    [SerializeField]
    private UILotteryGamePage smallGamePageS;
    [SerializeField]
    private Button closeVideoS;
    [SerializeField]
    private Button openVideoS;
    [SerializeField]
    GameObject videoObjS;
    [SerializeField]
    private UILotteryLiveStream m_LiveStreamS;
    [SerializeField]
    Image[] waterMarkS;
    [SerializeField]
    private GameObject china4DimagS;
    [SerializeField]
    private GameObject indoImageS;

    
    [SerializeField]
    Button refershCoinS;

    public Button btnReturnScendS;
    [HideInInspector]
    public keys keyData;
    [HideInInspector]
    public numBet btnData;

    [HideInInspector]
    public int curCountryId;
    [HideInInspector]
    public int mutily;
    [HideInInspector]
    public int currentItem;
    /// <summary>
    /// Dropdown labels, kept parallel to record: every label added pushes exactly one record value,
    /// so record[dropdown.value] gives the page type.
    /// </summary>
    List<string> options = new List<string>();
    /// <summary>
    /// Room types 8 to 12 that are also merged into the QUICK BET page (instance 0).
    /// </summary>
    List<int> quickBet = new List<int>();
    /// <summary>
    /// Scratch holder for the instance being set up in MyPlayAuto and YourPlayAuto.
    /// </summary>
    GameObject gameItem, gameItemS;
    List<GameObject> allGameS = new List<GameObject>();
    List<GameObject> allGameH = new List<GameObject>();

    /// <summary>
    /// Set when a further 4D-type room arrives after the 4D entries already exist; passed to the
    /// small game pages.
    /// </summary>
    bool oneAndTwo = false;
    /// <summary>
    /// Last accepted server logic sequence. ProcessNeedRevertGame compares against it, and -1 marks
    /// a pending resync.
    /// </summary>
    int mLogicSeq;
    static UIGame40Root _instance;

    /// <summary>
    /// Affects only the vertical keyboard.
    /// </summary>
    public void KeysOn(bool flag)
    {
        keysObjS.GetComponent<UIGame40Keys>().ShowHalfPoint(flag);
    }

    public static UIGame40Root Instance()
    {
        return _instance;
    }

    /// <summary>
    /// Builds one bet for the server. Rooms 3 and above use their own roomType and disc_normal. The
    /// 4D group sends speace4D and picks the 4D, 3D or 2D discount by bet type, and any other type
    /// keeps a discount of 0. Normal odds come from the first matching betType, and special odds
    /// for the exact bet number replace odds afterwards. Discounts are in ten-thousandths: jb
    /// "100", multiple 10 and dis 500 give betJetton 1000 and betActualJetton 1000*9500/10000 =
    /// 950. The integer division truncates, so jb "333" gives 3330*9500/10000 = 3163. A jb that is
    /// not a number makes Int64.Parse throw.
    /// </summary>
    public LotteryProto.oneBet MathParams(LotteryProto.oneRoom oneRoom, string ss, string jb, int type, int type_2 = 0)
    {
        LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
        oneBet.countryType = curCountryId;
        int dis = 0;
        if (curGameId >= 3)
        {
            oneBet.roomType = oneRoom.roomType;
            dis = oneRoom.disc.disc_normal;
        }
        else
        {
            oneBet.roomType = speace4D;

            switch (type)
            {
                //4D
                case 1:
                case 21:
                    dis = oneRoom.disc.disc_4d;
                    break;
                //3d
                case 2:
                case 22:
                    dis = oneRoom.disc.disc_3d;
                    break;
                //2d
                case 3:
                case 4:
                case 5:
                case 23:
                case 24:
                case 25:
                    dis = oneRoom.disc.disc_2d;
                    break;
            }
        }

        // If no odds entry matches, odds, odds_1 and odds_2 keep their default values.
        for (int i = 0; i < oneRoom.odds.Length; i++)
        {
            if (oneRoom.odds[i].betType == type)
            {
                oneBet.odds = oneRoom.odds[i].odds;
                oneBet.odds_1 = oneRoom.odds[i].odds_1;
                oneBet.odds_2 = oneRoom.odds[i].odds_2;
                break;
            }
        }

        for (int i = 0; i < oneRoom.specailOdds.Length; i++)
        {
            if (oneRoom.specailOdds[i].betType == type)
            {
                for (int j = 0; j < oneRoom.specailOdds[i].detail.Length; j++)
                {
                    if (oneRoom.specailOdds[i].detail[j].specalNum == ss)
                    {
                        oneBet.odds = oneRoom.specailOdds[i].detail[j].odds;
                        break;
                    }
                }
                break;
            }
        }
        oneBet.betType = type;

        oneBet.betNumber = ss;
        oneBet.disc = dis;

        oneBet.betJetton = Int64.Parse(jb) * oneRoom.multiple;//实际钱数(算上倍率)
        oneBet.betType_2 = type_2;

        long k = Int64.Parse(jb) * oneRoom.multiple * (10000 - dis) / 10000;
        oneBet.betActualJetton = (long)k;
        Debug.Log("当前传入服务器真实的钱数为：" + k);
        return oneBet;
    }

    /// <summary>
    /// Sends an empty bet request as command 1 on channel "40". The waiting UI stays open until the
    /// command-1 reply is handled in OnProcessSendBet.
    /// </summary>
    private void SendSendBetMessage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        //发送押注消息
        LotteryProto.CS_SUBS_SEND_BET data = new LotteryProto.CS_SUBS_SEND_BET();
        string js = JsonUtility.ToJson(data);
        UIManager.OpenUI(UIManager.WaitingUI, false);
        JokerPokerHandle.Send("40", 1, js);
    }


    /// <summary>
    /// Shows the vertical mask only, then asks the current page to reset.
    /// </summary>
    public void ReCountAllConfirm()
    {
        imageMaskS.gameObject.SetActive(true);
        allGame[currentItem].GetComponent<GameIDManager>().OnResetPage();
    }
    public void ClickSelectItem(int num)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        allGame[currentItem].GetComponent<GameIDManager>().OnSelectType(num);
    }



    /// <summary>
    /// Click handler for the horizontal mask (added in MyStart). It hides both masks and closes the
    /// current page's keys.
    /// </summary>
    public void ShowKeysClick()
    {
        imageMask.SetActive(false);
        imageMaskS.SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().CloseKeysEvent();
    }
    /// <summary>
    /// 进入小键盘
    /// </summary>
    public void ShowKeys()
    {
        if (keyData != keys.up)
        {
            keyData = keys.up;

            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40, 0.5f);
            keysObjS.GetComponent<RectTransform>().DOAnchorPosY(129, 0.5f);
            if (currentItem == 0)
            {
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().CloseBet(true);
                imgMaskS.gameObject.SetActive(true);
                keysObjS.GetComponent<UIGame40Keys>().CloseBet(true);
            }
            else
            {
                keysObj.GetComponent<UIGame40Keys>().CloseBet(false);
                keysObjS.GetComponent<UIGame40Keys>().CloseBet(false);
            }
        }
    }

    public void ClearKeys()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        keysObj.GetComponent<UIGame40Keys>().ClearNumber();
        keysObjS.GetComponent<UIGame40Keys>().ClearNumber();
    }

    /// <summary>
    /// Seeds System.Random from the first four bytes of a fresh GUID. Next(0, 9) excludes its upper
    /// bound, so the page receives a value from 0 to 8. Both masks are shown before the page picks.
    /// </summary>
    public void OnClickRandom()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        imageMask.gameObject.SetActive(true);
        imageMaskS.gameObject.SetActive(true);
        byte[] seedBytes = Guid.NewGuid().ToByteArray();
        int num = BitConverter.ToInt32(seedBytes, 0);
        System.Random random = new System.Random(num);
        num = random.Next(0, 9);
        allGame[currentItem].GetComponent<GameIDManager>().RandomSelectNumber(num);
    }

    public void ConfirmAllBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        Debug.Log("提交 所有押注：" + Time.realtimeSinceStartup);
        allGame[currentItem].GetComponent<GameIDManager>().OnConfirmBet();
    }

    List<int> record = new List<int>();


    /// <summary>
    /// The room is matched on curGameId, not on a parameter, so the result follows the page now
    /// shown. Odds are stored in ten-thousandths: 95000 returns 9.5. If the room, bet type or
    /// number is not found, it returns 0.
    /// </summary>
    public double GetRoomOdds(int scoreType, string num)
    {
        double value = 0;
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].specailOdds.Length; j++)
                {
                    if (scoreType == gameStatus.roomLists[i].specailOdds[j].betType)
                    {
                        for (int k = 0; k < gameStatus.roomLists[i].specailOdds[j].detail.Length; k++)
                        {
                            if (num == gameStatus.roomLists[i].specailOdds[j].detail[k].specalNum)
                            {
                                value = gameStatus.roomLists[i].specailOdds[j].detail[k].odds / 10000f;
                                break;
                            }
                        }
                        break;
                    }
                }
                break;
            }
        }

        return value;
    }

    /// <summary>
    /// Returns a new, empty roomOdds when the room or bet type is not in the status.
    /// </summary>
    public LotteryProto.roomOdds GetBetOdds(int betType, int roomType)
    {
        LotteryProto.roomOdds value = new LotteryProto.roomOdds();
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (roomType == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++)
                {
                    if (betType == gameStatus.roomLists[i].odds[j].betType)
                    {
                        value = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }
                break;
            }
        }
        return value;
    }

    /// <summary>
    /// Returns 0 for a type or amount that is not positive. Every room whose type matches is
    /// visited and the last one wins. With the default roomType of -1, a value is found only if a
    /// room really has type -1. disc_normal is in ten-thousandths: jetton 500 with disc 1000 gives
    /// 50. A negative mode scales the base to jetton*(mode+1), so mode -1 gives 0.
    /// </summary>
    public double CountDiscount(int betType, long jetton, int mode = 1, int roomType = -1)
    {
        if (betType <= 0 || jetton <= 0)
        {
            Debug.Log("钱数或者类型不正确");
            return 0;
        }

        double value = 0;
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (roomType == gameStatus.roomLists[i].roomType)
            {
                if (mode < 0)
                {
                    value = (jetton * mode + jetton) * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
                else
                {
                    value = jetton * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
            }
        }
        return value;
    }

    /// <summary>
    /// All arithmetic is int until the final assignment, and discount is multiplied as a whole
    /// number. With mode 0 or above the result is odd*(1-discount): discount 0 returns odd
    /// unchanged. A negative mode first scales odd by (mode+1).
    /// </summary>
    public double CountPrize(int odd, int mode, int discount)
    {
        if (odd <= 0)
        {
            return 0;
        }

        double value = 0;
        if (mode < 0)
        {
            value = odd * mode + odd - (odd * mode + odd) * discount;
        }
        else
        {
            value = odd - odd * discount;
        }
        return value;
    }

    /// <summary>
    /// Hides the summary when there are no bets. Otherwise it totals the stake and actual amounts,
    /// and the discount shown is their difference: 1000 and 950 display a discount of 50. The
    /// object must have children named TextNum, TextDis and TextSubtotal.
    /// </summary>
    public void ShowBetTotal(GameObject obj, List<LotteryProto.oneBet> bets)
    {
        if (bets.Count == 0)
        {
            obj.SetActive(false);
            return;
        }

        long total = 0;
        long actual = 0;
        for (int i = 0; i < bets.Count; i++)
        {
            total += bets[i].betJetton;
            actual += bets[i].betActualJetton;
        }

        obj.SetActive(true);
        Text textNum = obj.transform.Find("TextNum").GetComponent<Text>();
        Text textDis = obj.transform.Find("TextDis").GetComponent<Text>();
        Text textSubtotal = obj.transform.Find("TextSubtotal").GetComponent<Text>();
        textNum.text = NumberFormat.CoinFormat(total);
        textDis.text = NumberFormat.CoinFormat(total - actual);
        textSubtotal.text = NumberFormat.CoinFormat(actual);
        // All three fields are sized from the total, which is the largest of the three amounts.
        SetFontSize(textNum, total);
        SetFontSize(textDis, total);
        SetFontSize(textSubtotal, total);
    }

    /// <summary>
    /// Strict thresholds: 10,000,001 and above gives 28, 1,000,001 to 10,000,000 gives 34, and
    /// anything smaller, exact boundaries included, gives 40.
    /// </summary>
    public void SetFontSize(Text text, long value)
    {
        if (value > 10000000)
        {
            text.fontSize = 28;
        }
        else if (value > 1000000)
        {
            text.fontSize = 34;
        }
        else
        {
            text.fontSize = 40;
        }
    }

    /// <summary>
    /// Lowers both keyboards with the same 0.5 s tween, only when they are up.
    /// </summary>
    public void ShowKeysEvent()
    {
        if ((int)keyData != 0)
        {
            keyData = keys.down;

            keysObj.GetComponent<RectTransform>().DOAnchorPosY(-195, 0.5f);
            keysObjS.GetComponent<RectTransform>().DOAnchorPosY(-251, 0.5f);
        }
    }

    /// <summary>
    /// Undoes the listeners added in OnEnable. The video buttons use RemoveAllListeners, so any
    /// other listener on them is dropped as well.
    /// </summary>
    private void OnDisable()
    {
        btnBack.GetComponent<Button>().onClick.RemoveListener(OnBack);
        btnBackS.GetComponent<Button>().onClick.RemoveListener(OnBack);

        closeVideo.onClick.RemoveAllListeners();
        openVideo.onClick.RemoveAllListeners();
        closeVideoS.onClick.RemoveAllListeners();
        openVideoS.onClick.RemoveAllListeners();

        refershCoin.onClick.RemoveListener(RequestCoin);
        refershCoinS.onClick.RemoveListener(RequestCoin);
        ButtonConbet.onClick.RemoveListener(ConfirmAllBet);
        ButtonConbetS.onClick.RemoveListener(ConfirmAllBet);
    }

    /// <summary>
    /// Acts only when the result is true and the leaving player id equals the local account id. The
    /// balance is updated only when jetton is above -999999999.
    /// </summary>
    void OnProcessBackLobby(LotteryProto.SC_SUBS_ROOM_BACKLOBBY data)
    {
        if (!data.result)
        {
            Debug.LogError("当前无法退出退出房间" + data);
        }
        else if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(data.levelPlayerId) == 0)
        {
            if (data.jetton > -999999999)
            {
                LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(data.jetton);
            }
            // The back reason is cleared before it is set, so a reason from an earlier exit does
            // not carry over. An empty reason or "0" leaves it empty, a numeric reason is
            // localized as a LocKey, and any other text is shown as it is.
            if (__StateStack._NowStateScriptName() == "CStateGame")
            {
                __StateStack.SwitchState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                if (!string.IsNullOrEmpty(data.reason) && data.reason != "0")
                {
                    int num = 0;
                    if (int.TryParse(data.reason, out num))
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)num));
                    }
                    else
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(data.reason);
                    }
                }
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }
    }
    

    /// <summary>
    /// Replies for other players are ignored and leave the waiting UI open. On success both rotary
    /// animations play, input is masked, the keyboards drop and OpenNext shows the details after
    /// three seconds. The balance updates at once from totalJetton. On failure the server error is
    /// shown in a tip.
    /// </summary>
    void OnProcessSendBet(LotteryProto.SC_SUBS_SEND_BET value)
    {
        //刷新结果自己数据
        if (value.playerid != LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
        {
            Debug.Log("当前押注结果不是我押注的");
            return;
        }

        Debug.Log("接收到押注信息,开始等待三秒显示转盘：" + Time.realtimeSinceStartup);
        UIManager.CloseUI(UIManager.WaitingUI);
        if (value.isOk)
        {
            rotary.SetActive(true);
            rotary.GetComponent<UISpriteAnimation>().Play();
            rotaryS.SetActive(true);
            rotaryS.GetComponent<UISpriteAnimation>().Play();

            imageMask.gameObject.SetActive(true);
            imageMaskS.gameObject.SetActive(true);
            ShowKeysEvent();
            StartCoroutine(OpenNext(value));

            myCoin.text = NumberFormat.CoinFormat(value.totalJetton);
            myCoinS.text = NumberFormat.CoinFormat(value.totalJetton);
        }
        else
        {
            Debug.LogError("当前接收的错误信息为：" + value.error);
            MessageError(value.error);
        }
    }

    /// <summary>
    /// Accepts iSeq when mLogicSeq lies in iSeq-2 to iSeq: with mLogicSeq 10, values 10, 11 and 12
    /// are accepted and stored, while 9 or 13 start a resync. A resync sets -1, pushes the
    /// heartbeat deadline 2 s ahead and sends a reconnect confirm. Returning true makes OnProcess
    /// drop the packet. While the value is -1, any iSeq above 1 asks for a reconnect again, until
    /// RevertGame reloads logicSeq.
    /// </summary>
    private bool ProcessNeedRevertGame(int iSeq)
    {
        Debug.LogError("ISEQ:" + iSeq + ":" + mLogicSeq);
        if (mLogicSeq != iSeq && mLogicSeq != iSeq - 1 && mLogicSeq != iSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + iSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            __GameNetManager.SetGetHeartTime(Time.realtimeSinceStartup + 2f);
            __GameNetManager.SendReconnectConfirm();
            return true;
        }
        mLogicSeq = iSeq;
        return false;
    }

    /// <summary>
    /// Rebuilds the screen from the stored room-enter data and does nothing if there is none. The
    /// waiting UI is closed either way.
    /// </summary>
    private void RevertGame()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body reenterdata = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        UIManager.CloseUI(UIManager.WaitingUI);
        if (reenterdata != null)
        {
            record.Clear();
            options.Clear();
            quickBet.Clear();
            oneAndTwo = false;
            if (reenterdata.isReconnect)
            {
                GameObject windlg = UIManager.OpenUI(UIManager.GetTipsUI(), false);
                if (windlg != null)
                {
                    UITipsPage retip = windlg.GetComponent<UITipsPage>();
                    if (retip != null)
                    {
                        retip.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_REVERT_OVER), 1);
                    }
                }
            }
            // Room status arrives as JSON inside fixRoomPrivate.
            gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(reenterdata.roomInfo.fixRoomPrivate);

            // Country to watermark index: types 1 and 6 give 0, 2 gives 1, 3 gives 2, 4 and 5 give
            // 3, and unknown types fall back to 0.
            int value = 0;
            switch (gameStatus.countryType)
            {
                case 1: value = 0; break;//新加坡
                case 2: value = 1; break;//馬來
                case 3: value = 2; break;//香港
                case 4: value = 3; break;//印尼
                case 5: value = 3; break;//印尼
                case 6: value = 0; break;//中國
                default: value = 0; break;
            }

            for (int i = 0; i < waterMark.Length; i++)
            {
                waterMark[i].sprite = Watermark[value];
            }
            for (int i = 0; i < waterMarkS.Length; i++)
            {
                waterMarkS[i].sprite = Watermark[value];
            }

            // speace4D has to be set here, before AddOptions, because the 4D dropdown label and
            // record values depend on it.
            if (gameStatus.isPlayModeA)
            {
                PlayerPrefs.SetInt("1and2", 1);
                PlayerPrefs.SetInt("Special4D", 1);
                speace4D = 1;
            }
            else
            {
                PlayerPrefs.SetInt("1and2", 2);
                PlayerPrefs.SetInt("Special4D", 2);
                speace4D = 2;
            }

            // New baseline for the sequence check in ProcessNeedRevertGame.
            mLogicSeq = gameStatus.logicSeq;
            curCountryId = gameStatus.countryType;
            // The balance shown is taken from the first member entry.
            myCoin.text = NumberFormat.CoinFormat(reenterdata.memberlist[0].jetton);
            myCoinS.text = NumberFormat.CoinFormat(reenterdata.memberlist[0].jetton);
            myName.text = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;
            myNameS.text = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;

            #region 设置头像
            //设置头像
            int icon = 0;
            string icons = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().icon;
            // A missing or empty icon selects head 0. Any other value must be numeric, or
            // Int32.Parse throws.
            if (icons == null || (icons != null && icons.Length == 0))
            {
                icon = 0;
            }
            else
            {
                icon = Int32.Parse(icons);
            }
            Sprite sprite = UIUtility.GetHeadSprite(icon);
            if (sprite != null)
            {
                myHead.sprite = sprite;
                myHeadS.sprite = sprite;
            }
            #endregion

            // QUICK BET is added first so that it is always record[0] and instance 0, which the
            // merge loop below and ShowKeys rely on.
            AddOptions(14);//增加快捷选项
            for (int j = 0; j < gameStatus.roomLists.Length; j++)
            {
                AddOptions(gameStatus.roomLists[j].roomType);
            }
            // allGame starts as an empty list and is later replaced by a filled one, so instances
            // and dropdown entries are created only on the first call. Later calls rebuild options
            // and record but keep the existing instances and dropdown entries.
            if (allGame.Count <= 0)
            {
                if (allGame.Count == 0 && allGameS.Count == 0)
                {
                    dropDown.ClearOptions();
                    dropDownS.ClearOptions();
                    MyPlayAuto();
                    dropDown.AddOptions(options);
                    YourPlayAuto();
                    dropDownS.AddOptions(options);
                }
            }

            // Any "Screen" value other than 1, including an unset preference, selects the vertical
            // layout. Only that layout fills its title texts here; horizontal pages get them
            // through initCtry.
            if (PlayerPrefs.GetInt("Screen") != 1)
            {
                gamePageS.transform.Find("GameM/TitleData/TextPool").GetComponent<Text>().text = WriteAllCoinData.TurnType(gameStatus.countryType);
                gamePageS.transform.Find("GameM/TitleData/TextDate").GetComponent<Text>().text = gameStatus.gameUniqueId;
                gamePageS.transform.Find("GameM/TitleData/pID").GetComponent<Text>().text = "PERIODE:" + gameStatus.dateStr;
                allGame = allGameS;
                
            }
            else
            {
                allGame = allGameH;
            }

            for (int j = 0; j < allGame.Count; j++)
            {
                if (PlayerPrefs.GetInt("Screen") == 1)
                {
                    allGame[j].GetComponent<GameIDManager>().initCtry(gameStatus.countryType, gameStatus.gameUniqueId, gameStatus.dateStr);
                }

                // Each page takes the odds of the room whose type equals its curRoomType. Room
                // types 8 to 12 are also merged into the QUICK BET page and remembered in
                // quickBet.
                for (int i = 0; i < gameStatus.roomLists.Length; i++)
                {
                    if (allGame[j].GetComponent<GameIDManager>().curRoomType == gameStatus.roomLists[i].roomType)
                    {
                        allGame[j].GetComponent<GameIDManager>().SetRoomListInfo(gameStatus.roomLists[i]);
                        //40合并
                        if (gameStatus.roomLists[i].roomType == 10 || gameStatus.roomLists[i].roomType == 8 || gameStatus.roomLists[i].roomType == 9
                            || gameStatus.roomLists[i].roomType == 11 || gameStatus.roomLists[i].roomType == 12)
                        {
                            allGame[0].GetComponent<GameIDManager>().SetRoomListInfo(gameStatus.roomLists[i]);
                            quickBet.Add(gameStatus.roomLists[i].roomType);
                        }

                        break;
                    }
                }
            }

            // Clears the quick-bet page first, so the merged types are registered fresh on every
            // rebuild.
            allGame[0].GetComponent<Game16QuickBet>().ClearBetEvent();
            if (quickBet.Count > 0)
            {
                Debug.Log("当前quick有多少：" + quickBet.Count);
                for (int i = 0; i < quickBet.Count; i++)
                {
                    allGame[0].GetComponent<Game16QuickBet>().Onclick_Bet_Event(quickBet[i]);
                }
            }

            for (int i = 0; i < gameStatus.roomLists.Length; i++)
            {
                smallGamePage.RefreshDataClieck(i, gameStatus.roomLists[i].roomType, oneAndTwo);
                smallGamePageS.RefreshDataClieck(i, gameStatus.roomLists[i].roomType, oneAndTwo);
            }
        }
    }

    /// <summary>
    /// Affects only the vertical keyboard.
    /// </summary>
    public void KeysOff(bool flag)
    {
        keysObjS.GetComponent<UIGame40Keys>().ShowAllPoint(flag);
    }

    private void RefreshBalance(LotteryProto.SC_SUBS_REFRESH_BALANCE value)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        myCoin.text = NumberFormat.CoinFormat(value.allPacketJetton);
        myCoinS.text = NumberFormat.CoinFormat(value.allPacketJetton);
    }

    private void OnRevertGame(int iSeq, object oData)
    {
        RevertGame();
    }

    /// <summary>
    /// Reconnect handler. It reparses the status, and if this is a reconnect whose nonzero logicSeq
    /// equals the local one, nothing was missed and the screen is kept. In every other case the
    /// screen is rebuilt. gameStatus is replaced even when the method returns early.
    /// </summary>
    private void MonoBehInit_OnDestroy(int iSeq, object oData)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body reenterdata = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (reenterdata == null)
        {
            return;
        }
        ClientProto.FixRoomInfo baseInfo = reenterdata.roomInfo;
        gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(baseInfo.fixRoomPrivate);
        if (reenterdata.isReconnect && gameStatus.logicSeq != 0 && gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        Debug.Log("断线重连+++++++++++++");
        RevertGame();
    }
    /// <summary>
    /// 收到错误消息
    /// </summary>
    /// <param name="content"></param>
    public void MessageError(string content)
    {
        // Opens the shared tips UI and shows the text only if both the window and its UITipsPage
        // component are present.
        GameObject go = UIManager.OpenUI(UIManager.GetTipsUI(), false);
        if (go != null)
        {
            UITipsPage retip = go.GetComponent<UITipsPage>();
            if (retip != null)
            {
                retip.OpenTipsPage(content, 1);
            }
        }
    }

    /// <summary>
    /// Instance() returns null until this has run.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }


    /// <summary>
    /// Maps a room type to a dropdown label and pushes the matching record value. Types 0 to 2, and
    /// any number without a label, leave name as " " and go to the 4D branch.
    /// </summary>
    private void AddOptions(int gameType)
    {
        string name = " ";
        switch (gameType)
        {
            case 0: break;
            case 1: break;
            case 2: break;
            case 3: name = "COLOK JITU"; break;
            case 4: name = "COLOK BEBAS"; break;
            case 5: name = "COLOK BEBAS 2D"; break;
            case 6: name = "COLOK NAGA"; break;
            case 7: name = "SHIO"; break;
            case 8: name = "TENGAH TEPI"; break;
            case 9: name = "DASAR"; break;
            case 10: name = "50-50"; break;
            case 11: name = "SILANG HOMO"; break;
            case 12: name = "KEMBANG KEMPIS"; break;
            case 13: name = "KOMBINASI"; break;
            case 14: name = "QUICK BET"; break;

        }


        if (name == " " || gameType == 1 && gameType == 2)
        {
            // Only the first 4D-type room adds entries. Later ones find "2D KOMBINASI" already
            // present and only set oneAndTwo.
            if (options.Contains("2D KOMBINASI"))
            {
                oneAndTwo = true;
                return;
            }

            // speace4D 1 adds the plain 4D label and 2 adds the SPECIAL one. Any other value adds
            // no label, but the two KOMBINASI entries are still added, and record stays aligned
            // because each label pushes one value.
            if (speace4D == 1)//1 = a //2为b，但两个都是4d
            {
                options.Add("4D/3D/2D");
                record.Add(speace4D);

                Debug.Log("11111111111");

            }
            else if (speace4D == 2)
            {
                options.Add("4D/3D/2D SPECIAL");
                record.Add(speace4D);

                Debug.Log("222222222222");

            }

            options.Add("4D/3D/2D KOMBINASI");
            options.Add("2D KOMBINASI");

            record.Add(speace4D);
            record.Add(speace4D);

        }
        else if (name != " ")
        {
            options.Add(name);
            record.Add(gameType);
        }
    }

    /// <summary>
    /// Numbers below 3 mean the 4D group: curGameId becomes speace4D and currentItem defaults to 1.
    /// The first record position holding curGameId then becomes both dropdown values and
    /// currentItem. Because they match, Update sees no change and does not swap pages. If nothing
    /// matches, currentItem keeps its earlier value.
    /// </summary>
    public void OnChoseOtherScene(int gameNum)
    {
        if (gameNum < 3)
        {
            currentItem = 1;
            curGameId = speace4D;
        }
        else
        {
            curGameId = gameNum;
        }
        for (int i = 0; i < record.Count; i++)
        {
            if (curGameId == record[i])
            {
                dropDown.value = i;
                dropDownS.value = i;
                currentItem = i;
                break;
            }
        }

        allGame[currentItem].SetActive(true);
        gamePage.SetActive(true);
        gamePageS.SetActive(true);

        ButtonConbet.gameObject.SetActive(true);
        ButtonConbetS.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns to the first entry (QUICK BET) before rebuilding, so the dropdowns and currentItem
    /// agree when RevertGame runs.
    /// </summary>
    public void ResetGamePage()
    {
        currentItem = 0;
        dropDown.value = currentItem;
        dropDownS.value = currentItem;
        RevertGame();
    }


    /// <summary>
    /// Polls the dropdown of the active layout every frame. A change appears as the dropdown value
    /// differing from currentItem, and the dropdown value must index record.
    /// </summary>
    private void Update()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (currentItem != dropDown.value)
            {
                Debug.Log("当前的current:" + currentItem);
                Debug.Log("当前的valeue:" + dropDown.value);

                btnReturnScend.gameObject.SetActive(false);

                // The old page is hidden, cleared and its keyboard lowered when the type changes
                // or when it belongs to the 4D group.
                if (curGameId != record[dropDown.value] || curGameId == speace4D)
                {
                    allGame[currentItem].SetActive(false);
                    allGame[currentItem].GetComponent<GameIDManager>().ClearPage();
                    ShowKeysEvent();
                }

                if (curGameId != speace4D || curGameId == 2 || curGameId == 1)
                {
                    ButtonConbet.gameObject.SetActive(true);
                }

                currentItem = dropDown.value;
                curGameId = record[dropDown.value];

                allGame[currentItem].SetActive(true);
                Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
            }
        }
        else
        {
            if (currentItem != dropDownS.value)
            {
                btnReturnScendS.gameObject.SetActive(false);
                // The vertical layout also resets both point displays of its keyboard when
                // switching.
                KeysOff(false);
                KeysOn(false);
                if (curGameId != record[dropDownS.value] || curGameId == speace4D)
                {
                    allGame[currentItem].SetActive(false);
                    allGame[currentItem].GetComponent<GameIDManager>().ClearPage();
                    ShowKeysEvent();
                }

                if (curGameId != speace4D || curGameId == 1 || curGameId == 2)
                {
                    ButtonConbetS.gameObject.SetActive(true);
                }

                currentItem = dropDownS.value;
                curGameId = record[dropDownS.value];
                allGame[currentItem].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Creates one horizontal page per record entry, in dropdown order, inactive and with its room
    /// type set. 4D entries take prefab i-1: with QUICK BET at 0 and the three 4D entries at 1 to
    /// 3, they use prefabs 0 to 2. Other entries use their type, so type 7 uses AllGame[7] and 14
    /// uses AllGame[14]. A 4D entry at position 0 would index -1.
    /// </summary>
    private void MyPlayAuto()
    {
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i] <= 2)
            {
                gameItem = Instantiate(AllGame[i - 1], gameMiddle);
            }
            else
            {
                gameItem = Instantiate(AllGame[record[i]], gameMiddle);
            }

            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, -45f);
            gameItem.transform.localScale = new Vector3(1, 1, 1);
            allGameH.Add(gameItem);
            gameItem.SetActive(false);

            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>().setRoomType((record[i] <= 2) ? speace4D : record[i]);
            }
        }
    }
    //是否竖屏加载设置
    private void YourPlayAuto()
    {
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i] <= 2)
            {
                gameItem = Instantiate(AllGameS[i - 1], gameMiddleS);
            }
            else
            {
                gameItem = Instantiate(AllGameS[record[i]], gameMiddleS);
            }

            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, 0f);
            gameItem.transform.localScale = new Vector3(1, 1, 1);
            allGameS.Add(gameItem);
            gameItem.SetActive(false);

            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>().setRoomType((record[i] <= 2) ? speace4D : record[i]);
            }
        }
    }

    /// <summary>
    /// 返回大廳
    /// </summary>
    private void OnBack()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        allGame[currentItem].SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().ClearPage();
        keyData = keys.down;
        keysObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(keysObj.GetComponent<RectTransform>().anchoredPosition.x, -195);
        keysObjS.GetComponent<RectTransform>().anchoredPosition = new Vector2(keysObj.GetComponent<RectTransform>().anchoredPosition.x, -251);
        smallGamePage.gameObject.SetActive(true);
        smallGamePageS.gameObject.SetActive(true);

        gamePage.SetActive(false);
        gamePageS.SetActive(false);
        ButtonConbet.gameObject.SetActive(false);
        ButtonConbetS.gameObject.SetActive(false);
    }

    /// <summary>
    /// Must be called once after Awake. It registers the global event handlers that OnDestroy
    /// removes, wires both mask buttons, and builds the screen through RevertGame.
    /// </summary>
    public void MyStart()
    {
        String text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_SENDBETTITLE_);
        sendText = text.Replace("{CM}", ",");
        LMMonoSingleton<SoundManager>.GetInstance().ChangeBGM("Lottery_LOST_BG");

        imageMask.GetComponent<Button>().onClick.AddListener(ShowKeysClick);
        imageMaskS.GetComponent<Button>().onClick.AddListener(ReturnBtnConfirmOn);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game40Revert, OnRevertGame);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game40Message, OnProcess);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game40Reconnect, MonoBehInit_OnDestroy);
        btnReturnScend.gameObject.SetActive(false);
        btnReturnScendS.gameObject.SetActive(false);
        RevertGame();
    }

    /// <summary>
    /// Forwards num to the current page's OnClickNum.
    /// </summary>
    public void MinusOrPlus(int num)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if ((int)btnData == 0)
        {
            allGame[currentItem].GetComponent<GameIDManager>().OnClickNum(num);

        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().OnClickNum(num);
        }
    }

    public void OnEnabledSelectPlayType(bool flag)
    {
        allGame[currentItem].GetComponent<GameIDManager>().OnShowPage(flag);
    }

    public void CancelSelect()
    {
        allGame[currentItem].GetComponent<GameIDManager>().OnCancelBet();
    }


    /// <summary>
    /// Paired with OnDisable, so the button listeners are not added twice across enable cycles.
    /// </summary>
    private void OnEnable()
    {
        btnBack.GetComponent<Button>().onClick.AddListener(OnBack);
        btnBackS.GetComponent<Button>().onClick.AddListener(OnBack);

        closeVideo.onClick.AddListener(OnClickCloseVideo);
        openVideo.onClick.AddListener(OnClickOpenVideo);
        closeVideoS.onClick.AddListener(OnClickCloseVideo);
        openVideoS.onClick.AddListener(OnClickOpenVideo);

        refershCoin.onClick.AddListener(RequestCoin);
        refershCoinS.onClick.AddListener(RequestCoin);
        ButtonConbet.onClick.AddListener(ConfirmAllBet);
        ButtonConbetS.onClick.AddListener(ConfirmAllBet);
    }


    /// <summary>
    /// Requests the balance as command 14. The reply reaches RefreshBalance through OnProcess,
    /// which closes the waiting UI.
    /// </summary>
    public void RequestCoin()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.WaitingUI, false);
        LotteryProto.SC_SUBS_REFRESH_BALANCE js = new LotteryProto.SC_SUBS_REFRESH_BALANCE();
        string jstr = JsonUtility.ToJson(js);
        JokerPokerHandle.Send("40", 14, jstr);
    }

    /// <summary>
    /// Hides both video objects, but pauses only the stream of the active layout.
    /// </summary>
    void OnClickCloseVideo()
    {
        videoObj.SetActive(false);
        videoObjS.SetActive(false);
        if(PlayerPrefs.GetInt("Screen") == 1)
        {
            m_LiveStream.OnApplicationPause(true);
        }
        else
        {
            m_LiveStreamS.OnApplicationPause(true);
        }
    }

    void OnClickOpenVideo()
    {
        videoObj.SetActive(true);
        videoObjS.SetActive(true);
    }

    public int MyGetCurLogicSeq()
    {
        return mLogicSeq;
    }

    /// <summary>
    /// Click handler for the vertical mask, added in MyStart. It hides the mask, then closes or
    /// reopens the page keys depending on btnData.
    /// </summary>
    public void ReturnBtnConfirmOn()
    {
        imageMaskS.gameObject.SetActive(false);
        if ((int)btnData == 0)
        {
            allGame[currentItem].GetComponent<GameIDManager>().CloseKeysEvent();

        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().ShowKeysEvent();
        }
    }

    /// <summary>
    /// Two passes: commands 1 and 14 are checked against logicSeq first, and a failed check drops
    /// the packet. Command 12 (back to lobby) skips the check. Unknown commands are ignored. data
    /// must be a LotteryGamePacket or the cast throws.
    /// </summary>
    void OnProcess(int cmd, object data)
    {
        LotteryGamePacket packet = (LotteryGamePacket)data;
        bool needRevert = false;
        Debug.Log("显示当前的CMD" + packet.cmd);
        switch (packet.cmd)
        {
            case 1:
                needRevert = ProcessNeedRevertGame(packet.sendBet.logicSeq);
                break;
            case 12:
                break;
            case 14:
                needRevert = ProcessNeedRevertGame(packet.refreshBalance.logicSeq);
                break;
        }
        if (needRevert)
        {
            return;
        }
        switch (packet.cmd)
        {
            case 1:
                OnProcessSendBet(packet.sendBet);
                break;
            case 12:
                OnProcessBackLobby(packet.backLobby);
                break;
            case 14:
                RefreshBalance(packet.refreshBalance);
                break;
        }
    }

    /// <summary>
    /// Removes the global handlers only when the notifier already exists, then the mask listeners
    /// added in MyStart.
    /// </summary>
    void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game40Revert, OnRevertGame);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game40Message, OnProcess);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game40Reconnect, MonoBehInit_OnDestroy);
        }

        imageMask.GetComponent<Button>().onClick.RemoveListener(ShowKeysClick);
        imageMaskS.GetComponent<Button>().onClick.RemoveListener(ReturnBtnConfirmOn);

        m_LiveStream = null;
        m_LiveStreamS = null;
    }

    /// <summary>
    /// Runs after a successful bet. After three seconds it hides the masks and rotary, clears the
    /// page at the current currentItem and opens the bet details with the server reply.
    /// </summary>
    IEnumerator OpenNext(LotteryProto.SC_SUBS_SEND_BET value)
    {
        yield return new WaitForSeconds(3);
        imageMask.gameObject.SetActive(false);
        imageMaskS.gameObject.SetActive(false);
        rotary.SetActive(false);
        rotary.GetComponent<UISpriteAnimation>().Stop();
        rotaryS.SetActive(false);
        rotaryS.GetComponent<UISpriteAnimation>().Stop();
        allGame[currentItem].GetComponent<GameIDManager>().ClearPage();

        GameObject winBetDetail = UIManager.OpenUI(UIManager.LotteryDetailsUI, false);
        if (winBetDetail != null)
        {
            UILotteryDetailsPage betDetailsPage = winBetDetail.GetComponent<UILotteryDetailsPage>();
            if (betDetailsPage != null)
            {
                betDetailsPage.UpdateBetPage(value);
            }
        }
    }
}
