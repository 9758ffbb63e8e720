/*
 * Hands the form's four fields to LoginManager.Register when the button is pressed; Close hides
 * the form, then runs the exit action Init set, if any.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The register form: account, password, e-mail and phone sent to the server; Close hides it.</summary>
public class UIRegisterPage : MonoBehaviour
{
    [SerializeField]
    private InputField mAccountInputField;
    [SerializeField]
    private InputField mPasswordInputField;
    [SerializeField]
    private InputField mEmailInputField;
    [SerializeField]
    private InputField mPhoneInputField;
    [SerializeField]
    private Button mRegisterButton;
    [SerializeField]
    private Button mCloseButton;

    private Action mOnExit;

    void Awake()
    {
        mRegisterButton.onClick.AddListener(OnRegisterClick);
        mCloseButton.onClick.AddListener(Close);
    }

    public void Init(Action onExit)
    {
        mOnExit = onExit;
    }

    void OnRegisterClick()
    {
        // The texts go as the fields hold them, in this order: account, password, e-mail, phone.
        LMMonoSingleton<LoginManager>.GetInstance().Register(mAccountInputField.text, mPasswordInputField.text, mEmailInputField.text, mPhoneInputField.text);
    }

    public void Close()
    {
        // The form is hidden first, so the exit action runs with it already inactive; without
        // Init, Close only hides it.
        gameObject.SetActive(false);
        if (mOnExit != null)
        {
            mOnExit();
        }
    }
}
