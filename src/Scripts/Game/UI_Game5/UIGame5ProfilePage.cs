/*
 * Shows a sliding profile panel for one room member. setData or setDataNew fills in the head icon,
 * name and jetton text. When the member is the logged-in account, they also show a second figure:
 * the account coin minus the jetton. Then they tween the root image in to local x 418. The close
 * button and the mask both call OnCloseButton, which plays a click sound and runs hide. hide
 * slides the panel out and only then closes the UI through UIManager. SetRectChange resizes each
 * number text and its backing image to fit.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;

namespace Game5
{
    /// <summary>
    /// 玩家个人资料 控制脚本
    /// </summary>
    public class UIGame5ProfilePage:MonoBehaviour
    {
        /// <summary>
        /// Root panel whose local X is tweened to slide the page in and out.
        /// </summary>
        [SerializeField] private Image mRootImage = null;
        [SerializeField] private Button mCloseButton = null;
        [SerializeField] private Button mCloseMask = null;
        [SerializeField] private Image mHeadIconImage = null;
        [SerializeField] private Text mNameText = null;
        [SerializeField] private Text mChips = null;
        /// <summary>
        /// Its parent object is shown only when the profile belongs to the logged-in account.
        /// </summary>
        [SerializeField] private Text mChipsAll = null;

        private void Start()
        {

        }

        public void setData(RoomMember roomMemberData)
        {
            int tempNum = 0;
            // A null or empty icon falls back to head index 0. Any other value must parse as an
            // int, or int.Parse throws before anything on the panel is filled.
            if(roomMemberData.icon == null || (roomMemberData.icon != null && roomMemberData.icon.Length == 0))
            {
                tempNum = 0;
            }
            else
            {
                tempNum = int.Parse(roomMemberData.icon);
            }
            mHeadIconImage.sprite = UIUtility.GetHeadSprite(tempNum);

            // Matches the member id against the logged-in account. For example, coin 5000 and
            // jetton 1200 show 3800 here. For any other member, the whole group is hidden.
            if(roomMemberData.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
            {
                mChipsAll.transform.parent.gameObject.SetActive(true);
                mChipsAll.text = NumberFormat.CoinFormat(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - roomMemberData.jetton);
                SetRectChange(mChipsAll);
            }
            else
            {
                mChipsAll.transform.parent.gameObject.SetActive(false);
            }

            mChips.text = NumberFormat.CoinFormat(roomMemberData.jetton);
            SetRectChange(mChips);
            mNameText.text = roomMemberData.name;

            
            // Waits 0.1s, then eases over 0.4s to local x 418. The completion callback is empty.
            mRootImage.rectTransform.DOLocalMoveX(418, .4f).SetDelay(.1f).SetEase(Ease.OutQuad).OnComplete(()=> 
            {
                
            });
        }

        /// <summary>
        /// Fills the panel through the same steps, in the same order, as setData.
        /// </summary>
        public void setDataNew(RoomMember roomMemberData)
        {
            int tempNum = 0;
            if (roomMemberData.icon == null || (roomMemberData.icon != null && roomMemberData.icon.Length == 0))
            {
                tempNum = 0;
            }
            else
            {
                tempNum = int.Parse(roomMemberData.icon);
            }
            mHeadIconImage.sprite = UIUtility.GetHeadSprite(tempNum);

            if (roomMemberData.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
            {
                mChipsAll.transform.parent.gameObject.SetActive(true);
                mChipsAll.text = NumberFormat.CoinFormat(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - roomMemberData.jetton);
                SetRectChange(mChipsAll);
            }
            else
            {
                mChipsAll.transform.parent.gameObject.SetActive(false);
            }

            mChips.text = NumberFormat.CoinFormat(roomMemberData.jetton);
            SetRectChange(mChips);
            mNameText.text = roomMemberData.name;

            
            mRootImage.rectTransform.DOLocalMoveX(418, .4f).SetDelay(.1f).SetEase(Ease.OutQuad).OnComplete(()=> 
            {
               
            });
        }

        public void hide()
        {
            // The UI is closed only after the 0.3s slide to x 718 finishes, so the panel stays
            // visible while it leaves.
            mRootImage.rectTransform.DOLocalMoveX(718f, .3f).SetEase(Ease.OutQuad).OnComplete(()=> {
                UIManager.CloseUI(UIManager.Game5ProfileUI);
            });
        }
        //设置文本 的宽度
        private void SetRectChange(Text textComponent)
        {
            // Text wider than 66 grows to 44 + preferredWidth + 1, and the "bkg" sibling grows to
            // 44 + preferredWidth; a width of 80 gives 125 and 124. Narrower text gets fixed
            // widths of 66 and 100. The bkg height is copied from a sibling named "Image", so both
            // children must exist under the text's parent.
            if(textComponent.preferredWidth > 66)
            {
                textComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + textComponent.preferredWidth+1, textComponent.GetComponent<RectTransform>().sizeDelta.y);
                textComponent.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(44+ textComponent.preferredWidth, textComponent.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
            }else
            {
                textComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(66, textComponent.GetComponent<RectTransform>().sizeDelta.y);
                textComponent.transform.parent.Find("bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(100, textComponent.transform.parent.Find("Image").GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        private void OnDisable()
        {
            // Removing here pairs with the adds in OnEnable. Without it, each reopen would stack
            // another OnCloseButton call on both buttons.
            mCloseMask.onClick.RemoveListener(OnCloseButton);
            mCloseButton.onClick.RemoveListener(OnCloseButton);
        }
        private void OnCloseButton()
        {
            // The sound plays at once, while closing waits for the hide tween.
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            hide();
        }
        void OnEnable()
        {
            mCloseMask.onClick.AddListener(OnCloseButton);
            mCloseButton.onClick.AddListener(OnCloseButton);
        }

        void OnDestroy()
        {
            // Drops the serialized references once the component is destroyed.
            mCloseMask = null;
            mRootImage = null;
            mCloseButton = null;
            mHeadIconImage = null;
            mNameText = null;
            mChips = null;
        }
    }
}
