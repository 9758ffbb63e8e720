/*
 * Shows a game's rules panel: on enable, both close buttons get one handler that plays a click
 * sound and closes the rules UI; on start, the text is filled from a localized string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIGame8Rule : MonoBehaviour
{
    [SerializeField]
    private Button close;

    [SerializeField]
    private Button close_v;

    private GameObject RenRoom;

    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;

    [SerializeField]
    private Text text1;

    private void onClickClose()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game8RuleUI);
    }

    void OnEnable()
    {
        close.onClick.AddListener(onClickClose);
        close_v.onClick.AddListener(onClickClose);
    }

    void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");
        string tmpStr = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME8BDDADU_RULESTitle);
        // Each "{CM}" token in the localized string becomes a comma before display.
        text1.text = tmpStr.Replace("{CM}", ",");
    }

    void Update()
    {
    }
}
