/*
 * Runs one seat of the 3D table and shows one of three states: an empty seat with an invite or
 * sit-down prompt, a live player, or a record from game history. Every display path calls
 * ResetView first to hide the prompts and head and put "-" in name and chips, then turns on only
 * what it needs. Live data comes in through SetPlayer, UpdateChairStatus, SetChip and
 * SetSettleChip. SetPlayerMode and ClearPlayer redraw by passing the cached member back into
 * SetPlayer. Taps arrive at OnInfoClick, which opens the profile for an occupied seat; an empty
 * seat gets an invite in game mode and the sit-down flow otherwise. Countdown calls are passed on
 * to the head-mask component.
 */
using ClientProto;
using DominoProto;
using System.Text;
using UnityEngine;

namespace IxlaRio
{
    internal sealed partial class Point3DPlayerInfo : MonoBehaviour
    {
        [SerializeField]
        private Material m_HeadMaterial;              //头像材质

        [SerializeField]
        private TextMesh m_NameText;              //昵称
        [SerializeField]
        private TextMesh m_ChipText;              //筹码数
        [SerializeField]
        private TextMesh m_ChairText;             //座位号

        [SerializeField]
        private TextMesh m_SpecialForHistoryText;

        [SerializeField]
        private GameObject m_SitdownGo;               //坐下Go

        [SerializeField]
        private GameObject m_InviteGo;                //邀请Go

        [SerializeField]
        private GameObject m_HeadGo;                  //有玩家时的父窗体

        [SerializeField]
        private GameObject m_DGo;                     //播放庄家动画的位置

        [SerializeField]
        private GameObject m_HeadBlackMaskGo;         //黑色遮罩GO

        [SerializeField]
        private GameObject m_ClickInUIRootGo;

        [SerializeField]
        private Point3DPlayerHeadMask m_HeadMaskScp;         //代表头像的碗组件

        [SerializeField]
        private UIPointPlayerResult m_SpecialForHisResult;


        /// <summary>
        /// Seat index from zero, set by Init and overwritten by SetPlayer. It is used for the
        /// sit-down request.
        /// </summary>
        private int _chairId = -1;
        /// <summary>
        /// Decides which empty-seat prompt appears: invite in game mode, sit-down in watch mode.
        /// </summary>
        private EnPlayerMode _playerMode;
        /// <summary>
        /// The member in this seat, or null when the seat is empty. OnInfoClick branches on it and
        /// SetPlayerMode redraws from it.
        /// </summary>
        private ClientProto.RoomMember _playerInfo;

        internal void ShowHistoryInfo(DominoProto.hisMemberInfo info)
        {
            this.ResetView();

            if (m_ChairText != null)
            {
                // Seats are shown from one, so iChairId 0 displays "1".
                this.m_ChairText.text = (info.iChairId + 1).ToString(); ;
            }

            // A betState of 1 marks a fold. The mask and the fold text are set before the
            // occupancy check, so empty history seats get them too.
            if (info.betState == 1)
            {
                this.SetBlackMask(true);
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            }
            else
            {
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = string.Empty;
                }

                this.SetBlackMask(false);
            }

            // Empty history seat: it keeps the "-" placeholders from ResetView and shows the
            // invite prompt.
            if (!info.bIsSet)
            {
                if (m_InviteGo != null)
                {
                    this.m_InviteGo.SetActive(true);
                }
                return;
            }

            if (m_NameText != null)
            {
                this.m_NameText.text = info.name;
            }
            if (m_ChipText != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(NumberFormat.CoinFormat(info.winJetton));

                // The fee line appears only for a positive fee. Its {MONEY} placeholder gets the
                // raw number without coin formatting.
                if (info.feeJetton > 0)
                {
                    sb.Append("\n");
                    sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", info.feeJetton.ToString()));
                }
                this.m_ChipText.text = sb.ToString();
            }
            if (m_HeadMaterial != null)
            {
                this.m_HeadMaterial.mainTexture = this.GetHeadTexture(info.icon);
            }
            if (m_HeadGo != null)
            {
                this.m_HeadGo.SetActive(true);
            }

            // The hand-type text appears only for seats that won something in the record.
            if (m_SpecialForHisResult != null && info.winJetton > 0)
            {
                // 根据手牌显示结果
                string message = CardTypeJudgeLogic.GetCardTypeText(info.handCards);
                m_SpecialForHisResult.ShowResult(true, message);
            }
        }

