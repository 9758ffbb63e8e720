/*
 * Drives one Unity UI row showing a placed two-digit lottery bet: its position label, stake, odds,
 * discount, subtotal, and which two of four digit slots hold the chosen number. A caller fills the
 * row through workNumbInit or workDataInit, passing an id, a stake string, the number string, a
 * position type and the room data. Both methods build a bet-type code, show the normal odds and
 * fees via SetNormalOddsData, then let any matching special-odds entry overwrite the odds text.
 * The clear button is hooked in OnEnable and unhooked in OnDisable, and it reports the row's id
 * back through the clearD delegate.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core.Enums;

public class Game4Item : MonoBehaviour {

    int index = -1;
    int[] numBet = new int[] { -1, -1, -1, -1 };
    [SerializeField]
    UnityEngine.UI.Button[] numsBtn;
    [SerializeField]
    UnityEngine.UI.Text txtType;
    [SerializeField]
    UnityEngine.UI.Text txtOdds;
    [SerializeField]
    UnityEngine.UI.Text txtDiscount;
    [SerializeField]
    UnityEngine.UI.Text txtSubtotal;
    [SerializeField]
    UnityEngine.UI.Button payBet;
    [SerializeField]
    UnityEngine.UI.Button btnClear;

    [HideInInspector]
    public int curItemId;
    //当前倍率
    private int multiple;

    #region Cache
    /// <summary>
    /// Stake as a string; SetNormalOddsData parses it with long.Parse, so it must be an integer
    /// string or the parse throws.
    /// </summary>
    string curBet = string.Empty;
    #endregion

    private bool openFlash;

    #region Cache
    public delegate void AddData(int id);
    /// <summary>
    /// Must be assigned by the owner before the clear button is pressed, since the handlers invoke
    /// it without a null check.
    /// </summary>
    public AddData clearD;
    GameObject curBtn;
    int curLuckNum;
    int targetLuckNum = 9;
    string numType = string.Empty;
    #endregion

    // Use this for initialization
    void Start() {

    }

    private void OnEnable() {
        // Adding here and removing in OnDisable keeps exactly one handler attached across disable
        // and enable cycles, so one click never fires clearD twice.
        btnClear.onClick.AddListener(Event_btnClear_onClick);
    }

    private void OnDisable() {
        btnClear.onClick.RemoveListener(Event_btnClear_onClick);
    }



    // Update is called once per frame
    void Update() {

    }

    #region NewSpecialMethod
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="id">当前的标记Id</param>
    /// <param name="bet">当前金额</param>
    /// <param name="number">当前的号码</param>
    /// <param name="type">0为前二，1为中二，2为后二</param>
    public void workNumbInit(int id, string bet, string number, int type, LotteryProto.oneRoom oneCullentRoomData) {

        curItemId = id;

        multiple = oneCullentRoomData.multiple;

        Debug.Log("当前ID为: " + (id + 1) + " 当前数字为：" + number);

        // A stored Screen value of 1 moves the type label to its wide-screen position; any other
        // value leaves the layout as it is.
        if (PlayerPrefs.GetInt("Screen") == 1) {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 16);// set wide screen pos
        }

        txtType.transform.Find("TYPEM").gameObject.SetActive(true);

        txtType.text = "2D";

        // Stored before SetNormalOddsData runs, because that method reads curBet to compute the
        // discount and subtotal.
        curBet = bet;

        payBet.transform.Find("TextNum").GetComponent<UnityEngine.UI.Text>().text = bet.ToString();



        // The bet-type code is 20 when speace4D is 2, plus 3, 4 or 5 for the front, middle or rear
        // position; for example, speace4D 2 with type 1 gives 24, otherwise type 1 gives 4. An
        // unknown type only logs an error and leaves the code at 0 or 20.
        int modeOdds = 0;
        if (UIGame40Root.Instance().speace4D == 2) {
            modeOdds += 20;
        }

        switch (type) {
            case 0:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_FRONT);//"前二";
                modeOdds += 3;
                break;
            case 1:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_MIDDLE1);//"中二";
                modeOdds += 4;
                break;
            case 2:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_REAR); //"后二";
                modeOdds += 5;
                break;
            default:
                Debug.LogError("当前选择的类型不对");
                break;
        }

        SetNormalOddsData(oneCullentRoomData, modeOdds);


        //查看特殊赔率，未检测到有叠加赔率的情况，所以默认只会有一个赔率出现
        for (int i = 0; i < oneCullentRoomData.specailOdds.Length; i++) {
            if (oneCullentRoomData.specailOdds[i].betType == modeOdds) {
                for (int j = 0; j < oneCullentRoomData.specailOdds[i].detail.Length; j++) {
                    if (oneCullentRoomData.specailOdds[i].detail[j].specalNum == number) {
                        WriteAllCoinData.SetStringToTextShow(txtOdds, oneCullentRoomData.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                break;
            }
        }



        //设置特殊玩法
        //设置火星号码显示
        GetExpectedOddsForMarsBeanData(oneCullentRoomData, modeOdds, number, txtOdds);

        //设置SpecialText赔率显示
        if (modeOdds == 21) {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);

           GetExpectedOddsForMarsBeanData(oneCullentRoomData, 28, number, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
           GetExpectedOddsForMarsBeanData(oneCullentRoomData, 29, number, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());

        } else if (modeOdds == 22) {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);

            GetExpectedOddsForMarsBeanData(oneCullentRoomData, 26, number, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            GetExpectedOddsForMarsBeanData(oneCullentRoomData, 27, number, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }

        // All four slots are hidden first, so digits left from an earlier fill of this row do not
        // stay visible.
        for (int i = 0; i < 4; i++) {
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
        }

        // The type shifts the two-slot window: type 0 uses slots 0 and 1, type 1 uses 1 and 2,
        // type 2 uses 2 and 3. The number needs at least two characters, and a type outside 0 to 2
        // would index past the slot array.
        for (int i = 0; i < 2; i++) {
            numsBtn[i + type].transform.Find("TextNum").GetComponent<Text>().text = number[i].ToString();
            numsBtn[i + type].transform.Find("TextNum").gameObject.SetActive(true);
        }
    }



    #endregion

    #region OldInitMethod
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="id">当前的标记Id</param>
    /// <param name="bet">当前金额</param>
    /// <param name="number">当前的号码</param>
    /// <param name="type">0为前二，1为中二，2为后二</param>
    public void workDataInit(int id, string bet, string number, int type, LotteryProto.oneRoom oneCullentRoomData) {

        // Does the same steps as workNumbInit, so a change to one usually has to be mirrored in
        // the other.
        curItemId = id;

        multiple = oneCullentRoomData.multiple;

        Debug.Log("当前ID为: " + (id + 1) + " 当前数字为：" + number);

        if (PlayerPrefs.GetInt("Screen") == 1) {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 16);// set wide screen pos
        }

        txtType.transform.Find("TYPEM").gameObject.SetActive(true);

        txtType.text = "2D";

        curBet = bet;

        payBet.transform.Find("TextNum").GetComponent<UnityEngine.UI.Text>().text = bet.ToString();

        int modeOdds = 0;

        if (UIGame40Root.Instance().speace4D == 2) {
            modeOdds += 20;
        }

        switch (type) {
            case 0:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_FRONT);//"前二";
                modeOdds += 3;
                break;
            case 1:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_MIDDLE1);//"中二";
                modeOdds += 4;
                break;
            case 2:
                txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_REAR); //"后二";
                modeOdds += 5;
                break;
            default:
                Debug.LogError("当前选择的类型不对");
                break;
        }

        SetNormalOddsData(oneCullentRoomData, modeOdds);


        //查看特殊赔率，未检测到有叠加赔率的情况，所以默认只会有一个赔率出现
        for (int i = 0; i < oneCullentRoomData.specailOdds.Length; i++) {
            if (oneCullentRoomData.specailOdds[i].betType == modeOdds) {
                for (int j = 0; j < oneCullentRoomData.specailOdds[i].detail.Length; j++) {
                    if (oneCullentRoomData.specailOdds[i].detail[j].specalNum == number) {
                        WriteAllCoinData.SetStringToTextShow(txtOdds, oneCullentRoomData.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                break;
            }
        }



        //设置特殊玩法
        //设置火星号码显示
        GetExpectedOddsForMarsBeanData(oneCullentRoomData, modeOdds, number, txtOdds);

        //设置SpecialText赔率显示
        if (modeOdds == 21) {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);

            GetExpectedOddsForMarsBeanData(oneCullentRoomData, 28, number, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            GetExpectedOddsForMarsBeanData(oneCullentRoomData, 29, number, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());

        } else if (modeOdds == 22) {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);

            GetExpectedOddsForMarsBeanData(oneCullentRoomData, 26, number, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            GetExpectedOddsForMarsBeanData(oneCullentRoomData, 27, number, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }

        for (int i = 0; i < 4; i++) {
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
        }

        for (int i = 0; i < 2; i++) {
            numsBtn[i + type].transform.Find("TextNum").GetComponent<Text>().text = number[i].ToString();
            numsBtn[i + type].transform.Find("TextNum").gameObject.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Finds the first normal-odds entry for the bet-type code and shows its odds. The discount is
    /// stake times multiple times disc_2d divided by 10000, and the subtotal is the remainder; for
    /// example, stake 100, multiple 2 and disc_2d 500 give a discount of 10 and a subtotal of 190.
    /// Float results are truncated by the long cast, and if no entry matches, the three texts keep
    /// their previous contents.
    /// </summary>
    void SetNormalOddsData(LotteryProto.oneRoom oneCullentRoomData, int modeOdds) {
        for (int i = 0; i < oneCullentRoomData.odds.Length; i++) {
            if (oneCullentRoomData.odds[i].betType == modeOdds) {
                Debug.Log("当前我的钱为 ：" + curBet + " 当前的DISC ：" + oneCullentRoomData.disc.disc_2d);

                WriteAllCoinData.SetStringToTextShow(txtOdds, oneCullentRoomData.odds[i].odds);//正常赔率(已换算)

                txtDiscount.text = NumberFormat.CoinFormat((long)(long.Parse(curBet) * oneCullentRoomData.multiple * (oneCullentRoomData.disc.disc_2d / 10000f)));

                txtSubtotal.text = NumberFormat.CoinFormat((long)(long.Parse(curBet) * oneCullentRoomData.multiple * (1f - oneCullentRoomData.disc.disc_2d / 10000f)));
                break;
            }
        }
    }

    /// <summary>
    /// Writes the odds of the first detail whose specalNum equals the given number string,
    /// searching only the first special group with the given bet type. When nothing matches, the
    /// target text is left unchanged.
    /// </summary>
    void GetExpectedOddsForMarsBeanData(LotteryProto.oneRoom oneCullentRoomData, int _beanType, string numType, Text _text) {
        //查看特殊赔率，未检测到有叠加赔率的情况，所以默认只会有一个赔率出现
        for (int i = 0; i < oneCullentRoomData.specailOdds.Length; i++) {
            if (oneCullentRoomData.specailOdds[i].betType == _beanType) {
                for (int j = 0; j < oneCullentRoomData.specailOdds[i].detail.Length; j++) {
                    if (oneCullentRoomData.specailOdds[i].detail[j].specalNum == numType) {
                        WriteAllCoinData.SetStringToTextShow(_text, oneCullentRoomData.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Invokes clearD with this row's id; the row does nothing else itself and leaves removal to
    /// the delegate's owner.
    /// </summary>
    void Event_btnClear_onClick() {
        clearD(curItemId);
    }

    /// <summary>
    /// Makes the same clearD call as the clear button handler, keyed by this row's id.
    /// </summary>
    void Event_clearCurNum() {
        clearD(curItemId);
    }

}
