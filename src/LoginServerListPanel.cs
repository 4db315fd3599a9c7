/*
 * Builds a login-server picker from a list of server records. The list is sorted by release value
 * and cut into groups of nine by position, and each server goes into Recommend, New and All tabs
 * according to its comma-separated numeric status codes. Awake finds the widgets and wires the
 * clicks, and a build runs once both Start has run and a list has been assigned. A build picks the
 * first selection: the stored last server, else the first recommended one, else the last open one.
 * RefreshPanelComponents then draws the current tab's group buttons and the current group's server
 * entries. The login button checks the selected server's status and white key before saving it and
 * handing it to LoginLogic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Common.CommonHelper;
using GwScene;
using Locale;
using Database;
using GameLauncher;
using Common;
using Common.CommonHelper.ContainerUtils;

/// <summary>
/// A UIScene, so Common.UIManager closes it through CloseScene, as both the login and back handlers
/// do.
/// </summary>
public class LoginServerListPanel : UIScene
{
    #region Fields
    /// <summary>
    /// Servers per group when the sorted list is chunked. With 20 servers, entries 0–8 form group
    /// 0, 9–17 group 1 and 18–19 group 2.
    /// </summary>
    private const int msr_groupMaxCount = 9;

    private const bool ms_groupByID = false;
    
    /// <summary>
    /// Width of a group in the server-ID scheme of GetGroupIDFromServerID and GetGroupRange. The
    /// chunking the panel applies uses msr_groupMaxCount instead.
    /// </summary>
    private readonly int m_serverList_groupRange = 10;
    /// <summary>
    /// Asset path of the server-entry prefab that m_cacheServerComponent loads.
    /// </summary>
    private static string ms_server_componentPath = EquipTool.MakeLoginPanelPath("Server_Component");
    /// <summary>
    /// Sprite names for the state mark on each server entry. CreateServerListBtn picks one of these
    /// three from the server's status codes.
    /// </summary>
    private static string ms_loginUI_Sever_New = "Sever_New";
    private static string ms_loginUI_Sever_Hot = "Sever_Hot";
    private static string ms_loginUI_Sever_Close = "Sever_Close";
    
    #region Objs(s)
    private GameObject m_login_btn;
    private GameObject m_back_btn;

    /// <summary>
    /// Tab buttons for the Recommend, New and All views. AutoSetSelected_ServerTypeBtn turns on the
    /// toggle of the tab being shown.
    /// </summary>
    private GameObject m_recommend_serverBtn;
    private GameObject m_new_serverBtn;
    private GameObject m_more_serverBtn;

    /// <summary>
    /// 显示选中服务器的IP
    /// </summary>
    private GameObject m_selectedServerShow;
    #endregion
    #endregion

    #region Private Fields
    /// <summary>
    /// Set in Start and at the end of InitGameServerList. While it is false, assigning
    /// loginServerList stores and sorts the list but builds nothing.
    /// </summary>
    private bool m_inited = false;

    /// <summary>
    /// 服务器列表
    /// </summary>
    private List<GameLauncher.ServerListLauncher.LSInfo> m_loginServerList;
                
    /// <summary>
    /// 选中的服务器，对应服务器列表的元素
    /// </summary>
    private GameLauncher.ServerListLauncher.LSInfo m_selectedserver;

    /// <summary>
    /// 需要生成的GameObject的缓冲对象
    /// </summary>
    private CacheDataByCommand<GameObject> m_cacheServerComponent;

    /// <summary>
    /// Cached transform of this panel; every widget lookup path is relative to it.
    /// </summary>
    private Transform tempTran;

    /// <summary>
    /// One server entry together with its group number from the whole-list chunking. The same
    /// instance is shared by the Recommend, New and All tabs, so a server keeps one group number in
    /// every tab.
    /// </summary>
    class ServerListComponentInfo
    {
        /// <summary>
        /// Position among non-null servers divided by nine. It is also the key under which the
        /// entry is filed in a tab.
        /// </summary>
        public int optimisedGroup;
        public GameLauncher.ServerListLauncher.LSInfo info;

        public ServerListComponentInfo() { }
        public ServerListComponentInfo(GameLauncher.ServerListLauncher.LSInfo setInfo, int setGroupID)
        {
            optimisedGroup = setGroupID;
            info = setInfo;
        }
    }

    /// <summary>
    /// Payload attached to each group button through UICustomDataHolder, so OnClick_GroupedBtn
    /// knows which group was clicked.
    /// </summary>
    class GroupBtnPassData
    {
        public int groupID;
    }

    enum ServerMainType
    {
        DEFAULT = 0, // 暂时仅作为方法使用，无实体表现
        NEW,
        RECOMMEND,
        ALL,
    }
    /// <summary>
    /// Tab to show. A build in InitGameServerList overwrites it with RECOMMEND or ALL, depending on
    /// which pass found the selection.
    /// </summary>
    private ServerMainType m_curShowType = ServerMainType.RECOMMEND;

    #region Obj(s)
    private GameObject m_sampleGroupBtn;

    /// <summary>
    /// Parking node for removed items. Server entries are reparented here; group buttons are
    /// reparented and then destroyed.
    /// </summary>
    private Transform m_garbageNode;

    private UIScrollView m_serverListNodeUIScrollView;
    private UIGrid m_serverListNodeUIGrid;

    private UIScrollView m_serverGroupNodeUIScrollView;
    private UIGrid m_serverGroupNodeUIGrid;
    #endregion
    #endregion

    #region Unity Mono(s)
    /// <summary>
    /// The three setup steps run in this order because InitPanelFuncLS hooks clicks and sort
    /// callbacks onto the objects that InitPanelObjs finds.
    /// </summary>
    private void Awake()
    {
        tempTran = transform;

        InitPanelObjs();
        InitPanelFuncLS();
        InitPanelFonts();
    }

    private void Start()
    {
        // m_inited is set before the build call, so a list assigned before Start, which was only
        // stored then, is built now.
        m_inited = true;

        InitPanelByLSList();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Releases the cached prefab and drops the reference. After that, CreateServerListBtn returns
    /// null because it checks the cache.
    /// </summary>
    protected override void OnPreDestroy()
    {
        if (m_cacheServerComponent != null)
        {
            m_cacheServerComponent.Release();
            m_cacheServerComponent = null;
        }
    }
    #endregion

    #region Public Methods

    #endregion

    #region Props
    /// <summary>
    /// Setting sorts the list in place by release value, smallest first (SortLSByData), so the
    /// chunking and the fallback selection follow that order. The build runs at once only if Start
    /// has already run.
    /// </summary>
    public List<GameLauncher.ServerListLauncher.LSInfo> loginServerList
    {
        set
        {
            m_loginServerList = value;
            m_loginServerList.Sort(SortLSByData);

            InitPanelByLSList();
        }
        get
        {
            return m_loginServerList;
        }
    }

    public Common.GameManager.IGameScene gameScene
    { get; set; }
    #endregion

    #region Private Methods
    /// <summary>
    /// Looks up widgets by fixed paths under this panel. A missing path leaves that field null, and
    /// most later code checks for that.
    /// </summary>
    private void InitPanelObjs()
    {
        m_login_btn = UIHelps.GetGameObject(tempTran, "Anchor/Offset/Other_Btn/Login_Btn");
        m_back_btn = UIHelps.GetGameObject(tempTran, "Anchor/Offset/Other_Btn/Back_Btn");

        m_recommend_serverBtn = UIHelps.GetGameObject(tempTran, "Anchor/Offset/Contents/Recommend_Server/Button");
        m_new_serverBtn = UIHelps.GetGameObject(tempTran, "Anchor/Offset/Contents/New_Server/Button");
        m_more_serverBtn = UIHelps.GetGameObject(tempTran, "Anchor/Offset/Contents/More_Server/Button");

        m_selectedServerShow = UIHelps.GetGameObject(tempTran, "Anchor/Offset/Other_Btn/Selected_Label");

        if (m_cacheServerComponent == null)
        {
            // Cache whose loader loads the server-entry prefab synchronously through
            // ResourcesManager; the second callback always returns true.
            m_cacheServerComponent = new CacheDataByCommand<GameObject>(
                () =>{
                    return ResourcesManager.sharedInstance.SyncLoadUIAsset<GameObject>(ms_server_componentPath, null);
                }
                , () => { return true; }
            );
        }

        if (m_selectedServerShow != null)
        {
            // The selected-IP label is shown only when LocalVersion reports a developer build.
            // OnClick_ServerComponent writes the IP into it.
            m_selectedServerShow.SetActive(Singleton<LocalVersion>.Instance.developer);
        }

        InitObj_Sub();
    }

    /// <summary>
    /// Both grids sort their children with ServerListSortByNameNum. This relies on every child
    /// being named by a number: release value for server entries, group ID for group buttons.
    /// </summary>
    private void InitPanelFuncLS()
    {
        if (m_login_btn != null)
        {
            UIEventListener.Get(m_login_btn).onClick += ChangeToLogin;
        }
        if (m_back_btn != null)
        {
            UIEventListener.Get(m_back_btn).onClick += BackToStartScene;
        }

        UIEventListener.Get(m_recommend_serverBtn).onClick += OnClick_ShowRecommandServer;
        UIEventListener.Get(m_new_serverBtn).onClick += OnClick_ShowNewServer;
        UIEventListener.Get(m_more_serverBtn).onClick += OnClick_ShowAllServer;

        if (m_serverListNodeUIGrid != null)
        {
            m_serverListNodeUIGrid.sorting = UIGrid.Sorting.Custom;
            m_serverListNodeUIGrid.onCustomSort = ServerListSortByNameNum;
        }
        if (m_serverGroupNodeUIGrid != null)
        {
            m_serverGroupNodeUIGrid.sorting = UIGrid.Sorting.Custom;
            m_serverGroupNodeUIGrid.onCustomSort = ServerListSortByNameNum;
        }
    }

    /// <summary>
    /// Fills the login and back labels with localized text. Each label is skipped if its button or
    /// its msg_Label child is missing.
    /// </summary>
    private void InitPanelFonts()
    {
        if (m_login_btn != null)
        {
            UILabel loginLabel = UIHelps.GetComponentInChild<UILabel>(m_login_btn.transform, "msg_Label");
            if (loginLabel != null)
            {
                loginLabel.text = TextManager.GetText_S(TextDef.Login_ServerSelectPanel_LoginBtn);
            }
        }
        if (m_back_btn != null)
        {
            UILabel backLabel = UIHelps.GetComponentInChild<UILabel>(m_back_btn.transform, "msg_Label");
            if (backLabel != null)
            {
                backLabel.text = TextManager.GetText_S(TextDef.Login_ServerSelectPanel_BackBtn);
            }
        }
    }

    /// <summary>
    /// A build needs both a list and a finished Start. Whichever of the setter and Start comes
    /// second triggers it.
    /// </summary>
    private void InitPanelByLSList()
    {
        if (m_loginServerList != null && m_inited)
        {
            InitGameServerList(m_loginServerList);
        }
    }

    /// <summary>
    /// Login click handler; with no server selected it does nothing. The censor flag and the log
    /// entry are written before the availability check, so they change even when the server turns
    /// out to be closed.
    /// </summary>
    private void ChangeToLogin(GameObject go)
    {
        if (m_selectedserver != null)
        {
            Singleton<LoginLogic>.Instance.isCurrentLoginServerCensor = m_selectedserver.censorMark;
            LoginLogic.LogToFile(string.Format("Login Server Selected, do Login LS [{0}]", m_selectedserver.name));
            if (TargetServerAvailable(m_selectedserver))
            {
                // The saved IP and ID are what InitGameServerList reads back on the next build to
                // preselect this server. The port is saved too but is not read in this panel.
                PlayerSetting.SavePlayerSettings(GamePlayerSettings.Player_string_LastLoginLSIP, m_selectedserver.ip);
                PlayerSetting.SavePlayerSettings(GamePlayerSettings.Player_string_LastLoginLSPort, m_selectedserver.port);
                PlayerSetting.SavePlayerSettings(GamePlayerSettings.Player_string_LastLoginLSID, m_selectedserver.serverid);

                Singleton<LoginLogic>.Instance.loginInfo.selectedLSInfo = m_selectedserver;
                Singleton<LoginLogic>.Instance.LoginLS();
                // The panel closes only after the selection has been handed to LoginLogic and
                // LoginLS has been started.
                Singleton<Common.UIManager>.Instance.CloseScene(this, true);
            }
        }
    }

    /// <summary>
    /// Back click returns to the start flow through LoginLogic, then closes this panel.
    /// </summary>
    private void BackToStartScene(GameObject go)
    {
        LoginLogic.QuitToStartGame(null, true);
        Singleton<Common.UIManager>.Instance.CloseScene(this, true);
    }

    /// <summary>
    /// Grid comparer over child names parsed as long, larger numbers first, so names 30, 12 and 7
    /// are laid out in that order. Equal numbers fall back to comparing hash codes. A null
    /// transform or a non-numeric name returns 0 and compares as equal.
    /// </summary>
    public static int ServerListSortByNameNum(Transform a, Transform b)
    {
        if (a != null && b != null)
        {
            long na = 0, nb = 0;
            if (long.TryParse(a.name, out na) && long.TryParse(b.name, out nb))
            {
                if (na > nb)
                {
                    return -1;
                }
                else if (nb > na)
                {
                    return 1;
                }
                else
                {
                    int aHash = a.GetHashCode();
                    int bHash = b.GetHashCode();
                    if (aHash < bHash)
                    {
                        return -1;
                    }
                    else if (aHash > bHash)
                    {
                        return 1;
                    }
                }
            }
        }

        return 0;
    }

    #region Target Server Available Check
    /// <summary>
    /// Shows a low-priority system message with one OK button. Its click delegate does nothing, so
    /// the box can only be dismissed.
    /// </summary>
    private void ShowMaintenanceMsgBox(string showMsg)
    {
        ButtonInformation singleButtonInfo = new ButtonInformation();
        singleButtonInfo.buttonName = TextManager.GetText_S(TextDef.Login_ServerSelect_ChooseOk);
        singleButtonInfo.buttonFunc = null;
        singleButtonInfo.buttonDelegate = (_go) => { };

        Singleton<SinglePanelMgr>.Instance.MessagePanel(MsgType.SystemMsg, showMsg, singleButtonInfo, null, 0, MsgPriority.Low, true);
    }

    /// <summary>
    /// Decides whether the chosen server may be entered. isServerOpen is true when neither
    /// MAINTAIN nor QAVISIBLE appears. A closed server is let in only with an access key that
    /// passes CheckWhiteKey.
    /// </summary>
    private bool TargetServerAvailable(GameLauncher.ServerListLauncher.LSInfo selectedserver)
    {
        if (selectedserver == null)
        {
            LoginLogic.LogToFile("Selected Server Is NULL, Cant Conn to Server");
            return false;
        }

        // Status is a comma-separated list of numeric state codes. Empty tokens, such as the one
        // after the comma in "3,", are skipped; a non-numeric token makes Convert.ToInt32 throw.
        string[] state = selectedserver.status.Trim().Split(',');
        List<int> states = new List<int>();
        for (int i = 0; i < state.Length; i++)
        {
            if (!string.IsNullOrEmpty(state[i]))
            {
                states.Add(Convert.ToInt32(state[i]));
            }
        }

        // accessible Vrf
        bool isServerOpen = false;
        bool hasWhiteKey = false;
        bool whiteKeyCheckSuccess = false;
        bool accessible = true;

        if (states.Contains((int)LoginServerState.LS_STATUS_MAINTAIN) || states.Contains((int)LoginServerState.LS_STATUS_QAVISIBLE))
        {
            LoginLogic.LogToFile("Selected Server Is Maintain or QAVisible");
            isServerOpen = false;
        }
        else
        {
            isServerOpen = true;
        }

        // Any non-empty white_key is checked, even for an open server, but the result only matters
        // when the server is closed.
        string whiteKey = selectedserver.white_key;
        if (!string.IsNullOrEmpty(whiteKey))
        {
            hasWhiteKey = true;
            GameLauncher.ServerListLauncher.CheckWhiteKey(whiteKey, out whiteKeyCheckSuccess);
            if (whiteKeyCheckSuccess)
            {
                LoginLogic.LogToFile("Selected Server has whiteKey, Server Is whiteKey Check Successed!!");
            }
            else
            {
                LoginLogic.LogToFile("Selected Server has whiteKey, Server Is whiteKey Check Failed!!");
            }
        }

        // Examples: MAINTAIN with a passing key gives true; QAVISIBLE with no key gives false; no
        // closing code gives true whatever the key.
        if ((isServerOpen))
        {
            accessible = true;
        }
        else if (!isServerOpen && hasWhiteKey != false && whiteKeyCheckSuccess != false)
        {
            accessible = true;
        }
        else
        {
            accessible = false;
        }

        // debug
        string stateStr = string.Empty;
        // Builds a readable state list for the log. A code with no LoginServerState member prints
        // as its number.
        for (int i = 0; i < states.Count; i++)
        {
            stateStr += ((LoginServerState)states[i]).ToString();
            stateStr += " ";
        }
        LoginLogic.LogToFile(string.Format("Selected Server All States : [{0}], Accessable is : [{1}], hasWhiteKey[{2}], whiteKeyCheckSucc[{3}]", stateStr, accessible, hasWhiteKey, whiteKeyCheckSuccess));

        bool showExtraCatain = false; 
        // Exactly one box is shown when access is refused. A MAINTAIN code picks the extra closed
        // hint; a server closed only by QAVISIBLE gets the plain closed message.
        if (!accessible)
        {
            if (!isServerOpen && states.Contains((int)LoginServerState.LS_STATUS_MAINTAIN))
            {
                showExtraCatain = true;
                ShowMaintenanceMsgBox(TextManager.GetText_S(TextDef.Login_ServerSelect_ExtraClosedHint));
            }

            if (!showExtraCatain)
            {
                ShowMaintenanceMsgBox(TextManager.GetText_S(TextDef.Login_ServerSelect_Closed));
            }
        }

        return accessible;
    }
    #endregion

    #region Obj Init(s)
    /// <summary>
    /// The sample group button is hidden because it serves only as a template. CreateSampleGroupBtn
    /// clones it and activates the clone.
    /// </summary>
    private void InitObj_Sub()
    {
        m_sampleGroupBtn = UIHelps.GetGameObject(tempTran, "Anchor/Offset/Contents/SampleGroupBtn");
        if (m_sampleGroupBtn != null)
        {
            m_sampleGroupBtn.SetActive(false);
        }

        m_garbageNode = tempTran.FindChild("Anchor/Offset/GarbageNode");

        m_serverListNodeUIScrollView = UIHelps.GetComponentInChild<UIScrollView>(tempTran, "Anchor/Offset/Contents/ServerListScrollViewNode/Panel");
        m_serverListNodeUIGrid = UIHelps.GetComponentInChild<UIGrid>(tempTran, "Anchor/Offset/Contents/ServerListScrollViewNode/Panel/Container");

        m_serverGroupNodeUIScrollView = UIHelps.GetComponentInChild<UIScrollView>(tempTran, "Anchor/Offset/Contents/ServerGroup/Panel");
        m_serverGroupNodeUIGrid = UIHelps.GetComponentInChild<UIGrid>(tempTran, "Anchor/Offset/Contents/ServerGroup/Panel/Container");
    }

    /// <summary>
    /// Group buttons are rebuilt first because RefreshGroupBtns may change m_curShowGroup, and even
    /// m_curShowType, which ShowTargetServerList then uses.
    /// </summary>
    private void RefreshPanelComponents()
    {
        RefreshGroupBtns(m_curShowType);
        ShowTargetServerList(m_curShowType, m_curShowGroup);
    }

    /// <summary>
    /// Tab clicks act only when the tab changes. Picking New never shows a New list here, because
    /// RefreshGroupBtns redirects NEW to the All tab.
    /// </summary>
    private void OnClick_ShowNewServer(GameObject go)
    {
        if (m_curShowType != ServerMainType.NEW)
        {
            m_curShowType = ServerMainType.NEW;
            RefreshPanelComponents();
        }
    }

    private void OnClick_ShowRecommandServer(GameObject go)
    {
        if (m_curShowType != ServerMainType.RECOMMEND)
        {
            m_curShowType = ServerMainType.RECOMMEND;
            RefreshPanelComponents();
        }
    }

    /// <summary>
    /// RefreshGroupBtns also calls this with null to redirect to All. When the tab is already ALL,
    /// the call does nothing.
    /// </summary>
    private void OnClick_ShowAllServer(GameObject go)
    {
        if (m_curShowType != ServerMainType.ALL)
        {
            m_curShowType = ServerMainType.ALL;
            RefreshPanelComponents();
        }
    }

    /// <summary>
    /// Reads the LSInfo that CreateServerListBtn stored on the entry and makes it the selection the
    /// login button uses. It also mirrors the IP on the developer label and turns the entry's
    /// toggle on.
    /// </summary>
    private void OnClick_ServerComponent(GameObject sender)
    {
        GameLauncher.ServerListLauncher.LSInfo clickedServerInfo = UICustomDataHolder.Get(sender).data as GameLauncher.ServerListLauncher.LSInfo;
        if (clickedServerInfo != null)
        {
            m_selectedserver = clickedServerInfo;
            if (m_selectedServerShow != null)
            {
                UILabel showLabel = m_selectedServerShow.GetComponent<UILabel>();
                if (showLabel != null)
                {
                    showLabel.text = m_selectedserver.ip;
                }
            }

            SetSelected(sender);
        }
    }

    /// <summary>
    /// Switches only the server list to the clicked group; group buttons are not rebuilt. Clicking
    /// the group already shown does nothing.
    /// </summary>
    private void OnClick_GroupedBtn(GameObject sender)
    {
        GroupBtnPassData tempGroupData = UICustomDataHolder.Get(sender).data as GroupBtnPassData;
        if (tempGroupData != null)
        {
            if (m_curShowGroup != tempGroupData.groupID)
            {
                m_curShowGroup = tempGroupData.groupID;
                ShowTargetServerList(m_curShowType, m_curShowGroup);
                SetSelected(sender);
            }
        }
    }

    /// <summary>
    /// Redraws the server entries of one group in one tab. Entries are created in tab order, but
    /// the grid then sorts them by name, largest release value first. A missing tab or group leaves
    /// the list empty, while the tab toggle and repositioning still run.
    /// </summary>
    private void ShowTargetServerList(ServerMainType serverType, int serverGruop)
    {
        if (m_groupedServerListComponentInfos != null && m_serverListNodeUIGrid != null && m_sampleGroupBtn != null)
        {
            // Old entries are moved to the garbage node before new ones are created.
            DoClearServerScrollNode();

            DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> targetServerInfo = null;
            if (m_groupedServerListComponentInfos.TryGetValue(serverType, out targetServerInfo) && targetServerInfo != null)
            {
                List<ServerListComponentInfo> matchedServerGroup = null;
                if (targetServerInfo.TryGetValue(serverGruop, out matchedServerGroup) && matchedServerGroup != null)
                {
                    for (int j = 0; j < matchedServerGroup.Count; j++)
                    {
                        ServerListComponentInfo info = matchedServerGroup[j];
                        if (info != null && info.info != null)
                        {
                            var serverComponent = CreateServerListBtn(info.info);
                            // Turns on the toggle of the entry that matches the current selection
                            // by IP and server ID.
                            AutoSetSelected(serverComponent, info.info);
                        }
                    }
                }
            }
            AutoSetSelected_ServerTypeBtn(serverType);

            RepositionScrollView_ServerList();
        }
    }

    /// <summary>
    /// Only the component info decides here. A null component, meaning the server is absent from
    /// the chunking, adds nothing.
    /// </summary>
    private void SetServerListGroupInfo_WrapFunc(ServerMainType serverType, GameLauncher.ServerListLauncher.LSInfo serverInfo, ServerListComponentInfo serverComponentInfo)
    {
        if (serverComponentInfo != null) // serverInfo不一定始终存在，判断条件随需求修改
        {
            SetServerListGroupInfo(serverType, serverComponentInfo);
        }
    }

    /// <summary>
    /// Files a server into a tab under the group GetGroupIDFromServer finds for it. The server is
    /// wrapped in a new ServerListComponentInfo whose optimisedGroup is left at 0.
    /// </summary>
    private void SetServerListGroupInfo(ServerMainType serverType, GameLauncher.ServerListLauncher.LSInfo serverInfo)
    {
        if (m_groupedServerListComponentInfos == null)
        {
            m_groupedServerListComponentInfos = new DictionaryOptimised_NewType<ServerMainType, DictionaryOptimised_NewType<int, List<ServerListComponentInfo>>>();
        }

        if (serverInfo != null)
        {
            DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> targetServerTypeGSInfo = null; 
            m_groupedServerListComponentInfos.LazyCheckValue(serverType, out targetServerTypeGSInfo);

            if (targetServerTypeGSInfo != null)
            {
                List<ServerListComponentInfo> targetGroup = null;
                int serverGruopID = GetGroupIDFromServer(serverInfo);
                targetServerTypeGSInfo.LazyCheckValue(serverGruopID, out targetGroup);

                ServerListComponentInfo newComponentInfo = new ServerListComponentInfo();
                newComponentInfo.info = serverInfo;
                targetGroup.Add(newComponentInfo);
            }
        }
    }

    /// <summary>
    /// Files an existing component info into a tab under its own optimisedGroup, so tabs reuse the
    /// whole-list group numbers. For example, a recommended server at position 12 lands in group 1
    /// of the Recommend tab even if it is that tab's only server.
    /// </summary>
    private void SetServerListGroupInfo(ServerMainType serverType, ServerListComponentInfo serverComponentInfo)
    {
        if (m_groupedServerListComponentInfos == null)
        {
            m_groupedServerListComponentInfos = new DictionaryOptimised_NewType<ServerMainType, DictionaryOptimised_NewType<int, List<ServerListComponentInfo>>>();
        }

        if (serverComponentInfo != null)
        {
            DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> targetServerTypeGSInfo = null;
            m_groupedServerListComponentInfos.LazyCheckValue(serverType, out targetServerTypeGSInfo);

            if (targetServerTypeGSInfo != null)
            {
                List<ServerListComponentInfo> targetGroup = null;
                int serverGruopID = serverComponentInfo.optimisedGroup;
                targetServerTypeGSInfo.LazyCheckValue(serverGruopID, out targetGroup);

                targetGroup.Add(serverComponentInfo);
            }
        }
    }

    /// <summary>
    /// Chunks m_loginServerList into groups of msr_groupMaxCount by position; a null or empty list
    /// gives null. With 20 servers, positions 0–8 get group 0, 9–17 group 1 and 18–19 group 2.
    /// </summary>
    private DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> CreateGroupedServerListInfo()
    {
        if (m_loginServerList != null && m_loginServerList.Count > 0)
        {
            DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> tempGroupedServerListComponentInfos = new DictionaryOptimised_NewType<int, List<ServerListComponentInfo>>();
            List<ServerListComponentInfo> targetGroup = null;
            // The counter is reset here and advanced only for non-null servers, so a null entry
            // takes no slot.
            m_groupCurCount = 0;
            for (int i = 0; i < m_loginServerList.Count; i++)
            {
                GameLauncher.ServerListLauncher.LSInfo info = m_loginServerList[i];
                if (info != null)
                {
                    int serverGruopID = m_groupCurCount / msr_groupMaxCount;

                    tempGroupedServerListComponentInfos.LazyCheckValue(serverGruopID, out targetGroup); 
                    if (targetGroup != null)
                    {
                        targetGroup.Add(new ServerListComponentInfo(info, serverGruopID));
                    }

                    m_groupCurCount++;
                }
            }
            return tempGroupedServerListComponentInfos;
        }
        return null;
    }

    /// <summary>
    /// Empties the server grid by handing each child to MoveGameObjectToGarbageNode.
    /// </summary>
    private void DoClearServerScrollNode()
    {
        if (m_serverListNodeUIGrid != null)
        {
            UIHelps.RemoveChildren(m_serverListNodeUIGrid.transform, MoveGameObjectToGarbageNode);
        }
    }

    /// <summary>
    /// Only reparents; the entry object is not destroyed here.
    /// </summary>
    private void MoveGameObjectToGarbageNode(Transform tagTran)
    {
        if (m_garbageNode != null && tagTran != null)
        {
            tagTran.parent = m_garbageNode;
        }
    }

    /// <summary>
    /// Rebuilds the group buttons for a tab and decides which group is shown and toggled.
    /// </summary>
    private void RefreshGroupBtns(ServerMainType curType)
    {
        // NEW is redirected to ALL. OnClick_ShowAllServer sets ALL and runs RefreshPanelComponents
        // again, and then the outer RefreshPanelComponents redraws the ALL list a second time. The
        // grid is cleared first, so entries are not doubled.
        if (curType == ServerMainType.NEW)
        {
            OnClick_ShowAllServer(null);
            return;
        }

        {
            if (m_groupedBtnDict == null)
            {
                m_groupedBtnDict = new DictionaryOptimised<int, GameObject>();
            }
            else
            {
                // Previous buttons are moved to the garbage node and destroyed before the
                // dictionary is emptied.
                m_groupedBtnDict.ForEach(action_MoveGameObjectToGarbageNode);
                m_groupedBtnDict.Clear();
            }

            if (m_groupedServerListComponentInfos != null && m_groupedBtnDict != null)
            {
                DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> tempGroups = null;
                if (m_groupedServerListComponentInfos.TryGetValue(curType, out tempGroups))
                {
                    // 显示Btns之前，需要把对应服务器一并加载进来，从而可以判断是否显示Group Btn
                    if (tempGroups != null && CheckIsExistTagGroupAndServer(tempGroups))
                    {
                        // Buttons are chosen in this order: the group holding the selected server,
                        // else the group already shown if this tab has it, else the highest group
                        // ID. Example: with tab groups {0, 2}, current group 1 and the selection
                        // not in the tab, the scan ends with group 2 toggled and m_curShowGroup
                        // set to 2.
                        tagGo = null;
                        if (m_selectedServerExist)
                        {
                            // This is the whole-list group number, which is also this tab's key
                            // because component infos keep their optimisedGroup.
                            m_curShowGroup = GetGroupIDFromServer(m_selectedserver);
                            m_groupedBtnDict.TryGetValue(m_curShowGroup, out tagGo);
                        }
                        else if (m_groupExist)
                        {
                            m_groupedBtnDict.TryGetValue(m_curShowGroup, out tagGo);
                        }
                        else
                        {
                            // Reset to -1 so that any group ID, including 0, beats the starting
                            // value in action_GetMaxGroupID.
                            tempGroupID = -1;
                            m_groupedBtnDict.ForEach(action_GetMaxGroupID);
                        }
                        SetSelected(tagGo);
                    }
                }
                else
                {
                    // A Recommend tab with no servers falls through to All. An absent ALL tab just
                    // leaves no group buttons.
                    if (curType == ServerMainType.NEW || curType == ServerMainType.RECOMMEND)
                    {
                        OnClick_ShowAllServer(null);
                        return;
                    }
                }

                RepositionScrollView_GroupBtn();
            }
        }
    }

    /// <summary>
    /// Looks the server up by IP and server ID in tempServerComponentInfos. A server not found
    /// there, or a null server, yields group 0.
    /// </summary>
    private int GetGroupIDFromServer(GameLauncher.ServerListLauncher.LSInfo serverInfo)
    {
        int groupID = 0;

        if (RefTagServerGroupIDByData(tempServerComponentInfos, serverInfo, out groupID))
        {
            return groupID;
        }

        return groupID;
    }

    /// <summary>
    /// 弃用
    /// </summary>
    private int GetGroupIDFromServerID(int serverID)
    {
        // Example: serverID 37 gives group 3 with a group range of 10; negative IDs give 0.
        if (serverID >= 0)
        {
            return serverID / m_serverList_groupRange;
        }
        return 0;
    }

    /// <summary>
    /// 弃用
    /// </summary>
    private bool GetGroupRange(int groupID, out int startIndex, out int endIndex)
    {
        // Example: group 2 covers 20 to 29 inclusive. A negative group returns false with both
        // bounds set to 0.
        if (groupID >= 0)
        {
            startIndex = (groupID * m_serverList_groupRange);
            endIndex = ((groupID + 1) * m_serverList_groupRange - 1);
            return true;
        }

        startIndex = 0;
        endIndex = 0;
        return false;
    }

    /// <summary>
    /// Group labels are one-based: for group 0, the number 1 is substituted into the localized
    /// format string.
    /// </summary>
    private string GetGroupServerRangeShowStr(int groupID)
    {
        return string.Format(Locale.TextManager.GetText_S(TextDef.Login_ServerSelect_GroupRangeStr), (groupID + 1).ToString());
    }

    /// <summary>
    /// Clones the hidden sample under the group grid and names it by group ID, so
    /// ServerListSortByNameNum orders the buttons with the highest group first.
    /// </summary>
    private GameObject CreateSampleGroupBtn(int groupID, UIEventListener.VoidDelegate clickFunc)
    {
        if (m_sampleGroupBtn != null && m_serverGroupNodeUIGrid != null)
        {
            GameObject groupBtn = NGUITools.AddChild(m_serverGroupNodeUIGrid.gameObject, m_sampleGroupBtn);

            if (groupBtn != null)
            {
                groupBtn.SetActive(true);
                groupBtn.name = groupID.ToString();

                string groupLabelStr = GetGroupServerRangeShowStr(groupID);
                UILabel label = UIHelps.GetComponentInChild<UILabel>(groupBtn, "Label");
                if (label != null)
                {
                    label.text = ServerStrings.ParseNotice(groupLabelStr);
                }

                // Clears any click handler already on the clone before clickFunc is attached.
                UIEventListener.Get(groupBtn).onClick = null;
                if (clickFunc != null)
                {
                    UIHelps.SetUIEventVoidDelegate(groupBtn, clickFunc);
                }

                return groupBtn;
            }
        }
        return null;
    }

    /// <summary>
    /// Instantiates one server entry under the server grid from the cached prefab. Returns null
    /// when the grid or the cache is missing.
    /// </summary>
    private GameObject CreateServerListBtn(GameLauncher.ServerListLauncher.LSInfo serverInfo)
    {
        if (m_serverListNodeUIGrid != null && m_cacheServerComponent != null)
        {
            GameObject go = NGUITools.AddChild(m_serverListNodeUIGrid.gameObject, m_cacheServerComponent.GetCacheData());
            if (go != null)
            {
                // Named by release value so the grid's custom sort lays entries out with the
                // larger release value first.
                go.name = serverInfo.releaseData.ToString();

                UIDragScrollView scrollview = go.RequireComponent<UIDragScrollView>();
                if (scrollview != null)
                {
                    scrollview.scrollView = m_serverListNodeUIScrollView;
                }

                // state
                UILabel label = go.transform.FindChild("serverName_Label").GetComponent<UILabel>();
                if (label != null)
                {
                    label.text = ServerStrings.ParseNotice(serverInfo.name);
                }

                // The toggle starts off; AutoSetSelected or a click turns it on.
                UIToggle toggle = go.RequireComponent<UIToggle>();
                if (toggle != null)
                {
                    toggle.value = false;
                }

                GameObject state_mark = go.transform.FindChild("state_mark").gameObject;
                if (state_mark != null)
                {
                    // Sprites take precedence in this order. Close is the default; Hot applies for
                    // NO_CENSOR, HOT, RECARITY or NEISHEN; New overrides Hot; MAINTAIN or
                    // QAVISIBLE overrides both. So HOT with NEW shows New, and NEW with MAINTAIN
                    // shows Close.
                    string loginUI_State_Res = ms_loginUI_Sever_Close;

                    string[] state = serverInfo.status.Trim().Split(',');
                    List<int> states = new List<int>();
                    for (int i = 0; i < state.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(state[i]))
                        {
                            states.Add(Convert.ToInt32(state[i]));
                        }
                    }

                    loginUI_State_Res = ms_loginUI_Sever_Close;
                    if (states.Contains((int)LoginServerState.LS_STATUS_NO_CENSOR)
                        || states.Contains((int)LoginServerState.LS_STATUS_HOT)
                        || states.Contains((int)LoginServerState.LS_STATUS_RECARITY)
                        || states.Contains((int)LoginServerState.LS_STATUS_NEISHEN))
                    {
                        loginUI_State_Res = ms_loginUI_Sever_Hot;
                    }

                    if (states.Contains((int)LoginServerState.LS_STATUS_NEW))
                    {
                        loginUI_State_Res = ms_loginUI_Sever_New;
                    }

                    if (states.Contains((int)LoginServerState.LS_STATUS_MAINTAIN) || states.Contains((int)LoginServerState.LS_STATUS_QAVISIBLE))
                    {
                        loginUI_State_Res = ms_loginUI_Sever_Close;
                    }

                    if (state_mark != null)
                    {
                        UISprite sprite = state_mark.RequireComponent<UISprite>();
                        if (sprite != null)
                        {
                            UIResourPath.SetAllSprite(ResourceType.Login, sprite, loginUI_State_Res);
                        }
                    }
                }

                // The LSInfo stored here is what OnClick_ServerComponent reads back on click.
                UICustomDataHolder.Get(go).data = serverInfo;
                UIEventListener.Get(go).onClick = null;
                UIHelps.SetUIEventVoidDelegate(go, OnClick_ServerComponent);

                return go;
            }
        }

        return null;
    }
    #endregion

    #region LS Init Server List (serverGroup etc)
    /// <summary>
    /// Builds the tab tables for a list and picks the initial selection, then unmasks and draws the
    /// panel.
    /// </summary>
    public void InitGameServerList(List<GameLauncher.ServerListLauncher.LSInfo> loginServerList)
    {
        if (loginServerList != null)
        {
            DoClearServerScrollNode();

            // get last selected ls;
            string storedCurrentLSIP = PlayerSetting.GetPlayerSettings_str(GamePlayerSettings.Player_string_LastLoginLSIP);
            string storedCurrentLSID = PlayerSetting.GetPlayerSettings_str(GamePlayerSettings.Player_string_LastLoginLSID);

            GameLauncher.ServerListLauncher.LSInfo tempLSInfo = null;
            ServerListComponentInfo tempGroupInfo = null;

            // Group numbers are computed from m_loginServerList, not from the argument. A server
            // that appears only in the argument has no component info and is left out of every
            // tab.
            tempServerComponentInfos = CreateGroupedServerListInfo();
            // The tabs are filled afresh on every build, so a list assigned again is not added twice.
            m_groupedServerListComponentInfos = null;

            // 根据存储在本地的上次进入游戏的Server信息查找目标Server进行首选推荐
            for (int i = 0, length = loginServerList.Count; i < length; i++)
            {
                // Without a stored IP and ID there is nothing to match, so this pass ends at once.
                if (string.IsNullOrEmpty(storedCurrentLSIP) || string.IsNullOrEmpty(storedCurrentLSID))
                {
                    break;
                }

                GameLauncher.ServerListLauncher.LSInfo tempCurInfo = loginServerList[i];

                if (tempCurInfo != null && !string.IsNullOrEmpty(tempCurInfo.status)
                    && tempCurInfo.ip == storedCurrentLSIP
                    && tempCurInfo.serverid == storedCurrentLSID)
                {
                    string[] statesCurInfo = tempCurInfo.status.Trim().Split(',');
                    List<int> statesList = new List<int>();
                    for (int j = 0; j < statesCurInfo.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(statesCurInfo[j]))
                        {
                            statesList.Add(Convert.ToInt32(statesCurInfo[j]));
                        }
                    }

                    // 为维护中且未开宣服服务器预备
                    if (tempCurInfo != null && !statesList.Contains((int)LoginServerState.LS_STATUS_MAINTAINING))
                    {
                        // The stored server becomes both m_lastSelectedLS and the selection, and
                        // is the first entry put in the Recommend tab. A stored server carrying
                        // MAINTAINING is passed over here.
                        m_curShowType = ServerMainType.RECOMMEND;
                        m_curShowGroup = GetGroupIDFromServer(tempCurInfo);

                        m_lastSelectedLS = tempCurInfo;
                        m_selectedserver = tempCurInfo;

                        RefSetCurrentLSInfo(tempCurInfo, tempServerComponentInfos, out tempLSInfo, out tempGroupInfo);
                        SetServerListGroupInfo_WrapFunc(ServerMainType.RECOMMEND, tempLSInfo, tempGroupInfo);
                        break;
                    }
                }
            }


            // 以下对应各种策略展示操作，才用if分支，简化上面的操作
            bool isFinded = false;

            // 首先配置推荐服务器
            for (int ii = 0, length = loginServerList.Count; ii < length; ii++)
            {
                GameLauncher.ServerListLauncher.LSInfo tempCurInfo = loginServerList[ii];

                if (tempCurInfo == null || string.IsNullOrEmpty(tempCurInfo.status))
                {
                    continue;
                }

                string[] statesCurInfo = tempCurInfo.status.Trim().Split(',');
                List<int> statesList = new List<int>();
                for (int j = 0; j < statesCurInfo.Length; j++)
                {
                    if (!string.IsNullOrEmpty(statesCurInfo[j]))
                    {
                        statesList.Add(Convert.ToInt32(statesCurInfo[j]));
                    }
                }

                // 推荐
                if (!EqualServer(m_lastSelectedLS, tempCurInfo)
                    && statesList.Contains((int)LoginServerState.LS_STATUS_RECARITY)
                    && !statesList.Contains((int)LoginServerState.LS_STATUS_MAINTAINING))
                {
                    // With no stored server, the first recommended server in list order becomes
                    // the selection, and isFinded stops later ones and the All pass from replacing
                    // it. The EqualServer test keeps the stored server, already added above, from
                    // being added twice.
                    if (m_lastSelectedLS == null && !isFinded)
                    {
                        m_curShowType = ServerMainType.RECOMMEND;
                        m_curShowGroup = GetGroupIDFromServer(tempCurInfo);

                        m_selectedserver = tempCurInfo;
                        isFinded = true;
                    }

                    RefSetCurrentLSInfo(tempCurInfo, tempServerComponentInfos, out tempLSInfo, out tempGroupInfo);
                    SetServerListGroupInfo_WrapFunc(ServerMainType.RECOMMEND, tempLSInfo, tempGroupInfo);
                }

                // 新开
                if (statesList.Contains((int)LoginServerState.LS_STATUS_NEW) && !statesList.Contains((int)LoginServerState.LS_STATUS_MAINTAINING))
                {
                    // The New tab takes every server with NEW and without MAINTAINING, whether or
                    // not it is also recommended.
                    RefSetCurrentLSInfo(tempCurInfo, tempServerComponentInfos, out tempLSInfo, out tempGroupInfo);
                    SetServerListGroupInfo_WrapFunc(ServerMainType.NEW, tempLSInfo, tempGroupInfo);
                }
            }
         
            // 都没有，配置全部服务器
            for (int i = 0, length = loginServerList.Count; i < length; i++)
            {
                GameLauncher.ServerListLauncher.LSInfo tempCurInfo = loginServerList[i];
                
                if (tempCurInfo == null || string.IsNullOrEmpty(tempCurInfo.status))
                {
                    continue;
                }

                string[] statesCurInfo = tempCurInfo.status.Trim().Split(',');
                List<int> statesList = new List<int>();
                for (int j = 0; j < statesCurInfo.Length; j++)
                {
                    if (!string.IsNullOrEmpty(statesCurInfo[j]))
                    {
                        statesList.Add(Convert.ToInt32(statesCurInfo[j]));
                    }
                }

                // The All tab takes every server with at least one status code and no MAINTAINING.
                if (statesList.Count > 0 && !statesList.Contains((int)LoginServerState.LS_STATUS_MAINTAINING))
                {
                    // isFinded is not set in this loop, so each qualifying server overwrites the
                    // previous one. The last qualifying server in list order ends up selected.
                    if (m_lastSelectedLS == null && !isFinded)
                    {
                        m_curShowType = ServerMainType.ALL;
                        m_curShowGroup = GetGroupIDFromServer(tempCurInfo);

                        m_selectedserver = tempCurInfo;
                    }
                    RefSetCurrentLSInfo(tempCurInfo, tempServerComponentInfos, out tempLSInfo, out tempGroupInfo);
                    SetServerListGroupInfo_WrapFunc(ServerMainType.ALL, tempLSInfo, tempGroupInfo);
                }
            }
        }

        // These steps run even when the argument is null, so the panel still unmasks and redraws
        // from whatever tables it already holds.
        m_inited = true;
        PanelTool.UN_MaskPanel();

        RefreshPanelComponents();
    }
    /// <summary>
    /// Only the component info is looked up; slotLSInfo is always set to null.
    /// </summary>
    private void RefSetCurrentLSInfo(GameLauncher.ServerListLauncher.LSInfo tempLSInfo, DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> tempGroupInfo, out GameLauncher.ServerListLauncher.LSInfo slotLSInfo, out ServerListComponentInfo slotGroupInfo)
    {
        slotGroupInfo = FindTagServerGroupID(tempGroupInfo, tempLSInfo);

        slotLSInfo = null;
    }
    #endregion

    /// <summary>
    /// 根据传入的参数和选中的服务器，自动选中toggle
    /// </summary>
    /// <param name="sender">目标server button</param>
    /// <param name="curInfo">目标server信息</param>
    private bool AutoSetSelected(GameObject sender, GameLauncher.ServerListLauncher.LSInfo curInfo)
    {
        // Matching uses IP and server ID through EqualServer, so a separate LSInfo object for the
        // same server still counts as selected.
        if (curInfo != null && m_selectedserver != null)
        {
            // 唯一性判定机制写入
            if (EqualServer(curInfo, m_selectedserver))
            {
                SetSelected(sender);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Turns the object's UIToggle on. A null object, or one without a toggle, is ignored.
    /// </summary>
    private void SetSelected(GameObject selectBen)
    {
        if (selectBen != null)
        {
            UIToggle toggle = selectBen.GetComponent<UIToggle>();
            if (toggle != null)
            {
                toggle.value = true;
            }
        }
    }

    /// <summary>
    /// DEFAULT has no case, so no tab button is toggled for it.
    /// </summary>
    private void AutoSetSelected_ServerTypeBtn(ServerMainType serverType)
    {
        switch (serverType)
        {
            case ServerMainType.NEW:
                SetSelected(m_new_serverBtn);
                break;

            case ServerMainType.RECOMMEND:
                SetSelected(m_recommend_serverBtn);
                break;

            case ServerMainType.ALL:
                SetSelected(m_more_serverBtn);
                break;
        }
    }

    /// <summary>
    /// Forces the grid to lay out its new children now, then scrolls the view back to its start.
    /// </summary>
    private void RepositionScrollView_ServerList()
    {
        if (m_serverListNodeUIGrid != null)
        {
            m_serverListNodeUIGrid.repositionNow = true;
            m_serverListNodeUIGrid.Reposition();
        }
        if (m_serverListNodeUIScrollView != null)
        {
            m_serverListNodeUIScrollView.ResetPosition();
        }
    }

    private void RepositionScrollView_GroupBtn()
    {
        if (m_serverGroupNodeUIGrid != null)
        {
            m_serverGroupNodeUIGrid.repositionNow = true;
            m_serverGroupNodeUIGrid.Reposition();
        }
        if (m_serverGroupNodeUIScrollView != null)
        {
            m_serverGroupNodeUIScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Per-group callback for CheckIsExistTagGroupAndServer, built once on first use and reused.
    /// For each group it adds a button to m_groupedBtnDict and sets m_groupExist when the group is
    /// the one shown. It sets m_selectedServerExist when the group holds the selected server.
    /// </summary>
    private Action<int, List<ServerListComponentInfo>> action_CreateSampleGroupBtn
    {
        get
        {
            if (_action_CreateSampleGroupBtn == null)
            {
                _action_CreateSampleGroupBtn = (_groupID, _item) =>
                {
                    GameObject go = CreateSampleGroupBtn(_groupID, OnClick_GroupedBtn);
                    if (go != null)
                    {
                        GroupBtnPassData tempPassData = new GroupBtnPassData();
                        tempPassData.groupID = _groupID;

                        UICustomDataHolder.Get(go).data = tempPassData;

                        m_groupedBtnDict.Add(_groupID, go);
                    }

                    // m_groupExist is set even if the button could not be created.
                    if (m_curShowGroup == _groupID)
                    {
                        m_groupExist = true;
                    }

                    if (!m_selectedServerExist && m_selectedserver != null && _item != null)
                    {
                        for (int j = 0; j < _item.Count; j++)
                        {
                            ServerListComponentInfo info = _item[j];
                            if (info != null && info.info != null && EqualServer(info.info, m_selectedserver))
                            {
                                m_selectedServerExist = true;
                                break;
                            }
                        }
                    }
                };
            }
            return _action_CreateSampleGroupBtn;
        }
    }
    /// <summary>
    /// Resets both flags before scanning, so they describe only this tab. Returns true whenever the
    /// groups are non-null, even if they are empty.
    /// </summary>
    private bool CheckIsExistTagGroupAndServer(DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> tempGroups)
    {
        if (tempGroups != null)
        {
            m_groupExist = false;
            m_selectedServerExist = false;

            tempGroups.ForEach(action_CreateSampleGroupBtn);

            return true;
        }
        return false;
    }

    /// <summary>
    /// The search is passed through the fields findInfo and finded, which the cached lambda reads
    /// and writes. The result is the component info whose server matches info by server ID and IP,
    /// or null.
    /// </summary>
    private ServerListComponentInfo FindTagServerGroupID(DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> tempGroups, GameLauncher.ServerListLauncher.LSInfo info)
    {
        finded = null;
        findInfo = info;

        if (tempGroups != null && info != null)
        {
            tempGroups.ForEach(func_FindTagServerGroupID);
        }
        return finded;
    }

    private bool RefTagServerGroupIDByData(DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> tempGroups, GameLauncher.ServerListLauncher.LSInfo info, out int groupID)
    {
        // The search runs over tempServerComponentInfos. On no match, groupID is 0 and false is
        // returned.
        ServerListComponentInfo finded = FindTagServerGroupID(tempServerComponentInfos, info);
        if (finded != null)
        {
            groupID = finded.optimisedGroup;
            return true;
        }

        groupID = 0;
        return false;
    }

    /// <summary>
    /// Two records are the same server when IP and server ID both match as strings; null on either
    /// side counts as different.
    /// </summary>
    private bool EqualServer(GameLauncher.ServerListLauncher.LSInfo lInfo, GameLauncher.ServerListLauncher.LSInfo rInfo)
    {
        if (lInfo != null && rInfo != null)
        {
            if (lInfo.ip == rInfo.ip
                && lInfo.serverid == rInfo.serverid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Orders by server ID parsed as int, larger first. IDs that fail to parse compare as equal.
    /// </summary>
    private int SortLSByID(GameLauncher.ServerListLauncher.LSInfo lInfo, GameLauncher.ServerListLauncher.LSInfo rInfo)
    {
        if (lInfo != null && rInfo != null)
        {
            int lID = 0;
            int rID = 0;
            if (int.TryParse(lInfo.serverid, out lID) && int.TryParse(rInfo.serverid, out rID))
            {
                if (lID > rID)
                {
                    return -1;
                }
                else if (lID < rID)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Ascending by releaseData, so the list setter puts smaller release values first; nulls
    /// compare as equal.
    /// </summary>
    private int SortLSByData(GameLauncher.ServerListLauncher.LSInfo lInfo, GameLauncher.ServerListLauncher.LSInfo rInfo)
    {
        if (lInfo != null && rInfo != null)
        {
            if (lInfo.releaseData > rInfo.releaseData)
            {
                return 1;
            }
            else if (lInfo.releaseData < rInfo.releaseData)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Match lambda for FindTagServerGroupID, built once and reused. It stores a hit in finded and
    /// returns true for it, and returns false for a group with no match.
    /// </summary>
    private Func<int, List<ServerListComponentInfo>, bool> func_FindTagServerGroupID
    {
        get
        {
            if (_func_FindTagServerGroupID == null)
            {
                _func_FindTagServerGroupID = (_groupID, _componentList) =>
                {
                    if (_componentList != null)
                    {
                        for (int i = 0; i < _componentList.Count; i++)
                        {
                            ServerListComponentInfo info = _componentList[i];
                            if (info != null && info.info != null
                                && info.info.serverid == findInfo.serverid
                                && info.info.ip == findInfo.ip)
                            {
                                finded = info;
                                return true;
                            }
                        }
                    }
                    return false;
                };
            }
            return _func_FindTagServerGroupID;
        }
    }

    /// <summary>
    /// Reparents each group button to the garbage node and then destroys it.
    /// </summary>
    private Action<int, GameObject> action_MoveGameObjectToGarbageNode
    {
        get
        {
            if (_action_MoveGameObjectToGarbageNode == null)
            {
                _action_MoveGameObjectToGarbageNode = (_groupID, _btnOgj) =>
                {
                    if (_btnOgj != null)
                    {
						MoveGameObjectToGarbageNode(_btnOgj.transform);
						GameObject.Destroy(_btnOgj);
                    }
                };
            }
            return _action_MoveGameObjectToGarbageNode;
        }
    }
    /// <summary>
    /// Keeps the button of the largest group ID seen, starting from tempGroupID, and makes that
    /// group the shown one. Groups without a button are skipped.
    /// </summary>
    private Action<int, GameObject> action_GetMaxGroupID
    {
        get
        {
            if (_action_GetMaxGroupID == null)
            {
                _action_GetMaxGroupID = (_groupID, _groupBtnObj) =>
                {
                    if (_groupBtnObj != null)
                    {
                        if (_groupID > tempGroupID)
                        {
                            tempGroupID = Mathf.Max(tempGroupID, _groupID);
                            tagGo = _groupBtnObj;
                            m_curShowGroup = tempGroupID;
                        }
                    }
                };
            }
            return _action_GetMaxGroupID;
        }
    }
    #endregion

    #region Fields
    /// <summary>
    /// Server matched from the stored settings. While it is set, the recommendation and All passes
    /// do not replace the selection.
    /// </summary>
    GameLauncher.ServerListLauncher.LSInfo m_lastSelectedLS = null;
    /// <summary>
    /// Group shown in the current tab; set by builds, group clicks and RefreshGroupBtns.
    /// </summary>
    private int m_curShowGroup = 0;
    /// <summary>
    /// Running count of non-null servers during chunking.
    /// </summary>
    private int m_groupCurCount = 0;
    /// <summary>
    /// Scratch maximum for action_GetMaxGroupID; reset to -1 before each scan.
    /// </summary>
    private int tempGroupID = -1;

    /// <summary>
    /// Maps group ID to button for the current tab only; emptied on every RefreshGroupBtns.
    /// </summary>
    private DictionaryOptimised<int, GameObject> m_groupedBtnDict = new DictionaryOptimised<int, GameObject>();
    /// <summary>
    /// Maps tab to group ID to entries. Rebuilt by InitGameServerList and read by RefreshGroupBtns
    /// and ShowTargetServerList.
    /// </summary>
    private DictionaryOptimised_NewType<ServerMainType, DictionaryOptimised_NewType<int, List<ServerListComponentInfo>>> m_groupedServerListComponentInfos;

    /// <summary>
    /// Whole-list chunking from CreateGroupedServerListInfo; the lookup table for every server's
    /// group number.
    /// </summary>
    private DictionaryOptimised_NewType<int, List<ServerListComponentInfo>> tempServerComponentInfos;
    #endregion

    #region Temp
    /// <summary>
    /// Outputs of action_CreateSampleGroupBtn for the current RefreshGroupBtns call.
    /// </summary>
    bool m_groupExist = false;
    bool m_selectedServerExist = false;
    Action<int, List<ServerListComponentInfo>> _action_CreateSampleGroupBtn = null;

    /// <summary>
    /// Output and input of func_FindTagServerGroupID. They make FindTagServerGroupID depend on
    /// shared state, so lookups must not overlap.
    /// </summary>
    ServerListComponentInfo finded = null;
    GameLauncher.ServerListLauncher.LSInfo findInfo = null;

    /// <summary>
    /// Group button that RefreshGroupBtns chooses to receive the toggle; it may stay null.
    /// </summary>
    GameObject tagGo;

    Func<int, List<ServerListComponentInfo>, bool> _func_FindTagServerGroupID = null;

    Action<int, GameObject> _action_MoveGameObjectToGarbageNode = null;

    Action<int, GameObject> _action_GetMaxGroupID = null;
    #endregion
}
