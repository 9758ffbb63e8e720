/*
 * Runs a three-option bet panel that repeats per row. getHome or JoyToScene store the row number
 * in itemId and fill the three odds labels from ids derived from it. A click selects an option, or
 * deselects it if it is already selected. Selecting highlights the button, parses its label into
 * odds, sets betType from itemId and the index, and then shows and refreshes UIGame40Root's shared
 * buttons for curItemId. back and resetBtn hide those buttons and call JoyReset, and reset clears
 * the same local state. Listeners live between OnEnable and OnDisable.
 */
using LotteryProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game16Item5 : MonoBehaviour, IJoyBtn
{
    [SerializeField]
    private Button[] toogleType;

    [SerializeField]
    private Text[] oddsT;
    /// <summary>
    /// Given by addJoy or setItemId and passed to InitFuncBtnData. It is not the row number used in
    /// the bet id.
    /// </summary>
    private int curItemId;
    private GameObject curBtn;
    private int betType;
    /// <summary>
    /// Row number set by getHome or JoyToScene. It is 0 until one of them runs, so earlier clicks
    /// build ids for row 0.
    /// </summary>
    private int itemId;
    private float odds;
    /// <summary>
    /// Selected index (0 to 2), or -1 when none; a click on the index it holds deselects.
    /// </summary>
    private int typeLast = -1;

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

    private void resetState()
    {
    }

    private void initBtnClick()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            int j = i;
            // Per-iteration copy of the index, so each listener passes its own button's position
            // rather than the loop's final value.
            this.toogleType[i].onClick.AddListener(delegate {
                this.ToogleClick(j);
            });
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            int j = i;
            // Same capture as initBtnClick. OnDisable removes these listeners, so enable cycles do
            // not stack them.
            this.toogleType[i].onClick.AddListener(delegate {
                ToogleClick(j);
            });
        }
    }

    private void showHight(int type)
    {
        // Same selection logic as ToogleClick, where the steps are described.
        for (int i = 0; i < 3; i++)
        {
            if (type == i)
            {
                if (this.typeLast == type)
                {
                    this.typeLast = -1;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(false);
                    this.betType = 0;
                    this.odds = 0f;
                    UIGame40Root.Instance().hideAllBtnUp();
                }
                else
                {
                    this.typeLast = type;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(true);
                    this.curBtn = this.toogleType[type].gameObject;
                    this.betType = (this.itemId * 3) + (0x3e9 + this.typeLast);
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

    public int getBetType()
    {
        return this.betType;
    }

    public void AllCoinTime(oneRoom a)
    {
    }

    public void getHome(List<roomOdds> a, int i)
    {
        this.itemId = i;
        // Each row owns three consecutive ids from 0x3E9 (1001): row i uses 1001 + 3i through 1003
        // + 3i. For example, row 2 gets 1007, 1008 and 1009.
        int num = UIGame40Root.Instance().GetBetOdds((i * 3) + 0x3e9, 12).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[0], num);
        num = UIGame40Root.Instance().GetBetOdds((i * 3) + 0x3ea, 12).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[1], num);
        num = UIGame40Root.Instance().GetBetOdds((i * 3) + 0x3eb, 12).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[2], num);
    }

    public float getOdds()
    {
        return this.odds;
    }

    public void JoyTime(oneRoom a)
    {
    }

    public void JoyToScene(List<roomOdds> a, int b)
    {
        // Same as getHome, with b as the row number; the list argument is not read.
        this.itemId = b;
        int num = UIGame40Root.Instance().GetBetOdds((b * 3) + 0x3e9, 12).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[0], num);
        num = UIGame40Root.Instance().GetBetOdds((b * 3) + 0x3ea, 12).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[1], num);
        num = UIGame40Root.Instance().GetBetOdds((b * 3) + 0x3eb, 12).odds;
        WriteAllCoinData.SetStringToTextShow(this.oddsT[2], num);
    }

    public void JoyReset()
    {
        // betType is zeroed either way, but typeLast and the highlight are cleared only when a
        // button is recorded.
        this.betType = 0;
        if (this.curBtn != null)
        {
            this.curBtn.transform.Find("Image").gameObject.SetActive(false);
            this.curBtn = null;
            this.typeLast = -1;
        }
    }

    public void reset()
    {
        // Same steps as JoyReset.
        this.betType = 0;
        if (this.curBtn != null)
        {
            this.curBtn.transform.Find("Image").gameObject.SetActive(false);
            this.curBtn = null;
            this.typeLast = -1;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            // Removes the click listeners that OnEnable added.
            this.toogleType[i].onClick.RemoveAllListeners();
        }
    }

    private void removeBtnClick()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            this.toogleType[i].onClick.RemoveAllListeners();
        }
    }

    public int getBetType1()
    {
        return this.betType;
    }

    public void back()
    {
        // Hides the root's shared buttons, then JoyReset clears the local selection.
        UIGame40Root.Instance().hideAllBtnUp();
        this.betType = 0;
        this.JoyReset();
    }

    public void resetBtn()
    {
        UIGame40Root.Instance().hideAllBtnUp();
        this.betType = 0;
        this.JoyReset();
    }

    private void Start()
    {
    }

    private void ToogleClick(int type)
    {
        // Runs exactly three iterations, so both arrays need at least three entries. The two
        // buttons that were not clicked always lose their highlight.
        for (int i = 0; i < 3; i++)
        {
            if (type == i)
            {
                // A second click on the selected index deselects it. odds and betType go to 0 and
                // curBtn keeps the old button.
                if (this.typeLast == type)
                {
                    this.typeLast = -1;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(false);
                    this.betType = 0;
                    this.odds = 0f;
                    UIGame40Root.Instance().hideAllBtnUp();
                }
                else
                {
                    this.typeLast = type;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(true);
                    this.curBtn = this.toogleType[type].gameObject;
                    // Example: itemId 2 and index 2 give 6 + 1001 + 2 = 1009, the id whose odds
                    // getHome placed in oddsT[2].
                    this.betType = (this.itemId * 3) + (0x3e9 + this.typeLast);
                    // The whole label text is parsed, and float.Parse throws if it is empty or not
                    // a number.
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
}
