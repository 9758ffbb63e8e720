using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxlaRio;

namespace IxlaRio
{
    public class UIPointPlayer : MonoBehaviour
    {
        [SerializeField] UIPointPlayerPoker mUIGame4PlayerPokerGame;
        [SerializeField] UIPointPlayerPoker mUIGame4PlayerPokerWatch;
        [SerializeField] GameObject mPokerRootObj;
        [SerializeField] GameObject mInviteRootObj;
        [SerializeField] GameObject mSitdownRootObj;
        [SerializeField] Button mInviteButton;
        [SerializeField] Button mSitdownButton;
        [SerializeField] UIPointTalk mTalk;
        [SerializeField] UIPointPlayerChip mPlayerStartUpChip;
        [SerializeField] vp mMode;
        string mRoomID;
        int mChairID = -1;
        string mID = string.Empty;
        string mName = string.Empty;
        long mTurnAllChip;
        int mBetState;
        [SerializeField] bool mIsPlaying = false;
        [SerializeField] bool isPlayerFold = false;
        int mCurRoomCount = -1;
        int mCurPosition = -1;
        //移动
        [SerializeField] Transform playerFivePosition;
        [SerializeField] Transform playerSevenPosition;

        Coroutine mPlayerMoveCor;

        float PLAYER_MOVE_TIME = 0.5f;


