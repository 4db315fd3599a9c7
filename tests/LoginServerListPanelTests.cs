/*
 * Tests the login server list panel, against the shipped serverlist.json and against a list built
 * in code. It checks which tab, page and server are chosen on opening, what each tab and page
 * lists and with which state sprites, and the nine-slot paging that skips null entries. It checks
 * what Login and Back do to the saved settings, the connection log and the scene, and how saved
 * settings restore a server on the next open. It also checks the numeric-name comparison used for
 * sorting.
 */
using System.Collections.Generic;
using GameLauncher;
using Network;
using UnityEngine;
using Xunit;

public class LoginServerListPanelTests : HostTest
{
    private static void OpenShippedList()
    {
        Program.OpenPanel(Program.ReadServerList("serverlist.json"));
    }

    [Fact]
    public void OpenSelectsFirstRecommendedServerAndLabelsThePanel()
    {
        OpenShippedList();

        Assert.Equal("Login", Text(Panel + "Other_Btn/Login_Btn/msg_Label"));
        Assert.Equal("Back", Text(Panel + "Other_Btn/Back_Btn/msg_Label"));
        Assert.False(Node(Panel + "Other_Btn/Selected_Label").activeSelf);
        Assert.True(On(Panel + "Contents/Recommend_Server/Button"));
        // Page buttons are listed highest first, so node 1 comes before node 0, and node 1 carries
        // the label page 2.
        Assert.Equal(new[] { "1", "0" }, Children(Pages));
        Assert.Equal("page 2", Text(Pages + "1/Label"));
        Assert.True(On(Pages + "0"));
        // The recommended tab shows only Ember, and its toggle is on as the selected server.
        Assert.Equal(new[] { "20240201" }, Children(Servers));
        Assert.Equal("Ember", Text(Servers + "20240201/serverName_Label"));
        Assert.True(On(Servers + "20240201"));
    }

