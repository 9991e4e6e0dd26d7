/*
 * Fills one row of a paged ranking list from a RankMessageVo. GetCom binds the child widgets by
 * their typed names, and Init hooks up the look button. RankActivityMediator.UpdateRankUI calls
 * RefreshUI once per row; it shows or hides the row, marks the player's own row, draws the place
 * as an icon or a number, and picks the name, faction, value and office columns by ranking type.
 * The last message shown is kept so the look button can ask for that player's details.
 */
using UnityEngine;

/// <summary>
/// 排行榜单个组件显示控制
/// </summary>
public class ComponetRankView : BaseComponentView
{
    /// <summary>
    /// Background highlight, shown on the row whose rank equals the current player's rank.
    /// </summary>
    public CSprite sp_icon_bg;
    /// <summary>
    /// 排名图标
    /// </summary>
    public CSprite sp_index_icon;
    /// <summary>
    /// 排名文本
    /// </summary>
    public CLabel lbl_index;
    /// <summary>
    /// 名字文本
    /// </summary>
    public CLabel lbl_name;
    /// <summary>
    /// 国家图标
    /// </summary>
    public CSprite sp_nation_icon;
    /// <summary>
    /// 国家名字
    /// </summary>
    public CLabel lbl_nation_name;
    /// <summary>
    /// 等级
    /// </summary>
    public CLabel lbl_level;
    /// <summary>
    /// 查看按钮
    /// </summary>
    public CButton btn_look;
    /// <summary>
    /// 职位
    /// </summary>
    public CLabel lbl_office;

    /// <summary>
    /// Set by RefreshUI from a non-null message and null until then, so the look button does
    /// nothing before the row is first filled; hiding the row does not clear it.
    /// </summary>
    private RankMessageVo curRankMessageVo;

    /// <summary>
    /// Each widget is looked up under the panel by its prefixed name, such as "(Label)lbl_name"; a
    /// missing name or another widget type leaves the field null through the as cast.
    /// </summary>
    protected override void GetCom()
    {
        sp_icon_bg = panel.GetCom("(Sprite)sp_icon_bg") as CSprite;
        sp_index_icon = panel.GetCom("(Sprite)sp_index_icon") as CSprite;
        lbl_index = panel.GetCom("(Label)lbl_index") as CLabel;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        sp_nation_icon = panel.GetCom("(Sprite)sp_nation_icon") as CSprite;
        lbl_nation_name = panel.GetCom("(Label)lbl_nation_name") as CLabel;
        lbl_level = panel.GetCom("(Label)lbl_level") as CLabel;
        btn_look = panel.GetCom("(Button)btn_look") as CButton;
        lbl_office = panel.GetCom("(Label)lbl_office") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // The handler reads curRankMessageVo at click time, so one delegate serves every message
        // this row shows later.
        btn_look.SetClickDelegate(BtnClickLook);
    }

    public override void InitFontSettingKorea()
    {
        lbl_index.FontSize = 18;
        lbl_name.FontSize = 18;
        lbl_nation_name.FontSize = 18;
        lbl_level.FontSize = 18;
        lbl_office.FontSize = 18;
    }
    private void BtnClickLook(CButton resource)
    {
        if (curRankMessageVo != null)
        {
            // Asks RoleData for the ranked player's details by roleid, passing 0 as the second
            // argument.
            RoleData.Ins.SendGetRoleDetail(curRankMessageVo.roleid, 0);
        }
    }