        internal void SetSettleChip(long total, long win, long feeAmount)
        {
            // The settlement text has three lines: the new total, "+" and the win, then the fee
            // line. The fee line is written even when the fee is zero.
            if (m_ChipText != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(NumberFormat.CoinFormat(total));
                sb.Append("\n");
                sb.Append("+");
                sb.Append(NumberFormat.CoinFormat(win));
                sb.Append("\n");
                string fee = NumberFormat.CoinFormat(feeAmount);
                sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", fee));
                this.m_ChipText.text = sb.ToString();
            }
        }

        internal void SetChip(long chip)
        {
            // The cached member is updated as well, so a later redraw through SetPlayerMode shows
            // this amount and not the old one.
            if (_playerInfo != null)
            {
                _playerInfo.jetton = chip;
            }
            if (m_ChipText != null)
            {
                this.m_ChipText.text = NumberFormat.CoinFormat(chip);
            }
        }

        private void OnInviteClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            Debug.Log("邀请好友");
        }

        internal void Init(int chairId)
        {
            // The member is cleared and any running countdown stopped, so the seat starts out
            // empty.
            _chairId = chairId;
            _playerInfo = null;
            this.ResetView();
            this.StopCountdown();
            this.SetBlackMask(false);

            if (m_ChairText != null)
            {
                this.m_ChairText.text = (chairId + 1).ToString();
            }

            // This uses whatever mode is already stored. Modes other than game or watch show
            // neither prompt here.
            if (_playerMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (m_InviteGo != null)
                {
                    this.m_InviteGo.SetActive(true);
                }
            }
            else if (_playerMode == EnPlayerMode.enPlayerMode_Watch && m_SitdownGo != null)
            {
                this.m_SitdownGo.SetActive(true);
            }
        }

        internal void SetDealerActive(bool active)
        {
            if (m_DGo != null)
            {
                this.m_DGo.SetActive(active);
            }
        }

        private Texture GetHeadTexture(string icon)
        {
            return RootForIxlaRio.GetInstance().GetHeadTexture(icon);
        }

        internal Vector3 GetDealerPosition()
        {
            if (m_DGo != null)
            {
                return this.m_DGo.transform.position;
            }
            // With no dealer marker the caller gets the world origin.
            return Vector3.zero;
        }

        internal void Hide()
        {
            // The separate click root is toggled along with the seat, so a hidden seat no longer
            // takes taps.
            this.gameObject.SetActive(false);
            if (m_ClickInUIRootGo != null)
            {
                this.m_ClickInUIRootGo.SetActive(false);
            }
        }

        private void ResetView()
        {
            if (m_InviteGo != null)
            {
                this.m_InviteGo.SetActive(false);
            }
            if (m_SitdownGo != null)
            {
                this.m_SitdownGo.SetActive(false);
            }
            if (m_HeadGo != null)
            {
                this.m_HeadGo.SetActive(false);
            }
            if (m_NameText != null)
            {
                this.m_NameText.text = "-";
            }
            if (m_ChipText != null)
            {
                this.m_ChipText.text = "-";
            }
        }

        internal void ClearPlayer()
        {
            _playerInfo = null;
            // The redraw goes through SetPlayer with a null member, which brings back the
            // empty-seat prompt for the current mode.
            this.SetPlayerMode(_playerMode);
        }

        internal void StartCountdown(int leftMs, int totalMs)
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.StartCountdown(leftMs, totalMs);
            }
        }

        private void ShowPlayerDetail()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

            // 有人信息
            if (WindowUIMgr.GetTopPageName().Equals(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioProfilePagePrefab.name))
            {
                GameObject dingzhigo = UGUIHelper.AttachTo(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioProfilePagePrefab);
                if (dingzhigo != null)
                {
                    InfoDetailForIxlaRio ada = dingzhigo.GetComponent<InfoDetailForIxlaRio>();
                    if (ada != null)
                    {
                        ada.HideInfo();
                    }
                }
            }
            else
            {
                GameObject dingzhigo = UGUIHelper.AttachTo(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioProfilePagePrefab);
                if (dingzhigo != null)
                {
                    // Every profile component under the attached page gets the cached member.
                    InfoDetailForIxlaRio[] aaa = dingzhigo.GetComponentsInChildren<InfoDetailForIxlaRio>();
                    if (aaa != null)
                    {
                        foreach (InfoDetailForIxlaRio ada in aaa)
                        {
                            if (ada != null)
                            {
                                ada.ShowInfo(_playerInfo);
                            }
                        }
                    }
                }
            }
        }

        internal void SetPlayerMode(EnPlayerMode mode)
        {
            _playerMode = mode;
            this.SetPlayer(_playerInfo);
        }

        internal void Show()
        {
            this.gameObject.SetActive(true);
            if (m_ClickInUIRootGo != null)
            {
                this.m_ClickInUIRootGo.SetActive(true);
            }
        }

        private void OnSitdownClick()
        {
            // 判断玩家金币是否足够
            SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            // The minimum and maximum buy-in come from the room's fixRoomPrivate JSON.
            DominoProto.FixRoomTexasInfo data = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
            long cur = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            // Too few account coins: a tip is shown and the take-coin page never opens.
            if (cur < data.minGold)
            {
                RootForIxlaRio.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + this._chairId);
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            long currentJetton = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;

            GameObject takePage = UIManager.OpenUI(UIManager.TakeCoinUI, false);
            if (takePage != null)
            {
                UITakeCoinPage ucp = takePage.GetComponent<UITakeCoinPage>();
                if (ucp != null)
                {
                    // The take-coin page receives the account coins, the buy-in range, the game
                    // and room ids, and this seat's chair id.
                    ucp.OpenTakeCoinPage(currentJetton, data.minGold, data.maxGold, roomInfo.gameid, RootForIxlaRio.GetInstance().GetRoomID(), 1, this._chairId, true, 0L);
                }
            }


            // The seat object's name is read as a number into the root's mCurSitNum. A name that
            // is not a number makes TryParse store 0.
            if (int.TryParse(this.gameObject.name, out RootForIxlaRio.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForIxlaRio.GetInstance().mCurSitNum);
            }
        }

        public void OnInfoClick()
        {
            // 有人
            if (_playerInfo != null)
            {
                this.ShowPlayerDetail();
            }
            // 没人的情况下 需要根据是玩家还是观众进行操作
            else
            {
                // 玩家
                if (_playerMode == EnPlayerMode.enPlayerMode_Game)
                {
                    this.OnInviteClick();
                }
                // 观众
                else
                {
                    this.OnSitdownClick();
                }
            }
        }

        internal void HideHistoryResult()
        {
            if (m_SpecialForHisResult != null)
            {
                m_SpecialForHisResult.Hide();                
            }
        }

        internal void SetBlackMask(bool active)
        {
            if (m_HeadBlackMaskGo != null)
            {
                this.m_HeadBlackMaskGo.SetActive(active);
            }
        }

        internal void UpdateChairStatus(DominoProto.ChairStatus status)
        {
            // A null status leaves the display untouched.
            if (status == null)
            {
                return;
            }

            if (m_NameText != null)
            {
                this.m_NameText.text = status.bIsSet ? status.playerNickName : "-";
            }

            if (m_ChipText != null)
            {
                this.m_ChipText.text = status.bIsSet ? NumberFormat.CoinFormat(status.totalJetton) : "-";
            }

            // For an empty chair the mask is left as it was. For an occupied chair, a player who
            // is not playing is dimmed.
            if (status.bIsSet)
            {
                this.SetBlackMask(!status.isPlaying);
            }
        }

        internal void StopCountdown()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.StopCountdown();
            }
        }

        void Update()
        {
        }

        internal void SetPlayer(ClientProto.RoomMember member)
        {
            _playerInfo = member;
            this.ResetView();
            if (member != null)
            {
                // The seat index follows the member's own chair value.
                _chairId = member.chair;
                if (m_HeadGo != null)
                {
                    this.m_HeadGo.SetActive(true);
                }
                if (m_HeadMaterial != null)
                {
                    this.m_HeadMaterial.mainTexture = this.GetHeadTexture(member.icon);
                }
                if (m_NameText != null)
                {
                    this.m_NameText.text = member.name;
                }
                this.SetChip(member.jetton);
                // A member who is not ready is shown dimmed.
                this.SetBlackMask(!member.bReady);
            }
            else
            {
                if (_playerMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (m_InviteGo != null)
                    {
                        this.m_InviteGo.SetActive(true);
                    }
                }
                else if (_playerMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (m_SitdownGo != null)
                    {
                        this.m_SitdownGo.SetActive(true);
                    }
                }
                else if (m_SitdownGo != null)
                {
                    this.m_SitdownGo.SetActive(true);
                }
                // An empty seat is never dimmed.
                this.SetBlackMask(false);
            }
        }

        void Start()
        {
        }   
    }
}
