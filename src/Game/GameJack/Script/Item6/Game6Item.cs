/*
 * Manages one betting row in a number-bet panel: it keeps the stake the player types, multiplies
 * it, applies a discount and shows the discount and subtotal texts. Keypad input reaches
 * FuncBtnClick, directly or through InputBetNumber; each key edits the digit string curBet and
 * then refreshes the bet button and the amount texts. Clicking the row's bet button tells
 * UIGame40Root that this row is selected and passes it the row id. While no stake is typed, a hint
 * text flashes. Other code sets the multiplier and discount and later reads the stake, discount,
 * subtotal and an oneBet record.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Game6Item : MonoBehaviour
{
    [SerializeField] private Text numsTit;
    [SerializeField] private Text numsBtn;
    [SerializeField] private Text txtOdds;
    [SerializeField] private Text txtDiscount;
    [SerializeField] private Text txtSubtotal;
    [SerializeField] private Button payBet;
    [HideInInspector] public int curItemId;

    /// <summary>
    /// Stake digits as typed. Empty means no stake. FuncBtnClick never lets the string start with 0
    /// and caps its length at the root's betCount.
    /// </summary>
    private string curBet = string.Empty;
    private int curLuckNum;
    /// <summary>
    /// Raw discount value, always divided by 10000 before use: 500 gives a factor of 0.05.
    /// </summary>
    private float curDisNum;
    /// <summary>
    /// Multiplier applied to the typed stake; it is set by SetOdda or SetOddul.
    /// </summary>
    private int multiple;
    private int targetLuckNum = 9;
    private string numType = string.Empty;
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();
    /// <summary>
    /// Shows TextS for 0.7s, hides it for 0.7s, then restarts itself by name, so the flash repeats
    /// until StopCoroutine("LoopFlash") is called.
    /// </summary>
    private IEnumerator LoopFlash()
    {
        payBet.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }
    /// <summary>
    /// Clears the button highlight and digits, restores the hint and amount placeholders, and
    /// resets the stake. UnSelects does the same.
    /// </summary>
    public void UnSelect()
    {
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        UnselectBet();

        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = string.Empty;
    }
    void Start()
    {
    }
    /// <summary>
    /// Marks this row as the bet target in UIGame40Root, highlights the button, then shows the
    /// typed digits or starts the flashing prompt if none are typed.
    /// </summary>
    void OnBetClick()
    {
        UIGame40Root.Instance().btnData = UIGame40Root.numBet.bet;
        UIGame40Root.Instance().NormalBtuuton();
        UIGame40Root.Instance().SelectBetBtnCB();
        UIGame40Root.Instance().InitFuncBtnData(curItemId);
        payBet.transform.Find("ImageBg").gameObject.SetActive(true);
        payBet.transform.Find("Texth").gameObject.SetActive(false);

        if (curBet != string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Stops the flash and drops the highlight. The hint Texth comes back only when no stake is
    /// typed. UnTouchSelect is identical.
    /// </summary>
    public void Select()
    {
        StopCoroutine("LoopFlash");
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The listener added here is removed in OnDisable, so disabling and enabling the row does not
    /// register OnBetClick twice.
    /// </summary>
    void OnEnable()
    {
 
        payBet.onClick.AddListener(OnBetClick);
     
    }
    public void SetOdds(int pa)
    {

        WriteAllCoinData.SetStringToTextShow(txtOdds, pa);
        txtOdds.GetComponent<Text>().enabled = true;
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
    }
    /// <summary>
    /// Discount amount on the stake, the same formula as GetCurDisconut: stake "20", multiple 5,
    /// curDisNum 500 gives 100 * 0.05 = 5. It needs a non-empty curBet, because int.Parse throws on
    /// an empty string.
    /// </summary>
    public long GetSingleBet()
    {
        return ((long) ((int.Parse(curBet) * multiple) * (curDisNum / 10000)));
    }
    public long GetSubtotal()
    {
        return GetEveryCoinCB();
    }
    public void SetOddul(int pac)
    {
        multiple = pac;
    }

    /// <summary>
    /// The button shows the raw id and the title shows id + 1: id 0 gives "0" and "1.".
    /// </summary>
    public void SetBeginNumber(int pad)
    {
        curItemId = pad;
        numsBtn.text = pad.ToString();
        numsTit.text = curItemId + 1 + ".";
    }
    public void SetOdda(int a)
    {
        multiple = a;
    }

    public void UnTouchSelect()
    {
        StopCoroutine("LoopFlash");
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Computes gross = num * multiple, then discount = gross * dis / 10000, and shows gross minus
    /// discount as the subtotal. For num 20, multiple 5 and dis 500: discount 5, subtotal 95, with
    /// casts to int truncating fractions. A zero num hides both amounts and shows their
    /// placeholders instead.
    /// </summary>
    void RefreshNumsText(float dis, int num)
    {
        txtSubtotal.text = NumberFormat.CoinFormat((int) (num * multiple - (num * multiple * (dis / 10000))));
        txtDiscount.text = NumberFormat.CoinFormat((int) (num * multiple * (dis / 10000)));
        if (num == 0)
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }
    /// <summary>
    /// Keeps only disc_normal and does not redraw the texts; the next keypad input uses the new
    /// value. GetDiscount is identical.
    /// </summary>
    public void GetCurDiscount(LotteryProto.roomDisc dis)
    {

        curDisNum = dis.disc_normal;
    }
    public void UnSelects()
    {
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        UnselectBet();

        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = string.Empty;
    }

    /// <summary>
    /// Hides the discount and subtotal texts and shows their placeholders. UnselectBet is
    /// identical.
    /// </summary>
    public void UnselectBets()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }
    public void GetDiscount(LotteryProto.roomDisc dis)
    {
        curDisNum = dis.disc_normal;
    }
    public void SetItemNumber(int pae)
    {
        curItemId = pae;

        numsBtn.text = pae.ToString();
        numsTit.text = curItemId + 1 + ".";
    }
    public int GetBeiginNumber()
    {
        return curItemId;
    }
    public void ShowOdds(int paf)
    {
        WriteAllCoinData.SetStringToTextShow(txtOdds, paf);
        txtOdds.GetComponent<Text>().enabled = true;
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
    }
    /// <summary>
    /// Builds the bet record. roomType is curGameId when it is 4 or more, otherwise the root's
    /// speace4D. betJetton is the undiscounted stake. GetNoCoinData is identical, and both need a
    /// non-empty curBet.
    /// </summary>
    public LotteryProto.oneBet OnBetGetNoCoinData()
    {
        LotteryProto.oneBet ob = new LotteryProto.oneBet();
        ob.countryType = UIGame40Root.Instance().curCountryId;
        if (UIGame40Root.Instance().curGameId >= 4)
        {
            ob.roomType = UIGame40Root.Instance().curGameId;
        }
        else
        {
            ob.roomType = UIGame40Root.Instance().speace4D;
        }
        ob.betType = 201;
        ob.betNumber = curItemId.ToString();
        // long.Parse makes the multiplication happen in long, whereas the int.Parse paths multiply
        // in int.
        ob.betJetton = long.Parse(curBet) * multiple;
        return ob;
    }
    /// <summary>
    /// Undiscounted stake, or 0 when nothing is typed, so this is the only amount getter that
    /// accepts an empty curBet.
    /// </summary>
    public int GetCurCion()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
            return int.Parse(curBet) * multiple;
    }
    /// <summary>
    /// Discounted subtotal, matching txtSubtotal: a stake of 20, multiple 5 and curDisNum 500 gives
    /// 100 - 5 = 95.
    /// </summary>
    public long GetEveryCoinCB()
    {
        return ((long) ((int.Parse(curBet) * multiple) - (int.Parse(curBet) * multiple * (curDisNum / 10000f))));

    }
    public LotteryProto.oneBet GetNoCoinData()
    {
        LotteryProto.oneBet ob = new LotteryProto.oneBet();
        ob.countryType = UIGame40Root.Instance().curCountryId;
        if (UIGame40Root.Instance().curGameId >= 4)
        {
            ob.roomType = UIGame40Root.Instance().curGameId;
        }
        else
        {
            ob.roomType = UIGame40Root.Instance().speace4D;
        }
        ob.betType = 201;
        ob.betNumber = curItemId.ToString();
        ob.betJetton = long.Parse(curBet) * multiple;
        return ob;


    }
    public void UnselectBet()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }
    public int GetBeginNumber()
    {
        return curItemId;
    }
    public int GetCurCoin()
    {
        return GetCurCion();
    }
    public void InputBetNumber(int num)
    {
        FuncBtnClick(num);
    }


    /// <summary>
    /// -1 works as backspace and does nothing on an empty string. Other values are appended as
    /// digits. A leading 0 is ignored, and input stops at betCount characters: with betCount 3,
    /// "12" plus 5 gives "125", and a further 7 is dropped.
    /// </summary>
    public void FuncBtnClick(int pag)
    {
        if (pag == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty)
            {
                if (pag != 0 && curBet.Length < UIGame40Root.Instance().betCount)
                {
                    curBet += pag;
                }
            }
            else
            {
                if (curBet.Length < UIGame40Root.Instance().betCount)
                {
                    curBet += pag;
                }
            }
        }

        // After every key, a non-empty stake stops the flash, redraws the amounts and shows the
        // digits. An empty stake hides the digits, restarts the flashing prompt and resets the
        // amounts to placeholders.
        if (curBet != string.Empty)
        {
            StopCoroutine("LoopFlash");
            RefreshNumsText(curDisNum, int.Parse(curBet));
            payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            RefreshNumsText(0, 0);
        }
    }
    public long GetCurDisconut()
    {

        return ((long) ((int.Parse(curBet) * multiple) * (curDisNum / 10000f)));
    }
    void OnDisable()
    {
        payBet.onClick.RemoveListener(OnBetClick);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
