/*
 * Shows the player's coin, food, marble and gold totals in a resource bar and refreshes them
 * whenever RoleData reports a role update. Init fetches the widgets through GetCom, then wires the
 * gold add button to open RechargeMediator. FirstOpen subscribes UpdateResource to
 * RoleData.updateRoleDelegate and runs it once, so values appear before the first update arrives.
 * ControlEdgeMove lets other code slide the bar's background in or out.
 */
using UnityEngine;
using Config;

public class ResourcesMediator : BaseMediator
{
    //edge info
    private CGameObject go_resourceBg;

    /// <summary>
    /// Coin, food and marble each have a bar, a background sprite that is swapped when full, an
    /// icon, a count label and a full marker. Gold, further down, has only an icon, a label and an
    /// add button, and no cap.
    /// </summary>
    private CProgressBar pb_coin;
    private CSprite sp_coin_bg;
    private CSprite sp_coin_image;
    private CLabel lbl_coin_num;
    private CGameObject go_coin_full;

    private CProgressBar pb_food;
    private CSprite sp_food_bg;
    private CSprite sp_food_image;
    private CLabel lbl_food_num;
    private CGameObject go_food_full;
    /// <summary>
    /// 意思是大理石资源
    /// </summary>
    private CProgressBar pb_marble;
    private CSprite sp_marble_bg;
    /// <summary>
    /// 意思是大理石资源
    /// </summary>
    private CSprite sp_marble_image;
    private CLabel lbl_marble_num;
    private CGameObject go_marble_full;

    private CSprite sp_gold_image;
    private CLabel lbl_gold_num;
    private CButton btn_gold_add;

