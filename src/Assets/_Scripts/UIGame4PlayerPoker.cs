/*
 * Drives one seat's on-screen state at a poker table: nickname, head icon, chip count, hand cards,
 * dealer marker, turn countdown and result badges, all fed from room-member and hand-result data
 * passed in by callers. ShowPlayInfo or ShowPlayerInfo binds a member to the seat, ResetUI or
 * ResetPlayerUI returns it to an idle look, the bet and jetton methods update chips during play,
 * and GameOver, GameOverInfo and the card-highlight methods draw the end of a hand. Two pieces of
 * state are shared across methods. The cached RoomMember supplies the id and chip count behind the
 * getters and the head-click profile lookup. A pending card-type or fee text is applied by Update
 * once its deadline passes. Many public methods come in pairs that do the same work under two
 * names.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.Events;

public partial class UIGame4PlayerPoker : MonoBehaviour 
{
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Text mNickName;
    [SerializeField]
    private Text mCardTypeAndFee;
    [SerializeField]
    private Image mZhangJiaImage;
    [SerializeField]
    private GameObject mWaitText;
    [SerializeField]
    private Text mChipsText;
    [SerializeField]
    private UIGame4PlayerTimeCutdown mTimeCutdown;
    /// <summary>
    /// Must carry an Animator, because ResetUI reads it without a null check. The test block in
    /// Update also looks up children named Poker0 and Poker1 under it.
    /// </summary>
    [SerializeField]
    private GameObject mHandCardRoot;
    /// <summary>
    /// Face images whose sprites UpdateHandCard fills. ShowDeathCard and HideCard tint them grey,
    /// and ResetUI restores white and hides them.
    /// </summary>
    [SerializeField]
    private Image[] mOpenPokerArray;
    /// <summary>
    /// Card slots that show either the card back or a real card sprite. Each slot needs a child
    /// named SelectPoker: ResetUI hides it and ShowPlayerCards shows it.
    /// </summary>
    [SerializeField]
    private Image[] mUnOpenPokerArray;
    /// <summary>
    /// Set to the card back and hidden on every reset. ShowHandCard hides them again when it
    /// reveals the unopened cards.
    /// </summary>
    [SerializeField]
    private Image[] mOpenPokerMaskArray;
    [SerializeField]
    private Button mHeadButton;
    [SerializeField]
    private UIGame4PlayerResult mPlayerResult;
    [SerializeField]
    private Animator mAnimator;
    [SerializeField]
    private Transform mTargetTransform;
    [SerializeField]
    private UIGame4PlayerChip mPlayerChip;
    [SerializeField]
    private UIGame4GetChipsAnimation mGetChipsAnimation;
    [SerializeField]
    private UIGame4SendCardAnimation mSendCardAnimation;
    /// <summary>
    /// Member bound by ShowPlayInfo or ShowPlayerInfo. Its id answers GetUID, and the set-jetton
    /// methods keep its jetton current, so GetJetton returns the latest stack. It stays null until
    /// one of the show-info calls, and in that case the getters return 0 or an empty string.
    /// </summary>
    private ClientProto.RoomMember mRoomMember;
    /// <summary>
    /// Grey tint with equal channels, used for losing cards and for a folded player's cards.
    /// mColorCardWhite removes the tint and is also the normal head colour.
    /// </summary>
    Color mColorCardGray = new Color((float)(0x7d / 255.0f), (float)(0x7d / 255.0f), (float)(0x7d / 255.0f), 1);
    Color mColorCardWhite = new Color(1, 1, 1, 1);
    /// <summary>
    /// Darker grey, used on the head image to mark a folded or non-playing seat.
    /// </summary>
    Color mColorHeadGray = new Color((float)(0x50 / 255.0f), (float)(0x50 / 255.0f), (float)(0x50 / 255.0f), 1);
    /// <summary>
    /// One-shot test trigger. Setting it true makes the next Update set the chips to testChips,
    /// show the open faces, play chuxian on the hand root and log card transforms. Update then
    /// clears it.
    /// </summary>
    public bool isTest = false;
    /// <summary>
    /// Text waiting to appear above the hand once mCardTypeAndFeeShowTime has passed.
    /// </summary>
    private string mCardTypeAndFeeShowStr=string.Empty;
    /// <summary>
    /// Absolute Time.time deadline for the pending text. Any value of zero or below means nothing
    /// is pending.
    /// </summary>
    private float mCardTypeAndFeeShowTime = -1;
    public int testChips = 0;
    /// <summary>
    /// Real time when the last test run started. Starting at -1 keeps the logging branch in Update
    /// quiet: realtimeSinceStartup is never negative, so the difference is at least 1 and never
    /// under 0.7 until a test run resets this value.
    /// </summary>
    public float testStartTime = -1;

    /// <summary>
    /// Hides the open faces, then gives each unopened slot its matching card sprite and shows every
    /// slot before starting the flip animation. Slots beyond cardList keep their old sprite but are
    /// still shown: with 2 slots and a one-card list, slot 1 shows whatever it had. Clearing the
    /// text and deadline stops stale text from the previous hand from appearing later.
    /// </summary>
    public void SetPlayHoleCard(int[] cardList, bool bShowHandCard)
    {
        for (int i = 0;i<mOpenPokerArray.Length;++i)
        {
            mOpenPokerArray[i].gameObject.SetActive(false);
        }

        for (int i = 0;i<mUnOpenPokerArray.Length;++i)
        {
            if (i < cardList.Length)
            {
                mUnOpenPokerArray[i].sprite = PokerCardHelper.GetSpriteSmall(cardList[i]);
            }
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }
        
        CardTypeShowAnim();

        mCardTypeAndFeeShowTime = -1.0f;
        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    /// <summary>
    /// Formats the amount with NumberFormat.CoinFormat and writes it to the chip label. mChipsText
    /// must be assigned.
    /// </summary>
    public void SetGold(long gold)
    {
        string strGold = NumberFormat.CoinFormat(gold);
        mChipsText.text = strGold;
        RefreshChipTextPos();
    }

    /// <summary>
    /// Returns the seat to its idle look between hands. All card images go back to the card back,
    /// hidden and untinted, and the pending text is cleared. Animators are stopped, dealt-card
    /// animations are hidden, and the head colour, wait object, all-in child and chip widget are
    /// reset.
    /// </summary>
    public void ResetUI()
    {
        // Switching the animator off first stops the flip animation from driving the card images
        // while they are being reset.
        if (mAnimator != null)
        {
            mAnimator.enabled = false;
        }
       


        // Loaded through Resources on every call. If the asset is absent, the cast yields null and
        // the cards get no sprite.
        Sprite spri = (Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite);

        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].sprite = spri;
            mOpenPokerArray[i].gameObject.SetActive(false);
            mOpenPokerArray[i].color = mColorCardWhite;
        }

        mCardTypeAndFeeShowTime = -1.0f;
        if (mCardTypeAndFee!=null)
        {
            mCardTypeAndFee.text = string.Empty;
        }



        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].sprite = spri;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
            mUnOpenPokerArray[i].color = mColorCardWhite;

            // Find returns null when the child is missing, so every unopened slot needs a
            // SelectPoker child or the next line throws.
            Transform tsMask = mUnOpenPokerArray[i].transform.Find("SelectPoker");
            tsMask.gameObject.SetActive(false);
        }

        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].sprite = spri;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }


        if (mHandCardRoot!=null)
        {
            // GetComponent returns null if the hand root has no Animator, and the next line would
            // then throw.
            Animator ani = mHandCardRoot.GetComponent<Animator>();
            ani.enabled = false;
        }

        mSendCardAnimation.HideAllCard();

        SetHeadImageGray(false);


        ShowWaitImage(false);

        // Hides the touxiang child that SetjettonAndIsAllIn turns on for an all-in seat with no
        // chips left.
        var headGo = mHeadImage.transform.Find("touxiang");
        headGo.gameObject.SetActive(false);

        if (mPlayerChip!=null)
        {
            mPlayerChip.Init();
        }
    }

    /// <summary>
    /// Registers the head-click handler each time the seat is enabled. OnDisable removes it, so
    /// repeated enable and disable cycles do not stack this pair's listeners.
    /// </summary>
    private void OnEnable()
    {
        if (mHeadButton !=null) 
        { 
            mHeadButton.onClick.AddListener(OnHeadClick);
        }
    }
    
    /// <summary>
    /// Returns the cached chip count. When no member is bound, it logs an error and returns 0.
    /// </summary>
    public long GetJetton()
    {
        if (mRoomMember!=null)
        {
            return mRoomMember.jetton;
        }
        Debug.LogError("mRoomMember is NULL!!!!");
        return 0;
    }

     /// <summary>
     /// Applies the delayed card-type or fee text once its deadline passes, then sets the deadline
     /// to -1 so the text is applied only once. Example: SetCardTypeFeeText("x", 1.5f) at Time.time
     /// 10 sets the deadline to 11.5, and the first frame after 11.5 shows x.
     /// </summary>
     void Update()
     {
        if(mCardTypeAndFeeShowTime>0 && Time.time > mCardTypeAndFeeShowTime)
        {
            mCardTypeAndFeeShowTime = -1;
            mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
        }

        // One-shot test hook; see isTest. Both log lines record local position and scale of Poker0
        // and Poker1, plus the real time elapsed since the run started.
        if(isTest)
        {
            isTest = false;
            SetGold(testChips);
            testStartTime = Time.realtimeSinceStartup;
            for (int i = 0; i < mOpenPokerArray.Length; ++i)
            {
                mOpenPokerArray[i].gameObject.SetActive(true);
            }
            Animator ani = mHandCardRoot.GetComponent<Animator>();
            if (ani != null)
            {
                ani.Play("chuxian", 0, 0);
            }

            // Find returns null when Poker0 or Poker1 is missing under the hand root, and the log
            // line would then throw.
            Transform t = mHandCardRoot.transform.Find("Poker0");

            Debug.LogError("chuxian:" + t.transform.localPosition.x + ":" + t.transform.localPosition.y + ":" + t.transform.localScale.x + ":" + t.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
            t = mHandCardRoot.transform.Find("Poker1");

            Debug.LogError("chuxian2:" + t.transform.localPosition.x + ":" + t.transform.localPosition.y + ":" + t.transform.localScale.x + ":" + t.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));

        }
        else if (Time.realtimeSinceStartup - testStartTime < 0.7f)
        {
            // For 0.7 real seconds after a test run, logs both cards every frame to trace the
            // chuxian animation as it plays.
            Transform t = mHandCardRoot.transform.Find("Poker0");
            Debug.LogError("chuxian:" + t.transform.localPosition.x + ":" + t.transform.localPosition.y + ":" + t.transform.localScale.x + ":" + t.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
            t = mHandCardRoot.transform.Find("Poker1");
            Debug.LogError("chuxian2:" + t.transform.localPosition.x + ":" + t.transform.localPosition.y + ":" + t.transform.localScale.x + ":" + t.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
        }
     }

    /// <summary>
    /// Forwards the pot comparison's winNoticeType to the result widget. Does nothing when that
    /// widget is unset.
    /// </summary>
    public void ShowPlayCardType(TexaspokerProto.PotCmpRes potRes)
    {
        if (mPlayerResult !=null)
        {
            mPlayerResult.SetWinType(potRes.winNoticeType);
        }
    }
    /// <summary>
    /// Performs the same registration as OnEnable. UnityEvent keeps duplicate listeners, so calling
    /// this while the seat is enabled makes OnHeadClick run twice per click.
    /// </summary>
    private void AddHeadClickListener()
    {
        if (mHeadButton != null)
        {
            mHeadButton.onClick.AddListener(OnHeadClick);
        }
    }

    /// <summary>
    /// Only hides the touxiang child of the head image; nothing else on the seat changes.
    /// </summary>
    public void IsSelf()
    {
        var headGo = mHeadImage.transform.Find("touxiang");
        headGo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the new stack in the member so that GetJetton and GetInfo return it, then shows it.
    /// The number is replaced by the localized all-in text, and the touxiang child shown, only when
    /// isAllIn is true and exactly 0 chips remain; an all-in seat with 500 left still shows 500.
    /// When mChipsText is unset, only the member is updated.
    /// </summary>
    public void SetjettonAndIsAllIn(long jetton,bool isAllIn)
    {
        if( mRoomMember !=null)
        {
            mRoomMember.jetton = jetton;
        }
        if (mChipsText !=null)
        {
            SetGold(jetton);
            if (isAllIn && jetton == 0)
            {
                mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_USER_GOLD_ALLIN);
                RefreshChipTextPos();

                var headGo = mHeadImage.transform.Find("touxiang");
                headGo.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Greys every unopened card at settlement. ShowPlayerCards can later recolour them card by
    /// card.
    /// </summary>
    public void ShowPlayCardTypeByJiesuan()
    {
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].color = mColorCardGray;
        }
    }
    
    public void HideZhangjia()
    {
        mZhangJiaImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// true tints the head with mColorHeadGray and false restores white. RealSetHeadImageGray
    /// applies the same two colours.
    /// </summary>
    void SetHeadImageGray(bool bFay)
    {
        if (bFay)
        {
            mHeadImage.color = mColorHeadGray;
        }
        else
        {
            mHeadImage.color = mColorCardWhite;
        }
 
    }
    /// <summary>
    /// Writes card sprites into the open-face slots without activating them, and slots beyond
    /// cardList keep their sprite. Only when bShowHandCard is true and the hand root exists does it
    /// also reveal the unopened slots through ShowHandCard.
    /// </summary>
    public void UpdateHandCard(int[] cardList, bool bShowHandCard = false,float time=0.0f)
    {
        SetHeadImageGray(false);
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            if (i<cardList.Length)
            {
                mOpenPokerArray[i].sprite = PokerCardHelper.GetSpriteSmall(cardList[i]);
            }
        }
        if (mHandCardRoot != null && bShowHandCard)
        {

            ShowHandCard(time);
        }
    }
    /// <summary>
    /// Plays the chip gain from mSourceChips to mTargetChips, passing this seat to the animation.
    /// It also queues the localized fee text, with {MONEY} replaced by mFee, for Update to show 1.5
    /// seconds later. Example: a fee of 20 shows the text with 20 about 1.5 s after the call.
    /// </summary>
    public void SetGetChipsAnimation(long mSourceChips, long mTargetChips, long mFee)
    {
        if(mGetChipsAnimation!=null)
        {
            mGetChipsAnimation.Play(mSourceChips, mTargetChips, this);
        }
        
        SetCardTypeFeeText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", mFee.ToString()), 1.5f);
    }

    private void RealSetHeadImageGray(bool snw)
    {
        if (snw)
        {
            mHeadImage.color = mColorHeadGray;
        }
        else
        {
            mHeadImage.color = mColorCardWhite;
        }
    }

    /// <summary>
    /// Does nothing when no wait object is assigned.
    /// </summary>
    public void ShowWaitImage(bool bShow)
    {
        if (mWaitText==null)
        {
            return;
        }
        mWaitText.SetActive(bShow);
    }


    /// <summary>
    /// Asks the chip widget to finish its move; ShowChipsAnimation does the same.
    /// </summary>
    public void ShowProChips()
    {
        if (mPlayerChip!=null)
        {
            mPlayerChip.MoveOver();
        }
    }

    /// <summary>
    /// Shows the dealer marker and slides it from t to its resting position. The tween is returned
    /// so callers can chain it or wait on it, while hiding returns null, so callers must check. The
    /// resting position is read from the marker the first time it is shown, while mInitPos is still
    /// zero, so that first show must happen before anything moves the marker. With t null the tween
    /// has no distance to travel; fast picks 0.1 s instead of 0.6 s.
    /// </summary>
    public Tween ShowZhangjia(bool bShow,Transform t,bool fast = false)
    {
        if (bShow)
        {
            mZhangJiaImage.gameObject.SetActive(true);
            if (mInitPos == Vector3.zero)
            {
                mInitPos = mZhangJiaImage.transform.position;
            }
            if (t!=null)
            {
                mZhangJiaImage.transform.position = t.position;
            }
            else
            {
                mZhangJiaImage.transform.position = mInitPos;
            }

            if (fast)
            {
                return mZhangJiaImage.rectTransform.DOMove(mInitPos,0.1f);
            }
            else
            {
                return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.6f);
            }
        }
        else
        {
            mZhangJiaImage.gameObject.SetActive(false);
            return null;
        }
    }
    /// <summary>
    /// World position the dealer marker returns to; zero means it has not been captured yet. Shared
    /// by ShowZhangjia and ShowZhangjiaTween.
    /// </summary>
    private Vector3 mInitPos=Vector3.zero;


    //在手牌上方显示牌型弃牌费用
    public void SetCardTypeFeeText(string text,float showtime = -1)
    {
        // A positive showtime defers the text by that many seconds through Update and leaves the
        // visible text unchanged until then. Zero or below writes the text at once and cancels any
        // pending one. A second delayed call replaces both the text and the deadline of the first.
        if(showtime > 0)
        {
            mCardTypeAndFeeShowStr = text;
            mCardTypeAndFeeShowTime = Time.time + showtime;
        }
        else
        {
            mCardTypeAndFee.text = text;
            mCardTypeAndFeeShowTime = -1;
        }
  
    }

    /// <summary>
    /// Only resets the countdown widget.
    /// </summary>
    public void ShowJiesuanAnimation()
    {
        if (mTimeCutdown!=null)
        {
            mTimeCutdown.ResetTimeCutdown();
        }
    }
    /// <summary>
    /// Toggles the same wait object as ShowWaitImage.
    /// </summary>
    public void SetUIIsSelf(bool bIsSelf)
    {
        if (mWaitText == null)
        {
            return;
        }
        mWaitText.SetActive(bIsSelf);
    }
    /// <summary>
    /// The flag goes straight to SetHeadImageGray: true greys the head and false restores it.
    /// HandUp does the same.
    /// </summary>
    public void ChouZhangjiaImage(bool scene)
    {
        SetHeadImageGray(scene);
    }

	void Start () 
    {
	}
    
	/// <summary>
	/// Binds the seat to a room member. Caches the member, shows its name, chips and head icon,
	/// resets every card image to the hidden card back, hides the countdown and clears the
	/// card-type text. A null or empty icon maps to head 0; any other value must be a decimal
	/// integer, or int.Parse throws FormatException.
	/// </summary>
	public void ShowPlayInfo(ClientProto.RoomMember thisInfo)
    {
        mRoomMember = thisInfo;
        SetNickName(thisInfo.name);
        SetGold(thisInfo.jetton);
        int icon = 0;
        if (thisInfo.icon == null || (thisInfo.icon != null && thisInfo.icon.Length == 0))
        {
            icon = 0;
        }
        else
        {
            icon = int.Parse(thisInfo.icon);
        }
        mHeadImage.sprite = UIUtility.GetHeadSprite(icon);

        if (mZhangJiaImage != null)
        {
            bool bZhangjia = UIGame4Root.GetInstance().BIsFirstZhuang(mRoomMember.chair);
        }

        Sprite spri = (Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite);

        for (int i = 0;i < mOpenPokerArray.Length;++i)
        {
            mOpenPokerArray[i].sprite = spri;
            mOpenPokerArray[i].gameObject.SetActive(false);
        }
        
        for (int i = 0;i<mUnOpenPokerArray.Length;++i)
        {
            mUnOpenPokerArray[i].sprite = spri;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
        }

        for (int i = 0;i<mOpenPokerMaskArray.Length;++i)
        {
            mOpenPokerMaskArray[i].sprite = spri;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }

        mTimeCutdown.gameObject.SetActive(false);

        mCardTypeAndFeeShowTime = -1.0f;
        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    /// <summary>
    /// Passes the total and remaining time straight to the countdown widget. Does nothing when the
    /// widget is unset.
    /// </summary>
    public void ShowTimeCutdown(int maxtime,int remainTime)
    {
        if (mTimeCutdown!=null)
        {
            mTimeCutdown.Show(maxtime, remainTime);
        }
    }

    private void RefreshIdle()
    {

    }

    /// <summary>
    /// Drops the serialized references when the seat is destroyed. Methods that use them cannot run
    /// on the seat afterwards.
    /// </summary>
    private void OnDestroy()
    {
        mHeadImage = null;
        mZhangJiaImage = null;
        mChipsText = null;
        mTimeCutdown = null;
        mHandCardRoot = null;
        mOpenPokerArray = null;
        mUnOpenPokerArray = null;
        mOpenPokerMaskArray  = null;
        mHeadButton  = null;
        mPlayerResult  = null;
        mAnimator  = null;
        mTargetTransform  = null;
        mPlayerChip  = null;
        mGetChipsAnimation  = null;
    }

    /// <summary>
    /// Maps the server bet state to a chip-move type and replays it on the chip widget with the bet
    /// amount. All in, bet and raise share RIASE, and both big-blind states map to BIG_BLIND. Any
    /// state not listed keeps the initial BIG_BLIND. The false argument is passed to
    /// ReplayPlayerMove unchanged.
    /// </summary>
    public void OnPlayBet(TexaspokerProto.enTPBetState betState, long jettonBet)
    {
        ChipBeatType playerBet = ChipBeatType.BIG_BLIND;
        switch (betState)
        {
            case TexaspokerProto.enTPBetState.enTPBetState_ALLIN:
            case TexaspokerProto.enTPBetState.enTPBetState_BET:
            case TexaspokerProto.enTPBetState.enTPBetState_RAISE:
                playerBet = ChipBeatType.RIASE;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_BIGBLIND:
                playerBet = ChipBeatType.BIG_BLIND;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_SMALLBLIND:
                playerBet = ChipBeatType.MIN_BLIND;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_CHECK:
                playerBet = ChipBeatType.CHECK;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_CALL:
                playerBet = ChipBeatType.CALL;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_FOLD:
                playerBet = ChipBeatType.FOLD;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_BIGBLIND_NEWPLAYER:
                playerBet = ChipBeatType.BIG_BLIND;
                break;
        }
        if (mPlayerChip != null)
        {
            mPlayerChip.ReplayPlayerMove(playerBet, jettonBet, false);
        }
    }
    /// <summary>
    /// Performs the same steps as SetPlayHoleCard: hides the faces, fills and shows all unopened
    /// slots, restarts the flip and clears the pending text.
    /// </summary>
    public void OnShowPlayerBetAni(int[] cardList,bool bShowHandCard)
    {
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            if (i < cardList.Length)
            {
                mUnOpenPokerArray[i].sprite = PokerCardHelper.GetSpriteSmall(cardList[i]);
            }
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        CardTypeShowAnim();

        mCardTypeAndFeeShowTime = -1.0f;
        if (mCardTypeAndFee != null)
        {           
            mCardTypeAndFee.text = string.Empty;
        }
    }
    /// <summary>
    /// Returns the cached chip count in the same way as GetJetton.
    /// </summary>
    public long GetInfo()
    {
        if (mRoomMember != null)
        {
            return mRoomMember.jetton;
        }
        Debug.LogError("mRoomMember is NULL!!!!");
        return 0;
    }
    
    /// <summary>
    /// Applies one member's end-of-hand record. Name and win amount are always written, with
    /// winJetton shown as the chip label. Everything else runs only when bIsSet is true: the head
    /// colour is restored, the chip widget is reset, the fee and result badge are shown, the icon
    /// and dealer marker are refreshed, the countdown is hidden and the hand is drawn by the
    /// player's state.
    /// </summary>
    public void GameOver(TexaspokerProto.hisMemberInfo remotedata, bool zhuangjia)
    {
        int[] cardList = remotedata.handCards;

        string icon = remotedata.icon;

        long winjettion = remotedata.winJetton;

        int chair = remotedata.iChairId;
        bool bIsAdd = remotedata.bIsSet;
        bool bIsPlay = remotedata.bIsPlay;
        Debug.LogError("SetNickName;" + remotedata.name);
        SetNickName(remotedata.name);
        SetGold(winjettion);

        if (bIsAdd)
        {
            RealSetHeadImageGray(false);
            if (mPlayerChip!=null)
            {
                mPlayerChip.Init();
            }
            // Clearing first means a seat with no fee does not keep the previous hand's text.
            // Because the text is written immediately, this also cancels any pending delayed text.
            SetCardTypeFeeText(string.Empty);
            if (remotedata.feeJetton>0)
            {
                SetCardTypeFeeText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", remotedata.feeJetton.ToString()));
            }
            // The result badge counts any winJetton above 0 as a win, so 0 or a negative amount
            // shows the non-win result.
            mPlayerResult.SetGameOverResult(winjettion > 0);
            int iIcon = 0;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                iIcon = 0;
            }
            else
            {
                iIcon = int.Parse(icon);
            }
            mHeadImage.sprite = UIUtility.GetHeadSprite(iIcon);
            if (mZhangJiaImage != null)
            {
                mZhangJiaImage.gameObject.SetActive(zhuangjia);
            }
            mTimeCutdown.gameObject.SetActive(false);
            // betState 1 is drawn as a fold: the unopened cards are hidden, the head is greyed and
            // the FOLD chip move is replayed with amount 0.
            if (remotedata.betState == 1)
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                RealSetHeadImageGray(true);


                if (mPlayerChip!=null)
                {
                    mPlayerChip.ReplayPlayerMove(ChipBeatType.FOLD, 0);
                }
            }
            else if (bIsPlay)
            {
                // A player still in the hand shows as many slots as handCards holds and hides the
                // rest; with 2 slots and 1 card, slot 1 is hidden.
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    if (i < cardList.Length)
                    {
                        mUnOpenPokerArray[i].sprite = PokerCardHelper.GetSpriteSmall(cardList[i]);
                        mUnOpenPokerArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // A seat that sat the hand out shows no cards and a grey head.
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }

                RealSetHeadImageGray(true);
            }
        }
    }

    //获取手牌根节点
    public Transform GetHandCardNodeRoot()
    {
        // Returns the dealer marker's transform only while the marker is active, otherwise null.
        // GetHandCardNode behaves identically.
        if (mZhangJiaImage.gameObject.activeSelf)
        {
            return mZhangJiaImage.transform;
        }
        return null;
    }

    public Transform GetHandCardNode()
    {
        if (mZhangJiaImage.gameObject.activeSelf)
        {
            return mZhangJiaImage.transform;
        }
        return null;
    }

    public void OpenHandCard()
    {
        // Re-enables the seat animator and restarts kaipaifanpai from time 0 on layer 0;
        // CardTypeShowAnim does the same.
        if (mAnimator!=null)
        {
            mAnimator.enabled = true;
            mAnimator.Play("kaipaifanpai", 0, 0);
        }
    }

    void OnAllShowHandCard()
    {
    }

    /// <summary>
    /// Counterpart of OnEnable: it removes the head-click handler while the seat is inactive.
    /// </summary>
    private void OnDisable()
    {
        if (mHeadButton != null)
        {
            mHeadButton.onClick.RemoveListener(OnHeadClick);
        }
    }

    /// <summary>
    /// Exposes the send-card animation so callers can drive dealing for this seat; GetSendCardAni
    /// returns the same object.
    /// </summary>
    public UIGame4SendCardAnimation GetSendCardAnimation()
    {
        return mSendCardAnimation;
    }

    private void RefreshChipTextPos()
    {
    }
    public void HandUp(bool scene)
    {
        SetHeadImageGray(scene);
    }
    /// <summary>
    /// Starts at font size 24 and drops to 20 when the laid-out text is wider than 150. The width
    /// is measured once, at size 24. Example: a name measuring 180 at size 24 is drawn at 20, while
    /// one measuring 140 stays at 24.
    /// </summary>
    public void SetNickName(string value)
    {
        mNickName.fontSize = 24;
        mNickName.text = value;
        if (mNickName.preferredWidth > 150)
        {
            mNickName.fontSize = 20;
        }
    }

    /// <summary>
    /// Behaves the same as ShowZhangjia and shares mInitPos with it, so whichever of the two runs
    /// first captures the resting position.
    /// </summary>
    public Tween ShowZhangjiaTween(bool _Show, Transform _t, bool _fast = false)
    {
        if (_Show)
        {
            mZhangJiaImage.gameObject.SetActive(true);

            if (mInitPos == Vector3.zero)
            {
                mInitPos = mZhangJiaImage.transform.position;
            }

            if (_t != null)
            {
                mZhangJiaImage.transform.position = _t.position;
            }
            else
            {
                mZhangJiaImage.transform.position = mInitPos;
            }

            if (_fast)
            {
                return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.1f);
            }
            else
            {
                return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.6f);
            }
        }
        else
        {
            mZhangJiaImage.gameObject.SetActive(false);
            return null;
        }
    }

    /// <summary>
    /// Forwards winNoticeType to the result widget, like ShowPlayCardType.
    /// </summary>
    public void ShowPlayerWinType(TexaspokerProto.PotCmpRes potRes)
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.SetWinType(potRes.winNoticeType);
        }
    }

    /// <summary>
    /// Highlights the cards that form the player's best hand. Each unopened slot i is white when
    /// holeCards[i] appears in cardList and grey otherwise. A second pass then shows the
    /// SelectPoker child of every slot whose hole card also appears in openedCardList. holeCards
    /// needs at least as many entries as there are slots. This method only ever turns SelectPoker
    /// on; ResetUI turns it off.
    /// </summary>
    public void ShowPlayerCardList(TexaspokerProto.CmpPlayer potRes, int[] openedCardList)
    {
        int[] captainCards = potRes.cardList;
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            int findIndex = -1;
            for (int j = 0; j < captainCards.Length; ++j)
            {
                if (captainCards[j] == potRes.holeCards[i])
                {
                    findIndex = i;
                    break;
                }
            }

            if (findIndex == -1)
            {
                mUnOpenPokerArray[i].color = mColorCardGray;
            }
            else
            {
                mUnOpenPokerArray[i].color = mColorCardWhite;
            }
        }

        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            int findIndex = -1;
            for (int j = 0; j < openedCardList.Length; ++j)
            {
                if (openedCardList[j] == potRes.holeCards[i])
                {
                    findIndex = i;
                    break;
                }
            }
            if (findIndex != -1)
            {
                Transform tsMask = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                tsMask.gameObject.SetActive(true);
            }
        }
    }
    //显示胜利标志
    public void ShowWinFlag()
    {
        // Plays the settlement animation on the result widget when one is assigned; ShowWinResult
        // does the same.
        if (mPlayerResult != null)
        {
            mPlayerResult.SetJieSuanAnimation();
        }
    }
    /// <summary>
    /// Performs the same steps as SetGetChipsAnimation: the chip animation plus fee text delayed by
    /// 1.5 s.
    /// </summary>
    public void SetGetChipsAnimation2(long mSourceChips, long mTargetChips, long mFee)
    {
        if (mGetChipsAnimation != null)
        {
            mGetChipsAnimation.Play(mSourceChips, mTargetChips, this);
        }

        SetCardTypeFeeText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", mFee.ToString()), 1.5f);
    }

    //显示手牌牌背
    public void ShowHandCard(float time = 0.0f)
    {
        // Reveals every unopened slot, however many cards were dealt, and hides every mask.
        Debug.LogError("showHandCard");
        for (int i=0;i< mUnOpenPokerArray.Length;++i)
        {
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }
    }

    private void OnHeadClick()
    {
        // Plays the click sound, then compares what UIGame4Manager.GetUserData returns with this
        // seat's id. When they match, it hides the profile page on the window from
        // SetUserWindowPage and stops. Otherwise it fetches the window for this seat's id and
        // initialises every profile page inside it with the cached member. With no member bound,
        // the id used is an empty string.
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
      
        if (UIGame4Manager.GetUserData().Equals(GetUID()))
        {
            var userWindow = UIGame4Manager.SetUserWindowPage();
            if (userWindow != null)
            {
                var userCom = userWindow.GetComponent<UIGame4ProfilePage>();
                if (userCom != null)
                {
                    userCom.Hide();
                }
            }
            return;
        }
        var goUserWindow = UIGame4Manager.GetUserWindow(GetUID(), false);
        if (goUserWindow != null)
        {
            UIGame4ProfilePage[] userWindow = goUserWindow.GetComponentsInChildren<UIGame4ProfilePage>();
            if (userWindow != null)
            {
                foreach (UIGame4ProfilePage uIUserPageCommon in userWindow)
                {
                    if (uIUserPageCommon != null)
                    {
                        uIUserPageCommon.Init(mRoomMember);
                    }
                }
            }
        }
    }


    //显示丢牌
    public void ShowDeathCard()
    {
        // Marks a folded seat with a grey head and grey open faces; the unopened slots keep their
        // colour. HideCard does the same.
        SetHeadImageGray(true);
        for (int i=0;i<mOpenPokerArray.Length;++i)
        {
            mOpenPokerArray[i].color = mColorCardGray;
        }
    }

    /// <summary>
    /// Returns the member id, or an empty string when no member is bound, exactly as GetUID does.
    /// </summary>
    public string GetDestroyUID()
    {
        if (mRoomMember!=null)
        {
            return mRoomMember.id;
        }
        return string.Empty;
    }
    /// <summary>
    /// Follows the same timing rules as SetCardTypeFeeText: a positive showtime defers the text,
    /// while any other value writes it at once and cancels the pending one.
    /// </summary>
    public void ShowHandCardTypeAndFee(string text, float showtime = -1)
    {
        if (showtime > 0)
        {
            mCardTypeAndFeeShowStr = text;
            mCardTypeAndFeeShowTime = Time.time + showtime;
        }
        else
        {
            mCardTypeAndFee.text = text;
            mCardTypeAndFeeShowTime = -1;
        }

    }

    //牌型展示动画
    public void CardTypeShowAnim()
    {
        // Enabling is needed because ResetUI switches the animator off. Playing from normalized
        // time 0 restarts the flip even if it has already run.
        if (mAnimator!=null)
        {
            mAnimator.enabled = true;
            mAnimator.Play("kaipaifanpai", 0, 0);
        }
    }

    /// <summary>
    /// Performs the same steps as UpdateHandCard.
    /// </summary>
    public void UpdateHandCardAndAni(int[] cardList, bool bShowHandCard = false, float time = 0.0f)
    {
        SetHeadImageGray(false);
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            if (i < cardList.Length)
            {
                mOpenPokerArray[i].sprite = PokerCardHelper.GetSpriteSmall(cardList[i]);
            }
        }
        if (mHandCardRoot != null && bShowHandCard)
        {

            ShowHandCard(time);
        }
    }
    public string GetUID()
    {
        if (mRoomMember!=null)
        {
            return mRoomMember.id;
        }
        return string.Empty;
    }

    //播放倒计时
    public void PlayTimeCutdown(int _MaxTime, int _RemainTime)
    {
        if (mTimeCutdown != null)
        {
            mTimeCutdown.Show(_MaxTime, _RemainTime);
        }
    }

    /// <summary>
    /// Stops the countdown through ResetTimeCutdown; nothing else on the seat changes.
    /// </summary>
    public void ResetPlayer()
    {
        if (mTimeCutdown != null)
        {
            mTimeCutdown.ResetTimeCutdown();
        }
    }
    
    public void HideCard()
    {
        SetHeadImageGray(true);
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            this.mOpenPokerArray[i].color = mColorCardGray;
        }
    }

    //设置昵称的长度
    public void SetNickNameLenth(string value)
    {
        // Uses the same sizing as SetNickName: 24 by default, and 20 when wider than 150.
        mNickName.fontSize = 24;
        mNickName.text = value;
        if (mNickName.preferredWidth > 150)
        {
            mNickName.fontSize = 20;
        }
    }

    /*显示筹码动画*/
    public void ShowChipsAnimation()
    {
        if (mPlayerChip != null)
        {
            mPlayerChip.MoveOver();
        }
    }

    /// <summary>
    /// Performs the same per-frame steps as Update when called: it applies the pending card-type
    /// text, runs the one-shot test hook and does the 0.7-second logging.
    /// </summary>
    private void UpdateCardTypeText()
    {
        if (mCardTypeAndFeeShowTime > 0 && Time.time > mCardTypeAndFeeShowTime)
        {
            mCardTypeAndFeeShowTime = -1;
            mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
        }

        if (isTest)
        {
            isTest = false;
            SetGold(testChips);
            testStartTime = Time.realtimeSinceStartup;
            foreach (Image openPoker in mOpenPokerArray)
            {
                openPoker.gameObject.SetActive(true);
            }
            Animator handAnimator = mHandCardRoot.GetComponent<Animator>();
            if (handAnimator != null)
            {
                handAnimator.Play("chuxian", 0, 0);
            }

            Transform poker = mHandCardRoot.transform.Find("Poker0");
            Debug.LogError("chuxian:" + poker.transform.localPosition.x + ":" + poker.transform.localPosition.y + ":" + poker.transform.localScale.x + ":" + poker.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
            poker = mHandCardRoot.transform.Find("Poker1");
            Debug.LogError("chuxian2:" + poker.transform.localPosition.x + ":" + poker.transform.localPosition.y + ":" + poker.transform.localScale.x + ":" + poker.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
        }
        else if (Time.realtimeSinceStartup - testStartTime < 0.7f)
        {
            Transform poker = mHandCardRoot.transform.Find("Poker0");
            Debug.LogError("chuxian:" + poker.transform.localPosition.x + ":" + poker.transform.localPosition.y + ":" + poker.transform.localScale.x + ":" + poker.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
            poker = mHandCardRoot.transform.Find("Poker1");
            Debug.LogError("chuxian2:" + poker.transform.localPosition.x + ":" + poker.transform.localPosition.y + ":" + poker.transform.localScale.x + ":" + poker.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
        }
    }

    /// <summary>
    /// Produces the same outcome as GameOver, with an early return when bIsSet is false. It greys
    /// the head through SetHeadImageGray, which applies the same colours as RealSetHeadImageGray.
    /// </summary>
    public void GameOverInfo(TexaspokerProto.hisMemberInfo memberInfo, bool isZhuangjia)
    {
        int[] handCards = memberInfo.handCards;
        string iconText = memberInfo.icon;
        long winJetton = memberInfo.winJetton;
        int chairId = memberInfo.iChairId;
        bool isSet = memberInfo.bIsSet;
        bool isPlay = memberInfo.bIsPlay;
        Debug.LogError("SetNickName;" + memberInfo.name);
        SetNickName(memberInfo.name);
        SetGold(winJetton);

        if (!isSet)
        {
            return;
        }

        SetHeadImageGray(false);
        if (mPlayerChip != null)
        {
            mPlayerChip.Init();
        }
        SetCardTypeFeeText(string.Empty);
        if (memberInfo.feeJetton > 0)
        {
            SetCardTypeFeeText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", memberInfo.feeJetton.ToString()));
        }
        mPlayerResult.SetGameOverResult(winJetton > 0);

        // A null or empty icon maps to head 0. Any other text must parse as an integer, or
        // int.Parse throws.
        int headIcon = string.IsNullOrEmpty(iconText) ? 0 : int.Parse(iconText);
        mHeadImage.sprite = UIUtility.GetHeadSprite(headIcon);
        if (mZhangJiaImage != null)
        {
            mZhangJiaImage.gameObject.SetActive(isZhuangjia);
        }
        mTimeCutdown.gameObject.SetActive(false);

        if (memberInfo.betState == 1)
        {
            foreach (Image unOpenPoker in mUnOpenPokerArray)
            {
                unOpenPoker.gameObject.SetActive(false);
            }
            SetHeadImageGray(true);
            if (mPlayerChip != null)
            {
                mPlayerChip.ReplayPlayerMove(ChipBeatType.FOLD, 0);
            }
        }
        else if (isPlay)
        {
            for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
            {
                // Setting the active state from hasCard shows the dealt slots and hides the rest
                // in one step; with 2 slots and 1 card, slot 1 is hidden.
                bool hasCard = i < handCards.Length;
                if (hasCard)
                {
                    mUnOpenPokerArray[i].sprite = PokerCardHelper.GetSpriteSmall(handCards[i]);
                }
                mUnOpenPokerArray[i].gameObject.SetActive(hasCard);
            }
        }
        else
        {
            foreach (Image unOpenPoker in mUnOpenPokerArray)
            {
                unOpenPoker.gameObject.SetActive(false);
            }
            SetHeadImageGray(true);
        }
    }

    private void RemoveHeadClickListener()
    {
        if (mHeadButton != null)
        {
            mHeadButton.onClick.RemoveListener(OnHeadClick);
        }
    }

    /// <summary>
    /// Same as SetGold: the coin-formatted amount goes onto the chip label.
    /// </summary>
    public void SetChips(long chips)
    {
        mChipsText.text = NumberFormat.CoinFormat(chips);
        RefreshChipTextPos();
    }

    /// <summary>
    /// Performs the same reset as ResetUI, written with foreach loops.
    /// </summary>
    public void ResetPlayerUI()
    {
        if (mAnimator != null)
        {
            mAnimator.enabled = false;
        }

        Sprite cardBack = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;

        foreach (Image openPoker in mOpenPokerArray)
        {
            openPoker.sprite = cardBack;
            openPoker.gameObject.SetActive(false);
            openPoker.color = mColorCardWhite;
        }

        mCardTypeAndFeeShowTime = -1.0f;
        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }

        foreach (Image unOpenPoker in mUnOpenPokerArray)
        {
            unOpenPoker.sprite = cardBack;
            unOpenPoker.gameObject.SetActive(false);
            unOpenPoker.color = mColorCardWhite;
            // The chained Find throws when a slot has no SelectPoker child.
            unOpenPoker.transform.Find("SelectPoker").gameObject.SetActive(false);
        }

        foreach (Image openPokerMask in mOpenPokerMaskArray)
        {
            openPokerMask.sprite = cardBack;
            openPokerMask.gameObject.SetActive(false);
        }

        if (mHandCardRoot != null)
        {
            mHandCardRoot.GetComponent<Animator>().enabled = false;
        }

        mSendCardAnimation.HideAllCard();
        SetHeadImageGray(false);
        ShowWaitImage(false);
        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);

        if (mPlayerChip != null)
        {
            mPlayerChip.Init();
        }
    }

    //显示手牌牌背
    public void ShowHandCardBack(float time = 0.0f)
    {
        // Performs the same steps as ShowHandCard: all unopened slots shown, all masks hidden.
        Debug.LogError("showHandCard");
        foreach (Image unOpenPoker in mUnOpenPokerArray)
        {
            unOpenPoker.gameObject.SetActive(true);
        }
        foreach (Image openPokerMask in mOpenPokerMaskArray)
        {
            openPokerMask.gameObject.SetActive(false);
        }
    }

    private void OnHeadButtonClick()
    {
        // Follows the same flow as OnHeadClick, using an if/else in place of the early return.
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        if (UIGame4Manager.GetUserData().Equals(GetUID()))
        {
            GameObject selfWindow = UIGame4Manager.SetUserWindowPage();
            if (selfWindow != null)
            {
                UIGame4ProfilePage profilePage = selfWindow.GetComponent<UIGame4ProfilePage>();
                if (profilePage != null)
                {
                    profilePage.Hide();
                }
            }
        }
        else
        {
            GameObject otherWindow = UIGame4Manager.GetUserWindow(GetUID(), false);
            if (otherWindow != null)
            {
                UIGame4ProfilePage[] profilePages = otherWindow.GetComponentsInChildren<UIGame4ProfilePage>();
                if (profilePages != null)
                {
                    foreach (UIGame4ProfilePage profilePage in profilePages)
                    {
                        if (profilePage != null)
                        {
                            profilePage.Init(mRoomMember);
                        }
                    }
                }
            }
        }
    }

    public void ShowPlayerInfo(ClientProto.RoomMember member)
    {
        // Performs the same binding as ShowPlayInfo. The icon text must be null, empty or an
        // integer.
        mRoomMember = member;
        SetNickName(member.name);
        SetGold(member.jetton);
        int headIcon = string.IsNullOrEmpty(member.icon) ? 0 : int.Parse(member.icon);
        mHeadImage.sprite = UIUtility.GetHeadSprite(headIcon);

        if (mZhangJiaImage != null)
        {
            bool isFirstZhuang = UIGame4Root.GetInstance().BIsFirstZhuang(mRoomMember.chair);
        }

        Sprite cardBack = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;

        foreach (Image openPoker in mOpenPokerArray)
        {
            openPoker.sprite = cardBack;
            openPoker.gameObject.SetActive(false);
        }
        foreach (Image unOpenPoker in mUnOpenPokerArray)
        {
            unOpenPoker.sprite = cardBack;
            unOpenPoker.gameObject.SetActive(false);
        }
        foreach (Image openPokerMask in mOpenPokerMaskArray)
        {
            openPokerMask.sprite = cardBack;
            openPokerMask.gameObject.SetActive(false);
        }

        mTimeCutdown.gameObject.SetActive(false);

        mCardTypeAndFeeShowTime = -1.0f;
        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    /// <summary>
    /// Hides the touxiang child that marks an all-in seat with no chips.
    /// </summary>
    public void HideAllInIcon()
    {
        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
    }

    public void SetPlayerJettonAndAllIn(long jetton, bool isAllIn)
    {
        // The member is updated before the label check, so GetJetton reflects the new stack even
        // when the label is unset.
        if (mRoomMember != null)
        {
            mRoomMember.jetton = jetton;
        }
        if (mChipsText == null)
        {
            return;
        }
        SetGold(jetton);
        // The all-in text replaces the number only at exactly 0 chips; with 500 left and isAllIn
        // true, the label still shows 500.
        if (isAllIn && jetton == 0)
        {
            mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_USER_GOLD_ALLIN);
            RefreshChipTextPos();
            mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
        }
    }

    public void Refresh()
    {
    }

    public void PlayBet(TexaspokerProto.enTPBetState betState, long jettonBet)
    {
        // Uses the same mapping as OnPlayBet, with both big-blind states grouped; unlisted states
        // fall back to BIG_BLIND.
        ChipBeatType playerBet = ChipBeatType.BIG_BLIND;
        switch (betState)
        {
            case TexaspokerProto.enTPBetState.enTPBetState_ALLIN:
            case TexaspokerProto.enTPBetState.enTPBetState_BET:
            case TexaspokerProto.enTPBetState.enTPBetState_RAISE:
                playerBet = ChipBeatType.RIASE;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_SMALLBLIND:
                playerBet = ChipBeatType.MIN_BLIND;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_CHECK:
                playerBet = ChipBeatType.CHECK;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_CALL:
                playerBet = ChipBeatType.CALL;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_FOLD:
                playerBet = ChipBeatType.FOLD;
                break;
            case TexaspokerProto.enTPBetState.enTPBetState_BIGBLIND:
            case TexaspokerProto.enTPBetState.enTPBetState_BIGBLIND_NEWPLAYER:
                playerBet = ChipBeatType.BIG_BLIND;
                break;
        }
        if (mPlayerChip != null)
        {
            mPlayerChip.ReplayPlayerMove(playerBet, jettonBet, false);
        }
    }

    public void HideZhangjiaImage()
    {
        mZhangJiaImage.gameObject.SetActive(false);
    }

    public UIGame4SendCardAnimation GetSendCardAni()
    {
        return mSendCardAnimation;
    }

    /// <summary>
    /// Greys every unopened slot, like ShowPlayCardTypeByJiesuan.
    /// </summary>
    public void GrayHandCard()
    {
        foreach (Image unOpenPoker in mUnOpenPokerArray)
        {
            unOpenPoker.color = mColorCardGray;
        }
    }

    public void ShowPlayerCards(TexaspokerProto.CmpPlayer cmpPlayer, int[] openedCards)
    {
        // Uses Array.IndexOf in place of nested loops, with the same colouring and SelectPoker
        // rules as ShowPlayerCardList. holeCards again needs at least one entry per slot.
        int[] bestCards = cmpPlayer.cardList;
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            bool inBestCards = Array.IndexOf(bestCards, cmpPlayer.holeCards[i]) >= 0;
            mUnOpenPokerArray[i].color = inBestCards ? mColorCardWhite : mColorCardGray;
        }

        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            if (Array.IndexOf(openedCards, cmpPlayer.holeCards[i]) >= 0)
            {
                mUnOpenPokerArray[i].transform.Find("SelectPoker").gameObject.SetActive(true);
            }
        }
    }

    public void ShowWinResult()
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.SetJieSuanAnimation();
        }
    }

    public void RefreshChips()
    {
    }

    /// <summary>
    /// Clears the same references as OnDestroy. Methods that use them cannot run on the seat
    /// afterwards.
    /// </summary>
    private void ClearReferences()
    {
        mHeadImage = null;
        mZhangJiaImage = null;
        mChipsText = null;
        mTimeCutdown = null;
        mHandCardRoot = null;
        mOpenPokerArray = null;
        mUnOpenPokerArray = null;
        mOpenPokerMaskArray = null;
        mHeadButton = null;
        mPlayerResult = null;
        mAnimator = null;
        mTargetTransform = null;
        mPlayerChip = null;
        mGetChipsAnimation = null;
    }
}
