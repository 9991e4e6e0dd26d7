/*
 * Row of a ranking list. Init fixes the 0-based position, UpdateItem fills name and points, and
 * InitMyRank with UpdateMyRank turns the row into the player's own entry.
 */
using UnityEngine;

public class ComponentGameWarItem : BaseComponentView
{
    public CLabel lb_rank_num;
    public CSprite sp_rank_num;
    public CLabel lb_rank_name;
    public CLabel lb_rank_point;

    public int index = 0;

    protected override void GetCom()
    {
        lb_rank_num = panel.GetCom<CLabel>("(Label)lb_rank_num");
        sp_rank_num = panel.GetCom<CSprite>("(Sprite)sp_rank_num");
        lb_rank_name = panel.GetCom<CLabel>("(Label)lb_rank_name");
        lb_rank_point = panel.GetCom<CLabel>("(Label)lb_rank_point");
    }

    public void Init(int index)
    {
        this.index = index;
        // Positions 0 to 2 use a rank sprite. From 3 on, the label shows index + 1, so index 3
        // reads 4.
        if (index < 3)
        {
            lb_rank_num.SetActive(false);
            sp_rank_num.SetActive(true);
            sp_rank_num.SetSpriteName(CountryWarMgr.Ins.GetRankSprName(index));
        }
        else
        {
            lb_rank_num.SetActive(true);
            sp_rank_num.SetActive(false);
            lb_rank_num.Text = (index + 1).ToString();
        }
    }

    public void UpdateItem(string name, int point)
    {
        lb_rank_name.Text = name;
        lb_rank_point.Text = point.ToString();
    }

    public void InitMyRank()
    {
		lb_rank_num.SetColor(Color.green);
        lb_rank_name.SetColor(Color.green);
        lb_rank_point.SetColor(Color.green);
    }

    /// <summary>
    /// Always switches to the text label, since the player's row never uses the top-three sprite.
    /// </summary>
    public void UpdateMyRank(int myRank, int myPoint)
    {
        lb_rank_num.SetActive(true);
        sp_rank_num.SetActive(false);
        // Below today's required points, the number is replaced by language text 172 instead of a
        // rank.
        if (myPoint < CountryWarData.Ins.todayRankNeedPoint)
        {
            lb_rank_num.Text = Language.GetTextByLanguageId(172);
        }
        else
        {
            lb_rank_num.Text = (myRank + 1).ToString();
        }
        lb_rank_name.Text = RoleData.Ins.GetCurRole().rolename;
        lb_rank_point.Text = myPoint.ToString();
    }
}
