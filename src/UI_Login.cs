/*
 * PrepareToShow builds the account and password fields and both buttons on the first show only.
 * Login stores the credentials on LoginLogic, sends them with the platform id and device OS, and
 * waits for the login response. Register sends a create-account request without starting a wait.
 * While enabled, the window listens for the create-account event, fills the fields from it and
 * logs in.
 */
using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login window of the Internal platform: account, password, a login and a register button.
/// A registered account (L2U_Login_CreateAccountRsp) is logged in at once.
/// </summary>
public class UI_Login : UIWindow
{
    private InputField m_Account;
    private InputField m_Password;

    protected override void PrepareToShow(object uiData)
    {
        if (m_Account == null)
        {
            m_Account = CommonUI.CreateChild<InputField>(transform, "Account");
            m_Password = CommonUI.CreateChild<InputField>(transform, "Password");
            // The lambda reads the fields when clicked, so it sends what is typed at that moment,
            // not what was there when the button was built.
            AddButton("Login", () => Login(m_Account.text, m_Password.text));
            AddButton("Register", Register);
        }
    }

    protected override void OnDoEnable()
    {
        EventManager.AddL2UEventListener<string, string, ushort>("L2U_Login_CreateAccountRsp", OnCreateAccountRsp);
    }

    protected override void OnDoDisable()
    {
        // Enable and disable come in pairs, so a hidden window gets no create-account event and
        // showing it again adds the listener only once.
        EventManager.RemoveL2UEventListener<string, string, ushort>("L2U_Login_CreateAccountRsp", OnCreateAccountRsp);
    }

    private void AddButton(string name, UnityEngine.Events.UnityAction onClick)
    {
        Button btn = CommonUI.CreateChild<Button>(transform, name);
        btn.gameObject.AddComponent<Text>().text = name;
        btn.onClick.AddListener(onClick);
    }

    private void Login(string account, string password)
    {
        LoginLogic.loginLogic.RemeberTempAcc(account, password);
        UserLoginReq req = new UserLoginReq();
        req.platformType = (ushort)PCommonLogic.PlatformID;
        req.os = PCommonLogic.CurDeviceOS;
        req.account = account;
        req.password = password;
        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_LOGIN_USERLOGIN_RSP);
    }

    private void Register()
    {
        CreateAccountReq req = new CreateAccountReq();
        req.account = m_Account.text;
        req.password = m_Password.text;
        req.platformType = (ushort)PCommonLogic.PlatformID;
        ClientNet.SendMessage(req);
    }

    private void OnCreateAccountRsp(string account, string password, ushort platformType)
    {
        m_Account.text = account;
        m_Password.text = password;
        // The fields are filled first so the window shows the account that is being logged in.
        Login(account, password);
    }
}
