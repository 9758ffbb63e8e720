/*
 * Drives the bet buttons of a number table drawn in two layouts, a horizontal one and a vertical
 * one, each held in index-aligned arrays together with separate lighting transforms. Init wires
 * every button's click to a handler and adds a UIGame7TableChipsPress component whose press and
 * exit callbacks light the pressed cell and, for an outside bet, every number cell it covers.
 * Clicks are gated by IsCanClick. They are reported through onNumberClickEvent as a 1-based
 * number, or through onExternClickEvent as an enExternalType value, where outside-bet slot i maps
 * to value i + 60. Callers push amounts back through SetOneBetCount and selection frames through
 * SetHighLightImage, and both are written to the same index in both layouts so the two stay in
 * step.
 */
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
namespace Game7
{
    public class UIGame7TableChipsItem : MonoBehaviour
    {
        //普通下注区桌子和横着的桌子,分别有按钮和高亮
        [SerializeField] private Button[] mTableNumberChipsBtnHorizontal;
        /// <summary>
        /// Vertical twin of the horizontal number buttons: entry i must stand for the same number
        /// as horizontal entry i, because bet amounts and lighting are written to both arrays at
        /// the same index.
        /// </summary>
        [SerializeField] private Button[] mTableNumberChipsBtnVertical;
        /// <summary>
        /// Outside-bet buttons, where slot i stands for enExternalType value i + 60; entries may be
        /// null and the loops over these arrays skip null slots.
        /// </summary>
        [SerializeField] private Button[] mTableExternalBtnHorizontal;
        [SerializeField] private Button[] mTableExternalBtnVertical;

        /// <summary>
        /// Lighting targets for the number cells. Their Image receives the blue press sprite and
        /// their RectTransform hosts the selection frame children. They are indexed exactly like
        /// the button arrays.
        /// </summary>
        [SerializeField] private Transform[] mTableNumberChipsBtnHorizontalForLighting;
        [SerializeField] private Transform[] mTableNumberChipsBtnVerticalForLighting;
        /// <summary>
        /// Outside-bet lighting targets, indexed by enExternalType value minus 60. RemoveAllBlueImg
        /// reads the horizontal button array at the same index, so that array must be at least as
        /// long as this one.
        /// </summary>
        [SerializeField] private Transform[] mTableExternalBtnHorizontalForLighting;
        [SerializeField] private Transform[] mTableExternalBtnVerticalForLighting;

        /// <summary>
        /// Its values are used as positions in a button's GetComponentsInChildren&lt;Text&gt;()
        /// result, so 0, 1 and 2 pick the first, second and third label in hierarchy order; the
        /// prefab's child order decides which label shows which amount.
        /// </summary>
        private enum enTableTextType
        {

            /// <summary>
            /// 总数
            /// </summary>
            Overall,

            /// <summary>
            /// 未确认的下注1
            /// </summary>
            Uncomfirmed,

            /// <summary>
            /// 未确认的下注2
            /// </summary>
            Comfirmed
        }

        /// <summary>
        /// False until SetBetStatus(true). The click and press handlers return early while it is
        /// false, but the exit handlers do not, so a release still clears lighting after betting is
        /// closed.
        /// </summary>
        private bool IsCanClick;

        /// <summary>
        /// Written by SetCurWillBetChipsCount, which keeps it at zero or above.
        /// </summary>
        private long CurWillBetChipsCount;

        /// <summary>
        /// Last scale and alpha tweens made by SetHighLightImageShow. Every new flashing frame
        /// overwrites them, so they only ever refer to the most recently created frame.
        /// </summary>
        private Tweener ShanShuoTweener1;
        private Tweener ShanShuoTweener2;


        #region 点击回调

        /// <summary>
        /// Receives the enExternalType value (slot index + 60) of a clicked outside-bet button.
        /// </summary>
        public UIGame7TableChipsItem.OnClickDelegate onExternClickEvent;
        /// <summary>
        /// Receives the 1-based number of a clicked number button.
        /// </summary>
        public UIGame7TableChipsItem.OnClickDelegate onNumberClickEvent;

        #endregion


        /// <summary>
        /// 设置可点击的状态
        /// </summary>
        public void SetBetStatus(bool a)
        {
            IsCanClick = a;
        }

