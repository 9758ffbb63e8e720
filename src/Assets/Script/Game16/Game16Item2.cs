/*
 * Runs a panel of four toggle buttons for one bet group. AllCoinTime or JoyToGGL fill the four
 * odds labels from UIGame40Root. A click on an option highlights it, reads its label into odds and
 * derives betType, and a second click on the same option clears them again. The selection is held
 * in curBtn, typeLast, betType and odds, which the getters return and which back, resetBtn,
 * btnClear and reset clear. Click listeners are attached in OnEnable and removed in OnDisable, so
 * ToogleClick only runs while the object is enabled.
 */
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

public class Game16Item2 : MonoBehaviour, IJoyBtn
{
    [SerializeField]
    private Button[] toogleType;

    [SerializeField]
    private Text[] oddsT;
    /// <summary>
    /// Id given through addJoy or setItemId; it is passed to InitFuncBtnData each time an option is
    /// selected.
    /// </summary>
    private int curItemId;
    /// <summary>
    /// Button of the highlighted option. Its child named Image is the highlight that btnClear and
    /// reset switch off.
    /// </summary>
    private GameObject curBtn;
    private int betType;
    private float odds;
    /// <summary>
    /// Holds the mapped code of the selected option (3, 4, 1 or 2, see ToogleClick), not its button
    /// index, and -1 when nothing is selected.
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

    public void AllCoinTime(oneRoom a)
    {
        // Each label gets the odds for the same id that ToogleClick later uses as betType for that
        // index. For example, oddsT[2] shows id 0x2BD (701), and selecting index 2 gives 700 + 1 =
        // 701.
        WriteAllCoinData.SetStringToTextShow(this.oddsT[2], UIGame40Root.Instance().GetBetOdds(0x2BD, 9).odds);
        WriteAllCoinData.SetStringToTextShow(this.oddsT[3], UIGame40Root.Instance().GetBetOdds(0x2BE, 9).odds);
        WriteAllCoinData.SetStringToTextShow(this.oddsT[0], UIGame40Root.Instance().GetBetOdds(0x2BF, 9).odds);
        WriteAllCoinData.SetStringToTextShow(this.oddsT[1], UIGame40Root.Instance().GetBetOdds(0x2C0, 9).odds);
    }

    public void back()
    {
        // Hides the root's shared buttons first, then btnClear drops the local selection.
        UIGame40Root.Instance().hideAllBtnUp();
        this.betType = 0;
        this.btnClear();
    }

    public void btnClear()
    {
        this.betType = 0;
        // betType is zeroed either way, but typeLast and the highlight are cleared only when a
        // button is recorded.
        if (this.curBtn != null)
        {
            this.curBtn.transform.Find("Image").gameObject.SetActive(false);
            this.curBtn = null;
            this.typeLast = -1;
        }
    }

    public int getBetType()
    {
        return this.betType;
    }

    public int getBetType1()
    {
        return this.betType;
    }

    public float getOdds()
    {
        return this.odds;
    }

    public float getBetOdd()
    {
        return this.odds;
    }

