using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The login page's account fields set from code, and the logo the server names at login.</summary>
public partial class UILoginPage
{
    public void setAccount(string userName, string password)
    {
        mUserNameInputField.text = userName;
        mPasswordInputField.text = password;
    }

    IEnumerator LogoDownload()
    {
        // With no address stored under KEY_H5LOGOBG, nothing is fetched.
        string url = PlayerPrefs.GetString(H5StringKey.KEY_H5LOGOBG, string.Empty);
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }
        WWW www = new WWW(url);
        yield return www;
        // On a failed download the image keeps the texture it had.
        if (string.IsNullOrEmpty(www.error))
        {
            m_URLLogo.GetComponent<RawImage>().texture = www.texture;
        }
        // Cleared so OnDestroy does not stop a finished download.
        m_GetLogoCor = null;
    }
}