    [Fact]
    public void NewTabFallsThroughToAllNewestFirstWithStateSprites()
    {
        OpenShippedList();
        // The new tab lists nothing for this list, so the panel switches to the all tab, as the
        // two toggles below show.
        Run("click " + Panel + "Contents/New_Server/Button");

        Assert.True(On(Panel + "Contents/More_Server/Button"));
        Assert.False(On(Panel + "Contents/New_Server/Button"));
        // Harbor is MAINTAINING and in no tab, but it still takes its slot on page 1.
        Assert.Equal(new[] { "20240901", "20240801", "20240701", "20240601", "20240401", "20240301", "20240201", "20240101" }, Children(Servers));
        // The sprite follows the status: Sever_Hot for 20240901, and Sever_Close for both the
        // closed 20240401 and the maintaining 20240301.
        Assert.Equal("Sever_Hot", Node(Servers + "20240901/state_mark").GetComponent<UISprite>().spriteName);
        Assert.Equal("Sever_Close", Node(Servers + "20240401/state_mark").GetComponent<UISprite>().spriteName);
        Assert.Equal("Sever_Close", Node(Servers + "20240301/state_mark").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void PageButtonShowsThatPagesServers()
    {
        OpenShippedList();
        // Page 1 of the all tab holds the two newest servers. The newer one, 20241101, is marked
        // Sever_New, and only page 1's toggle is on.
        Run("click " + Panel + "Contents/More_Server/Button", "click " + Pages + "1");

        Assert.Equal(new[] { "20241101", "20241001" }, Children(Servers));
        Assert.Equal("Sever_New", Node(Servers + "20241101/state_mark").GetComponent<UISprite>().spriteName);
        Assert.True(On(Pages + "1"));
        Assert.False(On(Pages + "0"));
    }

    [Fact]
    public void ClickingAServerSelectsOnlyItAndShowsItsIpToDevelopers()
    {
        // Developer mode shows the selected server's IP in Selected_Label. The first test shows
        // that label hidden otherwise.
        Singleton<LocalVersion>.Instance.developer = true;
        OpenShippedList();
        Run("click " + Panel + "Contents/More_Server/Button", "click " + Servers + "20240601");

        Assert.True(On(Servers + "20240601"));
        Assert.False(On(Servers + "20240201"));
        Assert.True(Node(Panel + "Other_Btn/Selected_Label").activeSelf);
        Assert.Equal("127.0.0.1", Text(Panel + "Other_Btn/Selected_Label"));
    }

    [Fact]
    public void LoginOnOpenServerSavesConnectsClosesAndIsRestoredNextStart()
    {
        OpenShippedList();
        // Server 20240601 is Iris at port 9006 with id 6. Login saves its ip, port and id,
        // connects to it and closes the panel.
        Run("click " + Panel + "Contents/More_Server/Button", "click " + Servers + "20240601", "click " + Panel + "Other_Btn/Login_Btn");

        Assert.Equal("127.0.0.1", PlayerPrefs.GetString(GamePlayerSettings.Player_string_LastLoginLSIP));
        Assert.Equal("9006", PlayerPrefs.GetString(GamePlayerSettings.Player_string_LastLoginLSPort));
        Assert.Equal("6", PlayerPrefs.GetString(GamePlayerSettings.Player_string_LastLoginLSID));
        Assert.Equal("Iris", Singleton<LoginLogic>.Instance.loginInfo.selectedLSInfo.name);
        Assert.Equal(new[] { "Connect 127.0.0.1:9006" }, Connection.log);
        Assert.Null(Node("LoginServerListPanel"));

        // Opening again reads those settings: Iris joins the recommended tab ahead of Ember and is
        // the one selected.
        OpenShippedList();
        Assert.True(On(Panel + "Contents/Recommend_Server/Button"));
        Assert.Equal(new[] { "20240601", "20240201" }, Children(Servers));
        Assert.True(On(Servers + "20240601"));
    }

    [Theory]
    [InlineData("20240301", "The server is under maintenance. Please try again later.")]
    [InlineData("20240401", "The server is closed.")]
    public void LoginOnClosedServerShowsMessageAndDoesNotLogIn(string server, string message)
    {
        OpenShippedList();
        // On a maintaining or closed server, Login only shows a one-button box. Nothing is saved
        // or connected, and OK leaves the panel open.
        Run("click " + Panel + "Contents/More_Server/Button", "click " + Servers + server, "click " + Panel + "Other_Btn/Login_Btn");

        Assert.Equal(message, Text("MessageBox/Text"));
        Assert.Equal("OK", Text("MessageBox/Button1/Label"));
        Assert.False(Node("MessageBox/Button2").activeSelf);
        Assert.Equal("", PlayerPrefs.GetString(GamePlayerSettings.Player_string_LastLoginLSIP));
        Assert.Empty(Connection.log);

        Run("click MessageBox/Button1");
        Assert.Null(Node("MessageBox"));
        Assert.NotNull(Node("LoginServerListPanel"));
    }

    [Fact]
    public void BackDisconnectsForgetsTheServerAndCloses()
    {
        OpenShippedList();
        // The selected server is set directly so that Back has one to forget.
        Singleton<LoginLogic>.Instance.loginInfo.selectedLSInfo = Server(1, "2");
        Run("click " + Panel + "Other_Btn/Back_Btn");

        Assert.Equal(new[] { "Disconnect" }, Connection.log);
        Assert.Null(Singleton<LoginLogic>.Instance.loginInfo.selectedLSInfo);
        Assert.Null(Node("LoginServerListPanel"));
    }

    [Fact]
    public void SortByNameNumPutsHigherNumbersFirst()
    {
        // Bare objects named by numbers. Each one also joins the scene roots, which the next
        // test's constructor clears.
        Transform five = new GameObject("5").transform, seven = new GameObject("7").transform;
        Transform otherFive = new GameObject("5").transform, word = new GameObject("x").transform;

        // The result is 1 when the first name is the smaller number, so 7 sorts before 5. A name
        // that is not a number, or a null, gives 0.
        Assert.Equal(1, LoginServerListPanel.ServerListSortByNameNum(five, seven));
        Assert.Equal(-1, LoginServerListPanel.ServerListSortByNameNum(seven, five));
        Assert.Equal(0, LoginServerListPanel.ServerListSortByNameNum(word, five));
        Assert.Equal(0, LoginServerListPanel.ServerListSortByNameNum(null, five));
        // Equal numbers on distinct objects still give a nonzero result, and swapping the pair
        // flips its sign, so ties keep a consistent order.
        int tie = LoginServerListPanel.ServerListSortByNameNum(five, otherFive);
        Assert.NotEqual(0, tie);
        Assert.Equal(-tie, LoginServerListPanel.ServerListSortByNameNum(otherFive, five));
    }

    /// <summary>Twelve hot servers, none recommended, with null entries among them.</summary>
    private static List<ServerListLauncher.LSInfo> TwelveServers()
    {
        var list = new List<ServerListLauncher.LSInfo>();
        for (int id = 1; id <= 12; id++)
            list.Add(Server(id, "2"));
        // One null goes in at index 3, between servers 3 and 4, and another at the end, making
        // fourteen entries with twelve servers.
        list.Insert(3, null);
        list.Add(null);
        return list;
    }

    [Fact]
    public void NinePerPageSkippingNullsAndNewestSelectedWithoutRecommended()
    {
        // Nodes are named by releaseData, so Server(12) shows as 1012. Page 0 takes 1001 to 1009
        // and page 1 the last three, both newest first. With nothing recommended, the panel opens
        // the all tab on page 1 and selects 1012.
        Program.OpenPanel(TwelveServers());

        Assert.True(On(Panel + "Contents/More_Server/Button"));
        Assert.True(On(Pages + "1"));
        Assert.Equal(new[] { "1012", "1011", "1010" }, Children(Servers));
        Assert.True(On(Servers + "1012"));

        Run("click " + Pages + "0");
        Assert.Equal(9, Children(Servers).Count);
        Assert.Equal("1009", Children(Servers)[0]);
    }

    [Fact]
    public void EmptyRecommendTabFallsBackToAll()
    {
        Program.OpenPanel(TwelveServers());
        // Nothing is recommended, so clicking that tab lands on the all tab with its two pages.
        Run("click " + Panel + "Contents/Recommend_Server/Button");

        Assert.True(On(Panel + "Contents/More_Server/Button"));
        Assert.False(On(Panel + "Contents/Recommend_Server/Button"));
        Assert.Equal(new[] { "1", "0" }, Children(Pages));
    }

    [Fact]
    public void SavedServerThatIsNowMaintainingIsNotRestored()
    {
        // Only the ip and id are saved, and the id names server 5. The panel still opens with
        // Ember alone, selected, because server 5 is the one this test treats as maintaining.
        PlayerPrefs.SetString(GamePlayerSettings.Player_string_LastLoginLSIP, "127.0.0.1");
        PlayerPrefs.SetString(GamePlayerSettings.Player_string_LastLoginLSID, "5");
        OpenShippedList();

        Assert.Equal(new[] { "20240201" }, Children(Servers));
        Assert.True(On(Servers + "20240201"));
    }

    [Fact]
    public void ListAssignedAgainIsNotListedTwice()
    {
        List<ServerListLauncher.LSInfo> list = Program.ReadServerList("serverlist.json");
        LoginServerListPanel panel = Program.OpenPanel(list);
        // Assigning the same list again to the open panel must not add its servers a second time,
        // so the all page still shows eight.
        panel.loginServerList = list;
        Run("click " + Panel + "Contents/More_Server/Button");

        Assert.Equal(8, Children(Servers).Count);
    }
}
