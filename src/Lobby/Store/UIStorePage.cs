/*
 * A Unity IAP store page that fills a scroll list with chip packages and runs each purchase to
 * completion. Start picks the displayed chip amounts and product ids from LoginManager's skin and
 * multi flags, registers every id as a consumable, and starts UnityPurchasing with this object as
 * listener. OnInitialized builds one UIStorePageItem per product, and each item's click passes
 * through the busy checks and a confirm box before InitiatePurchase. ProcessPurchase sends the
 * store receipt to the game server, and the server's PurchaseSuccess event then shows the credited
 * amount. The controller and pending product are static, so they are shared by every instance of
 * the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class UIStorePage : MonoBehaviour, IStoreListener
{

    [SerializeField]
    Button m_CloseButton;
    [SerializeField]
    GameObject m_ProductContent;
    [SerializeField]
    GameObject m_ProductItemPrefab;
    [SerializeField]
    Sprite[] m_ChipsImageSprites;

    /// <summary>
    /// Cast to EventType and broadcast when the player closes the success box.
    /// </summary>
    private const int PurchaseSuccessClosedEventId = 18;

    /// <summary>
    /// Default ids, used when LoginManager has no asset bundle name; BuyProductID and
    /// PurchaseButtonClick also match against this list to find the displayed amount.
    /// </summary>
    private readonly string[] m_ProductIds = { "com.alsatro.chi.new.10000gold", 
        "com.alsatro.chi.new.25000gold",
        "com.alsatro.chi.new.50000gold",
        "com.alsatro.chi.new.100000gold",
        "com.alsatro.chi.new.200000gold",
        "com.alsatro.chi.new.500000gold" };


    /// <summary>
    /// Id pattern for Skin5 and Skin6 builds; Start replaces "PF" in these entries in place with
    /// the asset bundle name.
    /// </summary>
    private string[] m_NameChangeProductIds = { "PF.new.10000gold",
        "PF.new.25000gold",
        "PF.new.50000gold",
        "PF.new.100000gold",
        "PF.new.200000gold",
        "PF.new.500000gold"  };

    /// <summary>
    /// Id pattern for all other skins, renamed the same way as the list above.
    /// </summary>
    private string[] m_NameChangeProductIds_2 = { "PF.new2.10000gold",
        "PF.new2.25000gold",
        "PF.new2.50000gold",
        "PF.new2.100000gold",
        "PF.new2.200000gold",
        "PF.new2.500000gold" };

    private readonly string[] m_ProductNames = { "10000gold",
        "25000gold",
        "50000gold",
        "100000gold",
        "200000gold",
        "500000gold" };

    /// <summary>
    /// Display amounts, index-aligned with the product id lists: entry i labels product i.
    /// </summary>
    private readonly string[] m_ProductNamesForShow = {
        "100,000",
        "275,000",
        "650,000",
        "1,400,000",
        "3,000,000",
        "8,000,000",
    };

    /// <summary>
    /// Skin5用商品价格
    /// </summary>
    private readonly string[] m_ProductNamesShowForSkin5AndSkin6 =
    {
        "100,000",
        "275,000",
        "650,000",
        "1,400,000",
        "3,000,000",
        "8,000,000"};

    /// <summary>
    /// The Skin5/Skin6 amounts divided by 100, chosen for multi builds on Skin6 or Skin2.
    /// </summary>
    private readonly string[] m_ProductNamesShowForSkin6 =
 {
        "1,000",
        "2,750",
        "6,500",
        "14,000",
        "30,000",
        "80,000",
    };
    /// <summary>
    /// Product id to spawned item, so ClearProductItems can destroy every row it created.
    /// </summary>
    Dictionary<string, UIStorePageItem> m_ProductItemsDic = new Dictionary<string, UIStorePageItem>();
    /// <summary>
    /// Label list chosen in Start; it stays null if Start returns early because a controller
    /// already exists.
    /// </summary>
    private string[] _realProductNamesForShow;
    /// <summary>
    /// Static, so it outlives a single page; OnDestroy clears it so the next page's Start
    /// initializes purchasing again.
    /// </summary>
    public static IStoreController m_Controller = null;
    IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;
    ITransactionHistoryExtensions m_TransactionHistoryExtensions;
    /// <summary>
    /// Non-null means a purchase is waiting on the server; both click handlers refuse new purchases
    /// while it is set.
    /// </summary>
    public static Product m_ProductWaitServer = null;
    bool m_IsGooglePlayStoreSelected;
    bool m_IsCloudMoolahStoreSelected;
    bool m_FetchReceiptPayloadOnPurchase;
    /// <summary>
    /// True from the OK press in a confirm box until ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    bool m_PurchaseInProgress;

    /// <summary>
    /// 更新真实物品价格列表，更新结束后创建所有物品
    /// </summary>
    /// <param name="products"></param>
    void UpdateRealProductPrice(Product[] products)
    {
        // Removes old rows first, so a repeated call does not leave two copies of each product.
        ClearProductItems();        
        if (products == null)
        {
            UnityEngine.Debug.LogError("Have no products form server.");
            return;
        }

        for (int i = 0; i < products.Length; i++)
        {
            //从服务器获取得到商品列表创建
            GameObject obj = GameObject.Instantiate(m_ProductItemPrefab.gameObject) as GameObject;
            obj.transform.SetParent(m_ProductContent.transform, false);
            obj.SetActive(true);
            UIStorePageItem item = obj.GetComponent<UIStorePageItem>();
            // Product i gets label i and sprite i. Sprite indexes past the end are clamped to the
            // last sprite: with 4 sprites, product 5 uses sprite 3.
            item.SetItemInfo(_realProductNamesForShow[i], products[i], (productId) => {
                this.PurchaseButtonClick(productId);
            }, m_ChipsImageSprites[i < m_ChipsImageSprites.Length ? i : m_ChipsImageSprites.Length - 1]);
            m_ProductItemsDic[products[i].definition.id] = item;
        }
    }

    private void print_available_products()
    {
        //try print m_controller.products ids
        Product[] all_products = m_Controller.products.all;
        foreach (var item in all_products)
        {
            UnityEngine.Debug.Log(string.Format("id: {0}\nstore-specific id: {1}\ntype: {2}\nenabled: {3}\n",
                item.definition.id,
                item.definition.storeSpecificId,
                item.definition.type.ToString(),
                item.definition.enabled ? "enabled" : "disabled"));
        }
    }

    //
    // --- IStoreListener
    //

    

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        UnityEngine.Debug.Log("Billing failed to initialize!");
        switch (reason)
        {
            case InitializationFailureReason.AppNotKnown:
                UnityEngine.Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                UnityEngine.Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                UnityEngine.Debug.Log("No products available for purchase!");
                break;
        }
        // Releases the pending-product lock so a later attempt is not blocked.
        m_ProductWaitServer = null;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        UnityEngine.Debug.Log("purcase faild"+product.definition.id);
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        UnityEngine.Debug.Log(failureReason);
        // These extensions are only set in OnInitialized, which must have run before any purchase
        // can fail.
        UnityEngine.Debug.Log("Store specific error code: " + m_TransactionHistoryExtensions.GetLastStoreSpecificPurchaseErrorCode());
        if (m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription() != null)
        {
            UnityEngine.Debug.Log("Purchase failure description message: " + m_TransactionHistoryExtensions.GetLastPurchaseFailureDescription().message);
        }

        

        // The box only has OK, and its callback just closes the box.
        ShowMessageBox((int)MessageBoxType.enMessageBoxType_OK, "Purchase Failed", string.Format("Purchase failed", new object[] { }),
         (eventId) => {
             UIManager.CloseUI(UIManager.GetMessageBoxUI());
         });

        
        // Clears both busy flags so the player can try again.
        m_PurchaseInProgress = false;
        m_ProductWaitServer = null;
    }

    private void Start()
    {
        m_CloseButton.onClick.AddListener(OnCloseButtonClick);
        // A controller left by an earlier page means initialization already happened; only the
        // close listener is added.
        if (m_Controller != null)
        {
            UnityEngine.Debug.Log("initialized ok");
            return;
        }

        // Skin5 or Skin6 uses the Skin5/Skin6 list, or the /100 list in multi Skin6. Any other
        // skin uses the default list, or the /100 list in multi Skin2.
        if (LoginManager.IsSkin5||LoginManager.IsSkin6)
        {
            _realProductNamesForShow = m_ProductNamesShowForSkin5AndSkin6;
            if (LoginManager.GetInstance().IsSupportMulti && LoginManager.IsSkin6)
            {
                _realProductNamesForShow = m_ProductNamesShowForSkin6;

            }
        }
        else
        {
            _realProductNamesForShow = m_ProductNamesForShow;               //替换，原始数据
            if (LoginManager.GetInstance().IsSupportMulti && LoginManager.IsSkin2)
            {
                _realProductNamesForShow = m_ProductNamesShowForSkin6;
            }
        }
        

        // Create a builder, first passing in a suite of Unity provided stores.
        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

        // True only on Android builds whose module targets Google Play.
        m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.appStore == AppStore.GooglePlay;

        m_IsCloudMoolahStoreSelected = false;

        string sProductName_ = LoginManager.GetInstance().mAssetBundleDesc;

        string[] show_product_ids = null;

        // With no bundle name the fixed ids are used. Otherwise, with name "abc",
        // "PF.new.10000gold" becomes "abc.new.10000gold".
        if (string.IsNullOrEmpty(sProductName_))
        {
            show_product_ids = m_ProductIds;
        }
        else
        {
            if (LoginManager.IsSkin5 || LoginManager.IsSkin6)
            {
                for (int i = 0; i < m_NameChangeProductIds.Length; i++)
                {
                    // Each component has its own arrays, so this renaming runs on fresh "PF"
                    // entries for every page.
                    m_NameChangeProductIds[i] = m_NameChangeProductIds[i].Replace("PF", sProductName_);
                }
                show_product_ids = m_NameChangeProductIds;
            }
            else
            {
                for (int i = 0; i < m_NameChangeProductIds_2.Length; i++)
                {
                    m_NameChangeProductIds_2[i] = m_NameChangeProductIds_2[i].Replace("PF", sProductName_);
                }
                show_product_ids = m_NameChangeProductIds_2;
            }
        }
        // Each id is registered as a consumable, and the same string is given as its Google Play
        // id.
        for (int i = 0; show_product_ids != null && i < show_product_ids.Length; i++)
        {
            // Consumables can be bought again once the store counts the transaction as finished.
            builder.AddProduct(show_product_ids[i], ProductType.Consumable, new IDs { { show_product_ids[i], GooglePlay.Name } });
        }

        //initialize purchase
        UnityPurchasing.Initialize(this, builder);

        UnityEngine.Debug.Log("start initiialize now");

        // The server's reply reaches OnPurchaseSuccess through this event, which OnDestroy
        // removes.
        LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().AddEvent(EventType.PurchaseSuccess, OnPurchaseSuccess);
    }




    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
            // A consumable product has been purchased by this user.
        UnityEngine.Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        UnityEngine.Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        // The store has delivered the purchase, so the local in-progress flag is released here.
        m_PurchaseInProgress = false;

        if (e.purchasedProduct.definition.payouts != null)
        {
            Debug.Log("Purchase complete, paying out based on defined payouts");

            foreach (var payout in e.purchasedProduct.definition.payouts)
            {
                Debug.Log(string.Format("Granting {0} {1} {2} {3}", payout.quantity, payout.typeString, payout.subtype, payout.data));
            }
        }

        // Holds the product only while the request is built; it is cleared again once the message
        // is sent.
        m_ProductWaitServer = e.purchasedProduct;


        // The request carries the product id, receipt and transaction id for the server to check
        // and credit.
        ClientProto.CS_SUBS_ADD_CHIPS requertmsg = new ClientProto.CS_SUBS_ADD_CHIPS();
        requertmsg.cmd = (int)CmdType.CMD_STORE_RECEIPT;
        requertmsg.productId = e.purchasedProduct.definition.id;
        requertmsg.receipt = e.purchasedProduct.receipt;
        requertmsg.transactionID = e.purchasedProduct.transactionID;
        string sendMsg = UnityEngine.JsonUtility.ToJson(requertmsg);
        __GameNetManager.SendMsg(sendMsg, false);
        m_ProductWaitServer = null;

        // Complete tells Unity IAP the transaction is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    private void ShowMessageBox(int messageBoxType, string title, string content, MessageBoxEvent notify)
    {
        // Opens the shared message box without the second flag and fills it only if the prefab has
        // a UIMessageBoxPage component.
        GameObject messageBoxAsset = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        if(messageBoxAsset!=null)
        { 
            UIMessageBoxPage messageBoxPage = messageBoxAsset.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                messageBoxPage.ShowBoxContent((MessageBoxType)messageBoxType, title, content, notify);
            }
        }
    }

    public void BuyProductID(string productId)
    {
        // Four gates in order: pending server reply, purchase in progress, no controller, unknown
        // product id. Each one stops the purchase.
        if (m_ProductWaitServer != null)
        {
            ShowMessageBox((int)MessageBoxType.enMessageBoxType_OK, "Purchasing", string.Format("Please wait. Purchasing is in progress.", new object[] { }), (eventId) =>
            {
                UIManager.CloseUI(UIManager.GetMessageBoxUI());
            });
            return;
        }

        if (m_PurchaseInProgress == true)
        {
            UnityEngine.Debug.Log("Please wait, purchase in progress");
            return;
        }

        if (m_Controller == null)
        {
            UnityEngine.Debug.LogError("Purchasing is not initialized");
            ShowTips("Store error");
            return;
        }

        if (m_Controller.products.WithID(productId) == null)
        {
            UnityEngine.Debug.LogError("No product has id " + productId);
            ShowTips("Store error");
            return;
        }
        
        string nPrice = string.Empty;
        // Finds the label by position in the default id list. If nothing matches, the prompt shows
        // an empty amount.
        for (int i = 0; i < m_ProductIds.Length; i++)
        {
            if (m_ProductIds[i].Equals(productId))
            {
                nPrice = _realProductNamesForShow[i];
            }
        }


        // The purchase only starts if the player presses OK; Cancel just closes the box.
        ShowMessageBox((int)MessageBoxType.enMessageBoxType_OK_CACNEL, "BUY", string.Format("Do you want to buy {0} chips ?",nPrice), (eventId) => {
            UIManager.CloseUI(UIManager.GetMessageBoxUI());
            switch (eventId)
            {
                case MessageButtonType.OK:
                    // Set before InitiatePurchase so a second click during the store dialog is
                    // ignored.
                    m_PurchaseInProgress = true;
                    m_Controller.InitiatePurchase(m_Controller.products.WithID(productId), "developerPayload");
                    break;
                case MessageButtonType.CANCEL:
                    break;
                default:
                    break;
            }
        });
    }
    

    /// <summary>
    /// Same gates and confirm flow as BuyProductID; every item row built in UpdateRealProductPrice
    /// calls this.
    /// </summary>
    public void PurchaseButtonClick(string productId)
    {
        if (m_ProductWaitServer != null)
        {
            ShowMessageBox((int)MessageBoxType.enMessageBoxType_OK, "Purchasing", string.Format("Please wait. Purchasing is in progress.", new object[] { }), (eventId) =>
            {
                UIManager.CloseUI(UIManager.GetMessageBoxUI());
            });
            return;
        }

        if (m_PurchaseInProgress == true)
        {
            UnityEngine.Debug.Log("Please wait, purchase in progress");
            return;
        }

        if (m_Controller == null)
        {
            UnityEngine.Debug.LogError("Purchasing is not initialized");
            ShowTips("Store error");
            return;
        }

        if (m_Controller.products.WithID(productId) == null)
        {
            UnityEngine.Debug.LogError("No product has id " + productId);
            ShowTips("Store error");
            return;
        }

        string ChipAmount = string.Empty;
        for(int i = 0; i < m_ProductIds.Length; i++)
        {
            if(m_ProductIds[i].Equals(productId))
            {
                ChipAmount = _realProductNamesForShow[i];
            }
        }

        ShowMessageBox((int)MessageBoxType.enMessageBoxType_OK_CACNEL, "BUY", string.Format("Do you want to buy {0} chips ?",ChipAmount), (eventId) => {
            UIManager.CloseUI(UIManager.GetMessageBoxUI());
            switch (eventId)
            {
                case MessageButtonType.OK:
                    m_PurchaseInProgress = true;
                    m_Controller.InitiatePurchase(m_Controller.products.WithID(productId), "developerPayload");
                    break;
                case MessageButtonType.CANCEL:
                    break;
                default:
                    break;
            }
        });
    }


    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        UnityEngine.Debug.Log("initialized success");
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        
        // Overall Purchasing system, configured with products for this application.
            m_Controller = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
        // OnPurchaseFailed reads the last error code and description from this extension.
        m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();
        // Clears any existing rows before the list is rebuilt below.
        UpdateProductItemDesc();
        UnityEngine.Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                UnityEngine.Debug.Log(string.Join("-",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.transactionID,
                        item.receipt
                    }));
            }
        }



        // The rows follow the order of the controller's product list, which is matched to the
        // label list by index.
        UpdateRealProductPrice(m_Controller.products.all);

        print_available_products();

        // No purchase is pending right after initialization.
        m_ProductWaitServer = null;
    }

    void UpdateProductItemDesc()
    {
        // Only clears rows; the labels are set later in UpdateRealProductPrice.
        ClearProductItems();
    }
    
    void OnCloseButtonClick()
    {
        // Destroying the page triggers OnDestroy, which drops the static controller and the event
        // handler.
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        _realProductNamesForShow = null;
        // Makes the next page instance initialize purchasing again in Start.
        m_Controller = null;
        // Without this the global notifier would keep calling a destroyed page.
        LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.PurchaseSuccess, OnPurchaseSuccess);
    }


    void OnPurchaseSuccess(int eventID, System.Object param)
    {
        ClientProto.SC_SUBS_ADD_CHIPS message = (ClientProto.SC_SUBS_ADD_CHIPS)param;
        // Sets the player's total coins to the server's exCoinNum value.
        LoginManager.GetInstance().setAllCoin(message.exCoinNum);
       
        if(LoginManager.GetInstance().IsSupportMulti && (LoginManager.IsSkin6 || LoginManager.IsSkin2))
        {
            // Scaled to match the /100 labels, for example 100000 becomes 1000 in the success
            // message.
            message.chargeCoin = message.chargeCoin / 100;
        }

        ShowMessageBox((int)MessageBoxType.enMessageBoxType_OK, "Purchase Success", string.Format("Purchase {0} success.", NumberFormat.CoinFormat(message.chargeCoin)),
        (evenkId) => {
            // Fires when the player closes the box, not when it opens.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent((EventType)PurchaseSuccessClosedEventId, null);
            UIManager.CloseUI(UIManager.GetMessageBoxUI());
        });

        // Passes the pending product, if any, to the controller, then clears it.
        m_Controller.ConfirmPendingPurchase(m_ProductWaitServer);
        m_ProductWaitServer = null;
    }

    void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            // When the app regains focus, the network manager runs one update.
            __GameNetManager.Update();
        }
    }



    void ShowTips(string text)
    {
        GameObject obj = UIManager.OpenUI(UIManager.GetTipsUI(), false);
        if (obj != null)
        {
            UITipsPage comp = obj.GetComponent<UITipsPage>();
            if (comp != null)
            {
                // Shows the text with a duration value of 1.0.
                comp.OpenTipsPage(text, 1.0f);
            }
        }
    }

    void ClearProductItems()
    {
        //clear
        foreach (KeyValuePair<string, UIStorePageItem> item in m_ProductItemsDic)
        {
            // Destroys the whole row object, not just its component.
            GameObject.Destroy(item.Value.gameObject);
        }
        m_ProductItemsDic.Clear();
    }
}
