/*
 * Config row for a system unlock entry: the name and description in four language variants, plus
 * unlock levels, icon, sort order, jump flag and linked window name. name and describe choose the
 * variant through GetStrByType.
 */
using UnityEngine;

public class SysUnLockConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string describeChinese;
    public string describeEnglish;
    public string describeKorean;
    public string describeTw;
    public int level_unlock;
    public int level_yl;
    public string icon;//图标
    public int sort;//排序（解锁排序优先级）
    public int jump;//1 跳转进入模块
    public string mediatorname; //关联界面名称
    public float icon_size;
    public Vector3 iconScale;//图标缩小倍速

    //名称
    public string name
    {
        get
        {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    //描述
    public string describe
    {
        get
        {
            return GetStrByType(describeChinese, describeEnglish, describeKorean, describeTw);
        }
    }

    public override void Init() {
        // Expands the single icon_size into a uniform scale; for example, icon_size 0.5 gives
        // (0.5, 0.5, 0.5).
        iconScale = new Vector3(icon_size, icon_size, icon_size);
    }
}
