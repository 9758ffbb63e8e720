/*
 * Shows a rules panel for game 10 with three localized title texts and closes it through two
 * buttons. Start fills the titles from LocManager, and OnEnable hooks both close buttons to
 * CloseClick. CloseClick plays the click sound and asks UIManager to close Game10RuleUI.
 * RefreshTitles repeats Start's work.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIGame10Rule : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only sees active objects, so RenRoom is null if no active "ButtonHoom"
        // exists.
        RenRoom = GameObject.Find("ButtonHoom");
    
        string strtitle1 =  LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME10BDADuQ_TITLE1);
        string strtitle2 =  LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME10BDADuQ_TITLE2);
        string strtitle3 =  LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME10BDADuQ_TITLE3);

        // The "{CM}" token in the localized text becomes a comma, so "Bet{CM} win" shows as "Bet,
        // win".
        title1.text = strtitle1.Replace("{CM}",",");
        title2.text = strtitle2.Replace("{CM}",",");
        title3.text = strtitle3.Replace("{CM}",",");
    }

    private void OnEnable()
    {
        // Both buttons add the same handler, so either one closes the panel.
        close.onClick.AddListener(CloseClick);
        close_v.onClick.AddListener(CloseClick);
    }

     /// <summary>
     /// RemoveListener matches the CloseClick method group that OnEnable added, so the same buttons
     /// are detached.
     /// </summary>
     private void RemoveCloseListeners()
    {
        close.onClick.RemoveListener(CloseClick);
        close_v.onClick.RemoveListener(CloseClick);
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    private void BindCloseButtons()
    {
         close.onClick.AddListener(CloseClick);
        close_v.onClick.AddListener(CloseClick);
    }
 

    private void UnbindCloseButtons()
    {
        close.onClick.RemoveListener(CloseClick);
        close_v.onClick.RemoveListener(CloseClick);
    }

   private void ClosePanel()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game10RuleUI);
    }  

 void CloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game10RuleUI);
    } 



/// <summary>
/// Rereads all three texts from LocManager and rewrites the labels, in the same way as Start.
/// </summary>
void RefreshTitles()
    {
        RenRoom = GameObject.Find("ButtonHoom");
     string strtitle1 =  LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME10BDADuQ_TITLE1);
        string strtitle2 =  LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME10BDADuQ_TITLE2);
        string strtitle3 =  LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME10BDADuQ_TITLE3);
        title1.text = strtitle1.Replace("{CM}",",");
        title2.text = strtitle2.Replace("{CM}",",");
        title3.text = strtitle3.Replace("{CM}",",");
    }

    void DoNothing()
    {

    } 

    [SerializeField]
    private Button close,close_v;

    GameObject RenRoom;
    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;


    
    [SerializeField]
    private Text title1;
    [SerializeField]
    private Text title2;
    [SerializeField]
    private Text title3;
}