        /// <summary>
        /// 让普通数字按钮横向纵向竖向,显示和隐藏.
        /// </summary>
        /// <param name="a">数字按钮下标</param>
        /// <param name="b">true  显示按钮，false，隐藏按钮</param>
        /// <param name="c">显示按钮的时候，传进来的图片</param>
        private void SetNumberButtonShow(int a, bool b, Sprite c)
        {
            (mTableNumberChipsBtnHorizontalForLighting[a].GetComponent<Image>()).sprite = b ? c : null;
            // Showing sets full opacity with the given sprite. Hiding drops the sprite and leaves
            // alpha at 2/255 rather than 0. Index a must be valid in both number lighting arrays,
            // otherwise an exception is thrown.
            mTableNumberChipsBtnHorizontalForLighting[a].GetComponent<Image>().color = b ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 2f / 255f);
            mTableNumberChipsBtnHorizontalForLighting[a].GetComponent<Image>().type = Image.Type.Sliced;
            (mTableNumberChipsBtnVerticalForLighting[a].GetComponent<Image>()).sprite = b ? c : null;
            mTableNumberChipsBtnVerticalForLighting[a].GetComponent<Image>().color = b ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 2f / 255f);
            mTableNumberChipsBtnVerticalForLighting[a].GetComponent<Image>().type = Image.Type.Sliced;
        }

        /// <summary>
        /// 更改横向和竖向切换显示
        /// </summary>
        public void Set3DSpecialTransform(bool a)
        {
            // Squashes the child named "Image" to 80% height when a is true and restores full
            // height otherwise. Only the horizontal arrays are touched; number buttons are assumed
            // non-null, while null outside-bet slots are skipped.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                mTableNumberChipsBtnHorizontal[i].transform.Find("Image").GetComponent<Image>().rectTransform.localScale = new Vector2(1f, a ? 0.8f : 1f);
            }
            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] != null)
                {
                    mTableExternalBtnHorizontal[i].transform.Find("Image").GetComponent<Image>().rectTransform.localScale = new Vector2(1f, a ? 0.8f : 1f);
                }
            }
        }

        #region 按钮的高亮显示

        /// <summary>
        /// 对外开放的，当修改下注的时候
        /// </summary>
        public void SetHighLightImage(GameObject hightLightObj, int index, bool isBlue)
        {
            // Indices share one space. 0 up to the number-button count are number cells and 60 to
            // 80 are outside bets. 81 and above is logged as an error, while negatives and values
            // in between are silently ignored.
            if (index >= 81)
            {
                Debug.LogError("one bet out of range");
                return;
            }

            if (index < 0)
            {
                return;
            }

            if (index < mTableNumberChipsBtnHorizontal.Length)
            {
                SetHighLightImageShow(mTableNumberChipsBtnVerticalForLighting[index].GetComponent<RectTransform>(), hightLightObj, isBlue);
                SetHighLightImageShow(mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<RectTransform>(), hightLightObj, isBlue);
            }
            else if (59 < index && index < 81)
            {
                // Example: index 62 maps to outside-bet slot 2 in both lighting arrays.
                int externalIndex = GetIndexFromExternalType((enExternalType)index);
                SetHighLightImageShow(mTableExternalBtnHorizontalForLighting[externalIndex].GetComponent<RectTransform>(), hightLightObj, isBlue);
                SetHighLightImageShow(mTableExternalBtnVerticalForLighting[externalIndex].GetComponent<RectTransform>(), hightLightObj, isBlue);
            }

        }
        public RectTransform GetHorizontalRect()
        {
            // GetComponentsInChildren includes the object itself at position 0, so [1] is the
            // first RectTransform nested under child 0 in hierarchy order.
            RectTransform a = transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];

            return a;
        }
        public RectTransform GetVerticalRect()
        {
            // Same lookup, but under child 1.
            RectTransform a = transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];

            return a;
        }
        #endregion

        #region 初始化的时候代码方式赋上去button回调事件, 点击按钮的时候处理 , 其实就是两个显示，


        /// <summary>
        /// Must run only once per instance. UnityEvent.AddListener appends on every call, so a
        /// second run would report each click twice. An existing press component is reused and only
        /// reconfigured.
        /// </summary>
        private void AddClickListener()
        {
            UIGame7TableChipsPress chipPress = null;
            //普通的数字拉条
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                // Copies the loop variable so each lambda keeps its own index; capturing i
                // directly would make every listener see the value i has after the loop ends.
                int index = i;
                mTableNumberChipsBtnHorizontal[i].onClick.AddListener(() =>
                {
                    HandleNumberButtonClick(index);
                });

                // The press component carries the 0-based index plus the external and vertical
                // flags. It calls back HandleNumberButtonPress on press and HandleNumberButtonExit
                // on exit.
                chipPress = mTableNumberChipsBtnHorizontal[i].GetComponent<UIGame7TableChipsPress>();
                if (chipPress == null)
                {
                    chipPress = mTableNumberChipsBtnHorizontal[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                chipPress.SetIndexAndType(index);
                chipPress.SetIsExternal(false);
                chipPress.SetIsVertical(false);
                chipPress.onTableChipsPress = HandleNumberButtonPress;
                chipPress.onTableChipsExit = HandleNumberButtonExit;
            }
            //普通的数字竖着
            for (int i = 0; i < mTableNumberChipsBtnVertical.Length; i++)
            {
                // Vertical number buttons get the same 0-based index as their horizontal twins, so
                // both layouts report the same number.
                int index = i;
                mTableNumberChipsBtnVertical[i].onClick.AddListener(() =>
                {
                    HandleNumberButtonClick(index);
                });

                chipPress = mTableNumberChipsBtnVertical[i].GetComponent<UIGame7TableChipsPress>();
                if (chipPress == null)
                {
                    chipPress = mTableNumberChipsBtnVertical[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                chipPress.SetIndexAndType(index);
                chipPress.SetIsExternal(false);
                chipPress.SetIsVertical(true);
                chipPress.onTableChipsPress = HandleNumberButtonPress;
                chipPress.onTableChipsExit = HandleNumberButtonExit;
            }
            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                // Outside-bet arrays may have gaps, so null slots get neither a click listener nor
                // a press component.
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                int index = i;
                mTableExternalBtnHorizontal[i].onClick.AddListener(() =>
                {
                    HandleExternalButtonClick(index, false);
                });

                chipPress = mTableExternalBtnHorizontal[i].GetComponent<UIGame7TableChipsPress>();
                if (chipPress == null)
                {
                    chipPress = mTableExternalBtnHorizontal[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                // Press callbacks receive the raw slot index; HandleExternalButtonPress and
                // HandleExternalButtonExit add 60 themselves.
                chipPress.SetIndexAndType(index);
                chipPress.SetIsExternal(true);
                chipPress.SetIsVertical(false);
                chipPress.onTableChipsPress = HandleExternalButtonPress;
                chipPress.onTableChipsExit = HandleExternalButtonExit;
            }
            for (int i = 0; i < mTableExternalBtnVertical.Length; i++)
            {
                if (mTableExternalBtnVertical[i] == null)
                {
                    continue;
                }
                int index = i;
                mTableExternalBtnVertical[i].onClick.AddListener(() =>
                {
                    HandleExternalButtonClick(index, true);
                });

                chipPress = mTableExternalBtnVertical[i].GetComponent<UIGame7TableChipsPress>();
                if (chipPress == null)
                {
                    chipPress = mTableExternalBtnVertical[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                chipPress.SetIndexAndType(index);
                chipPress.SetIsExternal(true);
                chipPress.SetIsVertical(true);
                chipPress.onTableChipsPress = HandleExternalButtonPress;
                chipPress.onTableChipsExit = HandleExternalButtonExit;
            }

            chipPress = null;
        }
        /// <summary>
        /// 处理外围区点击下注
        /// </summary>
        private void HandleExternalButtonClick(int a, bool vertical)
        {

            if (!IsCanClick)
            {
                return;
            }
            // Example: slot 3 becomes enExternalType value 63 before it is reported.
            enExternalType enType = GetExternalTypeFromIndex(a);
            if (onExternClickEvent != null)
            {
                onExternClickEvent(((int)enType));
            }
        }
        /// <summary>
        /// 当按下数字的时候的回调
        /// </summary>
        /// <param name="a">a偏移之前的数字</param>
        private void HandleNumberButtonPress(int a)
        {

            if (!IsCanClick)
            {
                return;
            }
            // Lighting errors, such as an index beyond a lighting array or a missing parent
            // UIGame7TableChips, are logged here instead of propagating into the press component.
            try
            {
                SetBlueImageShow(a, true, true);
            }
            catch (Exception excep)
            {
                Debug.LogError("number press error " + excep.Message);
            }
        }


        #endregion
        public void Init()
        {
            // Listeners are attached first, then every button starts hidden with empty amount
            // labels. Null outside-bet slots pass through ChangeButtonImage, which skips them.
            AddClickListener();

            foreach (Button item in mTableNumberChipsBtnHorizontal)
            {
                //显示自己按钮
                ChangeButtonImage(item, false);
            }

            foreach (Button item in mTableNumberChipsBtnVertical)
            {
                //显示自己按钮
                ChangeButtonImage(item, false);
            }
            foreach (Button item in mTableExternalBtnHorizontal)
            {
                //显示自己按钮
                ChangeButtonImage(item, false);
            }

            foreach (Button item in mTableExternalBtnVertical)
            {
                //显示自己按钮
                ChangeButtonImage(item, false);
            }
        }



        /// <summary>
        /// 松开数字的时候的回调
        /// </summary>
        /// <param name="a"></param>
        private void HandleNumberButtonExit(int a)
        {
            try
            {
                // Not gated by IsCanClick, so a release always turns the blue lighting off.
                SetBlueImageShow(a, true, false);
            }
            catch (Exception excep)
            {
                Debug.LogError("number up error " + excep.Message);
            }
        }


        /// <summary>
        /// 处理数字容器按钮点击逻辑
        /// </summary>
        /// <param name="a">偏移之前的下注下标</param>
        private void HandleNumberButtonClick(int a)
        {
            if (!IsCanClick)
            {
                return;
            }
            // Converts the 0-based button index to the 1-based number sent to listeners: button 0
            // reports 1.
            a++;
            if (onNumberClickEvent != null)
            {
                onNumberClickEvent(a);
            }
        }

        /// <summary>
        /// 按下外围按钮的时候的回调
        /// </summary>
        /// <param name="a"></param>
        private void HandleExternalButtonPress(int a)
        {
            // Shifts to the enExternalType value before the gate. SetExternButtonShow subtracts 60
            // again, while the switch in SetBlueImageShow needs the shifted value.
            a += 60;


            if (!IsCanClick)
            {
                return;
            }
            try
            {
                SetBlueImageShow(a, false, true);
            }
            catch (Exception excep)
            {
                Debug.LogError("external press error " + excep.Message);
            }
        }

        /// <summary>
        /// 松开外围按钮的时候的回调
        /// </summary>
        /// <param name="a"></param>
        private void HandleExternalButtonExit(int a)
        {
            a += 60;

            try
            {
                // Runs the same covered-number switch as the press with the flag false, so a
                // release unlights exactly the cells the press lit.
                SetBlueImageShow(a, false, false);
            }
            catch (Exception excep)
            {
                Debug.LogError("number up error " + excep.Message);
            }
        }


        #region 移除小圆圈下注 改变按钮etc
        public void ClearAllBet()
        {
            // Hides every bet display on all four button arrays without touching listeners or
            // lighting. The second Image in each button's hierarchy goes fully transparent and the
            // three amount labels are emptied.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                if (mTableNumberChipsBtnHorizontal[i] == null)
                {
                    continue;
                }
                //显示自己按钮
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[0].text = string.Empty;
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[1].text = string.Empty;
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }

            for (int i = 0; i < mTableNumberChipsBtnVertical.Length; i++)
            {
                if (mTableNumberChipsBtnVertical[i] == null)
                {
                    continue;
                }
                //显示自己按钮
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[0].text = string.Empty;
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[1].text = string.Empty;
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }


            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                //显示自己按钮
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                //普通按钮注额
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[0].text = string.Empty;
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[1].text = string.Empty;
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }




            for (int i = 0; i < mTableExternalBtnVertical.Length; i++)
            {
                if (mTableExternalBtnVertical[i] == null)
                {
                    continue;
                }
                //显示自己按钮
                mTableExternalBtnVertical[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                //普通按钮注额
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[0].text = string.Empty;
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[1].text = string.Empty;
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[2].text = string.Empty;
            }
        }

        public void SetOneBetCount(int a, long intBet1, long intBet2, long intBet3, bool blnEffect)
        {
            // Indices follow SetButtonShow's space. 81 and above is logged and dropped; negatives
            // are dropped inside SetButtonShow.
            if (a >= 81)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            SetButtonShow(a, intBet1, intBet2, intBet3, blnEffect);
        }
        #endregion

        #region 私有

        /// <summary>
        /// 获取切换后的外围区类型
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private int GetIndexFromExternalType(enExternalType a)
        {
            // 59 = 当前区域长度
            return ((int)a) - 59 - 1;
        }



        /// <summary>
        /// 通过索引拿到外围区类型
        /// </summary>
        /// <param name="a"></param>
        private enExternalType GetExternalTypeFromIndex(int a)
        {
            // Inverse of GetIndexFromExternalType: slot 0 becomes value 60, and value 60 maps back
            // to slot 0.
            return (enExternalType)(a + 1 + 59);
        }

        /// <summary>
        /// 改变竖着按钮和横着按钮的样式
        /// </summary>
        /// <param name="a">当前显示的普通数字按钮</param>
        /// <param name="b">显示三个筹码的三个数字</param>
        /// <param name="c">显示筹码的时候是否要加上发光的那个黄圈</param>
        private void SetButtonShow(int a, long b, long c, long d, bool e)
        {
            // Negative indices are ignored.
            if (a < 0)
            {
                return;
            }

            // A number index below the button count updates that cell in both layouts. Values 60
            // to 80 update outside-bet slot value − 60, for example 70 updates slot 10. Any other
            // index is ignored.
            if (a < mTableNumberChipsBtnHorizontal.Length)
            {
                //普通的下注区，只改变按钮就好了
                ChangeButtonImage(mTableNumberChipsBtnVertical[a], true, b, c, d, e);
                ChangeButtonImage(mTableNumberChipsBtnHorizontal[a], true, b, c, d, e);

            }
            else if (59 < a && a < 81)
            {
                int externalIndex = GetIndexFromExternalType((enExternalType)a);
                ChangeButtonImage(mTableExternalBtnHorizontal[externalIndex], true, b, c, d, e);

                ChangeButtonImage(mTableExternalBtnVertical[externalIndex], true, b, c, d, e);

            }
        }

        /// <summary>
        /// 改变桌子按钮的样式，显示和隐藏，更改筹码，和注额
        /// </summary>
        /// <param name="a">当前按钮</param>
        /// <param name="b">显示或是隐藏</param>
        /// <param name="c">筹码1</param>
        /// <param name="d">筹码2</param>
        /// <param name="e">筹码3</param>
        /// <param name="f"></param>
        private void ChangeButtonImage(Button a, bool b, long c = 0, long d = 0, long e = 0, bool f = false)
        {
            // Null buttons, which can occur in the outside-bet arrays, are skipped.
            if (a == null)
            {
                return;
            }
            // The button is shown only when b is true and at least one amount is non-zero;
            // otherwise the else branch hides it and empties all labels. In the show branch each
            // amount is handled separately: positive writes UIGame7Config.GetKg of it, zero
            // empties the label, and negative leaves the label unchanged.
            if (b && (c != 0 || d != 0 || e != 0))
            {
                //显示自己按钮
                long v1 = d;
                long v2 = e;
                // The chip image is refreshed unless the second and third amounts are both -1 and
                // the first is positive. Example: c=500, d=-1, e=-1 skips the image and only
                // rewrites the first label. c=500, d=200, e=-1 refreshes the image from d and e.
                if (d != -1 || e != -1 || c <= 0)
                {
                    a.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    // The sprite comes from GetChipsImg on the nearest parent UIGame7TableChips,
                    // given the second and third amounts, the second Image in the button's
                    // hierarchy and flag f. Without such a parent this line throws.
                    a.transform.Find("Image").GetComponent<Image>().sprite = GetComponentInParent<UIGame7TableChips>().GetChipsImg(v1, v2, a.GetComponentsInChildren<Image>()[1], f);
                }
                //普通按钮注额
                if (c > 0)
                {
                    a.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = UIGame7Config.GetKg(c);
                }
                else if (c == 0)
                {
                    a.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                }

                if (d > 0)
                {
                    a.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = UIGame7Config.GetKg(d);
                }
                else if (d == 0)
                {
                    a.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                }

                if (e > 0)
                {
                    a.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = UIGame7Config.GetKg(e);
                }
                else if (e == 0)
                {
                    a.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
                }
            }
            else
            {
                //隐藏自己按钮
                a.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                //普通按钮注额
                a.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                a.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                a.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }
        }




        #endregion

        #region 选中高亮区域显示
        /// <summary>
        /// 显示或移除按钮上的选中高亮框.
        /// </summary>
        /// <param name="a">高亮所在的按钮</param>
        /// <param name="hightLightObj">高亮框模板</param>
        /// <param name="isBlue">true 显示高亮，false 移除高亮</param>
        private void SetHighLightImageShow(RectTransform a, GameObject hightLightObj, bool isBlue)
        {
            // With isBlue false, stops and removes both frames. With isBlue true, adds two copies
            // of the template under the button, each only if no child of that name exists yet, so
            // repeated calls do not stack frames.
            try
            {
                Transform imgShanShuo;
                // Both frames are found by name, so the names assigned below must remain "Neibu"
                // and "ShanShuo".
                Transform neibu = a.Find("Neibu");
                imgShanShuo = a.Find("ShanShuo");
                if (isBlue == false)
                {
                  
                    if (imgShanShuo != null)
                    {
                        // DOKill on the transform stops both looping tweens: the scale tween
                        // targets the transform, and the alpha tween is given it as target through
                        // SetTarget.
                        imgShanShuo.DOKill();
                    }
                    ShanShuoTweener1 = null;
                    ShanShuoTweener2 = null;

                    if (neibu != null)
                    {
                        Destroy(neibu.gameObject);
                    }

                    if (imgShanShuo != null)
                    {
                        Destroy(imgShanShuo.gameObject);
                    }
                }
                else
                {
                    
                    // Without a template nothing can be copied. RemoveAllHighLight passes null
                    // only together with isBlue false.
                    if (hightLightObj == null)
                    {
                        return;
                    }

                    if (neibu == null)
                    {
                        //copy 内部的蓝框
                        RectTransform v = Instantiate(hightLightObj).GetComponent<RectTransform>();
                        // The copy is centred on the button, sized to its sizeDelta and placed
                        // first among its siblings, so it draws behind the button's other
                        // children.
                        v.SetParent(a);
                        v.localPosition = Vector2.zero;
                        v.sizeDelta = a.sizeDelta;
                        v.pivot = new Vector2(0.5f, 0.5f);
                        v.rotation = new Quaternion(0, 0, 0, 0);
                        v.localScale = new Vector3(1, 1, 1);
                        v.SetSiblingIndex(0);
                        v.name = "Neibu";
                        v.gameObject.SetActive(true);
                        // The template's first child is the flashing frame, which is created
                        // separately below, so it is removed from this static copy.
                        Destroy(v.GetChild(0).gameObject);
                    }

                    if (imgShanShuo == null)
                    {
                        //copy 闪烁的蓝框
                        RectTransform c = Instantiate(hightLightObj.transform.GetChild(0).gameObject).GetComponent<RectTransform>();
                        c.SetParent(a);
                        c.localPosition = Vector2.zero;
                        c.sizeDelta = a.sizeDelta;
                        c.pivot = new Vector2(0.5f, 0.5f);
                        c.rotation = new Quaternion(0, 0, 0, 0);
                        // Starts at 98% width and 92% height of the button. Making it sibling 0
                        // pushes the static copy to index 1, so the flashing frame draws beneath
                        // it.
                        c.localScale = new Vector3(0.98f, 0.92f, 1);
                        c.SetSiblingIndex(0);
                        c.name = "ShanShuo";
                        c.gameObject.SetActive(true);

                        imgShanShuo = c;


                        // Alpha starts at 0 so each loop fades the frame in from invisible.
                        imgShanShuo.GetComponent<Image>().color = new Color(1, 1, 1, 0);


                        // Both tweens last UIGame7Config.TweenShanShuoTime and loop forever (-1),
                        // each cycle restarting from its start values. Scale goes from (0.98,
                        // 0.92) to (1, 1.02) while alpha rises to 1.
                        ShanShuoTweener1 = imgShanShuo.transform.DOScale(new Vector3(1, 1.02f, 1), UIGame7Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint);

                        ShanShuoTweener2 = DOTween.ToAlpha(() => imgShanShuo.GetComponent<Image>().color, col => imgShanShuo.GetComponent<Image>().color = col, 1, UIGame7Config.TweenShanShuoTime).SetTarget(imgShanShuo).SetLoops(-1).SetEase(Ease.OutQuint);
                    }
                }
            }
            catch (Exception c)
            {
                // Errors are logged here and not passed to the caller.
                Debug.LogError("报错了 ,, " + c.Message);
            }
        }

        #endregion

        /// <summary>
        /// 清除所有的大厅筹码
        /// </summary>
        public void RemoveAllBlueImg()
        {
            // Turns off press lighting on every number cell and every non-null outside-bet slot in
            // both layouts, without working out any covered-number sets.
            for (int i = 0; i < mTableNumberChipsBtnHorizontalForLighting.Length; i++)
            {
                SetNumberButtonShow(i, false, null);
            }

            for (int i = 0; i < mTableExternalBtnHorizontalForLighting.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                // Passes the enExternalType value because SetExternButtonShow subtracts 60 again,
                // so slot 0 goes in as 60.
                SetExternButtonShow(i + 59 + 1, false, null);
            }
        }



        /// <summary>
        /// 设置外围按钮和横着按钮的显示和隐藏
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private void SetExternButtonShow(int a, bool b, Sprite c)
        {


            // Converts the enExternalType value back to a slot, for example 65 becomes 5. It then
            // applies the same show and hide styling as SetNumberButtonShow to both outside-bet
            // lighting arrays.
            a -= 60;

            (mTableExternalBtnHorizontalForLighting[a].GetComponent<Image>()).sprite = b ? c : null;
            mTableExternalBtnHorizontalForLighting[a].GetComponent<Image>().color = b ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 2f / 255f);
            mTableExternalBtnHorizontalForLighting[a].GetComponent<Image>().type = Image.Type.Sliced;
            (mTableExternalBtnVerticalForLighting[a].GetComponent<Image>()).sprite = b ? c : null;
            mTableExternalBtnVerticalForLighting[a].GetComponent<Image>().color = b ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 2f / 255f);
            mTableExternalBtnVerticalForLighting[a].GetComponent<Image>().type = Image.Type.Sliced;
        }



        /// <summary>
        /// b picks a number cell (a is its 0-based index) or an outside bet (a is its
        /// enExternalType value), and c turns lighting on or off. An outside bet lights its own
        /// slot and then every number cell it covers, so the same call with c false undoes it.
        /// </summary>
        private void SetBlueImageShow(int a, bool b, bool c)
        {
            // The blue sprite is fetched from the nearest parent UIGame7TableChips on every call.
            // A missing parent throws, which the press and exit handlers catch and log.
            Sprite spr = this.GetComponentInParent<UIGame7TableChips>().GetBlueSprite();
            if (b == true)
            {
                SetNumberButtonShow(a, c, spr);
            }
            else
            {
                SetExternButtonShow(a, c, spr);

                //外围区 下注点亮
                switch ((enExternalType)a)
                {
                    // Begin, End and any unmatched value light only the outside-bet slot itself.
                    case enExternalType.Begin:
                        break;
                    case enExternalType.Red:
                        for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            // Colour is looked up by number (i + 1) for the current table type and
                            // compared exactly with Color.red; the Black case below does the same
                            // with Color.black.
                            Color r = UIGame7Config.GetNumberColor(UIGame7Root.Instance.CurTableType, i + 1);
                            if (r == Color.red)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.Black:
                        for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            Color r = UIGame7Config.GetNumberColor(UIGame7Root.Instance.CurTableType, i + 1);
                            if (r == Color.black)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.Small:
                        // Small covers indices 0 to mid − 1, where mid comes from GetTableMidNum
                        // for the current table type. Big covers mid up to the last number cell.
                        for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.Big:
                        for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.Even:
                        for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            // Parity is judged on the array index. Off T50, odd indices light,
                            // which are numbers 2, 4, 6 because index i is number i + 1. On T50,
                            // even indices light instead. Odd below uses the opposite index
                            // parity.
                            if (i % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                            else if (i % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.Odd:
                        for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            if (i % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                            else if (i % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.TwoToOne1:
                        for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            // Columns by number mod 3: TwoToOne1 lights numbers 1, 4, 7 and so on,
                            // TwoToOne2 lights 2, 5, 8, and TwoToOne3 lights 3, 6, 9.
                            if ((i + 1) % 3 == 1)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.TwoToOne2:
                        for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            if ((i + 1) % 3 == 2)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.TwoToOne3:
                        for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            if ((i + 1) % 3 == 0)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.BigEven:
                        // The big and small parity bets combine the mid-number split with the same
                        // index-parity rule as Even and Odd, again flipped on T50.
                        for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType) + 1; i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            if (i % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                            else if (i % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.BigOdd:
                        for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i < mTableNumberChipsBtnHorizontal.Length; i++)
                        {
                            if (i % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                            else if (i % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.SmallEven:
                        for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                        {
                            if (i % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                            else if (i % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.SmallOdd:
                        for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                        {
                            if (i % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                            else if (i % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                            {
                                SetNumberButtonShow(i, c, spr);
                            }
                        }
                        break;
                    case enExternalType.Head0:
                        // Head bets light fixed blocks of ten indices, from Head0 at indices 0-9
                        // to Head4 at indices 40-49. With fewer than 50 number cells the lighting
                        // arrays throw, and the calling handler logs it.
                        for (int i = 0; i <= 9; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.Head1:
                        for (int i = 10; i <= 19; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.Head2:
                        for (int i = 20; i <= 29; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.Head3:
                        for (int i = 30; i <= 39; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.Head4:
                        for (int i = 40; i <= 49; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.FirstTwelve:
                        // Dozen bets light fixed index blocks 0-11, 12-23 and 24-35, which are
                        // numbers 1-12, 13-24 and 25-36.
                        for (int i = 0; i < 12; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.SecondTwelve:
                        for (int i = 12; i < 24; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.ThirdTwelve:
                        for (int i = 24; i < 36; i++)
                        {
                            SetNumberButtonShow(i, c, spr);
                        }
                        break;
                    case enExternalType.End:
                        break;
                    default:
                        break;
                }
            }



        }

        // Use this for initialization
        void Start()
        {

        }

        void OnEnable()
        {

        }

        /// <summary>
        /// 隐藏所有的选中高亮
        /// </summary>
        public void RemoveAllHighLight()
        {

            // Passes a null template with isBlue false, since removal needs only the existing
            // frames. Outside-bet slots whose horizontal button is null are skipped.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                if (i < mTableNumberChipsBtnHorizontal.Length)
                {
                    SetHighLightImageShow(mTableNumberChipsBtnVerticalForLighting[i].GetComponent<RectTransform>(), null, false);
                    SetHighLightImageShow(mTableNumberChipsBtnHorizontalForLighting[i].GetComponent<RectTransform>(), null, false);
                }

            }

            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                SetHighLightImageShow(mTableExternalBtnHorizontalForLighting[i].GetComponent<RectTransform>(), null, false);
                SetHighLightImageShow(mTableExternalBtnVerticalForLighting[i].GetComponent<RectTransform>(), null, false);
            }
        }

        #region
        /// <summary>
        /// 这个要在下注阶段就设置好, 当前下注这个为0的话, 显示按钮同时要告诉自己,当前下注额
        /// </summary>
        public void SetCurWillBetChipsCount(long a)
        {
            // Non-positive input is clamped, so -5 is stored as 0.
            if (a > 0)
            {
                CurWillBetChipsCount = a;
            }
            else
            {
                CurWillBetChipsCount = 0;
            }
        }

        #endregion








        #region 模块焕新

        /// <summary>
        /// Undoes AddClickListener. RemoveAllListeners drops the listeners added in code, while
        /// Inspector-set persistent listeners stay. The press components are destroyed so their
        /// callbacks stop. Number arrays are not null-checked here; outside-bet arrays are.
        /// </summary>
        private void RemoveCliclListener()
        {
            UIGame7TableChipsPress chipPress = null;
            //普通的数字拉条
            foreach (Button item in mTableNumberChipsBtnHorizontal)
            {
                item.onClick.RemoveAllListeners();
                chipPress = item.GetComponent<UIGame7TableChipsPress>();
                if (chipPress != null)
                {
                    Destroy(chipPress);
                }
            }
            //普通的数字竖着
            foreach (Button item in mTableNumberChipsBtnVertical)
            {
                item.onClick.RemoveAllListeners();
                chipPress = item.GetComponent<UIGame7TableChipsPress>();
                if (chipPress != null)
                {
                    Destroy(chipPress);
                }
            }
            foreach (Button item in mTableExternalBtnHorizontal)
            {
                if (item != null)
                {
                    item.onClick.RemoveAllListeners();
                    chipPress = item.GetComponent<UIGame7TableChipsPress>();
                    if (chipPress != null)
                    {
                        Destroy(chipPress);
                    }
                }

            }

            foreach (Button item in mTableExternalBtnVertical)
            {
                if (item != null)
                {
                    item.onClick.RemoveAllListeners();
                    chipPress = item.GetComponent<UIGame7TableChipsPress>();
                    if (chipPress != null)
                    {
                        Destroy(chipPress);
                    }
                }
            }

            chipPress = null;
        }
        #endregion

        #region delegate

        /// <summary>
        /// Carries a 1-based number for number clicks or an enExternalType value for outside-bet
        /// clicks.
        /// </summary>
        public delegate void OnClickDelegate(int a);
        #endregion


        #region 模块焕新

        private void OnDestroy()
        {
            // Listeners are removed first, while the button arrays are still assigned. Afterwards
            // the arrays, callbacks and tweener fields are all released.
            RemoveCliclListener();

            mTableNumberChipsBtnHorizontal = null;
            mTableNumberChipsBtnVertical = null;
            mTableExternalBtnHorizontal = null;
            mTableExternalBtnVertical = null;
            mTableNumberChipsBtnHorizontalForLighting = null;
            mTableNumberChipsBtnVerticalForLighting = null;
            mTableExternalBtnHorizontalForLighting = null;
            mTableExternalBtnVerticalForLighting = null;

            onExternClickEvent = null;
            onNumberClickEvent = null;

            ShanShuoTweener1 = null;
            ShanShuoTweener2 = null;
        }

        #endregion

    }
}
