/*
 * Boots the app and keeps it alive across scenes. Start sets up the state stack, sound, game and
 * network managers, hooks the network open and close events, and subscribes to Firebase messaging
 * topics; Update then drives the state stack and network each frame. Connection events steer the
 * loading UI: a failure outside the login state shows loading and starts a reconnect, and a
 * success during login may fetch the ad URL. Awake decides once whether the screen shape needs
 * CanvasScaler corrections, which Update then applies. The class also hands out per-mode skin
 * sprites and shows push notification bodies and downloaded text in UI pages.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Firebase.Messaging;

public partial class Boot : LMMonoSingleton<Boot>
{
    /// <summary>
    /// Sprites are assigned in the Inspector; GetHuanpiSpriteObj returns this set for model type
    /// "4" and the Domino set below for type "5".
    /// </summary>
    [Header("Special for textas")]
    [SerializeField]
    private Sprite m_HuanpiBgTexas;
    [SerializeField]
    private Sprite m_HuanpiBgTexasV;
    [SerializeField]
    private Sprite m_HuanpiTableTexas;
    [SerializeField]
    private Sprite m_HuanpiChairTexas;

    [Header("Special for domino")]
    [SerializeField]
    private Sprite m_HuanpiBgDomino;
    [SerializeField]
    private Sprite m_HuanpiBgDominoV;
    [SerializeField]
    private Sprite m_HuanpiTableDomino5;
    [SerializeField]
    private Sprite m_HuanpiTableDomino7;

    /// <summary>
    /// Set in Awake and returned by Instance(); it stays null until a Boot has run Awake.
    /// </summary>
    private static Boot _install;
    /// <summary>
    /// Computed once in Awake from the screen shape at launch and never cleared, so it alone
    /// decides whether ComplementCanvasScalerRecouperate does any work.
    /// </summary>
    private bool needChangeCanvasScaler;
    /// <summary>
    /// Stays empty until Firebase delivers a token through OnTokenReceived or the deviceToken
    /// setter writes one.
    /// </summary>
    string _deviceToken = string.Empty;
    /// <summary>
    /// Slot indices into the array from GetHuanpiSpriteObj; total is not a slot but the array
    /// length, 5.
    /// </summary>
    internal enum subIndex
    {
        bgImg,
        table0Img,
        table1Img,
        chairImg,
        bgImgV,
        total
    }

    void Awake()
    {
        _install = this;
        // Example: 2340x1080 gives about 2.17, which is above 1.7777778 (16:9), so the flag is
        // set; 1920x1080 does not exceed it.
        if (Screen.width > Screen.height)
        {
            if ((float)Screen.width / Screen.height > 1.7777778f)
            {
                needChangeCanvasScaler = true;
            }
        }
        else
        {
            // Square screens also land here, because width equals height; 1080x2340 gives about
            // 0.46, which is not above 0.5625, so the flag is set.
            if ((float)Screen.width / Screen.height > 0.5625f)
                return;
            needChangeCanvasScaler = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("streamingAssetsPath " + Application.streamingAssetsPath);
        Debug.Log("persistentDataPath " + Application.persistentDataPath);
        Debug.LogError("AppID:" + Application.identifier);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Keeps this object, and with it the Update loop and the event handlers, alive across
        // scene loads.
        DontDestroyOnLoad(gameObject);
        // The state stack is initialised before Update drives it, and the network manager is
        // initialised before its open and close events are hooked.
        __StateStack.Init();

        SoundManager.GetInstance().Init();
        GameManager.GetInstance().Init();
        InitZipHandler();

        __GameNetManager.Init();
        __GameNetManager.HandleNetOpenEvent += OnConnectedCallback;
        __GameNetManager.HandleNetCloseEvent += OnConnectErrorCallback;

        // The handlers are attached before the topic subscriptions; one of the three topics is
        // named after the app by GetId.
        Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
        Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
        Firebase.Messaging.FirebaseMessaging.Subscribe("/topics/alluser");
        Firebase.Messaging.FirebaseMessaging.Subscribe("/topics/" + GetId());
        Firebase.Messaging.FirebaseMessaging.Subscribe("/topics/android");
    }


    void OnDestroy()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame runs the state machine, then the network pump, then the canvas scaler
        // corrections.
        __StateStack.Update();
        __GameNetManager.Update();
        ComplementCanvasScalerRecouperate();
    }

    public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.LogError("Token:" + e.Message.From);
        // Only a notification with a non-empty body shows a top tip; a message without a
        // Notification part is only logged.
        if (e.Message.Notification != null && e.Message.Notification.Body != null && e.Message.Notification.Body != string.Empty)
        {
            // The opened object must carry a NotificationTopTipsPage, because its component is
            // used directly.
            GameObject _obj = UIManager.OpenUI(UIManager.NotificationTopTipsUI, false);
            if (_obj != null)
            {
                NotificationTopTipsPage page = _obj.GetComponent<NotificationTopTipsPage>();
                page.SetContent(e.Message.Notification.Body);
            }
        }
    }
    public void OnTokenReceived(object sender, TokenReceivedEventArgs e)
    {
        _deviceToken = e.Token;
        Debug.LogError("Token received");
    }
    public string deviceToken
    {
        get
        {
            return _deviceToken;
        }
        set
        {
            _deviceToken = value;
        }
    }

    /// <summary>
    /// Returns a fresh 5-slot array indexed by subIndex. "4" fills bg, bgV, table0 and chair and
    /// leaves table1 null. "5" fills bg and bgV and puts the 5 and 7 tables in table0 and table1,
    /// leaving chair null. Any other value gives all nulls. modelType must be non-null, because
    /// Equals is called on it.
    /// </summary>
    internal Sprite[] GetHuanpiSpriteObj(string modelType)
    {
        var spriteObj = new Sprite[(int)subIndex.total];
        if (modelType.Equals("4"))
        {
            spriteObj[(int)subIndex.bgImg] = m_HuanpiBgTexas;
            spriteObj[(int)subIndex.bgImgV] = m_HuanpiBgTexasV;
            spriteObj[(int)subIndex.table0Img] = m_HuanpiTableTexas;
            spriteObj[(int)subIndex.chairImg] = m_HuanpiChairTexas;
        }
        else if (modelType.Equals("5"))
        {
            spriteObj[(int)subIndex.bgImg] = m_HuanpiBgDomino;
            spriteObj[(int)subIndex.bgImgV] = m_HuanpiBgDominoV;
            spriteObj[(int)subIndex.table0Img] = m_HuanpiTableDomino5;
            spriteObj[(int)subIndex.table1Img] = m_HuanpiTableDomino7;
        }
        return spriteObj;
    }

    /// <summary>
    /// Starts two independent downloads. Each one that succeeds opens the announcement page with
    /// its text, so two successes call ServerCacheURLCallback twice, in whichever order the
    /// downloads finish.
    /// </summary>
    public void CreateImageCacheSystem()
    {
        StartCoroutine(PostData("http://203.0.113.10/server.dat"));
        StartCoroutine(PostData("http://203.0.113.11/server.dat"));
    }

    void OnConnectedCallback(bool isConneted)
    {
        // In the login state the loading UI closes whatever the connection outcome.
        if (__StateStack._NowStateScriptName() == "CStateLogin")
        {
            UIManager.CloseUI(UIManager.UI_LOADING);
        }

        if (isConneted)
        {
            Debug.Log("Connected Success");
            // The ad URL is requested only during login and only while LoginManager.isGetAdUrl is
            // false.
            if (__StateStack._NowStateScriptName() == "CStateLogin" && !LoginManager.isGetAdUrl)
            {
                LoginManager.GetInstance().GetAdUrl();
            }
        }
    }

    void OnConnectErrorCallback(string msg)
    {
        // Failures during login are left alone here.
        if (__StateStack._NowStateScriptName() == "CStateLogin")
        {
            return;
        }
        Debug.Log("Connected Failed : " + msg);
        // A manual disconnect gets no reconnect. Otherwise loading is opened only if it is not
        // already on top, which avoids stacking a second copy, and then a reconnect starts.
        if (!__GameNetManager.isManualDis)
        {
            if (UIManager.GetStackTopUiName() != UIManager.UI_LOADING)
            {
                UIManager.OpenUI(UIManager.UI_LOADING, false);
            } 
            __GameNetManager.StartReconnect(true);
        }
    }

    public void Connect(string ip, int port)
    {
        Debug.Log("Begin Connet : " + ip + ":" + port);
        __GameNetManager.ConnectTo(ip, port);
    }

    /// <summary>
    /// Windows players use the first LoginManager.NORMAL_APP_ID entry and other platforms use the
    /// app identifier. Dots are removed, so "com.example.game" becomes "comexamplegame", which
    /// Start uses as a topic name.
    /// </summary>
    public static string GetId()
    {
        string idStr = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
        idStr = idStr.Replace(".", string.Empty);
        Debug.LogError("idSTR:" + idStr);
        return idStr;
    }

    /// <summary>
    /// Waits for the WWW request to finish. An error string is logged and ends the routine;
    /// otherwise the body text goes to ServerCacheURLCallback.
    /// </summary>
    IEnumerator PostData(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if(www != null && www.isDone)
        {
            if (www.error != null)
            {
                Debug.LogError(www.error);
            }
            else
            {
                ServerCacheURLCallback(www.text);
            }
        }
        else
        {
            Debug.LogError(" postData is null !!! ");
        }
    }


    void ServerCacheURLCallback(string serverList)
    {
        // Passes the whole downloaded text to the announcement page; nothing happens if the UI or
        // its UIAnnouncementPage component is missing.
        GameObject _obj = UIManager.OpenUI(UIManager.AnnouncementUI, false);
        if (_obj != null)
        {
            UIAnnouncementPage page = _obj.GetComponent<UIAnnouncementPage>();
            if (page != null)
            {
                page.SetMessageBox(serverList);
            }
        }
    }

    public static Boot Instance()
    {
        return _install;
    }

    /// <summary>
    /// matchWidthOrHeight 0 makes a scaler follow screen width and 1 makes it follow height. The
    /// screen size is read on each call, so a rotation after launch still picks the right branch.
    /// </summary>
    private void ComplementCanvasScalerRecouperate()
    { 
        if(needChangeCanvasScaler)
        {
            // Searching the scene only when frameCount is a multiple of 3 runs FindObjectsOfType
            // on a third of frames.
            if (Time.frameCount % 3 != 0)
                return;
            CanvasScaler[] canvasScalers = FindObjectsOfType<CanvasScaler>();
            if (canvasScalers == null)
                return;
            for(int i = 0;i < canvasScalers.Length;i++)
            {
                if (Screen.width > Screen.height)
                {
                    // For landscape wider than 16:9, a landscape reference follows height and a
                    // portrait reference follows width. Example: 2340x1080 with a 1920x1080
                    // reference gets 1, so it scales by 1080/1080 = 1 and the extra width shows at
                    // the sides.
                    if ((float)Screen.width / Screen.height > 1.7777778f)
                    {
                        if (canvasScalers[i].referenceResolution.x > canvasScalers[i].referenceResolution.y)
                        {
                            // Each branch writes only when the value differs, leaving an already
                            // correct scaler untouched.
                            if (canvasScalers[i].matchWidthOrHeight != 1)
                            {
                                canvasScalers[i].matchWidthOrHeight = 1;
                            }
                        }
                        else
                        {
                            if (canvasScalers[i].matchWidthOrHeight != 0)
                                canvasScalers[i].matchWidthOrHeight = 0;
                        }
                    }
                    else
                    {
                        // For landscape at or below 16:9, a landscape reference follows width and
                        // a portrait reference follows height.
                        if (canvasScalers[i].referenceResolution.x > canvasScalers[i].referenceResolution.y)
                        {
                            if (canvasScalers[i].matchWidthOrHeight != 0)
                                canvasScalers[i].matchWidthOrHeight = 0;
                        }
                        else
                        {
                            if (canvasScalers[i].matchWidthOrHeight != 1)
                                canvasScalers[i].matchWidthOrHeight = 1;
                        }
                    }
                }
                else
                {
                    // For portrait wider than 9:16, the mapping matches the landscape case just
                    // above.
                    if ((float)Screen.width / Screen.height > 0.5625f)
                    {
                        if (canvasScalers[i].referenceResolution.x > canvasScalers[i].referenceResolution.y)
                        {
                            if (canvasScalers[i].matchWidthOrHeight != 0)
                                canvasScalers[i].matchWidthOrHeight = 0;
                        }
                        else
                        {
                            if (canvasScalers[i].matchWidthOrHeight != 1)
                                canvasScalers[i].matchWidthOrHeight = 1;
                        }
                    }
                    else
                    {
                        // For portrait at or narrower than 9:16, every scaler follows width,
                        // whatever its reference orientation.
                        if (canvasScalers[i].referenceResolution.x > canvasScalers[i].referenceResolution.y)
                        {
                            if (canvasScalers[i].matchWidthOrHeight != 0)
                                canvasScalers[i].matchWidthOrHeight = 0;
                        }
                        else
                        {
                            if (canvasScalers[i].matchWidthOrHeight != 0)
                                canvasScalers[i].matchWidthOrHeight = 0;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ignores the message box it receives, then logs and quits; Application.Quit has no effect in
    /// the editor.
    /// </summary>
    void ErrHandlerMsgBox(NgMsgBox ngb)
    {
        Debug.Log("关闭应用程序");            
        Application.Quit();
    }
}
