/*
 * PrepareToShow builds the controls once, on the first show, which it detects by m_Name still
 * being null. The male and female toggles share a ToggleGroup, with male on by default. While
 * enabled, the window listens for the create-role response. CreateRole sends the name and sex and
 * starts the network wait. OnCreateRoleRsp then either flags the new role on LoginLogic or shows
 * the error's text.
 */
using Protocols;
using Protocols.Error;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Role creation for an account with no role: a name, a sex (Male or Female) and a create button.
/// On success the server's RoleLoginNtf follows and takes the player into the world.
/// </summary>
public class UI_CreateRole : UIWindow
{
    private InputField m_Name;
    private Toggle m_Female;

    protected override void PrepareToShow(object uiData)
    {
        if (m_Name == null)
        {
            m_Name = CommonUI.CreateChild<InputField>(transform, "Name");
            ToggleGroup group = gameObject.AddComponent<ToggleGroup>();
            Toggle male = CommonUI.CreateChild<Toggle>(transform, "Male");
            male.group = group;
            male.isOn = true;
            m_Female = CommonUI.CreateChild<Toggle>(transform, "Female");
            m_Female.group = group;
            Button create = CommonUI.CreateChild<Button>(transform, "Create");
            // The label is a Text added to the button object itself, not to a child.
            create.gameObject.AddComponent<Text>().text = "Create";
            create.onClick.AddListener(CreateRole);
        }
    }

    protected override void OnDoEnable()
    {
        AttachUIMsgProcessor((ushort)ProtoID.CMD_LOGIN_CREATE_ROLE_RSP, OnCreateRoleRsp);
    }

    protected override void OnDoDisable()
    {
        DetachUIMsgProcessor((ushort)ProtoID.CMD_LOGIN_CREATE_ROLE_RSP);
    }

    private void CreateRole()
    {
        CreateRoleReq req = new CreateRoleReq();
        req.roleName = m_Name.text;
        // Sex is Female only when that toggle is on; in every other case it is Male.
        req.sex = m_Female.isOn ? ESex.Female : ESex.Male;
        ClientNet.SendMessage(req);
        CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_LOGIN_CREATE_ROLE_RSP);
    }

    private void OnCreateRoleRsp(Protocol protocol)
    {
        CreateRoleRsp rsp = protocol.GetBody() as CreateRoleRsp;
        if (rsp.errorCode == ErrorID.Success)
        {
            LoginLogic.loginLogic.IsNewRoleCreated = true;
        }
        else
        {
            // The error id's enum name is the tips key, so each error shows its own text.
            CommonUI.Instance.TipsBox.ShowOKTipsBox(new TipsBoxContent(SystemTips.GetTipsContent(rsp.errorCode.ToString())));
        }
    }
}
