/*
 * Boots the full client through its start flow and waits on window changes with
 * GameHarness.WaitFor. The server side is either a local game server started from sample data, a
 * bare listener, or a freed port. The tests follow server select to login, role creation and the
 * world. They also check the login token built from platform account data and the tip shown when
 * the connection is lost or refused.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Protocols;
using UnityEngine;
using Xunit;

[Collection("ClientNet")]
public class StartTests
{
    private static int StartServer()
    {
        // The server's log lines are dropped. The repository root is found by walking up parent
        // folders until one holds Game.sln. Port 0 makes Start pick a free port, which is read
        // back from Port.
        GameServer server = new GameServer(line => { });
        string repo = Directory.GetCurrentDirectory();
        while (!File.Exists(repo + "/Game.sln"))
            repo = Path.GetDirectoryName(repo);
        server.Start(0, repo + "/stubs/GameServer/sample.json");
        return server.Port;
    }

    [Fact]
    public void StartShowsServerListWhoseButtonConnectsLoadsDataAndShowsLogin_TheSampleRoleIsTheTypedOne_DisconnectGoesBack()
    {
        using (new GameHarness(StartServer()))
        {
            Assert.True(GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_SelectServer)));
            Assert.Equal("Local", GameHarness.TextOf("UIManager/UI_SelectServer/ServerList/Local"));

            // Clicking the server entry connects, starts the main game and replaces server select
            // with login.
            ExampleHost.Click(GameObject.Find("UIManager/UI_SelectServer/ServerList/Local"));
            Assert.True(GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_Login)));
            Assert.True(LoginLogic.loginLogic.InitMainGame);
            Assert.False(UIManager.uimanager.IsUIShowing(EWndID.UI_SelectServer));

            ExampleHost.Run("type UIManager/UI_Login/Account bea");
            ExampleHost.Run("click UIManager/UI_Login/Login");
            Assert.True(GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_CreateRole)));
            ExampleHost.Run("type UIManager/UI_CreateRole/Name Bea");
            ExampleHost.Run("click UIManager/UI_CreateRole/Create");
            Assert.True(GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_World)));
            Assert.Equal("Bea Lv.1", GameHarness.TextOf("UIManager/UI_World/RoleInfo"));
            Assert.Equal(ESex.Male, GamePlayer.MainPlayer.PlayerAttr.AttrData.Sex);
            ExampleHost.Run("click UIManager/UI_World/GameSetting");
            Assert.True(UIManager.uimanager.IsUIShowing(EWndID.UI_GameSetting));

            // Dropping the connection from the client side brings up the exit box, and its Yes
            // returns to server select.
            ClientNet.DisconnectServer();
            Assert.True(GameHarness.WaitFor(() => GameObject.Find("CommonUI/GameExit") != null));
            Assert.Equal(SystemTips.GetTipsContent("NetworkAnomaly"), GameHarness.TextOf("CommonUI/GameExit/Text"));
            ExampleHost.Click(GameObject.Find("CommonUI/GameExit/Yes"));
            Assert.True(GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_SelectServer)));
        }
    }

    [Fact]
    public void PlatformLoginTokenCarriesTheGamesAppIdAndSecret()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The platform account is read from this variable as JSON. Its vtoken and userid follow
        // the app id and secret in the login token, separated by commas.
        System.Environment.SetEnvironmentVariable(PlatformSDK.AccountVariable, "{\"userid\":\"u7\",\"vtoken\":\"t7\"}");
        using (new GameHarness(((IPEndPoint)listener.LocalEndpoint).Port, "TW"))
        {
            Assert.True(GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_SelectServer)));
            ExampleHost.Click(GameObject.Find("UIManager/UI_SelectServer/ServerList/Local"));
            Stream server = listener.AcceptTcpClient().GetStream();
            // The timeout keeps ReadFrame from blocking forever if the client writes nothing.
            server.ReadTimeout = 5000;
            Assert.True(GameHarness.WaitFor(() => server is NetworkStream s && s.DataAvailable));
            Protocols.UserLoginReq req = (Protocols.UserLoginReq)Protocols.ProtoTable.ReadFrame(server).GetBody();
            Assert.StartsWith("YOUR_APP_ID,YOUR_APP_SECRET,t7,u7,", req.token);
        }
        System.Environment.SetEnvironmentVariable(PlatformSDK.AccountVariable, null);
        listener.Stop();
    }

    [Fact]
    public void RefusedConnectShowsDisconnectedTipsBox()
    {
        // Starting and stopping a listener yields a port nothing listens on, so the connect is
        // refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        using (new GameHarness(port))
        {
            Assert.True(GameHarness.WaitFor(() => UIManager.uimanager.IsUIShowing(EWndID.UI_SelectServer)));
            ExampleHost.Click(GameObject.Find("UIManager/UI_SelectServer/ServerList/Local"));
            // A refusal shows the disconnected tip and never reaches the login window.
            Assert.True(GameHarness.WaitFor(() => GameObject.Find("CommonUI/TipsBox") != null));
            Assert.Equal(SystemTips.GetTipsContent("Error_ServerDisconnected"), GameHarness.TextOf("CommonUI/TipsBox/Text"));
            Assert.False(UIManager.uimanager.IsUIShowing(EWndID.UI_Login));
        }
    }
}
