//音效常量
public class SoundConst
{
    /// <summary>
    /// The public track names are handed out as plain strings; the three fight tracks below are
    /// private and reached only through GetFightBgm.
    /// </summary>
    public const string bgm_zhucheng = "zhucheng";                                  //主城背景
    public const string bgm_shijie = "shijie";                                      //世界背景
    public const string bgm_denglu = "denglu";                                      //登陆背景
    /// <summary>
    /// Must equal the number of cases in GetFightBgm; raising it without adding a case sends the
    /// new roll to the fallback, track one.
    /// </summary>
    const int BGM_ZHANDOU_COUNT = 3;
    const string bgm_zhandou1 = "zhandou1";                                         //战斗背景1
    const string bgm_zhandou2 = "zhandou2";                                         //战斗背景2
    const string bgm_zhandou3 = "zhandou3";                                         //战斗背景3

    public const string ui_btn_click_common = "ui_dianji1";                         //通用按钮点击音效
    public const string ui_btn_click_function = "ui_dianji2";                       //功能按钮点击音效
    public const string ui_building_collect_food = "ui_liangcao";                   //收获建筑-粮草
    /// <summary>
    /// Same clip name as the building food sound, so both events play one sound; the silver pair
    /// below works the same way.
    /// </summary>
    public const string ui_sacrifice_collect_food = "ui_liangcao";                  //收获祭祀-粮草
    public const string ui_building_collect_silver = "ui_yinbi";                    //收获建筑-银币
    public const string ui_sacrifice_collect_silver = "ui_yinbi";                   //收获祭祀-银币
    public const string ui_building_build_start = "ui_jianzaokaishi";               //开始建筑
    /// <summary>
    /// Shares the clip of ui_building_build_start.
    /// </summary>
    public const string ui_fief_build_start = "ui_jianzaokaishi";                   //开始封地建筑
    public const string ui_building_speed_up = "ui_jianzaojiasu";                   //加速建筑
    public const string ui_building_build_complete = "ui_jianzaojieshu";            //建造结束
    public const string ui_item_get = "ui_huodewupin";                              //获得道具
    /// <summary>
    /// Same clip as ui_item_get, under the clip's own name.
    /// </summary>
    public const string ui_huodewupin = "ui_huodewupin";                            //获得道具
    public const string ui_gem_lv_up_success = "ui_baoshishengji";                  //宝石升级成功
    public const string ui_gem_lv_up_failed = "ui_baoshiposui";                     //宝石升级失败

    public const string ui_strategics_btn_click = "ui_bingshu";                     //兵法按钮点击
    public const string ui_strategics_lv_up = "ui_bingfashengji";                   //兵法升级
    /// <summary>
    /// Reuses the gem upgrade success clip.
    /// </summary>
    public const string ui_strategics_epiphany = "ui_baoshishengji";                //兵法开悟

    public const string ui_general_lv_up_success = "ui_wujiangjinjie";              //武将升级成功
    public const string ui_general_lv_up_failed = "ui_wujiangshibai";               //武将升级失败
    public const string ui_general_loyal_up = "ui_wujiangzhongcheng";               //提升忠诚/军心（仪轨）


    public const string ui_equip_create = "ui_zhuangbeiduanzao";                    //装备锻造、装备打造
    public const string ui_equip_reinforce_success = "ui_zhuangbeichenggong";       //强化装备成功
    public const string ui_equip_reinforce_failed = "ui_zhuangbeishibai";           //强化装备失败（装备淬炼失败）
    public const string ui_equip_star_up = "ui_zhuangbeishengxing";                 //装备升星

    public const string ui_recruit_appear = "ui_zhaomu";                            //出现招募特效
    public const string ui_recruit_general_invest = "ui_zhaomutouzi";               //投资招募武将
    public const string ui_recruit_general_get = "ui_zhaomuchenggong";              //招募武将成功流光点出现

    public const string ui_open_treasure_box = "ui_baoxiang";                       //打开宝箱
    public const string ui_shijietishi = "ui_shijietishi";                          //同盟消息提示，暂时添加在世界聊天

    #region 战斗
    public const string ui_zhandouchengchi = "ui_zhandouchengchi";                  //战斗城池
    public const string ui_battle_skill = "ui_xiangyingzhanfa";                     //释放战法
    public const string ui_battle_win = "ui_win";                                   //战斗胜利
    public const string ui_battle_lose = "ui_lose";                                 //战斗失败

    public const string ui_battle_enter = "ui_onbattle";                            //进入战斗
    public const string ui_battle_qibing = "ui_onbattle_qibing";                    //战斗骑兵出现
    public const string ui_battle_bugong = "ui_onbattle_bugong";                    //战斗步弓出现
    public const string ui_battle_zhuangchengche = "ui_onbattle_zhuangchengche";    //战斗撞城车出现
    #endregion

    #region 方法
    /// <summary>
    /// Rolls RandomUtil.RandomInt with the track count and maps 0, 1 and 2 to the three fight
    /// tracks.
    /// </summary>
    public static string GetFightBgm()
    {
        switch (RandomUtil.RandomInt(BGM_ZHANDOU_COUNT))
        {
            case 0:
                {
                    return bgm_zhandou1;
                }
            case 1:
                {
                    return bgm_zhandou2;
                }
            case 2:
                {
                    return bgm_zhandou3;
                }
        }
        // Any roll outside 0 to 2 ends here and returns track one, so the method always yields one
        // of the three names.
        return bgm_zhandou1;
    }
    #endregion
}