    public void RefreshUI(bool isShow, RankMessageVo messageVo, RankTagType type)
    {
        // A hidden row keeps its old widget contents and stored message.
        if (!isShow)//不显示处理
        {
            go.SetActive(false);
            return;
        }
        // With isShow true but a null message, the row is left exactly as it was, visible or not.
        if(messageVo!=null)
        {
            go.SetActive(true);
            curRankMessageVo = messageVo;
            // If no ranking meta data has arrived yet, the highlight keeps its previous state;
            // both ranks are 0-based, so rank 0 matches myRank 0 for first place.
            if(RankData.Ins.curRankVo!=null)
            {
                if(messageVo.rank==RankData.Ins.curRankVo.myRank)
                {
                    sp_icon_bg.SetActive(true);
                }
                else
                {
                    sp_icon_bg.SetActive(false);
                }
            }

            // Places 0, 1 and 2 swap the number label for a sprite; every other place shows the
            // 1-based number, e.g. rank 5 is shown as "6".
            if(messageVo.rank==0)//第一个排名
            {
                sp_index_icon.SetActive(true);
                lbl_index.SetActive(false);
                sp_index_icon.SetSpriteName("word_ph_0001_01");
            }
            else if (messageVo.rank == 1)//第二个排名
            {
                sp_index_icon.SetActive(true);
                lbl_index.SetActive(false);
                sp_index_icon.SetSpriteName("word_ph_0002_01");
            }
            else if (messageVo.rank == 2)//第三个排名
            {
                sp_index_icon.SetActive(true);
                lbl_index.SetActive(false);
                sp_index_icon.SetSpriteName("word_ph_0003_01");
            }
            else//其他排名
            {
                sp_index_icon.SetActive(false);
                lbl_index.SetActive(true);
                lbl_index.Text = (messageVo.rank + 1).ToString();
            }
            go.SetActive(true);
            lbl_name.Text = messageVo.name;
            // Leader fighting power is the default value column and stays for GeneralMilitalyType;
            // the other branch replaces it for each type it lists, except UnifyStateType when the
            // task config is missing.
            lbl_level.Text = messageVo.leaderfp.ToString();
            if(type== RankTagType.GeneralMilitalyType)
            {
                // The general ranking describes the leader config entry messageVo.leaderid: office
                // from its job, faction icon from its quality, faction name from its name.
                LeaderConfigVo leaderConfigVo= ConfigManager.Ins.Get<LeaderConfigVo>(messageVo.leaderid);
                if(leaderConfigVo!=null)
                {
                    // Jobs 1 to 5 map to text ids 149 to 153; any other job leaves lbl_office with
                    // its earlier text.
                    if(leaderConfigVo.job==1)
                    {
                        lbl_office.Text = Language.GetTextByLanguageId(149);
                    }
                    else if(leaderConfigVo.job==2)
                    {
                        lbl_office.Text = Language.GetTextByLanguageId(150);
                    }
                    else if(leaderConfigVo.job==3)
                    {
                        lbl_office.Text = Language.GetTextByLanguageId(151);
                    }
                    else if(leaderConfigVo.job==4)
                    {
                        lbl_office.Text = Language.GetTextByLanguageId(152);
                    }
                    else if(leaderConfigVo.job==5)
                    {
                        lbl_office.Text = Language.GetTextByLanguageId(153);
                    }
                    // The icon is sized 140 by 32 here; qualities 1 to 6 pick ui_ph_0003_01 to
                    // ui_ph_0003_06, and any other quality keeps the previous sprite.
                    sp_nation_icon.Size = new Vector2(140, 32);
                    if(leaderConfigVo.quality==1)
                    {
                        sp_nation_icon.SetSpriteName("ui_ph_0003_01");
                    }
                    else if(leaderConfigVo.quality==2)
                    {
                        sp_nation_icon.SetSpriteName("ui_ph_0003_02");
                    }
                    else if(leaderConfigVo.quality == 3)
                    {
                        sp_nation_icon.SetSpriteName("ui_ph_0003_03");
                    }
                    else if (leaderConfigVo.quality == 4)
                    {
                        sp_nation_icon.SetSpriteName("ui_ph_0003_04");
                    }
                    else if (leaderConfigVo.quality == 5)
                    {
                        sp_nation_icon.SetSpriteName("ui_ph_0003_05");
                    }
                    else if (leaderConfigVo.quality == 6)
                    {
                        sp_nation_icon.SetSpriteName("ui_ph_0003_06");
                    }
                    lbl_nation_name.Text = leaderConfigVo.name;
                }
                else
                {
                    // Without a config entry, the icon is blanked and the faction column gets text
                    // id 154.
                    sp_nation_icon.Size = new Vector2(140, 32);
                    sp_nation_icon.SetSpriteName(string.Empty);
                    lbl_nation_name.Text = Language.GetTextByLanguageId(154);
                }
            }
            else
            {
                // Other rankings show the player's camp: a 56 by 50 icon named from the camp
                // number, e.g. camp 2 gives icon_ph_0002_01.
                sp_nation_icon.Size = new Vector2(56, 50);
                string strName = "icon_ph_000" + messageVo.camp + "_01";
                sp_nation_icon.SetSpriteName(strName);
                // Camps 1 to 3 use text ids 155 to 157 (154 plus camp).
                if (messageVo.camp >= 1 && messageVo.camp <= 3)
                {
                    lbl_nation_name.Text = Language.GetTextByLanguageId(154 + messageVo.camp);
                }
                else
                {
                    // For any other camp, the name, faction, value and office columns get text id
                    // 154 and the icon is blanked; the value and office columns can still be
                    // overwritten below.
                    lbl_name.Text = Language.GetTextByLanguageId(154);
                    sp_nation_icon.SetSpriteName(string.Empty);
                    lbl_nation_name.Text = Language.GetTextByLanguageId(154);
                    lbl_level.Text = Language.GetTextByLanguageId(154);
                    lbl_office.Text = Language.GetTextByLanguageId(154);
                }
                // Picks the RankMessageVo field for the value column (level, fp, main task name,
                // fdAddition or killEnemyCount); a type not listed keeps the text set earlier.
                if (type == RankTagType.MyRankType)
                {
                    lbl_level.Text = messageVo.level.ToString();
                }
                else if (type == RankTagType.MyMilitalyType)
                {
                    lbl_level.Text = messageVo.fp.ToString();
                }
                else if (type == RankTagType.UnifyStateType)
                {
                    InstanceMainTaskConfigVo configVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(messageVo.maintaskid);
                    if (configVo != null)
                    {
                        lbl_level.Text = configVo.name;
                    }
                }
                else if (type == RankTagType.LevelRankType)
                {
                    lbl_level.Text = messageVo.level.ToString();
                }
                else if (type == RankTagType.BattleEffectRankType)
                {
                    lbl_level.Text = messageVo.fp.ToString();
                }
                else if (type == RankTagType.BattleEffectUpRankType)
                {
                    lbl_level.Text = messageVo.fdAddition.ToString();
                }
                else if (type == RankTagType.KillEnemyRankType)
                {
                    lbl_level.Text = messageVo.killEnemyCount.ToString();
                }
                // In this branch the office column always comes from offece cast to
                // EOfficialPosition, replacing any text set above.
                lbl_office.Text = Language.GetEOfficialPositionDesc((EOfficialPosition)messageVo.offece);
            }          
        }
    }
}
