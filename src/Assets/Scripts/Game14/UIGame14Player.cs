/*
 * Drives one seat's widget at a four-seat card table. It shows the seated member's avatar, name
 * and chips, the cards they just played, a remaining-card counter, a turn countdown and a floating
 * chip-change label, and it opens the buy-in or profile panel when clicked. Seat sprites, card
 * faces and seat transforms all come from the UIGame14Root singleton. The walk methods move the
 * widget seat by seat with a DOTween sequence until it reaches mPlayerPosition; that sequence is
 * tagged with mCurPosition so the SeatFly methods can kill it. Per-hand resets
 * (GameInit/ClearView), dealing (DealPai), turn timing (SetTime, driven by Update) and seat
 * clearing (EndWin) all share the seat, occupancy and deal-counter fields below.
 */
using ClientProto;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game14
{
    /// <summary>
    /// One component per seat. Most public methods come in pairs that run identical steps, so a
    /// change to one usually has to be mirrored in its twin.
    /// </summary>
    public class UIGame14Player : MonoBehaviour
    {
        [SerializeField] private Image head;
        [SerializeField] private Button sit;
        /// <summary>
        /// Filled image whose fillAmount UpadeClock drains from countD/originalTime down to 0 while
        /// a countdown runs.
        /// </summary>
        [SerializeField] private Image time;
        [SerializeField] private Text coin;
        [SerializeField] private Text playerName;
        /// <summary>
        /// Pass marker, shown by ShowPass/CutPorker and when a chair acts with an empty play list.
        /// </summary>
        [SerializeField] private GameObject pass;
        /// <summary>
        /// singleCard shows a one-digit card count; doubleCard shows the units digit plus a child
        /// "Card" image for the tens digit.
        /// </summary>
        [SerializeField] private GameObject singleCard;
        [SerializeField] private GameObject doubleCard;
        /// <summary>
        /// Needs at least five child images: the cards of the current play are written to children
        /// by index, and null-list paths toggle children 0..4.
        /// </summary>
        [SerializeField] private GameObject fiveCard;
        [SerializeField] private GameObject seatParent;
        [SerializeField] private GameObject waitImg;
        [SerializeField] private Image sitTableNum;
        [SerializeField] private Image sitNameNum;
        /// <summary>
        /// Digit sprites indexed by digit. SetNum also reads index 10 for a count of 1, so the
        /// array needs at least 11 entries.
        /// </summary>
        [SerializeField] private Sprite[] numImg;
        /// <summary>
        /// Its children are the dealt card backs. DealPai turns them on one at a time, indexed by
        /// dealCardNum, and slides each to Endpoint or EndpointS.
        /// </summary>
        [SerializeField] private Transform cardNormal;
        /// <summary>
        /// Local targets for dealt cards; the bool passed to DealPai/ChangePai picks Endpoint when
        /// true and EndpointS when false.
        /// </summary>
        [SerializeField] private Vector3 Endpoint;
        [SerializeField] private Vector3 EndpointS;
        [SerializeField] private GameObject CardNum;
        /// <summary>
        /// Home transform. Index -1 places the widget here, and the walk loops stop at the first
        /// seat frame whose world position equals this one's.
        /// </summary>
        [SerializeField] private Transform mPlayerPosition;
        [SerializeField] private Text myBet;
        /// <summary>
        /// Gain/loss icon next to myBet: Arrows[1] from the root for negative amounts, Arrows[0]
        /// otherwise.
        /// </summary>
        [SerializeField] private Image Arrow;
        /// <summary>
        /// Floating chip label. DealImageCoin resizes it to the text width and tweens it up to
        /// local y 40; resets put it back at the origin.
        /// </summary>
        [SerializeField] private GameObject ImgCoin;     
        [SerializeField] private GameObject winEffect;
        [SerializeField] private GameObject myDataOBj;
        [SerializeField] private Button mHeadButton;
        [SerializeField] private UIGame14Talk mTalk;
        /// <summary>
        /// Turn indicator shown together with the countdown; it is a separate object from the Arrow
        /// image used for chip changes.
        /// </summary>
        [SerializeField] private GameObject arrow;
        /// <summary>
        /// Seat index, -1 for none. Badges read SitNum[mCurPosition + 1], so -1 maps to SitNum[0]
        /// and seat 3 maps to SitNum[4].
        /// </summary>
        [HideInInspector] public int mCurPosition = -1;
        /// <summary>
        /// Seat the walk animations start from; every walk and SeatFly variant resets it to
        /// mySelfSit.
        /// </summary>
        [HideInInspector] public int selfSit = -1;
        /// <summary>
        /// True while a member occupies this seat. While set, the sit button and the vacant-seat
        /// group (parent of sitTableNum) stay hidden.
        /// </summary>
        [HideInInspector] public bool isHavePop;
        /// <summary>
        /// Cards left in hand as shown by the counter; it starts at 13 and EndWin/GameInitends put
        /// it back to 13.
        /// </summary>
        [HideInInspector] public int myCardNum = 13;
        /// <summary>
        /// Icon id as a string, "0" when the seat is empty; GetHead/GetHeadIcon return it.
        /// </summary>
        private string mHead = "0";


        #region 用户信息

        /// <summary>
        /// Snapshot of the seated member that OnClickHeadButton passes to the profile page;
        /// ShowBetting/SetSeatCoin overwrite its jetton.
        /// </summary>
        private RoomMember mRoomMember = new RoomMember();
        private string mID = string.Empty;
        private string mName = string.Empty;
        /// <summary>
        /// Only consulted to decide whether the sit button reappears (watch mode and seat not
        /// occupied).
        /// </summary>
        private NNGamePlayerMode mMode;
        /// <summary>
        /// Index of the next cardNormal child to deal. The thirteenth deal brings it to 13 and
        /// turns on the counter; resets set it to 0.
        /// </summary>
        private int dealCardNum = 0;
        /// <summary>
        /// Home seat set by PlayerSitOn/SetSelfSeat. After each walk or SeatFly it is copied into
        /// selfSit, and the SeatFly methods snap to its frame.
        /// </summary>
        private int mySelfSit = -1;
        /// <summary>
        /// Total walk budget in seconds, split evenly over the frames collected by a walk.
        /// </summary>
        private float PLAYER_MOVE_TIME = 1.0f; 
        #endregion

        private int mRoomId;

        private long mCurMoney;  //当前的钱
        /// <summary>
        /// SelfMove tweens local position to headTarget and then snaps anchoredPosition to
        /// headRecive; the S pair is used the same way by SelfMoves, but through localPosition.
        /// </summary>
        private Vector3 headTarget = new Vector3(47f, -90, 0f);
        private Vector2 headRecive = new Vector2(480, 8);

        private Vector3 headTargetS = new Vector3(197, -790, 0);
        private Vector3 headReciveS = new Vector3(495f, -581, 0);

        /// <summary>
        /// countD is the seconds left and originalTime the full span, both set by
        /// SetTime/SetCountDownTime.
        /// </summary>
        private float countD;   //时间
        private float originalTime;    //倒计时  总时间

        /// <summary>
        /// While true, Update drains the countdown; UpadeClock clears it when countD reaches 0.
        /// </summary>
        private bool gameStar;  //倒计时启动

        /// <summary>
        /// Decides whether the card counter (after walks) and the seat contents (in SeatFly) are
        /// shown. It becomes true when the seat is not waiting, and it follows chair isPlaying.
        /// </summary>
        private bool isGaming;  //进入对局

        /// <summary>
        /// Static, so one completion delegate is built lazily and shared by every seat instance. It
        /// tells the root to RefeshAction when a played-card tween lands.
        /// </summary>
        private static DG.Tweening.TweenCallback ali;

        private void Update()
        {
            // Advances the turn countdown once per frame; it does nothing unless gameStar is set.
            UpadeClock();
        }

        //设置用户座位位置
        public void SetPlayerPosition(int i = -1, int j = -1)
        {
            // Hides the seat contents, stores i as the seat index (badges use SitNum[i + 1]) and j
            // as the walk start. It then moves to mPlayerPosition when i is -1, otherwise to root
            // frame GetPositon(j). Example: i = 2, j = 0 gives badge SitNum[3] with the widget on
            // frame 0.
            seatParent.SetActive(false);
            mCurPosition = i;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            selfSit = j;
            transform.position = i == -1 ? mPlayerPosition.position : UIGame14Root.GetInstance().GetPositon(j).position;
            Debug.Log(i + "    " + j);
        }

        public void SetPosition(int i = -1, int j = -1)
        {
            // Same steps as SetPlayerPosition, but it places the widget on the GetMyPostion frame
            // set instead of GetPositon.
            seatParent.SetActive(false);
            mCurPosition = i;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            selfSit = j;
            transform.position = i == -1 ? mPlayerPosition.position : UIGame14Root.GetInstance().GetMyPostion(j).position;
            Debug.Log(i + "    " + j);
        }

        public void SetSeatPosition(int i = -1, int j = -1)
        {
            // Same steps and frame set as SetPlayerPosition.
            seatParent.SetActive(false);
            mCurPosition = i;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            selfSit = j;
            transform.position = i == -1 ? mPlayerPosition.position : UIGame14Root.GetInstance().GetPositon(j).position;
            Debug.Log(i + "    " + j);
        }

        public void SetSitNum(int de)
        {
            // Unlike SetSitID, this writes the sprite on the child "Image" of both badges rather
            // than on the badges themselves, then shows the table badge.
            sitTableNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[de + 1];
            sitNameNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[de + 1];
            sitTableNum.gameObject.SetActive(true);
        }

        private void OnEnable()
        {
            // OnEnable adds listeners and OnDisable removes the same ones, so each enable cycle
            // leaves exactly one handler per button; mHeadButton is optional and skipped when
            // unassigned.
            sit.onClick.AddListener(OnDownSeat);
            if (mHeadButton != null)
            {
                mHeadButton.onClick.AddListener(OnClickHeadButton);
            }
        }

        private void OnDisable()
        {
            sit.onClick.RemoveListener(OnDownSeat);
            if (mHeadButton != null)
            {
                mHeadButton.onClick.RemoveListener(OnClickHeadButton);
            }
        }


        //等待补充筹码
        public void GameSupply(bool v)
        {
            // v true means the player is waiting to top up: the wait image and head mask show and
            // isGaming drops to false; v false reverses both.
            SetWaitState(v);
            isGaming = !v;
        }

        #region 自己逻辑

        /// <summary>
        /// 可以坐下
        /// </summary>
        public void SetPlayerCanSit(bool v)
        {
            // Toggles the parent of the table badge, the group shown for a vacant seat.
            sitTableNum.transform.parent.gameObject.SetActive(v);

        }

        //出牌动画
        private IEnumerator PlayCardAnimation(bool isMe, long num, long curMoneys, long beforMoney = 0)
        {
            // The short delay runs inside a coroutine, so the StopAllCoroutines calls in
            // ClearView/GameInit/SeatFly cancel a label that has not appeared yet.
            yield return new WaitForSeconds(0.1f);

            DealImageCoin(isMe, num, curMoneys, beforMoney);    //出牌飘金币
        }

        //飘金币动画   yuanBI2 发牌前的钱
        void DealImageCoin(bool v, long yuanBI, long mk, long yuanBI2)
        {
            // Lays out the chip label from the text width and floats it up; when the float ends,
            // it hands mk, the coin label and the pre-change amount yuanBI2 to the root's SetCoin.
            // Example: preferredWidth 100 gives a 160x25 background, the icon at x = -46 and the
            // arrow at x = -70.
            ImgCoin.SetActive(v);
            // The text goes back to the origin before measuring, so the +20 shift below does not
            // pile up across repeated calls.
            myBet.transform.localPosition = new Vector3(0, 0, 0);
            myBet.text = NumberFormat.CoinFormat(yuanBI);   //显示数字  赋值
            float hei = myBet.preferredWidth;
            myBet.transform.localPosition = new Vector3(myBet.transform.localPosition.x + 20, myBet.transform.localPosition.y, 0f);
            ImgCoin.GetComponent<RectTransform>().sizeDelta = new Vector2(hei + 60f, 25);
            ImgCoin.transform.Find("Image").localPosition = new Vector3(-(hei / 2f - 4f), 0, 0);
            ImgCoin.transform.Find("ImgArrow").localPosition = new Vector3(-(hei / 2f + 20), 0, 0);
            ImgCoin.transform.DOLocalMoveY(40, 1f)
                .OnComplete(
                () =>
                {
                    UIGame14Root.GetInstance().SetCoin(mk, coin, false, true, null, yuanBI2, false, 0.5f);
                });
        }

        //自己的位置
        private void SelfMove(float time)
        {
            // After the tween, it reads the logged-in account and the room-enter body, parses
            // fixRoomPrivate from JSON into FixRoomBig2Info, and passes the account and its
            // gameStatus to the root's SetPosition once the widget has snapped to headRecive.
            transform.DOLocalMove(headTarget, time).OnComplete(() =>
            {
                AccountBaseInfo user = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
                FixRoomInfo mRoomInfo = enterBody.roomInfo;
                Big2Proto.FixRoomBig2Info fiveFlowerFixRoomInfo = JsonUtility.FromJson<Big2Proto.FixRoomBig2Info>(mRoomInfo.fixRoomPrivate);
                Big2Proto.SC_SUBS_GAME_STATUS status = fiveFlowerFixRoomInfo.gameStatus;
                transform.GetComponent<RectTransform>().anchoredPosition = headRecive;
                UIGame14Root.GetInstance().SetPosition(user, status);
            });
        }

        //不是自己的位置
        private void SelfMoves(float time)
        {
            // Local-seat move for the GetMyPostion layout: it tweens to headTargetS and then snaps
            // localPosition to headReciveS, with no room lookup.
            transform.DOLocalMove(headTargetS, time).OnComplete(() =>
            {
                transform.localPosition = headReciveS;
            });
        }

        //隐藏等待观战状态
        public void SetWaitState(bool val)
        {
            // The wait image and the head's "ImgMask" child always switch together.
            waitImg.SetActive(val);
            head.transform.Find("ImgMask").gameObject.SetActive(val);
        }

        //设置张数
        public void SetNum(int val)
        {
            // Units digit comes from val % 10; the tens image always gets numImg[1]. Examples: 13
            // shows doubleCard as numImg[3] with numImg[1]; 7 shows singleCard numImg[7]; 1 shows
            // numImg[10]; 0 shows numImg[0].
            myCardNum = val;
            CardNum.SetActive(true);
            if (val >= 10)
            {
                singleCard.SetActive(false);
                doubleCard.SetActive(true);
                doubleCard.GetComponent<Image>().sprite = numImg[val % 10];
                doubleCard.transform.Find("Card").GetComponent<Image>().sprite = numImg[1];
            }
            else
            {
                singleCard.SetActive(true);
                doubleCard.SetActive(false);
                if (val % 10 == 1)
                {
                    singleCard.GetComponent<Image>().sprite = numImg[10];
                }
                else
                {
                    singleCard.GetComponent<Image>().sprite = numImg[val % 10];
                }
            }
        }

        //设置张数
        public void SetCardCount(int val)
        {
            // Same steps and sprite choices as SetNum.
            myCardNum = val;
            CardNum.SetActive(true);
            if (val >= 10)
            {
                singleCard.SetActive(false);
                doubleCard.SetActive(true);
                doubleCard.GetComponent<Image>().sprite = numImg[val % 10];
                doubleCard.transform.Find("Card").GetComponent<Image>().sprite = numImg[1];
            }
            else
            {
                singleCard.SetActive(true);
                doubleCard.SetActive(false);
                if (val % 10 == 1)
                {
                    singleCard.GetComponent<Image>().sprite = numImg[10];
                }
                else
                {
                    singleCard.GetComponent<Image>().sprite = numImg[val % 10];
                }
            }
        }

        //等待
        public void SetWaitFlag(bool v)
        {
            // Same effect as SetWaitState.
            waitImg.SetActive(v);
            head.transform.Find("ImgMask").gameObject.SetActive(v);
        }

        public void PlayCard(bool v, int[] m)
        {
            // With a list, it writes a card face from the root's GetSpriteByPoker into the first
            // m.Length children and sets them to v; children past the list are left as they were.
            // With null, it only toggles children 0..4, which is how callers clear the previous
            // play.
            if (m != null)
            {
                for (int i = 0; i < m.Length; i++)
                {
                    fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByPoker(m[i]);
                    fiveCard.transform.GetChild(i).gameObject.SetActive(v);
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(v);
                }
            }

        }

        public void SetDealpositon()
        {
            // Prepares a new deal: turns doubleCard on, restarts dealCardNum at 0, and hides every
            // card back at local origin so DealPai starts from child 0.
            doubleCard.SetActive(true);
            dealCardNum = 0;
            for (int i = 0; i < cardNormal.childCount; i++)
            {
                cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localPosition = new Vector3(0, 0, 0);
            }

        }

        public void ResetDealCards()
        {
            // Same steps as SetDealpositon.
            doubleCard.SetActive(true);
            dealCardNum = 0;
            for (int i = 0; i < cardNormal.childCount; i++)
            {
                cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localPosition = new Vector3(0, 0, 0);
            }
        }

        //玩家离开座位
        public void PlayerStandUp()
        {
            // Empties the seat visually. The sit button comes back only in watch mode and the
            // vacant-seat group is shown. mID and mName are kept until EndWin clears them.
            isHavePop = false;
            head.gameObject.SetActive(false);
            seatParent.SetActive(false);
            if (mMode == NNGamePlayerMode.enPlayerMode_Watch)
            {
                sit.gameObject.SetActive(true);
            }
            winEffect.SetActive(false);
            sitTableNum.transform.parent.gameObject.SetActive(true);
            mHead = "0";
        }

        //玩家离开座位
        public void PlayerLeaveSeat()
        {
            // Same steps as PlayerStandUp.
            isHavePop = false;
            head.gameObject.SetActive(false);
            seatParent.SetActive(false);
            if (mMode == NNGamePlayerMode.enPlayerMode_Watch)
            {
                sit.gameObject.SetActive(true);
            }
            winEffect.SetActive(false);
            sitTableNum.transform.parent.gameObject.SetActive(true);
            mHead = "0";
        }

        public string GetHead()
        {
            // GetHead and GetHeadIcon both return the icon id, "0" for an empty seat.
            return mHead;
        }

        public string GetHeadIcon()
        {
            return mHead;
        }

        public string GetPlayerID()
        {
            // GetPlayerID and GetMemberID both return the member id; EndWin/GameInitends reset it
            // to empty.
            return mID;
        }

        public string GetMemberID()
        {
            return mID;
        }

        public string GetPlayerName()
        {
            return mName;
        }

        public void PlayerSitOn(int mseatNum)
        {
            // Records the local player's seat in all three seat fields, so later walks start from
            // and return to it, and updates both badges to SitNum[mseatNum + 1].
            mCurPosition = mseatNum;
            selfSit = mseatNum;
            mySelfSit = mseatNum;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mseatNum + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mseatNum + 1];
        }

        public void SetSelfSeat(int mseatNum)
        {
            // Same steps as PlayerSitOn.
            mCurPosition = mseatNum;
            selfSit = mseatNum;
            mySelfSit = mseatNum;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mseatNum + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mseatNum + 1];
        }

        //设置玩家状态
        public void SetNNPlayerMode(NNGamePlayerMode mode)
        {
            // The sit button shows only for a watcher on an unoccupied seat. Calling this after
            // PlayerSitReady (isHavePop true) hides it whatever the mode.
            mMode = mode;
            if (mMode == NNGamePlayerMode.enPlayerMode_Watch && isHavePop == false)
            {
                sit.gameObject.SetActive(true);
            }
            else
            {
                sit.gameObject.SetActive(false);
            }
        }


        public void FillBlanket(bool val)
        {
            // Same effect as GameSupply.
            SetWaitState(val);
            isGaming = !val;
        }


        public void PlayerSitReady(RoomMember info, bool flag, SC_CMD_ROOM_SITDOWN_body body = null)
        {
            // Fills the seat from a RoomMember. int.Parse(info.icon) throws FormatException on a
            // non-numeric icon, which stops the method before the id, name and chips are stored.
            // SetMyProfileData hides any old played cards, and flag decides the waiting state
            // through GameSupply.
            playerName.text = info.name;
            Debug.LogError("Player:" + gameObject.name);
            head.gameObject.SetActive(true);
            mHead = info.icon;
            head.sprite = UIUtility.GetHeadSprite(int.Parse(info.icon));
            sit.gameObject.SetActive(false);
            seatParent.SetActive(true);
            isHavePop = true;
            mID = info.id;
            mName = info.name;
            mRoomMember.name = info.name;
            mRoomMember.icon = info.icon;
            mRoomMember.jetton = info.jetton;
            // mCurMoney becomes the "before" amount that ShowBetting later hands to the chip
            // label.
            mCurMoney = info.jetton;  //赋值当前的钱
            coin.text = NumberFormat.CoinFormat(info.jetton);
            SetMyProfileData(true);
            sitTableNum.transform.parent.gameObject.SetActive(false);
            GameSupply(flag);
        }

        public string GetPlayerNameText()
        {
            return mName;
        }

        public void SetSitID(int de = -1)
        {
            // Writes the seat index and badge sprites only; position and selfSit are unchanged.
            mCurPosition = de;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];

        }

        public void ClearView()
        {
            // Per-hand reset. It stops pending coin-label coroutines and hides pass, wait, the
            // chip label, the counter, the five played-card slots and the win effect. Dealt card
            // backs and the countdown are left alone.
            StopAllCoroutines();
            isGaming = false;
            pass.SetActive(false);
            SetWaitState(false);
            ImgCoin.SetActive(false);
            CardNum.SetActive(false);
            ImgCoin.transform.localPosition = new Vector3(0, 0, 0);
            for (int i = 0; i < 5; i++)
            {
                fiveCard.transform.GetChild(i).gameObject.SetActive(false);
            }
            OnUpEffect(false);
            dealCardNum = 0;
        }

        void Start()
        {

        }

        //设置自己头像状态
        public void SetMyProfileData(bool v)
        {
            // Hides the five played-card slots before toggling the data panel.
            PlayCard(false, null);
            myDataOBj.SetActive(v);

        }

        //玩家游戏结束 初始化
        public void EndWin()
        {
            // Full seat clear at game end: it hides every seat element, rewinds the dealt card
            // backs, empties id and name and puts the card count back to 13. gameStar is not
            // touched, so a running countdown keeps draining the hidden timer image.
            head.gameObject.SetActive(false);
            ImgCoin.SetActive(false);
            pass.SetActive(false);
            SetWaitState(false);
            time.gameObject.SetActive(false);
            ImgCoin.transform.localPosition = new Vector3(0, 0, 0);
            for (int i = 0; i < 5; i++)
            {
                fiveCard.transform.GetChild(i).gameObject.SetActive(false);
            }
            isHavePop = false;
            CardNum.SetActive(false);
            myDataOBj.SetActive(false);
            winEffect.SetActive(false);
            dealCardNum = 0;
            for (int i = 0; i < cardNormal.childCount; i++)
            {
                cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localPosition = new Vector3(0, 0, 0);
            }
            mID = string.Empty;
            mName = string.Empty;
            myCardNum = 13;
        }

        //座位飞行
        public void SeatFly()
        {
            // Ends any walk straight away. Kill with complete = false drops the tagged sequence
            // without running its completion callback, so the finishing steps are done here:
            // SelfMove(0) for the root's current seat, otherwise seat contents follow isGaming.
            // The id uses the current mCurPosition, so a walk started under another index is not
            // killed.
            StopAllCoroutines();
            DOTween.Kill("Move" + mCurPosition, false);
            if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                SelfMove(0);
            }
            else
            {
                seatParent.SetActive(isGaming);
            }
            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);

            //实例化对象到指定transform
            transform.position = UIGame14Root.GetInstance().GetPositon(mySelfSit).position;
            selfSit = mySelfSit;
        }

        //座位飞行
        public void ResetSeatFly()
        {
            // Same steps as SeatFly.
            StopAllCoroutines();
            DOTween.Kill("Move" + mCurPosition, false);
            if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                SelfMove(0);
            }
            else
            {
                seatParent.SetActive(isGaming);
            }
            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            transform.position = UIGame14Root.GetInstance().GetPositon(mySelfSit).position;
            selfSit = mySelfSit;
        }


        //座位飞行
        public void SeatFlyS()
        {
            // Counterpart of SeatFly for walks tagged "MoveS" on the GetMyPostion frames; it
            // finishes with SelfMoves and does not stop coroutines.
            DOTween.Kill("MoveS" + mCurPosition, false);
            if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                SelfMoves(0);
            }
            else
            {
                seatParent.SetActive(isGaming);
            }
            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            //实例化对象到指定transform
            transform.position = UIGame14Root.GetInstance().GetMyPostion(mySelfSit).position;
            selfSit = mySelfSit;
        }

        //座位飞行
        public void ResetSeatFlyS()
        {
            // Same steps as SeatFlyS.
            DOTween.Kill("MoveS" + mCurPosition, false);
            if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                SelfMoves(0);
            }
            else
            {
                seatParent.SetActive(isGaming);
            }
            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            transform.position = UIGame14Root.GetInstance().GetMyPostion(mySelfSit).position;
            selfSit = mySelfSit;
        }

        //设置头像状态
        public void SetMyHeadState(bool s)
        {
            sitTableNum.transform.parent.gameObject.SetActive(s);
        }

        private void OnDownSeat()
        {
            // Sit-button handler. It parses the room id with int.Parse and the private room JSON,
            // takes the account coin as mCurMoney, and opens the buy-in panel with coin,
            // smallStake, room id and this seat. The network message goes out only when the panel
            // opened.
            SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            FixRoomInfo mRoomInfo = enterBody.roomInfo;
            mRoomId = int.Parse(mRoomInfo.roomid);
            Big2Proto.FixRoomBig2Info fiveFlowerFixRoomInfo = JsonUtility.FromJson<Big2Proto.FixRoomBig2Info>(mRoomInfo.fixRoomPrivate);
            mCurMoney = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
            Debug.Log("当前我的钱为++++++++++++++" + mCurMoney);
            GameObject go = UIManager.OpenUI(UIManager.Game14BuyInUI, false);
            if (go != null)
            {
                UIGame14BuyIn item = go.GetComponent<UIGame14BuyIn>();
                if (item != null)
                {
                    item.SetBuyInBandaerDaDuPageInfo(mCurMoney, fiveFlowerFixRoomInfo.smallStake, mRoomId.ToString(), mCurPosition, false);
                }
                #region 发送
                // The seat index sent is mCurPosition, the same one given to the buy-in panel.
                CS_OPEN_INPUT_MONEY t2 = new CS_OPEN_INPUT_MONEY
                {
                    cmd = 87,//买入筹码
                    gameid = "14",
                    sitNum = mCurPosition//坐下位置
                };
                string data2 = JsonUtility.ToJson(t2);
                __GameNetManager.SendMsg(data2);
                #endregion
            }
        }

        //设置座位锁
        public void SetSit(bool isSit)
        {
            // EndWin does not touch the sit button, so the visibility set first survives the
            // clear.
            sit.gameObject.SetActive(isSit);
            EndWin();
        }

        //显示或者隐藏牌
        public void SetPai(bool isTrue, int[] m)
        {
            // Same steps as PlayCard.
            if (m != null)
            {
                for (int i = 0; i < m.Length; i++)
                {
                    fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByPoker(m[i]);
                    fiveCard.transform.GetChild(i).gameObject.SetActive(isTrue);
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(isTrue);
                }
            }
        }

        public void SetSeatNum(int num = -1)
        {
            // Same effect as SetSitID.
            mCurPosition = num;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];

        }

        private void OnClickHeadButton()
        {
            // Plays the click sound, then opens the profile page with the stored member snapshot,
            // whose jetton reflects the latest ShowBetting/SetSeatCoin.
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            GameObject go = UIManager.OpenUI(UIManager.Game14ProfileUI, false);

            if (go != null)
            {
                Game14ProfilePage item = go.GetComponent<Game14ProfilePage>();
                if (item != null)
                {
                    item.IniGameProfileInRoom(mRoomMember, 0);
                }
            }
        }

        //显示手牌 并改变手牌位置
        public void ChangePai(bool isTrue)
        {
            // Same steps as DealPai.
            cardNormal.GetChild(dealCardNum).gameObject.SetActive(true);
            cardNormal.GetChild(dealCardNum).DOLocalMove(isTrue == true ? Endpoint : EndpointS, 0.5f);
            dealCardNum++;
            if (dealCardNum == 13)
            {
                SetNum(dealCardNum);
            }
        }

        //玩家游戏开始 方法侦
        public void ClearEndGame()
        {
            // Seat walk on the GetPositon frames. It collects frames from selfSit upward to 3,
            // then wraps through 0..selfSit-1, stopping at the first frame whose position equals
            // mPlayerPosition's. Example: selfSit 2 with home on frame 0 gives frames [2, 3, 0]. A
            // negative selfSit means there is no start seat, so nothing moves.
            if (selfSit < 0)
            {
                return;
            }

            List<Transform> frames = new List<Transform>(); ;
            bool t = false;

            sitTableNum.transform.parent.gameObject.SetActive(false);

            // The t check ends both loops as soon as the home frame is added, so the wrap loop
            // never runs once home is found.
            for (int i = selfSit; i < 4 && !t; i++)
            {
                frames.Add(UIGame14Root.GetInstance().GetPositon(i));

                if (frames[frames.Count - 1].position == mPlayerPosition.position)
                {
                    t = true;
                }
            }

            for (int i = 0; i < selfSit && !t; i++)
            {
                frames.Add(UIGame14Root.GetInstance().GetPositon(i));

                if (frames[frames.Count - 1].position == mPlayerPosition.position)
                {
                    t = true;
                }
            }
            // frames[0] is where the widget already stands, so tweens target index 1 onward; a
            // single frame means it is already home.
            if (frames.Count > 1)
            {
                // Each leg gets an equal share of the budget. Example: three frames give 1/3 s per
                // leg over two legs, about 0.67 s in total.
                float timeDelta = PLAYER_MOVE_TIME / frames.Count;
                // The sequence id "Move" + mCurPosition is what SeatFly/ResetSeatFly kill.
                Sequence minSeq = DOTween.Sequence();
                //容错机制
                minSeq.SetId("Move" + mCurPosition);
                // The counter and win effect stay hidden during the walk; the finishing callback
                // restores the counter.
                CardNum.SetActive(false);
                winEffect.SetActive(false);
                if (frames.Count > 2)
                {
                    // Each OnComplete call replaces the sequence's single completion callback, so
                    // the one registered on the last iteration, where flag is true, runs once when
                    // the whole sequence ends.
                    for (int i = 1; i < frames.Count; i++)
                    {
                        // j copies i so each closure captures its own index.
                        int j = i;
                        bool flag = j == frames.Count - 1;
                        minSeq.Append(transform.DOMove(frames[j].position, timeDelta).SetEase(Ease.Linear)).OnComplete(delegate ()
                        {
                            if (flag)
                            {
                                // Finishing step: show seat contents. The root's current seat then
                                // runs SelfMove, which repositions it and notifies the root; any
                                // other seat shows the counter only while a game is on.
                                seatParent.SetActive(true);
                                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    SelfMove(timeDelta);
                                }
                                else
                                {
                                    CardNum.SetActive(isGaming);
                                }
                            }
                            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                        });
                    }
                }
                else
                {
                    // Exactly two frames: a single leg to frames[1], then the same finishing
                    // steps.
                    minSeq.Append(transform.DOMove(frames[1].position, timeDelta).SetEase(Ease.Linear)).OnComplete(
                    delegate ()
                    {
                        seatParent.SetActive(true);
                        if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            SelfMove(timeDelta);
                        }
                        else
                        {
                            CardNum.SetActive(isGaming);
                        }
                        sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);

                    }
                    );
                }
            }
            else
            {
                // Already home: finish at once. SelfMove gets a full second here because there is
                // no walk before it.
                seatParent.SetActive(true);
                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    SelfMove(1);
                }
                else
                {
                    CardNum.SetActive(isGaming);
                }
                sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            }
            // DOMove took each target position when the tweens were built, so dropping the list
            // does not affect the running sequence.
            frames.Clear();
            frames = null;

            // The next walk starts from the home seat.
            selfSit = mySelfSit;

        }


        //玩家游戏开始 方法
        public void GameInit()
        {
            // Same steps as ClearView.
            StopAllCoroutines();
            isGaming = false;
            pass.SetActive(false);
            SetWaitState(false);
            ImgCoin.SetActive(false);
            CardNum.SetActive(false);
            ImgCoin.transform.localPosition = new Vector3(0, 0, 0);
            for (int i = 0; i < 5; i++)
            {
                fiveCard.transform.GetChild(i).gameObject.SetActive(false);
            }

            OnUpEffect(false);
            dealCardNum = 0;
        }

        //显示不可搓牌提示
        public void ShowPass(bool val)
        {
            // Also used to clear the pass marker at the start of each countdown.
            pass.SetActive(val);
        }

        public void OnUpEffect(bool val)
        {
            // OnUpEffect and ShowWinEffect both just toggle the win effect.
            winEffect.SetActive(val);
        }

        public void ShowWinEffect(bool val)
        {
            winEffect.SetActive(val);
        }

        public void SetTime(bool op, int deleyTime = 0, int lastTime = 0)
        {
            // Times arrive in milliseconds and are divided as ints before becoming floats.
            // Example: lastTime 15500 and deleyTime 20000 give countD 15 and originalTime 20, so
            // the fill starts at 0.75. Starting a turn also hides the pass marker and the last
            // played cards.
            arrow.SetActive(op);
            countD = lastTime / 1000;
            originalTime = deleyTime / 1000;
            Debug.Log("当前的时间显示   位置为" + mCurPosition);
            time.gameObject.SetActive(op);
            gameStar = op;
            ShowPass(false);
            PlayCard(false, null);
        }

        //设置银币
        public void ShowBetting(int val, int valL)
        {
            // val is written raw to myBet and valL becomes the member's jetton. A negative val
            // picks the loss icon; zero or positive picks the gain icon and lights the win effect.
            // After 0.1 s DealImageCoin replaces the text with the formatted value and floats it
            // from the stored mCurMoney.
            myBet.text = val.ToString();
            mRoomMember.jetton = valL;
            if (val < 0)
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            else
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
                OnUpEffect(true);
            }
            StartCoroutine(PlayCardAnimation(true, val, valL, mCurMoney));
        }

        //时间
        private void UpadeClock()
        {
            // Example: originalTime 20 and countD 15 make the fill fall from 0.75 to 0 over 15 s.
            // Once countD reaches 0 it is clamped and the timer stops, but the image stays visible
            // until SetTime(false) or EndWin.
            if (gameStar)
            {
                countD -= Time.deltaTime;
                time.GetComponent<Image>().fillAmount = countD / originalTime;
                if (countD <= 0)
                {
                    gameStar = false;
                    countD = 0;
                }
            }
        }
        #endregion

        #region 创建房间坐下Frame

        public void ChangeSeatFrame(int val = -1, int val1 = -1)
        {
            // Same steps as SetPosition, using the GetMyPostion frames.
            seatParent.SetActive(false);
            mCurPosition = val;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            selfSit = val1;
            transform.position = val == -1 ? mPlayerPosition.position : UIGame14Root.GetInstance().GetMyPostion(val1).position;
            Debug.Log(val + "    " + val1);
        }
        #endregion

        //隐藏掉箭头
        public void ActorArrow(bool v)
        {
            // ActorArrow and ShowArrow both toggle the turn indicator alone, without affecting the
            // timer.
            arrow.SetActive(v);
        }

        //隐藏掉箭头
        public void ShowArrow(bool v)
        {
            arrow.SetActive(v);
        }

        //坐下 不做账
        public void SetMySeatDown()
        {
            // Walk on the GetMyPostion frames, tagged "MoveS" for SeatFlyS. It follows the same
            // frame collection as ClearEndGame but shows the data panel only when occupied and
            // finishes with SelfMoves. Example: two frames give 0.5 s for the leg and
            // SelfMoves(0.4).
            if (selfSit < 0)
            {
                return;
            }
            myDataOBj.SetActive(isHavePop);
            sitTableNum.transform.parent.gameObject.SetActive(false);
            List<Transform> frames = new List<Transform>(); ;
            bool t = false;
            for (int i = selfSit; i < 4 && !t; i++)
            {
                frames.Add(UIGame14Root.GetInstance().GetMyPostion(i));

                if (frames[frames.Count - 1].position == mPlayerPosition.position)
                {
                    t = true;
                }
            }

            for (int i = 0; i < selfSit && !t; i++)
            {
                frames.Add(UIGame14Root.GetInstance().GetMyPostion(i));

                if (frames[frames.Count - 1].position == mPlayerPosition.position)
                {
                    t = true;
                }
            }
            if (frames.Count > 1)
            {
                float timeDelta = PLAYER_MOVE_TIME / frames.Count;
                Sequence minSeq = DOTween.Sequence();
                //容错机制
                minSeq.SetId("MoveS" + mCurPosition);
                CardNum.SetActive(false);
                winEffect.SetActive(false);
                if (frames.Count > 2)
                {
                    for (int i = 1; i < frames.Count; i++)
                    {
                        int j = i;
                        bool flag = j == frames.Count - 1;
                        // As in ClearEndGame, only the final iteration's callback survives. Here
                        // the vacant-seat group is updated before the flag check.
                        minSeq.Append(transform.DOMove(frames[j].position, timeDelta).SetEase(Ease.Linear)).OnComplete(delegate ()
                        {
                            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                            if (flag)
                            {
                                seatParent.SetActive(true);
                                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    SelfMoves(timeDelta);
                                }
                                else
                                {
                                    CardNum.SetActive(isGaming);
                                }
                            }
                        });
                    }
                }
                else
                {
                    minSeq.Append(transform.DOMove(frames[1].position, timeDelta).SetEase(Ease.Linear)).OnComplete(
                    delegate ()
                    {
                        seatParent.SetActive(true);
                        sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                        if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            // One leg of timeDelta (0.5 s with two frames), then the local seat's
                            // move takes 0.1 s less.
                            SelfMoves(timeDelta - 0.1f);
                        }
                        else
                        {
                            CardNum.SetActive(isGaming);
                        }

                    }
                    );
                }
            }
            else
            {
                seatParent.SetActive(true);
                sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    // Already home: the local seat's final move gets 0.9 s.
                    SelfMoves(0.9f);
                }
                else
                {
                    CardNum.SetActive(isGaming);
                }
            }
            frames.Clear();
            frames = null;

            selfSit = mySelfSit;
        }

        public void SetTableNum(int de)
        {
            // Same steps as SetSitNum.
            sitTableNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[de + 1];
            sitNameNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[de + 1];
            sitTableNum.gameObject.SetActive(true);
        }

        //聊天显示
        public void ShowTalk(bool v, string msg, Sprite[] faces)
        {
            // ShowTalk and ShowTalkMessage both forward unchanged to the seat's talk bubble.
            mTalk.ShowTalk(v, msg, faces);
        }

        //聊天显示
        public void ShowTalkMessage(bool v, string msg, Sprite[] faces)
        {
            mTalk.ShowTalk(v, msg, faces);
        }

        #region 发牌

        public void DealPai(bool isTrue)
        {
            // Deals one card back: it shows child dealCardNum and slides it over 0.5 s to Endpoint
            // (true) or EndpointS (false). The thirteenth call turns on the counter at 13. Reset
            // with SetDealpositon/ResetDealCards first, or counting continues from the last hand's
            // index.
            cardNormal.GetChild(dealCardNum).gameObject.SetActive(true);
            cardNormal.GetChild(dealCardNum).DOLocalMove(isTrue == true ? Endpoint : EndpointS, 0.5f);
            dealCardNum++;
            if (dealCardNum == 13)
            {
                SetNum(dealCardNum);
            }
        }

        #endregion

        #region 切牌

        public void CutPorker(bool v)
        {
            // Toggles the same pass marker as ShowPass.
            pass.SetActive(v);
        }

        #endregion

        #region 游戏开始

        //玩家游戏结束 初始化
        public void GameInitends()
        {
            // Same steps as EndWin.
            head.gameObject.SetActive(false);
            ImgCoin.SetActive(false);
            pass.SetActive(false);
            SetWaitState(false);
            time.gameObject.SetActive(false);
            ImgCoin.transform.localPosition = new Vector3(0, 0, 0);
            for (int i = 0; i < 5; i++)
            {
                fiveCard.transform.GetChild(i).gameObject.SetActive(false);
            }
            isHavePop = false;
            CardNum.SetActive(false);
            myDataOBj.SetActive(false);
            winEffect.SetActive(false);
            dealCardNum = 0;
            for (int i = 0; i < cardNormal.childCount; i++)
            {
                cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localPosition = new Vector3(0, 0, 0);
            }
            mID = string.Empty;
            mName = string.Empty;
            myCardNum = 13;
        }
        #endregion

        #region 出牌

        //玩家出牌动画
        public void PlayCardss(Big2Proto.ChairStatus chairStatus)
        {
            // playCardList is read before anything else, so it must not be null. While playing, a
            // nonzero action shows the played cards, or the pass marker when the list is empty;
            // action 0 leaves the display as is. The counter then follows cardCount. isGaming
            // takes isPlaying in every case, while a non-playing chair's display is left
            // untouched.
            int cardCount = chairStatus.playCardList.Length;
            if (chairStatus.isPlaying)
            {
                if (!(chairStatus.playerAction == 0))
                {
                    if (cardCount > 0)
                    {
                        PlayCard(true, chairStatus.playCardList);
                    }
                    else
                    {
                        PlayCard(false, null);
                        ShowPass(true);
                    }
                }
                else
                {
                    Debug.Log("等待出牌");
                }

                SetNum(chairStatus.cardCount);
            }
            isGaming = chairStatus.isPlaying;
        }

        //玩家出牌动画
        public void UpdateChairStatus(Big2Proto.ChairStatus chairStatus)
        {
            // Same steps as PlayCardss.
            int cardCount = chairStatus.playCardList.Length;
            if (chairStatus.isPlaying)
            {
                if (!(chairStatus.playerAction == 0))
                {
                    if (cardCount > 0)
                    {
                        PlayCard(true, chairStatus.playCardList);
                    }
                    else
                    {
                        PlayCard(false, null);
                        ShowPass(true);
                    }
                }
                else
                {
                    Debug.Log("等待出牌");
                }

                SetNum(chairStatus.cardCount);
            }
            isGaming = chairStatus.isPlaying;
        }

        public void PlayCardLetsGo(int[] v, int a)
        {
            // The card count is stored even when v is null, but the early return then skips the
            // counter update. Seat 1 fills from the right: with three cards, children 4, 3 and 2
            // show v[0], v[1] and v[2]. Other seats fill children 0..length-1. Slots outside the
            // play are not hidden here; SetTime/SetCountDownTime hide them at turn start.
            myCardNum = a;
            if (v == null)
            {
                return;
            }

            if (selfSit == 1)
            {
                for (int i = 4; i >= 5 - v.Length; i--)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }

                for (int i = 0; i < v.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + v[i]);
                    fiveCard.transform.GetChild(4 - i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByPoker(v[i]);
                }
            }
            else
            {
                for (int i = 0; i < v.Length; i++)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < v.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + v[i]);
                    fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByPoker(v[i]);
                }
            }

            // Pushes the play group to z = -300 and tweens it back to 0 in 0.1 s; that tween's
            // completion is what triggers the root's RefeshAction.
            fiveCard.transform.localPosition = new Vector3(fiveCard.transform.localPosition.x, fiveCard.transform.localPosition.y, -300);
            DG.Tweening.Tweener tween = fiveCard.transform.DOLocalMoveZ(0, 0.1f);

            // Built only on the first call; every later call and every seat reuse the same
            // delegate.
            if (ali == null)
            {
                ali = delegate ()
                {
                    UIGame14Root.GetInstance().RefeshAction();
                };
            }

            tween.OnComplete(ali);
            SetNum(myCardNum);
        }


        public void PlayCardLocationState(int[] v,int a)
        {
            // Same steps as PlayCardLetsGo.
            myCardNum = a;
            if (v == null)
            {
                return;
            }

            if (selfSit == 1)
            {
                for (int i = 4; i >= 5 - v.Length; i--)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }

                for (int i = 0; i < v.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + v[i]);
                    fiveCard.transform.GetChild(4 - i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByPoker(v[i]);
                }
            }
            else
            {
                for (int i = 0; i < v.Length; i++)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < v.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + v[i]);
                    fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByPoker(v[i]);
                }
            }

            fiveCard.transform.localPosition = new Vector3(fiveCard.transform.localPosition.x, fiveCard.transform.localPosition.y, -300);
            DG.Tweening.Tweener tween = fiveCard.transform.DOLocalMoveZ(0, 0.1f);

            if (ali == null)
            {
                ali = delegate ()
                {
                    UIGame14Root.GetInstance().RefeshAction();
                };
            }

            tween.OnComplete(ali);
            SetNum(myCardNum);
        }

        #endregion

        //设置座位现实状态
        public void SetSitVisible(bool s)
        {

            // Same steps as SetMyProfileData.
            PlayCard(false, null);
            myDataOBj.SetActive(s);
        }

        //设置座位筹码
        public void SetSeatCoin(int v, int vl)
        {
            // Same steps as ShowBetting.
            myBet.text = v.ToString();
            mRoomMember.jetton = vl;
            if (v < 0)
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            else
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
                OnUpEffect(true);
            }
            StartCoroutine(PlayCardAnimation(true, v, vl, mCurMoney));
        }

        public void SetCountDownTime(bool op, int deleyTime = 0, int lastTime = 0)
        {
            // Same steps and millisecond handling as SetTime.
            arrow.SetActive(op);
            countD = lastTime / 1000;
            originalTime = deleyTime / 1000;
            Debug.Log("当前的时间显示   位置为" + mCurPosition);
            time.gameObject.SetActive(op);
            gameStar = op;
            ShowPass(false);
            PlayCard(false, null);
        }


        public void Set()
        {
            // Same steps as SetMySeatDown, including the "MoveS" id and the SelfMoves timings.
            if (selfSit < 0)
            {
                return;
            }
            myDataOBj.SetActive(isHavePop);
            sitTableNum.transform.parent.gameObject.SetActive(false);
            List<Transform> frames = new List<Transform>(); ;
            bool t = false;
            for (int i = selfSit; i < 4 && !t; i++)
            {
                frames.Add(UIGame14Root.GetInstance().GetMyPostion(i));

                if (frames[frames.Count - 1].position == mPlayerPosition.position)
                {
                    t = true;
                }
            }

            for (int i = 0; i < selfSit && !t; i++)
            {
                frames.Add(UIGame14Root.GetInstance().GetMyPostion(i));

                if (frames[frames.Count - 1].position == mPlayerPosition.position)
                {
                    t = true;
                }
            }
            if (frames.Count > 1)
            {
                float timeDelta = PLAYER_MOVE_TIME / frames.Count;
                Sequence minSeq = DOTween.Sequence();
                //容错机制
                minSeq.SetId("MoveS" + mCurPosition);
                CardNum.SetActive(false);
                winEffect.SetActive(false);
                if (frames.Count > 2)
                {
                    for (int i = 1; i < frames.Count; i++)
                    {
                        int j = i;
                        bool flag = j == frames.Count - 1;
                        minSeq.Append(transform.DOMove(frames[j].position, timeDelta).SetEase(Ease.Linear)).OnComplete(delegate ()
                        {
                            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                            if (flag)
                            {
                                seatParent.SetActive(true);
                                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    SelfMoves(timeDelta);
                                }
                                else
                                {
                                    CardNum.SetActive(isGaming);
                                }
                            }
                        });
                    }
                }
                else
                {
                    minSeq.Append(transform.DOMove(frames[1].position, timeDelta).SetEase(Ease.Linear)).OnComplete(
                    delegate ()
                    {
                        seatParent.SetActive(true);
                        sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                        if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            SelfMoves(timeDelta - 0.1f);
                        }
                        else
                        {
                            CardNum.SetActive(isGaming);
                        }
                    }
                    );
                }
            }
            else
            {
                seatParent.SetActive(true);
                sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    SelfMoves(0.9f);
                }
                else
                {
                    CardNum.SetActive(isGaming);
                }
            }
            frames.Clear();
            frames = null;

            selfSit = mySelfSit;
        }


        public void SetPlayerModes(NNGamePlayerMode mim)
        {
            // Same rule as SetNNPlayerMode: the sit button shows only for a watcher on an
            // unoccupied seat.
            mMode = mim;
            if (mMode == NNGamePlayerMode.enPlayerMode_Watch && isHavePop == false)
            {
                sit.gameObject.SetActive(true);
            }
            else
            {
                sit.gameObject.SetActive(false);
            }
        }

        public void SetBlanket(bool v)
        {
            // Same steps as SetSit.
            sit.gameObject.SetActive(v);
            EndWin();
        }

        //设置玩家显示
        public void SetPlayerContent(RoomMember info, bool flag, SC_CMD_ROOM_SITDOWN_body body = null)
        {
            // Same steps as PlayerSitReady, with FillBlanket in place of GameSupply; int.Parse on
            // the icon has the same failure behavior.
            playerName.text = info.name;
            Debug.LogError("Player:" + gameObject.name);
            head.gameObject.SetActive(true);
            mHead = info.icon;
            head.sprite = UIUtility.GetHeadSprite(int.Parse(info.icon));
            sit.gameObject.SetActive(false);
            seatParent.SetActive(true);
            isHavePop = true;
            mID = info.id;
            mName = info.name;
            mRoomMember.name = info.name;
            mRoomMember.icon = info.icon;
            mRoomMember.jetton = info.jetton;
            mCurMoney = info.jetton;  //赋值当前的钱
            coin.text = NumberFormat.CoinFormat(info.jetton);
            SetMyProfileData(true);
            sitTableNum.transform.parent.gameObject.SetActive(false);
            FillBlanket(flag);
        }

        #region 对局页面ClearEndGame
        public void ClearEndGames()
        {
            // Same steps as ClearEndGame, including the "Move" id and the SelfMove timings.
            if (selfSit < 0)
            {
                return;
            }

            List<Transform> frames = new List<Transform>(); ;
            bool t = false;

            sitTableNum.transform.parent.gameObject.SetActive(false);

            for (int i = selfSit; i < 4 && !t; i++)
            {
                frames.Add(UIGame14Root.GetInstance().GetPositon(i));

                if (frames[frames.Count - 1].position == mPlayerPosition.position)
                {
                    t = true;
                }
            }

            for (int i = 0; i < selfSit && !t; i++)
            {
                frames.Add(UIGame14Root.GetInstance().GetPositon(i));

                if (frames[frames.Count - 1].position == mPlayerPosition.position)
                {
                    t = true;
                }
            }
            if (frames.Count > 1)
            {
                float timeDelta = PLAYER_MOVE_TIME / frames.Count;
                Sequence minSeq = DOTween.Sequence();
                //容错机制
                minSeq.SetId("Move" + mCurPosition);
                CardNum.SetActive(false);
                winEffect.SetActive(false);
                if (frames.Count > 2)
                {
                    for (int i = 1; i < frames.Count; i++)
                    {
                        int j = i;
                        bool flag = j == frames.Count - 1;
                        minSeq.Append(transform.DOMove(frames[j].position, timeDelta).SetEase(Ease.Linear)).OnComplete(delegate ()
                        {
                            if (flag)
                            {
                                seatParent.SetActive(true);
                                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    SelfMove(timeDelta);
                                }
                                else
                                {
                                    CardNum.SetActive(isGaming);
                                }
                            }
                            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                        });
                    }
                }
                else
                {
                    minSeq.Append(transform.DOMove(frames[1].position, timeDelta).SetEase(Ease.Linear)).OnComplete(
                    delegate ()
                    {
                        seatParent.SetActive(true);
                        if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            SelfMove(timeDelta);
                        }
                        else
                        {
                            CardNum.SetActive(isGaming);
                        }
                        sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);

                    }
                    );
                }
            }
            else
            {
                seatParent.SetActive(true);
                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    SelfMove(1);
                }
                else
                {
                    CardNum.SetActive(isGaming);
                }
                sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            }
            frames.Clear();
            frames = null;

            selfSit = mySelfSit;

        }
        #endregion

        #region 对局查看个人信息

        public void SetPlayerDataWithInfos(long beforcemoney, long curmoneys, string name, int v = 0)
        {
            // Static result display. It sets name, head, chip-change label and coin text directly,
            // with the label at y = 35 and no float tween or resize. Zero counts as a gain here
            // (Arrows[0]) but without the win effect. Only visuals change: mID, mName, mRoomMember
            // and mCurMoney are left as they were.
            playerName.text = name;
            head.sprite = UIUtility.GetHeadSprite(v);
            myBet.text = NumberFormat.CoinFormat(beforcemoney);
            ImgCoin.transform.localPosition = new Vector3(0, 35, 0);
            ImgCoin.SetActive(true);
            coin.text = NumberFormat.CoinFormat(curmoneys);
            //玩家位置
            if (beforcemoney >= 0)
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
            }
            else
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }

            seatParent.SetActive(true);
            head.gameObject.SetActive(true);
            myDataOBj.SetActive(true);//玩家自己的
            // The name badge is shown instead of the table badge.
            sitTableNum.gameObject.SetActive(false);    ////玩家自己的
            sitNameNum.gameObject.SetActive(true);

        }

        public void SetPlayerDataWithInfo(long yuanBI, long yuanBi2, string name, int de = 0)
        {
            // Same steps as SetPlayerDataWithInfos.
            playerName.text = name;
            head.sprite = UIUtility.GetHeadSprite(de);
            myBet.text = NumberFormat.CoinFormat(yuanBI);
            ImgCoin.transform.localPosition = new Vector3(0, 35, 0);
            ImgCoin.SetActive(true);
            coin.text = NumberFormat.CoinFormat(yuanBi2);
            //玩家位置
            if (yuanBI >= 0)
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
            }
            else
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }

            seatParent.SetActive(true);
            head.gameObject.SetActive(true);
            myDataOBj.SetActive(true);//玩家自己的
            sitTableNum.gameObject.SetActive(false);    ////玩家自己的
            sitNameNum.gameObject.SetActive(true);

        }
        #endregion

    }
}
