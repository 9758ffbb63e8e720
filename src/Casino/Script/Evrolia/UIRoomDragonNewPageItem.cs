/*
 * Shows one row of a room list: SetProperties fills the row from a UIRoomDragonNewPage.Setting and
 * activates it, and the row's button asks the lobby to enter that room. Start subscribes
 * OnClickEnter to the button and OnDestroy unsubscribes it, so the click always uses the _roomId
 * stored by the last SetProperties call that repopulated the row. The GameObject's name records
 * the row number and is used to skip refilling a row that already shows that number. Two private
 * helpers grow a group of child Images by cloning one of them and assign a sprite array to it.
 */
namespace Game17New {
    using UnityEngine;
    using UnityEngine.UI;

    internal sealed class UIRoomDragonNewPageItem : MonoBehaviour {
        [SerializeField]
        private Text m_NumText;
        [SerializeField]
        private Text m_NickNameText;
        [SerializeField]
        private Text m_PlayBtnText;
        [SerializeField]
        private Text m_MinorText;
        [SerializeField]
        private Text m_MiniText;
        [SerializeField]
        private Image m_BkgImage;
        [SerializeField]
        private Image m_PlayBtnOnImage;
        [SerializeField]
        private Button m_PlayButton;

        [SerializeField]
        private GameObject m_MinorRoot;
        [SerializeField]
        private GameObject m_MiniRoot;

        [SerializeField]
        private Color m_ButtonPlayColor = Color.black;
        [SerializeField]
        private Color m_ButtonViewColor = Color.white;

        /// <summary>
        /// Stays -1 until SetProperties assigns the row number; the public index property can also
        /// overwrite it.
        /// </summary>
        private int _index = -1;
        /// <summary>
        /// Written only by SetProperties and read by OnClickEnter when building the room request.
        /// </summary>
        private int _roomId;

        void OnDestroy() {
            if (m_PlayButton != null) {
                m_PlayButton.onClick.RemoveListener(OnClickEnter);
                m_PlayButton = null;
            }
            m_NumText = null;
            m_PlayBtnText = null;
            m_BkgImage = null;
            m_PlayBtnOnImage = null;
            m_MinorRoot = null;
            m_MiniRoot = null;
        }
        public int index {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Switches between a "PLAY" label in m_ButtonPlayColor with the highlight image shown, and
        /// a "VIEW" label in m_ButtonViewColor with the highlight hidden.
        /// </summary>
        private void EnablePlayButton(bool enable) {
            m_PlayBtnOnImage.enabled = enable;
            m_PlayBtnText.text = enable ? "PLAY" : "VIEW";
            m_PlayBtnText.color = enable ? m_ButtonPlayColor : m_ButtonViewColor;
        }

        void Start() {
            if (m_PlayButton != null) {
                m_PlayButton.onClick.AddListener(OnClickEnter);

            }
        }

        /// <summary>
        /// Activates the row first, then returns false without touching any field when the name
        /// already equals num as text. For example, a row named "3" given num 3 keeps its old texts
        /// and room id even if the setting differs; any other num refills it and returns true.
        /// </summary>
        internal bool SetProperties(int num, UIRoomDragonNewPage.Setting setting) {
            gameObject.SetActive(true);
            if (gameObject.name.CompareTo(num.ToString()) == 0) {
                return false;
            }
            base.name = num.ToString();
            // Even rows show the background and odd rows hide it (0, 2, 4 on; 1, 3 off), giving
            // alternating stripes.
            m_BkgImage.enabled = (num % 2 == 0);
            m_NumText.text = setting.roomId.ToString();
            m_NickNameText.text = setting.nick;
            m_MinorText.text = Game7.UIGame7Config.GetKg(setting.minor);
            m_MiniText.text = Game7.UIGame7Config.GetKg(setting.mini);
            // A null or empty nick gives "PLAY"; any nick gives "VIEW".
            EnablePlayButton(string.IsNullOrEmpty(setting.nick));
            _roomId = setting.roomId;
            _index = num;
            return true;
        }


        /// <summary>
        /// Plays the click sound, then requests the room using the stored room id converted to a
        /// string.
        /// </summary>
        private void OnClickEnter() {
            // The logged name is the row number set by SetProperties, not the room id.
            Debug.Log("enter room : " + this.name);
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            LMMonoSingleton<LobbyManager>.GetInstance().RequestRoom(UIRoomSlotMachine.GameDragonId, _roomId.ToString(), -1);
        }





        /// <summary>
        /// Makes count clones of the template under the template's own parent, resets scale to one
        /// and position to zero, activates each clone, and returns each clone's Image in creation
        /// order.
        /// </summary>
        private Image[] InitSpiderWebBg(GameObject goTemplate, int count) {
            Image[] imgs = new Image[count];
            for (int i = 0; i < count; i++) {
                GameObject showGo = GameObject.Instantiate(goTemplate, goTemplate.transform.parent);
                showGo.transform.localScale = Vector3.one;
                showGo.transform.localPosition = Vector3.zero;
                showGo.SetActive(true);
                imgs[i] = showGo.GetComponent<Image>();
            }
            return imgs;
        }

        private void SetSpiderWebBg(GameObject target, Sprite[] sprites) {
            // Includes inactive children, so Images hidden by an earlier call are reused before
            // new ones are cloned.
            Image[] imgs = target.GetComponentsInChildren<Image>(true);
            if (sprites == null) {
                for (int i = 0; i < imgs.Length; i++) {
                    imgs[i].gameObject.SetActive(false);
                }
                return;
            }
            // Grows the set to one Image per sprite. For example, 3 Images and 5 sprites clone the
            // first Image twice and yield 5; with 5 Images and 2 sprites nothing is cloned.
            if (imgs.Length < sprites.Length) {
                Image[] temp = InitSpiderWebBg(imgs[0].gameObject, sprites.Length - imgs.Length);
                Image[] newImgs = new Image[sprites.Length];
                imgs.CopyTo(newImgs, 0);
                temp.CopyTo(newImgs, imgs.Length);

                imgs = newImgs;
            }
            // Assigns sprites in order and shows those Images; any Image beyond the sprite count
            // is hidden, so 5 Images with 2 sprites show 2 and hide 3.
            for (int i = 0; i < imgs.Length; i++) {
                if (i < sprites.Length) {
                    imgs[i].sprite = sprites[i];
                    imgs[i].gameObject.SetActive(true);
                }
                else {
                    imgs[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
