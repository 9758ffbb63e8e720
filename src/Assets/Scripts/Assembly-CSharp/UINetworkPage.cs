/*
 * Closes the network UI through UIManager once more than three seconds have passed since Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINetworkPage : MonoBehaviour
{
    public UINetworkPage()
    {
    }

    private void OnDisable()
    {
    }

    private void OnEnable()
    {
    }

    public void Reload()
    {
    }

    private void Start()
    {
        mStartTime = Time.time;
    }

    private void Update()
    {
        // The check repeats every frame, so the error log and CloseUI run on each frame until this
        // component stops updating.
        if(Time.time - mStartTime > 3f)
        {
            Debug.LogError("abc");
            UIManager.CloseUI(UIManager.NetworkUI);
        }
    }

    public void Refresh()
    {
    }

    private void OnDestroy()
    {
    }

    private float mStartTime;
}
