using UnityEngine;
using UnityEngine.UI;

/// <summary>A seat's speech bubble at the Big Two table: a line of text (a face when the text is a face's number)
/// shown for a few seconds.</summary>
public class UIGame14Talk : MonoBehaviour
{
    [SerializeField] private Text mTalkText;
    [SerializeField] private Image mFaceImage;

    public float ShowSeconds = 3f;

    public void ShowTalk(bool show, string msg, Sprite[] faces)
    {
        CancelInvoke("HideTalk");
        gameObject.SetActive(show);
        if (!show)
        {
            return;
        }
        int face;
        bool isFace = faces != null && int.TryParse(msg, out face) && face >= 0 && face < faces.Length;
        mFaceImage.gameObject.SetActive(isFace);
        mTalkText.gameObject.SetActive(!isFace);
        if (isFace)
        {
            mFaceImage.sprite = faces[int.Parse(msg)];
        }
        else
        {
            mTalkText.text = msg;
        }
        Invoke("HideTalk", ShowSeconds);
    }

    private void HideTalk()
    {
        gameObject.SetActive(false);
    }
}
