/*
 * One city marker on the conquest map. RefreshUI binds it to a town id and shows the town sprite
 * and name. It also shows a marker when the city is in the current conquered list, and it sets
 * label and marker offsets from the town's towntap value. Clicking closes the conquest window and
 * centres the world map on the town. PlayEffZF toggles a conquest effect that is created on first
 * use.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComponentConquerCity : BaseComponentView
{
    public CSprite sp_city;
    public CLabel lbl_name;
    public CSprite sp_state;
    public CButton btn_city;

    /// <summary>
    /// Keeps the last town found; cityID is updated even when no town is found.
    /// </summary>
    private TownVo townVo;
    public int cityID = 0;

    /// <summary>
    /// Offsets for towntap values 1 to 4, paired by number with the state_pos entries.
    /// </summary>
    private Vector2 name_pos1 = new Vector2(0, -61);
    private Vector2 name_pos2 = new Vector2(8, -41);
    private Vector2 name_pos3 = new Vector2(6, -28);
    private Vector2 name_pos4 = new Vector2(20, -24);

    private Vector2 state_pos1 = new Vector2(0, 0);
    private Vector2 state_pos2 = new Vector2(2, 37);
    private Vector2 state_pos3 = new Vector2(3, 44);
    private Vector2 state_pos4 = new Vector2(9, 40);

    protected override void GetCom()
    {
        sp_city = panel.GetCom<CSprite>("(Sprite)sp_city");
        lbl_name = panel.GetCom<CLabel>("(Label)lbl_name");
        sp_state = panel.GetCom<CSprite>("(Sprite)sp_state");
        btn_city = panel.GetCom<CButton>("(Button)btn_city");
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_city.SetClickDelegate(OnBtnCityClicked);
    }

    /// <summary>
    /// Relies on ConquerData already holding a message, since the conquered list is read without a
    /// null check.
    /// </summary>
    public void RefreshUI(int cityID)
    {
        this.cityID = cityID;
        townVo = WorldData.Ins.GetTownVo(cityID);
        if (townVo != null)
        {
            sp_city.SetSpriteName(CountryWarMgr.Ins.GetTownSpriteName(townVo.messageVo));
            lbl_name.Text = townVo.configVo.name;

            List<int> cityList = ConquerData.Ins.curConquerMessageVo.conqueredCitys;
            bool isContain = false;
            for (int i = 0; i < cityList.Count; i++)
            {
                if (cityList[i] == cityID)
                {
                    isContain = true;
                    break;
                }
            }
            if (isContain)
            {
                sp_state.SetActive(true);
                sp_state.SetSpriteName("ui_zfz_0002_01");
            }
            else
            {
                sp_state.SetActive(false);
            }

            // Any towntap other than 1 to 4 leaves both positions as they were.
            switch (townVo.messageVo.towntap)
            {
                case 1:
                    lbl_name.Position = name_pos1;
                    sp_state.Position = state_pos1;
                    break;
                case 2:
                    lbl_name.Position = name_pos2;
                    sp_state.Position = state_pos2;
                    break;
                case 3:
                    lbl_name.Position = name_pos3;
                    sp_state.Position = state_pos3;
                    break;
                case 4:
                    lbl_name.Position = name_pos4;
                    sp_state.Position = state_pos4;
                    break;
                default:
                    break;
            }
        }
    }

    private void OnBtnCityClicked(CButton btn)
    {
        MediatorManager.Ins.GetBaseMediator<ConquerMediator>().Close();
        MediatorManager.Ins.OpenWorld();
        // Uses townVo from the latest RefreshUI call.
        MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(townVo.townId, DirectArrowState.CityDirect);
    }

    /// <summary>
    /// Created once by the effect manager and afterwards only shown or hidden, so repeated calls
    /// reuse one instance.
    /// </summary>
    private GameObject eff_zf;
    public void PlayEffZF(bool show)
    {
        if (show)
        {
            if (eff_zf == null)
            {
                eff_zf = Singleton<EffectManager>.Ins.PlayUiEffect("zhengfuzhou", sp_city.tf, sp_city.GetWidget(), 0f, true);
            }
            else
            {
                eff_zf.SetActive(true);
            }
        }
        else if (eff_zf != null)
        {
            eff_zf.SetActive(false);
        }
    }
}