        public void bnuh(long chip)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oik(chip, true);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oik(chip, true);
                }
            }
        }
        public void bnvs(string text, float duration = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == vp.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.ojb(text, duration);
                }
            }
        }

        public void bnva(int first, int second)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojm(first, second);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojm(first, second);
                }
            }
        }

        public int oey()
        {
            return mChairID;
        }

        void ClearPlayerData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        void ResetChairID()
        {
            mChairID = -1;
        }

        public void ogu(bool show, string text, Sprite[] sprites)
        {
            mTalk.oks(show, text, sprites);
        }

        public void ofx(int state)
        {
            mBetState = state;
        }

        void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnSitdownClick);
            }
        }

        public bool bnuo()
        {
            return mIsPlaying;
        }

        public string ogw()
        {
            return mName;
        }


        public bool oev()
        {
            return isPlayerFold;
        }


        public void ofh()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().bxj().coin < RootForIxlaRio.oll().omh() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        //玩家离开进游戏
        public void bnub(long turnChip)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    ofh();
                }
            }
            ogs();
            ClearPlayerData();
            Debug.LogError("iTurnJetton:" + turnChip);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.oim();
            }
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.oim();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        public void ogq()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojx();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojx();
                }
            }
        }

        public int bnuu()
        {
            return mBetState;
        }

        public void bnvh(UIPointPlayerChip.a chipType)
        {
            if (mTurnAllChip != 0)
            {
                ogj(chipType, true);
            }
        }

        public void oew(bool fold)
        {
            isPlayerFold = fold;
        }

        public void ofi()
        {
        }

        //得到初始筹码
        public void oga(long chip, bool refresh = false)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oin(chip, mIsPlaying, refresh);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oin(chip, mIsPlaying, refresh);
                }
            }
        }

        public long bnut()
        {
            return mTurnAllChip;
        }

        public void ofw(long chip)
        {

            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        public bool bnuw()
        {
            bool result = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                result = true;
            }
            return result;
        }


        public Tween ogc(bool show, Transform target, bool option = false)
        {
            if (show)
            {
                if (mMode == vp.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ojw(true, target, option);
                    }
                }
                else if (mMode == vp.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.ojw(true, target, option);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojw(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojw(false, null, false);
                }
            }
            return null;
        }

        public void ofu()
        {
            mTurnAllChip = 0;
        }

        public long bnvb()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.oiz();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.oiz();
                }
            }
            return 0;
        }

        //更新UI状态
        public void bnuf()
        {
            ofi();

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.oim();
            }
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oim();
                }
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }

            ogs();
        }

        public bool ogy()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        public long ogg()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.oiz();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.oiz();
                }
            }
            return 0;
        }

        private void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        public void ofn(bool showSitdown)
        {
            if (showSitdown)
            {
                if (mInviteRootObj != null)
                {
                    if (mInviteRootObj.gameObject.activeSelf)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                        if (mSitdownRootObj != null)
                        {
                            ofh();
                        }
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null)
                {

                    if (mSitdownRootObj.gameObject.activeSelf)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                        if (mInviteRootObj != null)
                        {
                            mInviteRootObj.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        public void ofv()
        {
            mBetState = 0;
        }

        public UIPointSendCardAnimation oge()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.ojn();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ojn();
                }
            }
            return null;
        }

        public void off()
        {
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        public void ogk()
        {
            UIPointSendCardAnimation sendCard = oge();
            if (sendCard != null)
            {
                sendCard.odc();
            }
        }

        public void ogz()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    if (oex())
                    {
                        mUIGame4PlayerPokerGame.oiu();
                    }
                }
            }
        }

        void ResetPlayerData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        public void ofd()
        {
        }

        public void ofl(vp mode, bool visible)
        {
            ClearPlayerData();
            mMode = mode;
            gameObject.SetActive(visible);
        }

        public void ogx(string text, float duration = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == vp.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.ojb(text, duration);
                }
            }
        }

        public void bnvd(ja betType, long chip, bool option = false)
        {
            bool noPokerShown = true;
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    noPokerShown = false;
                }
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                if (mUIGame4PlayerPokerWatch.gameObject.activeSelf)
                {
                    noPokerShown = false;
                }
            }
            mTurnAllChip += chip;
            mBetState = (int)betType;
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojq(betType, mTurnAllChip, option);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojq(betType, mTurnAllChip, option);
                }
            }
        }

        public bool bnto()
        {
            return mMode == vp.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)";
        }

        public bool oex()
        {
            return mMode == vp.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)";
        }

        public int bntp()
        {
            return mChairID;
        }

        public void bnvc()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    oew(true);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    oew(true);
                }
            }
        }


        public Transform ofr()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.ojv();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ojv();
                }
            }
            return null;
        }

        public void ogr(DominoProto.CmpPlayer player, int[] cards)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojy(player, cards);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojy(player, cards);
                }
            }
        }

        void UpdatePlayStatus()
        {
        }

        public void bnvn()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.oju();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.oju();
            }
        }

        public void ogl()
        {
            UIPointSendCardAnimation sendCard = oge();
            if (sendCard != null)
            {
                sendCard.odd();
            }
        }

        void RemoveButtonListeners()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnSitdownClick);
            }
        }

        public void ogn()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojo();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojo();
                }
            }
        }

        public void ogh()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    oew(true);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    oew(true);
                }
            }
        }

        public void bnvf()
        {
            UIPointSendCardAnimation sendCard = oge();
            if (sendCard != null)
            {
                sendCard.odc();
            }
        }

        public void bnvk(DominoProto.PotCmpRes result)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojt(result);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojt(result);
                }
            }
        }

        public int ofz()
        {
            return mBetState;
        }

        public void bnuv(long chip, bool refresh = false)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oin(chip, mIsPlaying, refresh);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oin(chip, mIsPlaying, refresh);
                }
            }
        }

        public string bnvr()
        {
            return mName;
        }

        public bool bnuy()
        {
            bool result = false;
            return result;
        }

        public string ogv()
        {
            return mID;
        }

        public void ogi(ja betType, long chip, bool option = false)
        {
            bool noPokerShown = true;
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    noPokerShown = false;
                }
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                if (mUIGame4PlayerPokerWatch.gameObject.activeSelf)
                {
                    noPokerShown = false;
                }
            }
            mTurnAllChip += chip;
            mBetState = (int)betType;
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojq(betType, mTurnAllChip, option);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojq(betType, mTurnAllChip, option);
                }
            }

        }

        public void ofj()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.oil();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.oil();
            }
        }


        public void ofc(int position = -1, int roomCount = -1)
        {

            mCurRoomCount = roomCount == -1 ? RootForIxlaRio.oll().olj() : roomCount;
            mCurPosition = position;

            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerFivePosition.position : RootForIxlaRio.oll().olp(position).transform.position;

                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerSevenPosition.position : RootForIxlaRio.oll().olq(position).transform.position;
                    }
                    break;

                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }

            //自己进行偏移
            if (position == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oii(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oii(mCurRoomCount, mIsPlaying);
                }
            }
        }

        public void bntx(int position = -1, int roomCount = -1)
        {
            mCurRoomCount = roomCount == -1 ? RootForIxlaRio.oll().olj() : roomCount;
            mCurPosition = position;

            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerFivePosition.position : RootForIxlaRio.oll().olp(position).transform.position;
                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerSevenPosition.position : RootForIxlaRio.oll().olq(position).transform.position;
                    }
                    break;

                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }

            if (position == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oii(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oii(mCurRoomCount, mIsPlaying);
                }
            }
        }

        void OnInviteClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().cbb(LMMonoSingleton<LocManager>.GetInstance().bun(bp.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        public void ofm(long chip)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oik(chip, true);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oik(chip, true);
                }
            }
        }

        public bool oft()
        {
            return mIsPlaying;
        }

        void ClearChairID()
        {
            mChairID = -1;
        }

        public Transform bnum()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.ojv();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ojv();
                }
            }
            return null;
        }

        public bool bntm()
        {
            return isPlayerFold;
        }

        public void bntn(bool fold)
        {
            isPlayerFold = fold;
        }

        public void bnuk(bool playing)
        {
            mIsPlaying = playing;
        }

        public void bnug(vp mode, bool visible)
        {
            ClearPlayerData();
            mMode = mode;
            gameObject.SetActive(visible);
        }

        public void bnun(bool show)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oiy(show);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oiy(show);
                }
            }
        }

        public void ogj(UIPointPlayerChip.a chipType, bool option = false)
        {
        }

        public void bnve(UIPointPlayerChip.a chipType, bool option = false)
        {
        }

        void AddButtonListeners()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnSitdownClick);
            }
        }

        void OnInviteFriendClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().cbb(LMMonoSingleton<LocManager>.GetInstance().bun(bp.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        public void ogt(long first, long second, long third)
        {
        }

        public void ogs()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.oju();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.oju();
            }

        }

        void Start()
        {
        }

        void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnSitdownClick);
            }
        }

        public void bnud()
        {
        }

        public void bnty()
        {
        }

        //游戏玩家静态界面 是否显示邀请玩家
        public void bnui(bool showSitdown)
        {
            if (showSitdown)
            {
                if (mInviteRootObj != null)
                {
                    if (mInviteRootObj.gameObject.activeSelf)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                        if (mSitdownRootObj != null)
                        {
                            ofh();
                        }
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null)
                {

                    if (mSitdownRootObj.gameObject.activeSelf)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                        if (mInviteRootObj != null)
                        {
                            mInviteRootObj.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        //玩家进入隐藏界面
        public void bnuj(ClientProto.RoomMember member, int chairID, string roomID)
        {
            mChairID = chairID;
            mRoomID = roomID;

            ofk();
            if (member != null)
            {
                mID = member.id;
                mName = member.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == vp.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.oiq(member);
                        oew(false);
                    }
                }
                else if (mMode == vp.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.oiq(member);
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mMode == vp.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == vp.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        ofh();
                    }
                }
            }
        }



        public void bntu(DominoProto.hisMemberInfo info, bool option, bool refresh = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (info.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.oip(info, option, refresh);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.oio();
            }
        }

        public void ogo()
        {
        }

        public void ofg(long turnChip)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    ofh();
                }
            }
            ogs();
            ClearPlayerData();
            Debug.LogError("iTurnJetton:" + turnChip);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.oim();
            }
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.oim();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        public void ogp(DominoProto.PotCmpRes result)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojt(result);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojt(result);
                }
            }
        }

        public void oez(DominoProto.hisMemberInfo info, bool option, bool refresh = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (info.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.oip(info, option, refresh);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.oio();
            }
        }

        public void bnup()
        {
            mTurnAllChip = 0;

        }

        IEnumerator WaitRoundAnimation()
        {
            yield return new WaitForSeconds(1.0f);
        }

        void OnSitdownClick()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().bjy();
            DominoProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);

            if (LMMonoSingleton<LoginManager>.GetInstance().bxj().coin < roomInfo.minGold)
            {
                RootForIxlaRio.oll().ooj(LMMonoSingleton<LocManager>.GetInstance().btv(l.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            else
            {
                Debug.Log("坐下:" + mChairID);
                LMMonoSingleton<SoundManager>.GetInstance().cbb(LMMonoSingleton<LocManager>.GetInstance().bun(bp.DOMINO_CLICK));

                long coin = LMMonoSingleton<LoginManager>.GetInstance().bxj().coin;
                GameObject pageObj = mn.bax(mn.bac(), false);
                if (pageObj != null)
                {
                    UITakeCoinPage takeCoinPage = pageObj.GetComponent<UITakeCoinPage>();
                    if (takeCoinPage != null)
                    {
                        takeCoinPage.cef(coin, roomInfo.minGold, roomInfo.maxGold, enterBody.gameid, mRoomID, 1, mChairID, true, 0);
                    }
                }

                if ((int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForIxlaRio.oll().mCurSitNum)))
                {
                    print("cur Click is " + RootForIxlaRio.oll().mCurSitNum);
                }
            }
        }

        void OnSitdownRequest()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().bjy();
            DominoProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);

            if (LMMonoSingleton<LoginManager>.GetInstance().bxj().coin < roomInfo.minGold)
            {
                RootForIxlaRio.oll().ooj(LMMonoSingleton<LocManager>.GetInstance().btv(l.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().cbb(LMMonoSingleton<LocManager>.GetInstance().bun(bp.DOMINO_CLICK));

            long coin = LMMonoSingleton<LoginManager>.GetInstance().bxj().coin;
            GameObject pageObj = mn.bax(mn.bac(), false);
            if (pageObj != null)
            {
                UITakeCoinPage takeCoinPage = pageObj.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.cef(coin, roomInfo.minGold, roomInfo.maxGold, enterBody.gameid, mRoomID, 1, mChairID, true, 0);
                }
            }

            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForIxlaRio.oll().mCurSitNum))
            {
                print("cur Click is " + RootForIxlaRio.oll().mCurSitNum);
            }
        }

        public void bnus(int state)
        {
            mBetState = state;
        }


        public Tween bnux(bool show, Transform target, bool option = false)
        {
            if (show)
            {
                if (mMode == vp.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ojw(true, target, option);
                    }
                }
                else if (mMode == vp.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.ojw(true, target, option);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojw(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojw(false, null, false);
                }
            }
            return null;
        }

        public void bnuc()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().bxj().coin < RootForIxlaRio.oll().omh() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        IEnumerator DelayRoundAnimation()
        {
            yield return new WaitForSeconds(1.0f);
        }

        public void ofs(bool show)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oiy(show);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oiy(show);
                }
            }
        }

        public void ofo(ClientProto.RoomMember member, int chairID, string roomID)
        {
            mChairID = chairID;
            mRoomID = roomID;
            ofk();
            if (member != null)
            {
                mID = member.id;
                mName = member.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == vp.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.oiq(member);
                        oew(false);
                    }
                }
                else if (mMode == vp.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.oiq(member);
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mMode == vp.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == vp.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        ofh();
                    }
                }
            }

        }

        public UIPointSendCardAnimation bnuz()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.ojn();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ojn();
                }
            }
            return null;
        }

        public bool bnvt()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        public void bnvu()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    if (oex())
                    {
                        mUIGame4PlayerPokerGame.oiu();
                    }
                }
            }
        }

        public void bnuq()
        {
            mBetState = 0;
        }

        public string bnvq()
        {
            return mID;
        }

        public void bnue()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.oil();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.oil();
            }
        }

        public void bnvp(bool show, string text, Sprite[] sprites)
        {
            mTalk.oks(show, text, sprites);
        }

        public void bnvj()
        {
        }

        public void bnvg()
        {
            UIPointSendCardAnimation sendCard = oge();
            if (sendCard != null)
            {
                sendCard.odd();
            }
        }

        //返回该玩家是否参与此局游戏
        public bool ogb()
        {
            bool result = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                result = true;
            }
            return result;
        }

        public long ofy()
        {
            return mTurnAllChip;
        }

        public void ogf(int first, int second)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojm(first, second);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojm(first, second);
                }
            }
        }

        public bool ogd()
        {
            return false;
        }

        public void bnvl()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojx();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojx();
                }
            }
        }

        public void bnvm(DominoProto.CmpPlayer player, int[] cards)
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojy(player, cards);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojy(player, cards);
                }
            }
        }

        public void bnua()
        {
            DOTween.Kill("Move1");

            DOTween.Kill("Move2");

            DOTween.Kill("Move3");

            DOTween.Kill("Move4");

            DOTween.Kill("Move5");

            DOTween.Kill("Move6");

            DOTween.Kill("Move0");
        }

        public void bnvo(long first, long second, long third)
        {
        }

        public void ogm(UIPointPlayerChip.a chipType)
        {
            if (mTurnAllChip != 0)
            {
                ogj(chipType, true);
            }
        }

        public void bnur(long chip)
        {
            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        internal void bnvx(int value)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.okc(oex(), value);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.okc(false, value);
            }
        }

        internal void ohc(int value)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.okc(oex(), value);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.okc(false, value);
            }
        }

        public void bnvi()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ojo();
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ojo();
                }
            }

        }

        void ReleaseReferences()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }



        public void ofp(bool playing)
        {
            mIsPlaying = playing;
        }

        public void ofk()
        {
            ofi();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.oim();
            }
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oim();
                }
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }

            ogs();
        }

        //广播玩家坐下
        public void bnul()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oiw(true);
                    oew(true);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oiw(true);
                    oew(true);
                }
            }
        }

        public void ofq()
        {
            if (mMode == vp.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.oiw(true);
                    oew(true);
                }
            }
            else if (mMode == vp.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.oiw(true);
                    oew(true);
                }
            }
        }


    }
}
