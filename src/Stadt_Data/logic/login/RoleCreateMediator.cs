/*
 * Lets the player name a role and send a create-role request for the current server. FirstOpen
 * fills two name pools from the random-name config. Each Open clears the input and fills it with a
 * random name built from one entry of each pool. Edits are cut back whenever the weighted length
 * passes the limit. The create button sends the trimmed name with user, server, channel and
 * resource-version data over the socket.
 */
using System.Collections.Generic;

/// <summary>
/// 创建角色 所选区服没有角色时由LoginMediator.ConnectGameSuccess打开
/// 输入(或随机)角色名 发送创建角色 创建成功后PlayerCreateReceive进入游戏 RoleEntry关闭本界面
/// </summary>
public class RoleCreateMediator : BaseMediator
{
    //角色名长度(汉字算2)
    private const int MAX_NAME_LENGTH = 12;
    //默认头像
    private const int DEFAULT_IMAGE_ID = 1;

    private CInput input_name;
    private CButton btn_random_name;
    private CButton btn_create;

    /// <summary>
    /// Filled in FirstOpen; RandomName joins one first name with one male name.
    /// </summary>
    private List<string> firstName = new List<string>();
    private List<string> maleName = new List<string>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/role/panel_role_create");
    }

    protected override void GetCom()
    {
        input_name = panel.GetCom("(Input)input_name") as CInput;
        btn_random_name = panel.GetCom("(Button)btn_random_name") as CButton;
        btn_create = panel.GetCom("(Button)btn_create") as CButton;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.RoleCreateMediator);
        btn_random_name.SetClickDelegate(RandomName);
        btn_create.SetClickDelegate(CreateBtnClick);
        input_name.SetChange(OnInputChange);
    }

    protected override void FirstOpen()
    {
        firstName.Clear();
        maleName.Clear();
        foreach (var vo in ConfigManager.Ins.GetList<RandomNameConfigVo>())
        {
            // A "0" in a column adds nothing to that column's pool, so rows can fill only one
            // pool.
            if (!vo.firstname.Equals("0"))
            {
                firstName.Add(vo.firstname);
            }
            if (!vo.male.Equals("0"))
            {
                maleName.Add(vo.male);
            }
        }
    }

    public override void Open()
    {
        base.Open();
        input_name.Text = string.Empty;
        RandomName();
    }

    private void RandomName(CButton source = null)
    {
        // If either pool is empty, the input keeps its current text, which is empty right after
        // Open.
        if (firstName.Count > 0 && maleName.Count > 0)
        {
            input_name.Text = firstName[RandomUtil.RandomInt(firstName.Count)] + maleName[RandomUtil.RandomInt(maleName.Count)];
        }
    }

    private void CreateBtnClick(CButton source)
    {
        // A null or all-whitespace input counts as empty: only a tip is shown and nothing is sent.
        string name = input_name.Text == null ? string.Empty : input_name.Text.Trim();
        if (name == string.Empty)
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(87));
            return;
        }
        ServerMessageVo server = RoleData.Ins.GetCurServer();
        PlayerCreateSendVo vo = new PlayerCreateSendVo();
        vo.userid = LoginData.Ins.GetCurUser().userid;
        vo.serverId = server.serverId;
        vo.serverIndex = server.serverIndex;
        vo.serverAreaId = server.serverAreaId;
        vo.imageId = DEFAULT_IMAGE_ID;
        vo.rolename = name;
        vo.channel = Game.Ins.GetChannelInt();
        vo.subChannel = Game.Ins.sub.ToString();
        vo.resVersion = StartData.Ins.appInfoMessageVo.resVersion;
        NetManager.Ins.SendSocket(vo);
    }

    //超长截断 汉字算两个字符
    private void OnInputChange()
    {
        string text = input_name.Text;
        int length = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            // Chars from U+4E00 to U+9FBB weigh 2 and all others weigh 1. With a limit of 12, six
            // such chars total 12 and stay. A seventh brings the total to 14, so the text is cut
            // to Substring(0, 6), dropping that char and everything after it.
            length += (c >= 0x4E00 && c <= 0x9FBB) ? 2 : 1;
            if (length > MAX_NAME_LENGTH)
            {
                input_name.Text = text.Substring(0, i);
                break;
            }
        }
    }
}
