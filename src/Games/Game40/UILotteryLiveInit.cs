/*
 * Drives a two-button toggle and a close button that forward to lp. Listeners are added on enable
 * and removed on disable. On the first Update after each enable, it selects page 0, checks cn1,
 * and hands both button labels to lp.ChangeBtnCurrency.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILotteryLiveInit : MonoBehaviour
{
    [SerializeField]
    private UILotteryPage lp;

    [SerializeField]
    private Button cn1, cn2, close;

    private bool isStart = false;

    private void ShowBtnCurrency()
    {
        lp.ChangeBtnCurrency(cn1.transform.Find("Text").GetComponent<Text>(), cn2.transform.Find("Text").GetComponent<Text>());
    }

    private void OnEnable()
    {
        // Reset on every enable, so the setup in Update runs again each time the object is shown.
        isStart = false;
        cn1.onClick.AddListener(BtnClick1);
        cn2.onClick.AddListener(BtnClick2);
        close.onClick.AddListener(BtnClose);
    }

    private void OnDisable()
    {
        cn1.onClick.RemoveListener(BtnClick1);
        cn2.onClick.RemoveListener(BtnClick2);
        close.onClick.RemoveListener(BtnClose);
    }

    private void BtnClick1()
    {
        // Shows this button's ImageCheck child, hides the other's, then passes index 0 to lp.
        // Transform.Find returns null for a missing child, so both buttons need an ImageCheck
        // child.
        cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
        lp.ClickBeforeEvent(0);
    }

    private void Update()
    {
        if (!isStart)
        {
            isStart = true;
            lp.SetPage(0);
            cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
            cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
            ShowBtnCurrency();
        }
    }

    void Start()
    {

    }

    private void BtnClose()
    {
        lp.CloseUI();
    }

    private void BtnClick2()
    {
        cn1.transform.Find("ImageCheck").gameObject.SetActive(false);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(true);
        lp.ClickBeforeEvent(1);
    }

}
