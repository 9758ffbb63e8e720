/*
 * Drives one lobby slot tile. Outside callers switch the tile between a no-game look and an
 * opened-game look. For an opened game it shows the player count, and when the game id matches the
 * dragon game it reads jackpot values from the JSON in privateData and animates two number
 * displays toward them. In fake mode (m_IsNeedUseFake) those jackpots are ignored: OnEnable seeds
 * both displays with fixed numbers and starts an endless chain of random count tweens, which is
 * kept in _countJumpTweenLst. OnDisable kills that chain and drops the list, and the chain stops
 * by itself once the list is null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using System;

namespace Evrolia
{
    /// <summary>
    /// 游戏大厅 Room 页中的 Item,用于显示龙游戏总赢面板
    /// </summary>
    internal sealed class UIRoomSlotMachineItem : MonoBehaviour
    {
        /// <summary>
        /// Returned unchanged by GetCUrGameId; nothing in this class writes it, so it holds the
        /// serialized value, which defaults to "-1".
        /// </summary>
        [SerializeField]
        private string m_CurGameId = "-1";//当前游戏ID
        
        [SerializeField]
        private GameObject m_HaveGameAndShowRoot;//当前Slot对应游戏已经开了，显示
        [SerializeField]
        private GameObject m_NoGameAndHideRoot;//当前Slot上没有游戏，隐藏

        [SerializeField]
        private GameObject m_HaveGamePSRootGo;//专门给那个闪亮闪亮的粒子用的

        //顶部Jackpot
        [SerializeField]
        private UIGame17ImageNumberText m_TopImgText;
        //底部Jackpot
        [SerializeField]
        private UIGame17ImageNumberText m_BotImgText;

        /// <summary>
        /// Set from playerCnt each time an opened game is applied.
        /// </summary>
        [SerializeField]
        private Text m_TotalPlayerText;//总游戏人数
        
        //是否一进来就跳一个假动画，假动画只跳大奖，全部跳
        [SerializeField]
        private bool m_IsNeedUseFake = false;

        /// <summary>
        /// Passed into UpdateTextJumpAndFlyEffect for the top display; a running count there is
        /// replaced by calling DOKill on the display itself.
        /// </summary>
        private Tweener _topTextTweener = null;
        private Tweener _botTextTweener = null;
        
        //收获列表
        private List<Tween> _countJumpTweenLst = null;


        /// <summary>
        /// In fake mode the list is created before the tweens start, because FlyOutNumberText
        /// returns at once when the list is null. Each display starts at its fixed number and also
        /// gets that number as its target, so the chain wanders around it.
        /// </summary>
        void OnEnable()
        {
            if (m_IsNeedUseFake)
            {
                _countJumpTweenLst = new List<Tween>();
                //进来就跳数字  --  大奖
                if (m_TopImgText != null)
                {
                    int fakeNumber = 876354290;
                    m_TopImgText.text = fakeNumber.ToString();
                    FlyOutNumberText(m_TopImgText,fakeNumber);
                }
                if (m_BotImgText != null)
                {
                    int fakeNumber = 53214795;
                    m_BotImgText.text = fakeNumber.ToString();
                    FlyOutNumberText(m_BotImgText, fakeNumber);
                }
			}           
        }
        /// <summary>
        /// Kill(false) stops each tween without firing OnComplete, so no further link of the chain
        /// is started. The null list also makes any later FlyOutNumberText call return at once.
        /// </summary>
        void OnDisable()
        {
            if (_countJumpTweenLst != null)
            {
                foreach (var item in _countJumpTweenLst)
                {
                    item.Kill(false);
                }
                _countJumpTweenLst = null;
            }
        }


#region ***********************************外部调用(SetPlayerSlot)
        //无游戏
        internal void TurnIntoNotOpenGame()
        {
            ChangeState(false);
        }
        //有游戏
        internal void TurnIntoOpenedGame(SoltUnitInfo unitInfo)
        {
            // A null info is handled as no game, so the opened look is never shown without data.
            if (unitInfo == null)
            {
                ChangeState(false);
                return;
            }
            ChangeState(true);

            //人数
            if (m_TotalPlayerText != null)
            {
                m_TotalPlayerText.text = unitInfo.playerCnt.ToString();
            }
            //龙来MiniGame
            if (unitInfo.gameId.CompareTo(UIRoomSlotMachine.GameDragonId) == 0)
            {
                // Only the dragon game's privateData is parsed; for any other game the jackpot
                // displays are not touched here.
                UpdateDragonGameMGInfo(unitInfo.privateData);
            }
        }
#endregion

#region ************************外部调用(GetPlayState)
        //无游戏
        internal void TurnIntoNoGame()
        {
            ChangeState(false);
        }
#endregion

        //3个显示状态
        private void ChangeState(bool isOpenState)
        {
            //无状态，关闭显示
            if (m_NoGameAndHideRoot != null)
            {
                // The no-game root always ends in the opposite state of the opened root, and the
                // particle root follows the opened root, so one look is shown at a time (for
                // whichever references are assigned).
                m_NoGameAndHideRoot.SetActive(!isOpenState);
            }
            //有状态，开启显示
            if (m_HaveGameAndShowRoot != null)
            {
                m_HaveGameAndShowRoot.SetActive(isOpenState);
            }
            //有状态，开启粒子显示
            if (m_HaveGamePSRootGo != null)
            {
                m_HaveGamePSRootGo.SetActive(isOpenState);
            }
        }

#region *********************************外部调用(SetPlayerSlotJackpotIncreaseState)
        /// <summary>
        /// Same steps as TurnIntoOpenedGame: null info hides the game; otherwise it shows the game,
        /// writes the player count and, for the dragon game, updates the jackpots.
        /// </summary>
        internal void GetTurnIntoOpenedGame(SoltUnitInfo unitInfo)
        {
            if (unitInfo == null)
            {
                ChangeState(false);
                return;
            }
            ChangeState(true);

            //人数
            if (m_TotalPlayerText != null)
            {
                m_TotalPlayerText.text = unitInfo.playerCnt.ToString();
            }
            //龙来MiniGame
            if (unitInfo.gameId.CompareTo(UIRoomSlotMachine.GameDragonId) == 0)
            {
                UpdateDragonGameMGInfo(unitInfo.privateData);
            }
        }

        private void UpdateDragonGameMGInfo(string pd)
        {
            // grandJackpot from the parsed JSON feeds the top display and majorJackPot feeds the
            // bottom one.
            var dragonGamePlayState = UnityEngine.JsonUtility.FromJson<Dragon5SoltInfo>(pd);

            // In fake mode the real values are skipped so they don't compete with the random count
            // chain on the same displays.
            if (!m_IsNeedUseFake)
            {
                //顶部JP
                if (m_TopImgText != null)
                {
                    UpdateTextJumpAndFlyEffect(m_TopImgText, dragonGamePlayState.grandJackpot, _topTextTweener);
                }
                //底部JP
                if (m_BotImgText != null)
                {
                    UpdateTextJumpAndFlyEffect(m_BotImgText, dragonGamePlayState.majorJackPot,_botTextTweener);
                }
            }
        }

        //飞字符动画
        private void UpdateTextJumpAndFlyEffect(UIGame17ImageNumberText targetText, long willJumpToValue,Tweener tweenerAction)
        {
            // Killing the tweens that target this display lets a new value replace a count still
            // running; SetTarget below is what lets DOKill find that tween. The new count starts
            // from whatever number is shown at that moment.
            targetText.DOKill();
            long curValue = 0;
            // If the text is not a number, TryParse leaves curValue at 0 and the count starts from
            // zero. Example: text "1000" and a new value of 5000 counts up from 1000 to 5000 over
            // BIGNUMBER_ANIMATION_TIME.
            long.TryParse(targetText.text, out curValue);

            tweenerAction = DOTween.To(() => curValue, (long value) =>
            {
                //计算目前Tween所在进度，并取出持续飞字符的即时值
                targetText.text = value.ToString();
            }, willJumpToValue, MathExtension.BIGNUMBER_ANIMATION_TIME).SetTarget(targetText).OnComplete(() => tweenerAction = null);
        }
#endregion

#region ******************************外部调用(RefreshPlayerSlot)
        //刷新数量
        private void GetPlayStateAndRefreshSlot(string jackpotString)
        {
            //数据为DragonGamePlayState
            Dragon5SoltInfo spinSlotInfo = JsonUtility.FromJson<Dragon5SoltInfo>(jackpotString);

            // Same jackpot update as UpdateDragonGameMGInfo, but it takes the JSON string
            // directly.
            if (!m_IsNeedUseFake)
            {
                //顶部Jackpot
                if (m_TopImgText != null)
                {
                    UpdateTextJumpAndFlyEffect(m_TopImgText, spinSlotInfo.grandJackpot, _topTextTweener);
                }
                //底部Jackpot
                if (m_BotImgText != null)
                {
                    UpdateTextJumpAndFlyEffect(m_BotImgText, spinSlotInfo.majorJackPot, _botTextTweener);
                }
            }
        }
#endregion

        internal string GetCUrGameId()
        {
            return m_CurGameId;
        }

        //做持续数值增加动画
        private void FlyOutNumberText(UIGame17ImageNumberText targetTextItem,int willChangeToCount)
        {
            // A null list means the fake chain is stopped, so returning here ends the recursion.
            if (_countJumpTweenLst == null)
            {
                return;
            }

            int curCoinsInt = 0;
            int MaxOffsetValue = 7777777;//跳动最大差值
            int.TryParse(targetTextItem.text, out curCoinsInt);

            int symbolExInt = 0;

            // Random.Range with ints excludes the upper bound, so each step is between 1 and
            // 7777776.
            int speedExIntBase = UnityEngine.Random.Range(1, MaxOffsetValue);

            //这两句获取随机的运动一周的数据
            float startDelayTime = UnityEngine.Random.Range(0f, 1f);

            // When the shown value is more than 7777777 from the target, the step is forced toward
            // the target. Example: shown 900000000 with target 876354290 gives a difference of
            // 23645710, so the step is made negative.
            if (Mathf.Abs(curCoinsInt - willChangeToCount) > MaxOffsetValue)
            {
                speedExIntBase *= curCoinsInt - willChangeToCount > 0 ? -1 : 1;
            }
            else
            {
                // Range(-3, 7) returns one of the ten values -3 to 6, and seven of them are 0 or
                // more. So the step goes up with chance 7/10 and down with 3/10, and the number
                // tends to climb while it is near the target.
                symbolExInt = UnityEngine.Random.Range(-3, 7);//获取正负（概率渐匹配）
                symbolExInt = symbolExInt >= 0 ? 1 : -1;
                speedExIntBase *= symbolExInt;
            }

            int willJumpCoinInt = curCoinsInt + speedExIntBase;


            Tween dotForTween = null;
            // A linear tween moves from the shown value to willJumpCoinInt. On completion it
            // writes the exact end value, removes itself from the list and calls this method again
            // with the same target, so the chain runs until it is killed.
            dotForTween = DOTween.To((float value) => targetTextItem.text = Mathf.RoundToInt(value).ToString(),
                                     curCoinsInt, willJumpCoinInt, MathExtension.BIGNUMBER_ANIMATION_TIME).SetEase(Ease.Linear).OnComplete(() =>
            {
                targetTextItem.text = Mathf.RoundToInt(willJumpCoinInt).ToString();
                _countJumpTweenLst.Remove(dotForTween);
                FlyOutNumberText(targetTextItem, willChangeToCount);
            }).SetDelay(startDelayTime);
            // Keeping the tween in the list is what lets OnDisable or AllTweensKill stop the link
            // that is currently waiting or running.
            _countJumpTweenLst.Add(dotForTween);
        }

        //杀所有动画
        private void AllTweensKill()
        {
            // Same teardown as OnDisable.
            if (_countJumpTweenLst != null)
            {
                foreach (var item in _countJumpTweenLst)
                {
                    item.Kill(false);
                }
                _countJumpTweenLst = null;
            }
        }


		#region ******************************外部调用(ResumeGame)
        //重估游戏内容
        private void ResumeGameState()
        {
            // Same start-up as OnEnable: a fresh list and a new chain on each display.
            if (m_IsNeedUseFake)
            {
                _countJumpTweenLst = new List<Tween>();
                //进来就跳数字  --  大奖
                if (m_TopImgText != null)
                {
                    int fakeNumber = 876354290;
                    m_TopImgText.text = fakeNumber.ToString();
                    FlyOutNumberText(m_TopImgText, fakeNumber);
                }
                if (m_BotImgText != null)
                {
                    int fakeNumber = 53214795;
                    m_BotImgText.text = fakeNumber.ToString();
                    FlyOutNumberText(m_BotImgText, fakeNumber);
                }
			}            
        }
        #endregion
    }
}
