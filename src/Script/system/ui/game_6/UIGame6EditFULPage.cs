/*
 * A dialog for picking one option from a row of toggle buttons and sending that choice to the game
 * root. OpenEidtFULPage marks the starting button. Each select click moves the highlight to the
 * clicked button, and confirm closes the dialog and sends the selected button's name as an
 * integer. Button listeners are added in Start and removed in OnDestroy.
 */
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6EditFULPage : UIGame6DialogBase
    {
        [SerializeField] private GameObject mUIRootObj;
        [SerializeField] private Button mCloseButton ;
        [SerializeField] private Button mBkgButton ;
        [SerializeField] private Button[] mSelectButton ;
        [SerializeField] private Button mConfirmButton ;
        [SerializeField] private Sprite mSelectSp;
        [SerializeField] private Sprite mUnSelectSp;
        /// <summary>
        /// Button that currently shows mSelectSp. It is set by OpenEidtFULPage, replaced on each
        /// select click and cleared after confirm.
        /// </summary>
        private Button mSelectBtn;
        /// <summary>
        /// Flips the sprite rather than setting it, so a button must be flipped exactly once to
        /// turn on and once to turn off. A null button is ignored, so the first select works when
        /// nothing was marked.
        /// </summary>
        private void ChangeButtonSelect(Button btn)
        {
            if (btn != null)
            {
                var img = btn.gameObject.GetComponent<Image>();
                img.sprite = img.sprite == mSelectSp ? mUnSelectSp : mSelectSp;
            }
        }
        private void OnDestroy()
        {
            base.OnDestroy();
            RemoveButtonListener();
        }

        private void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton = null;
            mBkgButton.onClick.RemoveListener(HandleCloseEvent);
            mBkgButton = null;
            for (int i = 0; i < mSelectButton.Length; i++)
            {
                var index = i;
                mSelectButton[i].onClick.RemoveListener(() => HandleSelectEvent(mSelectButton[index]));
                mSelectButton[i] = null;
            }
            mSelectButton = null;
            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
            mConfirmButton = null;
        }

        private void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mBkgButton.onClick.AddListener(HandleCloseEvent);
            for (int i = 0; i < mSelectButton.Length; i++)
            {
                var index = i;
                mSelectButton[i].onClick.AddListener(() => HandleSelectEvent(mSelectButton[index]));
            }
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);
        }

        void Start()
        {
            base.Start();
            AddButtonListener();
        }
        

        /// <summary>
        /// 进入界面
        /// </summary>
        public void OpenEidtFULPage(int id)
        {
            // id is 1-based: id 1 marks mSelectButton[0].
            mSelectBtn = mSelectButton[id - 1];
            ChangeButtonSelect(mSelectButton[id - 1]);
        }
        void HandleSelectEvent(Button btn)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            // The old selection is turned off before the new one is turned on. Clicking the
            // already selected button flips it twice, so it stays selected.
            ChangeButtonSelect(mSelectBtn);
            ChangeButtonSelect(btn);
            mSelectBtn = btn;
        }
        void HandleConfirmEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            HandleCloseEvent();
            // The button's GameObject name must parse as an integer, and that number is what is
            // sent: a button named "3" sends 3.
            UIGame6Root.GetInstance().SendSetFul(int.Parse( mSelectBtn.name));
            mSelectBtn = null;
        }
        void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLOSE);
            UIManager.CloseUI(UIGame6Config.S_GAME6_EDITFULPAGE);
        }
    }
}
