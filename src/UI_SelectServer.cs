using System;
using System.IO;
using Protocols;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The server list, one button per line of serverlist.txt (lines "id name host port") in the
/// shipped-files folder. A click remembers the server in LoginLogic and connects to it. The buttons
/// show at once on the Internal platform; elsewhere U2U_Third_ShowSelectServerBtns shows them after
/// the platform sign-in.
/// </summary>
public class UI_SelectServer : UIWindow
{
    private const string s_ServerListFile = "/serverlist.txt";

    private RectTransform m_ServerList;

    protected override void PrepareToShow(object uiData)
    {
        if (m_ServerList == null)
        {
            m_ServerList = CommonUI.CreateChild<RectTransform>(transform, "ServerList");
            foreach (string line in File.ReadAllLines(GlobalDefine.BakDir + s_ServerListFile, GlobalDefine.DefaultEncoding))
            {
                string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 4)
                    AddServerButton(fields[0], fields[1], fields[2], int.Parse(fields[3]));
            }
        }
        m_ServerList.gameObject.SetActive(PCommonLogic.PlatformID == EPID.Internal);
    }

    protected override void OnDoEnable()
    {
        EventManager.AddU2UEventListener<bool>("U2U_Third_ShowSelectServerBtns", OnShowServerBtns);
    }

    protected override void OnDoDisable()
    {
        EventManager.RemoveU2UEventListener<bool>("U2U_Third_ShowSelectServerBtns", OnShowServerBtns);
    }

    private void OnShowServerBtns(bool show)
    {
        m_ServerList.gameObject.SetActive(show);
    }

    private void AddServerButton(string id, string name, string host, int port)
    {
        Button btn = CommonUI.CreateChild<Button>(m_ServerList, name);
        btn.gameObject.AddComponent<Text>().text = name;
        btn.onClick.AddListener(() =>
        {
            LoginLogic.loginLogic.ServerId = id;
            LoginLogic.loginLogic.ZoneName = name;
            PlayerSetting.LastServerIdFirst = int.Parse(id);
            ClientNet.ConnectServer(host, port);
        });
    }
}