    private void initBtnClick()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            // Per-iteration copy of the index, so each listener captures its own value; capturing
            // i itself would hand every listener the final value of the loop variable.
            int j = i;
            this.toogleType[i].onClick.AddListener(delegate {
                this.ToogleClick(j);
            });
        }
    }

    public void JoyToGGL(oneRoom a)
    {
        // Same label refresh as AllCoinTime; the room argument is not read.
        WriteAllCoinData.SetStringToTextShow(this.oddsT[2], UIGame40Root.Instance().GetBetOdds(0x2BD, 9).odds);
        WriteAllCoinData.SetStringToTextShow(this.oddsT[3], UIGame40Root.Instance().GetBetOdds(0x2BE, 9).odds);
        WriteAllCoinData.SetStringToTextShow(this.oddsT[0], UIGame40Root.Instance().GetBetOdds(0x2BF, 9).odds);
        WriteAllCoinData.SetStringToTextShow(this.oddsT[1], UIGame40Root.Instance().GetBetOdds(0x2C0, 9).odds);
    }

    private void OnDisable()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            // RemoveAllListeners drops the listeners that OnEnable added, so enabling the object
            // again does not stack a second listener on each button.
            this.toogleType[i].onClick.RemoveAllListeners();
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < this.toogleType.Length; i++)
        {
            int j = i;
            this.toogleType[i].onClick.AddListener(delegate {
                this.ToogleClick(j);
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
        if (this.curBtn != null)
        {
            this.curBtn.transform.Find("Image").gameObject.SetActive(false);
            this.curBtn = null;
            this.typeLast = -1;
        }
    }

    public void resetBtn()
    {
        UIGame40Root.Instance().hideAllBtnUp();
        this.betType = 0;
        this.btnClear();
    }

    private void resetState()
    {
    }

    /// <summary>
    /// Same selection logic as ToogleClick, where the steps are described.
    /// </summary>
    private void showHight(int type)
    {
        for (int i = 0; i < 4; i++)
        {
            if (type == i)
            {
                if (this.typeLast != -1 && this.curBtn == this.toogleType[type].gameObject)
                {
                    this.typeLast = -1;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.Instance().hideAllBtnUp();
                    this.betType = 0;
                    this.odds = 0f;
                }
                else
                {
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(true);
                    this.curBtn = this.toogleType[type].gameObject;
                    this.odds = float.Parse(this.oddsT[type].text.Substring(0, this.oddsT[type].text.Length));
                    UIGame40Root.Instance().showAllBtnUp();
                    UIGame40Root.Instance().InitFuncBtnData(this.curItemId);
                    UIGame40Root.Instance().refreshOddTxt();
                    switch (type)
                    {
                        case 0:
                            this.typeLast = 3;
                            break;

                        case 1:
                            this.typeLast = 4;
                            break;

                        case 2:
                            this.typeLast = 1;
                            break;

                        case 3:
                            this.typeLast = 2;
                            break;
                    }
                    this.betType = 700 + this.typeLast;
                }
            }
            else
            {
                this.toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    private void Start()
    {
    }

    private void ToogleClick(int type)
    {
        // Runs over exactly four indices, so toogleType and oddsT need at least four entries. The
        // clicked index is toggled and the other three highlights are switched off.
        for (int i = 0; i < 4; i++)
        {
            if (type == i)
            {
                // typeLast holds a mapped code, not the index, so a repeat click is found by
                // comparing curBtn with the clicked button. A first selection, or a click on
                // another button, takes the else branch.
                if (this.typeLast != -1 && this.curBtn == this.toogleType[type].gameObject)
                {
                    this.typeLast = -1;
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.Instance().hideAllBtnUp();
                    this.betType = 0;
                    // Deselecting zeroes betType and odds but leaves curBtn set. With typeLast at
                    // -1, the next click on the same button selects it again.
                    this.odds = 0f;
                }
                else
                {
                    this.toogleType[type].transform.Find("Image").gameObject.SetActive(true);
                    this.curBtn = this.toogleType[type].gameObject;
                    // Substring(0, Length) keeps the whole label text, and float.Parse throws if
                    // that text is not a number.
                    this.odds = float.Parse(this.oddsT[type].text.Substring(0, this.oddsT[type].text.Length));
                    UIGame40Root.Instance().showAllBtnUp();
                    UIGame40Root.Instance().InitFuncBtnData(this.curItemId);
                    UIGame40Root.Instance().refreshOddTxt();
                    // Maps the index to a code: 0→3, 1→4, 2→1, 3→2, matching the ids AllCoinTime
                    // puts in the labels.
                    switch (type)
                    {
                        case 0:
                            this.typeLast = 3;
                            break;

                        case 1:
                            this.typeLast = 4;
                            break;

                        case 2:
                            this.typeLast = 1;
                            break;

                        case 3:
                            this.typeLast = 2;
                            break;
                    }
                    // Example: clicking index 1 gives typeLast 4 and betType 704 (0x2C0), the id
                    // whose odds oddsT[1] shows.
                    this.betType = 700 + this.typeLast;
                }
            }
            else
            {
                this.toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }
}