    public ResourcesMediator() : base()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/resources/panel_resource");
    }

    protected override void GetCom()
    {
        // Keys take the form "(Type)name" and must match widget names in the panel_resource
        // prefab. The GameObject lookup needs no cast; the others use as, so a widget of the wrong
        // type yields null.
        this.go_resourceBg = panel.GetCom("(GameObject)go_resourceBg");
        //edge 1
        pb_coin = panel.GetCom("(ProgressBar)pb_coin") as CProgressBar;
        sp_coin_bg = panel.GetCom("(Sprite)sp_coin_bg") as CSprite;
        sp_coin_image = panel.GetCom("(Sprite)sp_coin_image") as CSprite;
        lbl_coin_num = panel.GetCom("(Label)lbl_coin_num") as CLabel;
        go_coin_full = panel.GetCom("(GameObject)go_coin_full");
        //edge2
        pb_food = panel.GetCom("(ProgressBar)pb_food") as CProgressBar;
        sp_food_bg = panel.GetCom("(Sprite)sp_food_bg") as CSprite;
        sp_food_image = panel.GetCom("(Sprite)sp_food_image") as CSprite;
        lbl_food_num = panel.GetCom("(Label)lbl_food_num") as CLabel;
        go_food_full = panel.GetCom("(GameObject)go_food_full");
        //edge3
        pb_marble = panel.GetCom("(ProgressBar)pb_marble") as CProgressBar;
        sp_marble_bg = panel.GetCom("(Sprite)sp_marble_bg") as CSprite;
        sp_marble_image = panel.GetCom("(Sprite)sp_marble_image") as CSprite;
        lbl_marble_num = panel.GetCom("(Label)lbl_marble_num") as CLabel;
        go_marble_full = panel.GetCom("(GameObject)go_marble_full");
        //edge4
        sp_gold_image = panel.GetCom("(Sprite)sp_gold_image") as CSprite;
        lbl_gold_num = panel.GetCom("(Label)lbl_gold_num") as CLabel;
        btn_gold_add = panel.GetCom("(Button)btn_gold_add") as CButton;
    }

    protected override void Init()
    {
        // Widgets must be fetched before the click delegate is set on btn_gold_add below.
        GetCom();
        this.SetFix(101);
        this.SetMaskActive(false);
        btn_gold_add.SetClickDelegate(this.BtnClickGoldAdd);
    }

    protected override void FirstOpen()
    {
        // Adds UpdateResource to the shared RoleData delegate so later role changes refresh the
        // bar; the direct call fills it with current values.
        RoleData.Ins.updateRoleDelegate += UpdateResource;
        UpdateResource();
    }

    private void UpdateResource()
    {
        // The gold add button is switched on at every refresh. When GetCurRole returns null,
        // nothing else changes and the earlier values stay on screen.
        btn_gold_add.SetActive(true);
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            lbl_coin_num.Text = Language.GetBigValueString(roleMessageVo.coin);
            lbl_food_num.Text = Language.GetBigValueString(roleMessageVo.food);
            lbl_marble_num.Text = Language.GetBigValueString(roleMessageVo.marble);
            lbl_gold_num.Text = Language.GetBigValueString(roleMessageVo.gold);

            // The fill fraction is stock over capacity, computed in float: 750 coin with a
            // silver_capacity of 1000 gives 0.75.
            float coinPer = roleMessageVo.coin / (float)roleMessageVo.silver_capacity;
            pb_coin.SetValue(coinPer);
            // At or above capacity, the full marker shows, the count turns yellow and the
            // background switches to the _02 sprite. Below it, all three are put back, so every
            // refresh sets them one way or the other.
            if (roleMessageVo.coin >= roleMessageVo.silver_capacity)
            {
                go_coin_full.SetActive(true);
                lbl_coin_num.Color = Const.yellowTextColor;
                sp_coin_bg.SetSpriteName("border_ty_0006_02");
            }
            else
            {
                go_coin_full.SetActive(false);
                lbl_coin_num.Color = Const.whiteTextColor;
                sp_coin_bg.SetSpriteName("border_ty_0006_01");
            }

            // Food is measured against grain_capacity and marble against marble_capacity, with the
            // same fill and full rules as coin.
            float foodPer = roleMessageVo.food / (float)roleMessageVo.grain_capacity;
            pb_food.SetValue(foodPer);
            if (roleMessageVo.food >= roleMessageVo.grain_capacity)
            {
                go_food_full.SetActive(true);
                lbl_food_num.Color = Const.yellowTextColor;
                sp_food_bg.SetSpriteName("border_ty_0006_02");
            }
            else
            {
                go_food_full.SetActive(false);
                lbl_food_num.Color = Const.whiteTextColor;
                sp_food_bg.SetSpriteName("border_ty_0006_01");
            }

            float marblePer = roleMessageVo.marble / (float)roleMessageVo.marble_capacity;
            pb_marble.SetValue(marblePer);
            if (roleMessageVo.marble >= roleMessageVo.marble_capacity)
            {
                go_marble_full.SetActive(true);
                lbl_marble_num.Color = Const.yellowTextColor;
                sp_marble_bg.SetSpriteName("border_ty_0006_02");
            }
            else
            {
                go_marble_full.SetActive(false);
                lbl_marble_num.Color = Const.whiteTextColor;
                sp_marble_bg.SetSpriteName("border_ty_0006_01");
            }
        }
    }

    private void BtnClickGoldAdd(CButton resource)
    {
        // Fetches the recharge mediator from MediatorManager and opens it; the button argument is
        // ignored.
        MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
    }

    /// <summary>
    /// With isHide true, starts a 0.5 second tween from the current local position toward (-223,
    /// 400) and deactivates the background. With false, tweens toward (-223, 326) and activates it.
    /// The active state changes in the same call that starts the tween.
    /// </summary>
    public void ControlEdgeMove(bool isHide)
    {
        if (isHide)
        {
            Singleton<DoTweenUtil>.Ins.DOLocalMove(this.go_resourceBg.tf, this.go_resourceBg.tf.localPosition, new Vector3(-223, 400, 0), 0.5f);
            this.go_resourceBg.SetActive(false);
        }
        else
        {
            Singleton<DoTweenUtil>.Ins.DOLocalMove(this.go_resourceBg.tf, this.go_resourceBg.tf.localPosition, new Vector3(-223, 326, 0), 0.5f);
            this.go_resourceBg.SetActive(true);
        }
    }
}
