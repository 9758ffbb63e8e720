/*
 * Dialog where the player picks how many chips to move into or out of the game, in fixed unit
 * steps. OpenBuyChipPage loads the ratio, unit size, starting balance and direction. The four step
 * buttons all route through HandleAddChipsEvent, which moves value between the chosen count and
 * the remaining balance and refreshes both texts. Confirm sends the count in units to UIGame6Root
 * and closes the page, while the close and mask buttons close it without sending. Listeners are
 * wired in Start and detached in OnDestroy, which also drops the component references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
	
	public class UIGame6ButChipsPage : UIGame6DialogBase
	{

		// UI Components
		[SerializeField]
		private Button mCloseButton;

		[SerializeField]
		private Button mMaskButton;

		[SerializeField]
		private Button mConfirmButton;

		[SerializeField]
		private Button mAddOneButton;

		[SerializeField]
		private Button mAddTenButton;

		[SerializeField]
		private Button mReduceOneButton;

		[SerializeField]
		private Button mReduceTenButton;

		[SerializeField]
		private Text mCashText;

		[SerializeField]
		private Text mBuyCountText;

		[SerializeField]
		private Text mRatioText;

		[SerializeField]
		private Text mTitleText;

		/// <summary>
		/// Direction set by OpenBuyChipPage; it decides which request confirm sends and how each
		/// step is charged.
		/// </summary>
		private ENCurType enCurType;

		private enum ENCurType
		{
			Default,
			CoinIn,
			CoinOut
		}

		/// <summary>
		/// Chosen count shown in mBuyCountText; a step that would take it below zero resets it to 0
		/// instead.
		/// </summary>
		private int _mCurChips;

		private int _mCurMultipe;

		private int bili;

		private int oneCashCoin;

		private int beishu;

		/// <summary>
		/// Balance left after the current selection; AllValue keeps the opening balance so a reset
		/// can restore it.
		/// </summary>
		private long _mAllChips;

		private long AllValue;

		private void HandleAddOneClick()
		{
			HandleAddChipsEvent(1, true);
		}
		void Start()
		{
			base.Start();
			AddButtonListener();
		}

		private void RemoveButtonListener()
		{
			mCloseButton.onClick.RemoveListener(HandleCloseEvent);
			mCloseButton = null;

			mMaskButton.onClick.RemoveListener(HandleCloseEvent);
			mMaskButton = null;

			mAddOneButton.onClick.RemoveListener(AddOneChip);
			mAddOneButton = null;

			mAddTenButton.onClick.RemoveListener(AddTenChips);
			mAddTenButton = null;

			mReduceOneButton.onClick.RemoveListener(ReduceOneChip);
			mReduceOneButton = null;

			mReduceTenButton.onClick.RemoveListener(ReduceTenChips);
			mReduceTenButton = null;

			mConfirmButton.onClick.AddListener(HandleConfirmEvent);
			mConfirmButton = null;
		}

		void OnDestroy()
		{
			base.OnDestroy();
			RemoveButtonListener();
			DestoryText();
		}
		private void ReduceTenChips()
		{
			HandleAddChipsEvent(10, false);
		}

		private void SetCashText(long a)
		{
			mCashText.text = countText + NumberFormat.CoinFormat(a);
		}

		private void AddTenChips()
		{
			HandleAddChipsEvent(10, true);
		}
		/// <summary>
		/// A zero selection does nothing and leaves the page open. The count is turned into units
		/// by integer division, e.g. 500 chips with oneCashCoin 100 sends 5.
		/// </summary>
		private void HandleConfirmEvent()
		{
			if (_mCurChips != 0)
			{
				if (enCurType == ENCurType.CoinOut)
				{
					UIGame6Root.GetInstance().SendCallOut(_mCurChips / oneCashCoin);
				}
				else
				{
					UIGame6Root.GetInstance().SendCallIn(_mCurChips / oneCashCoin);
				}
				HandleCloseEvent();
			}
		}
		private void AddButtonListener()
		{
			mCloseButton.onClick.AddListener(HandleCloseEvent);
			mMaskButton.onClick.AddListener(HandleCloseEvent);
			mConfirmButton.onClick.AddListener(HandleConfirmEvent);

			mAddOneButton.onClick.AddListener(HandleAddOneClick);
			mAddTenButton.onClick.AddListener(HandleAddTenClick);
			mReduceOneButton.onClick.AddListener(HandleReduceOneClick);
			mReduceTenButton.onClick.AddListener(HandleReduceTenClick);
		}
		private void HandleAddTenClick()
		{
			HandleAddChipsEvent(10, true);
		}
		private void HandleReduceOneClick()
		{
			HandleAddChipsEvent(1, false);
		}
		private void HandleReduceTenClick()
		{
			HandleAddChipsEvent(10, false);
		}
		/// <summary>
		/// a is the chips-per-unit ratio, b the unit size, c the starting balance and d the mode (1
		/// in, 2 out, anything else Default). It has to run before any step or confirm, since those
		/// read the values set here, and it resets the count to 0.
		/// </summary>
		public void OpenBuyChipPage(int a, int b, long c, int d)
		{
			bili = a;
			oneCashCoin = b;

			if (d == 1)
			{
				this.enCurType = ENCurType.CoinIn;
			}
			else if (d == 2)
			{
				this.enCurType = ENCurType.CoinOut;
			}
			else
			{
				enCurType = ENCurType.Default;
			}

			if (enCurType == ENCurType.CoinOut)
			{
				mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUYCHIPS_TITLE_COINOUT);
				countText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUYCHIPS_COIN);
			}
			else
			{
				mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUYCHIPS_TITLE_COININ);
				countText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUYCHIPS_CASH);
			}

			SetCashText(c);

			mBuyCountText.text = string.Empty + 0;
			// With a = 5 the ratio line ends in "= 5: 1".
			mRatioText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUYCHIPS_COIN) + " = " + a + ": 1";
			this._mCurChips = 0;
			this._mAllChips = c;
			this.AllValue = c;
			this._mCurMultipe = a;
		}
		private void ReduceOneChip()
		{
			HandleAddChipsEvent(1, false);
		}
		private void DestoryText()
		{
			mCashText = null;
			mBuyCountText = null;
			mRatioText = null;
			mTitleText = null;
		}

		private string countText = string.Empty;
		private void AddOneChip()
		{
			HandleAddChipsEvent(1, true);
		}

		/// <summary>
		/// multipleMax selects a step of one or ten units of oneCashCoin, and isAdd gives its sign;
		/// any other multipleMax gives a zero step.
		/// </summary>
		private void HandleAddChipsEvent(int multipleMax, bool isAdd)
		{
			int num = 0;

			switch (multipleMax)
			{
				case 1:
					num = isAdd ? oneCashCoin : -1 * oneCashCoin;
					break;
				case 10:
					num = isAdd ? (10 * oneCashCoin) : (-10 * oneCashCoin);
					break;
				default:
					num = 0 * oneCashCoin;
					break;
			}
			// Ignores an add in CoinIn mode that the balance can't cover, e.g. balance 300, ratio
			// 5, unit 100 needs 500, so the click does nothing.
			if (isAdd && enCurType == ENCurType.CoinIn && _mAllChips - (long)num * _mCurMultipe < 0)
			{
				return;
			}
			if (_mCurChips + num > -1)
			{
				// In CoinIn the count grows by the step while the balance pays step times ratio:
				// unit 100, ratio 5 and balance 10000 give count 100 and balance 9500 after one
				// add.
				if (enCurType == ENCurType.CoinIn)
				{
					if (_mAllChips % num * _mCurMultipe != (long)1)
					{
						_mCurChips = _mCurChips + num;
						_mAllChips = _mAllChips - (num * _mCurMultipe);
					}
					else
					{
						int num2 = Mathf.FloorToInt((float)(_mAllChips / (long)oneCashCoin));
						if (num2 > 0)
						{
							int num3 = num2 * oneCashCoin;
							_mCurChips += num2;
							_mAllChips -= (long)num3;
						}
					}
				}
				else if (_mAllChips % num * _mCurMultipe != (long)1)
				{
					// Outside CoinIn both sides move by step times ratio: unit 100 and ratio 5
					// make one add raise the count by 500 and lower the balance by 500.
					_mCurChips = _mCurChips + num * _mCurMultipe;
					_mAllChips = _mAllChips - (num * _mCurMultipe);
				}
				else
				{
					int num4 = Mathf.FloorToInt((float)(_mAllChips / (long)_mCurMultipe));
					if (num4 > 0)
					{
						int num5 = num4 * _mCurMultipe;
						_mCurChips += num4;
						_mAllChips -= (long)num5;
					}
				}
			}
			else
			{
				// A step that would push the count below zero restores the opening state, e.g.
				// count 100 followed by a reduce-ten step of -1000.
				this._mAllChips = this.AllValue;
				this._mCurChips = 0;
			}
			// Both texts are refreshed on every path, the reset included.
			mBuyCountText.text = string.Empty + this._mCurChips;
			SetCashText(this._mAllChips);
		}
		/// <summary>
		/// Shared by the close, mask and confirm paths; closes the page through UIManager and plays
		/// the close sound.
		/// </summary>
		private void HandleCloseEvent()
		{
			UIManager.CloseUI(UIGame6Config.S_GAME6_CHIPSPAGE);
			LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLOSE);
		}
	}
}
