/*
 * Runs a two-option bet panel. AllCoinTime or JoyToGGL fill both odds labels from UIGame40Root. A
 * click selects an option, or deselects it if it is already selected. Selecting records the
 * button, parses its label into odds, sets betType to 0x259 plus the index and shows the root's
 * shared buttons; the getters return these values. back, resetBtn, btnClear and reset clear the
 * selection, and listeners exist only between OnEnable and OnDisable.
 */
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

public class Game16Item3 : MonoBehaviour, IJoyBtn
{
    [SerializeField]
    private Button[] toogleType;

    [SerializeField]
    private Text[] oddsT;
    private int curItemId;
    private GameObject curBtn;
    private int betType;
    private float odds;
    /// <summary>
    /// Index of the selected option (0 or 1), or -1 when none. Because it holds the index itself, a
    /// repeat click is found by comparing it with the clicked index.
    /// </summary>
    private int typeLast = -1;

    public void btnClear()
    {
        this.betType = 0;
        // typeLast is reset even when no button is recorded, so this always ends with betType 0
        // and typeLast -1.
        this.typeLast = -1;
        if (this.curBtn != null)
        {
            this.curBtn.transform.Find("Image").gameObject.SetActive(false);
            this.curBtn = null;
        }
    }

    public void resetBtn()
    {
        // Hides the root's shared buttons first, then btnClear drops the local selection.
        UIGame40Root.Instance().hideAllBtnUp();
        this.betType = 0;
        this.btnClear();
    }

    public void back()
    {
        UIGame40Root.Instance().hideAllBtnUp();
        this.betType = 0;
        this.btnClear();
    }

    public void addJoy(int id)
    {
        this.curItemId = id;
    }

    public void setItemId(int id)
    {
        this.curItemId = id;
    }

    public float getBetOdd()
    {
        return this.odds;
    }

    private void initBtnClick()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            int j = i;
            this.toogleType[i].onClick.AddListener(delegate {
                this.ToogleClick(j);
            });
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            // Removes the listeners that OnEnable added, so each enable starts with one listener
            // per button.
            this.toogleType[i].onClick.RemoveAllListeners();
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            // Per-iteration copy of the index, so each button's listener passes its own position.
            int j = i;
            this.toogleType[i].onClick.AddListener(delegate {
                ToogleClick(j);
            });
        }
    }

    private void removeBtnClick()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            this.toogleType[i].onClick.RemoveAllListeners();
        }
    }

    public void reset()
    {
        this.betType = 0;
        this.typeLast = -1;
        if (this.curBtn != null)
        {
            this.curBtn.transform.Find("Image").gameObject.SetActive(false);
            this.curBtn = null;
        }
    }

    private void resetState()
    {
    }

    private void showHight(int type)
    {
        // Same selection logic as ToogleClick, where the steps are described.
        for (int i = 0; i < 2; i++)
        {
            if (type == i)
            {
                if (this.typeLast == type)
                {
                    this.typeLast = -1;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.Instance().hideAllBtnUp();
                    this.betType = 0;
                    this.odds = 0f;
                }
                else
                {
                    this.typeLast = type;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(true);
                    this.curBtn = this.toogleType[type].gameObject;
                    this.betType = 0x259 + this.typeLast;
                    this.odds = float.Parse(this.oddsT[type].text.Substring(0, this.oddsT[type].text.Length));
                    UIGame40Root.Instance().showAllBtnUp();
                    UIGame40Root.Instance().InitFuncBtnData(this.curItemId);
                    UIGame40Root.Instance().refreshOddTxt();
                }
            }
            else
            {
                this.toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    public float getOdds()
    {
        return this.odds;
    }

    public int getBetType()
    {
        return this.betType;
    }

    public int getBetType1()
    {
        return this.betType;
    }

    public void AllCoinTime(oneRoom a)
    {
        // Label 0 shows the odds for id 0x259 (601) and label 1 for 0x25A (602). These are the ids
        // ToogleClick assigns as betType for those indices.
        int num = UIGame40Root.Instance().GetBetOdds(0x259, 8).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[0], num);
        num = UIGame40Root.Instance().GetBetOdds(0x25a, 8).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[1], num);
    }

    public void JoyToGGL(oneRoom a)
    {
        // Same label refresh as AllCoinTime; the room argument is not read.
        int num = UIGame40Root.Instance().GetBetOdds(0x259, 8).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[0], num);
        num = UIGame40Root.Instance().GetBetOdds(0x25a, 8).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[1], num);
    }

    private void Start()
    {
    }

    private void ToogleClick(int type)
    {
        // Runs exactly two iterations, so both arrays need at least two entries. The button that
        // was not clicked always loses its highlight.
        for (int i = 0; i < 2; i++)
        {
            if (type == i)
            {
                // A second click on the selected index deselects it. odds and betType go to 0,
                // while curBtn keeps the old button for btnClear to switch off.
                if (this.typeLast == type)
                {
                    this.typeLast = -1;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.Instance().hideAllBtnUp();
                    this.betType = 0;
                    this.odds = 0f;
                }
                else
                {
                    this.typeLast = type;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(true);
                    this.curBtn = this.toogleType[type].gameObject;
                    // Example: clicking index 1 gives 0x259 + 1 = 602.
                    this.betType = 0x259 + this.typeLast;
                    // The whole label text is parsed, and float.Parse throws if it is empty or not
                    // a number.
                    this.odds = float.Parse(this.oddsT[type].text.Substring(0, this.oddsT[type].text.Length));
                    UIGame40Root.Instance().showAllBtnUp();
                    UIGame40Root.Instance().InitFuncBtnData(this.curItemId);
                    // betType and odds are already set when the root's shared buttons are shown
                    // and refreshed.
                    UIGame40Root.Instance().refreshOddTxt();
                }
            }
            else
            {
                this.toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }
}
