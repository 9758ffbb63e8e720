/*
 * Drives one bet row: the player picks one of two bet types, types a stake digit by digit on the
 * pay button, and the row shows a discount and subtotal worked out from the odds and discount
 * rate. ToggleType sets typeLast, and GetBetType turns it into a code based on curItemId parity
 * (even rows 703/704, odd rows 701/702). SetOdds, SetDiscount and SetMultiple feed the numbers
 * that UpdateTotals uses. CreateBet packs the result into a oneBet. SetItemId must run before
 * SetOdds, because parity decides which odds codes are read.
 */
using DG.Tweening;
using LotteryProto;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Game11Item : MonoBehaviour
{
	public delegate void WriteOddsHandler();

	public WriteOddsHandler writeOdds;

	[SerializeField]
	private Button[] toogleType;

	[SerializeField]
	private Text[] txtOdds;

	[SerializeField]
	private Text txtDiscount;

	[SerializeField]
	private Text txtSubtotal;

	[SerializeField]
	private Button payBet;

	[HideInInspector]
	public int curItemId;

	private string curBet = string.Empty;

	/// <summary>
	/// -1 means no type is chosen; otherwise 0 or 1, the index of the active toggle.
	/// </summary>
	private int typeLast = -1;

	private GameObject curBtn;

	private int curDisNum;

	private int multiple;

	/// <summary>
	/// Odds for type index 0 (codes 701/703) and type index 1 (codes 702/704), stored as fractions
	/// of the integer odds divided by 10000.
	/// </summary>
	private float oddsN;

	private float oddsO;

	private float discN;

	private float subtoN;

	/// <summary>
	/// long.Parse throws on an empty curBet, so a stake must be entered before calling this. The
	/// stake is curBet times multiple.
	/// </summary>
	public oneBet CreateBet()
	{
		oneBet oneBet = new oneBet();
		oneBet.countryType = UIGame40Root.Instance().curCountryId;
		// Game ids below 4 share the room given by speace4D; higher ids are used as the room
		// directly.
		if (UIGame40Root.Instance().curGameId < 4)
		{
			oneBet.roomType = UIGame40Root.Instance().speace4D;
		}
		else
		{
			oneBet.roomType = UIGame40Root.Instance().curGameId;
		}
		oneBet.betType = GetBetType();
		oneBet.betNumber = "0";
		oneBet.betJetton = long.Parse(curBet) * multiple;
		oneBet.betType_2 = 0;
		return oneBet;
	}

	public void ResetItem()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].transform.Find("Image").gameObject.SetActive(false);
		}
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		payBet.transform.Find("TextNum").gameObject.SetActive(false);
		payBet.transform.Find("Texth").gameObject.SetActive(true);
		HideTotals();
		curBtn = null;
		curBet = string.Empty;
		typeLast = -1;
		discN = 0f;
		subtoN = 0f;
	}

	/// <summary>
	/// discount is in ten-thousandths: 500 with bet 100 and multiple 1 gives num 100, discN 5 and
	/// subtoN 95. With negative odds such as -0.5, the base grows to 100*0.5+100 = 150, giving
	/// discN 7.5 and subtoN 142.5, which is shown as 142.
	/// </summary>
	private void UpdateTotals(float discount, int bet)
	{
		float num = bet * multiple;
		discN = discount / 10000f;
		subtoN = 0f;
		// Even codes (702/704) belong to type index 1 and use oddsO. With no type chosen,
		// GetBetType returns -1, and -1 % 2 is -1 in C#, so that case falls to the oddsN branch.
		if (GetBetType() % 2 == 0)
		{
			if (oddsO < 0f)
			{
				discN = (num * oddsO * -1f + num) * discN;
				subtoN = num * oddsO * -1f + num - discN;
			}
			else
			{
				discN = num * discN;
				subtoN = num - discN;
			}
		}
		else if (oddsN < 0f)
		{
			discN = (num * oddsN * -1f + num) * discN;
			subtoN = num * oddsN * -1f + num - discN;
		}
		else
		{
			discN = num * discN;
			subtoN = num - discN;
		}
		txtSubtotal.text = NumberFormat.CoinFormat((int)subtoN);
		txtDiscount.text = NumberFormat.CoinFormat((int)discN);
		// The real figures stay hidden behind the placeholder texts until a type is chosen and the
		// stake is non-zero.
		if (typeLast < 0 || bet == 0)
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		}
		else
		{
			base.transform.Find("TextDis").GetComponent<Text>().enabled = true;
			base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
			base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
			base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
			ShowDetails(true, discount / 100f);
		}
	}

	public void SetMultiple(int value)
	{
		multiple = value;
	}

	public long GetDiscount()
	{
		return (long)discN;
	}

	/// <summary>
	/// -1 works as backspace. A 0 typed into an empty stake is dropped, so the stake has no leading
	/// zeros: "" + 0 stays "", while "5" + 0 becomes "50". The length is capped at betCount.
	/// </summary>
	public void InputDigit(int digit)
	{
		if (digit == -1)
		{
			if (curBet != string.Empty)
			{
				curBet = curBet.Substring(0, curBet.Length - 1);
			}
		}
		else if (curBet == string.Empty && digit != 0 && curBet.Length < UIGame40Root.Instance().betCount)
		{
			curBet += digit;
		}
		else if (curBet != string.Empty && curBet.Length < UIGame40Root.Instance().betCount)
		{
			curBet += digit;
		}
		// With no focused button, the digit still changes curBet, but the display and totals are
		// left alone.
		if (!(curBtn != null))
		{
			return;
		}
		if (curBet != string.Empty)
		{
			UpdateTotals(curDisNum, int.Parse(curBet));
			StopCoroutine("LoopFlash");
			curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
			curBtn.transform.Find("TextS").gameObject.SetActive(false);
			curBtn.transform.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			// An emptied stake makes the button's prompt blink again and zeroes the shown totals.
			StartCoroutine("LoopFlash");
			curBtn.transform.Find("TextNum").gameObject.SetActive(false);
			UpdateTotals(0f, 0);
		}
	}

	/// <summary>
	/// Listeners are added in OnEnable and removed here, so enabling the row again does not stack
	/// duplicate handlers.
	/// </summary>
	private void OnDisable()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			toogleType[i].onClick.RemoveAllListeners();
		}
		payBet.onClick.RemoveAllListeners();
	}

	private void OnEnable()
	{
		for (int i = 0; i < toogleType.Length; i++)
		{
			// This copy gives each lambda its own index instead of the shared loop variable.
			int index = i;
			toogleType[i].onClick.AddListener(delegate
			{
				ToggleType(index);
			});
		}
		payBet.onClick.AddListener(OnPayBetClick);
	}

	public int GetBetType()
	{
		if (typeLast == -1)
		{
			return -1;
		}
		if (curItemId % 2 == 0)
		{
			return typeLast + 703;
		}
		return typeLast + 701;
	}

	private void OnPayBetClick()
	{
		FocusButton(payBet.transform);
	}

	public int GetBetAmount()
	{
		if (curBet == string.Empty)
		{
			return 0;
		}
		return int.Parse(curBet) * multiple;
	}

	public void RefreshTotals()
	{
		if (curBet != string.Empty)
		{
			UpdateTotals(curDisNum, int.Parse(curBet));
		}
		else
		{
			UpdateTotals(0f, 0);
		}
	}

	private void ShowDetails(bool show, double discountRate = 0.0)
	{
		// When the "Screen" preference is 1, the whole detail area is left untouched.
		if (PlayerPrefs.GetInt("Screen") != 1)
		{
			txtDiscount.gameObject.SetActive(show);
			txtSubtotal.gameObject.SetActive(show);
			txtOdds[0].transform.parent.gameObject.SetActive(show);
			base.transform.Find("TextType").gameObject.SetActive(show);
			if (GetBetType() == 701 || GetBetType() == 703)
			{
				WriteAllCoinData.SetStringToTextShow(txtOdds[0].transform.parent.GetComponent<Text>(), (int)(oddsN * 10000f));
			}
			else
			{
				WriteAllCoinData.SetStringToTextShow(txtOdds[0].transform.parent.GetComponent<Text>(), (int)(oddsO * 10000f));
			}
			int num = ((GetBetType() > 0) ? GetBetType() : 0);
			// Codes 701–704 map to name indices 0–3. With no type chosen, num is 0, giving -701,
			// which falls through the switch to an empty name.
			base.transform.Find("TextType").GetComponent<Text>().text = GetTypeName(num - 701);
		}
	}

	private void Start()
	{
		ShowDetails(false);
	}

	public void ReleaseCurrentButton()
	{
		if (!(curBtn != null))
		{
			return;
		}
		StopCoroutine("LoopFlash");
		curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
		if (curBet == string.Empty && curBtn.name == "ButtonBet")
		{
			curBtn.transform.Find("TextS").gameObject.SetActive(false);
			curBtn.transform.Find("Texth").gameObject.SetActive(true);
		}
		curBtn = null;
	}

	public void ClearOdds()
	{
		txtOdds[0].text = "-";
		txtOdds[1].text = "-";
		txtOdds[0].fontSize = 68;
		txtOdds[1].fontSize = 68;
	}

	/// <summary>
	/// Clicking the active toggle clears the selection; clicking the other one switches to it. Only
	/// the first two toggles are handled. writeOdds must have a subscriber, or calling it throws.
	/// </summary>
	private void ToggleType(int index)
	{
		for (int i = 0; i < 2; i++)
		{
			if (index == i)
			{
				if (typeLast == index)
				{
					typeLast = -1;
					toogleType[index].transform.Find("Image").gameObject.SetActive(false);
				}
				else
				{
					typeLast = index;
					toogleType[index].transform.Find("Image").gameObject.SetActive(true);
				}
			}
			else
			{
				toogleType[i].transform.Find("Image").gameObject.SetActive(false);
			}
		}
		SelectButton(null);
		writeOdds();
	}

	/// <summary>
	/// Blinks the focused button's prompt every 0.7 s until stopped. It is started and stopped by
	/// name, so the string calls that use "LoopFlash" all refer to this one coroutine.
	/// </summary>
	private IEnumerator LoopFlash()
	{
		while (true)
		{
			curBtn.transform.Find("TextS").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.7f);
			curBtn.transform.Find("TextS").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.7f);
		}
	}

	public void SetItemId(int id)
	{
		curItemId = id;
		base.transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
	}

	/// <summary>
	/// A null button, or any button not named "ButtonBet", puts the root into chip mode instead of
	/// bet-entry mode.
	/// </summary>
	private void SelectButton(Transform button)
	{
		StopCoroutine("LoopFlash");
		payBet.transform.Find("TextS").gameObject.SetActive(false);
		UIGame40Root.Instance().NormalBtuuton();
		UIGame40Root.Instance().InitFuncBtnData(curItemId);
		if (button != null && button.name == "ButtonBet")
		{
			UIGame40Root.Instance().SelectBetBtnCB();
			button.Find("ImageBg").gameObject.SetActive(true);
			button.Find("Texth").gameObject.SetActive(false);
			return;
		}
		UIGame40Root.Instance().SelectChipBtnCB();
		payBet.transform.Find("ImageBg").gameObject.SetActive(false);
		if (curBet == string.Empty)
		{
			payBet.transform.Find("Texth").gameObject.SetActive(true);
		}
	}

	private string GetTypeName(int type)
	{
		string result = string.Empty;
		switch (type)
		{
		case 0:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Big);
			break;
		case 1:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Small);
			break;
		case 2:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_ODD);
			break;
		case 3:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAMETYPE_Even);
			break;
		}
		return result;
	}

	public long GetSubtotal()
	{
		return (long)subtoN;
	}

	public void HideTotals()
	{
		base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
		base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
		base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
		base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
		ShowDetails(false);
	}

	/// <summary>
	/// Switches the root to bet-number input and makes this button the target of InputDigit. An
	/// empty stake starts the blinking prompt.
	/// </summary>
	private void FocusButton(Transform button)
	{
		UIGame40Root.Instance().btnData = UIGame40Root.numBet.bet;
		SelectButton(button);
		curBtn = button.gameObject;
		if (curBet != string.Empty)
		{
			button.Find("TextS").gameObject.SetActive(false);
			button.Find("TextNum").gameObject.SetActive(true);
		}
		else
		{
			StartCoroutine("LoopFlash");
			button.Find("TextNum").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Odds arrive as integers scaled by 10000, so 9500 becomes 0.95. Entries whose codes do not
	/// match this row's parity are ignored. The font shrinks from the 68-point "-" placeholder set
	/// by ClearOdds.
	/// </summary>
	public void SetOdds(roomOdds[] odds)
	{
		if (curItemId % 2 == 0)
		{
			Debug.Log("当前为第一个预制体");
			for (int i = 0; i < odds.Length; i++)
			{
				if (odds[i].betType == 703)
				{
					oddsN = (float)odds[i].odds / 10000f;
					WriteAllCoinData.SetStringToTextShow(txtOdds[0], odds[i].odds);
				}
				else if (odds[i].betType == 704)
				{
					oddsO = (float)odds[i].odds / 10000f;
					WriteAllCoinData.SetStringToTextShow(txtOdds[1], odds[i].odds);
				}
			}
		}
		else
		{
			for (int j = 0; j < odds.Length; j++)
			{
				if (odds[j].betType == 701)
				{
					oddsN = (float)odds[j].odds / 10000f;
					WriteAllCoinData.SetStringToTextShow(txtOdds[0], odds[j].odds);
				}
				else if (odds[j].betType == 702)
				{
					oddsO = (float)odds[j].odds / 10000f;
					WriteAllCoinData.SetStringToTextShow(txtOdds[1], odds[j].odds);
				}
			}
		}
		txtOdds[0].fontSize = 25;
		txtOdds[1].fontSize = 25;
	}

	public void SetDiscount(roomDisc disc)
	{
		// disc_normal is kept in the ten-thousandths form that UpdateTotals divides by 10000.
		curDisNum = disc.disc_normal;
	}
}
