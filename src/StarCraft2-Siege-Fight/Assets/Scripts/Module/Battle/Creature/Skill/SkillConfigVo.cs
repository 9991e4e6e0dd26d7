/*
 * Skill table row holding a localized name and description and raw int fields. Init turns those
 * ints into enums and splits the area string into the float list that the targeting code reads by
 * index.
 */
using System.Collections.Generic;

public class SkillConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;

    public string name
    {
        get
        {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    public string descChinese;
    public string descEnglish;
    public string descKorean;
    public string descTw;

    public string desc
    {
        get
        {
            return GetStrByType(descChinese, descEnglish, descKorean, descTw);
        }
    }

    public int isCommon;//普通攻击用的
    public int skillType;//技能类型 主动,被动
    public float maxDis;//最大距离
    public float cd;//冷却时间

    public int targetCamp;//目标阵营
    public int targetType;//目标类型
    public int areaType;//影响范围类型 单体 群体 ...
    public string areaParm;//影响范围参数

    public float rate;
    public int missileId;//飞行物id

    //技能施放后的残影
    public float duration;

    public int buff;

    //攻击音效
    public string effectSound;

    //技能icon
    public string icon;

    //除配置表以外需要手动添加的内容，技能详情1和2
    public string details1;
    public string details2;

    public ESkillType eSkillType;

    public ESkillTargetCamp eSkillTargetCamp;

    public ESkillTargetType eSkillTargetType;

    public ESkillAreaType eSkillAreaType;

    public List<float> listAreaParm = new List<float>();

    //取得技能施展时的所能动作
    public List<int> listAction = new List<int>();

    public override void Init()
    {
        eSkillType = (ESkillType)skillType;
        eSkillTargetCamp = (ESkillTargetCamp)targetCamp;
        eSkillTargetType = (ESkillTargetType)targetType;
        eSkillAreaType = (ESkillAreaType)areaType;
        // Example: "3;90" yields [3, 90], a radius then a fan angle. Values are appended, so
        // running Init twice repeats them.
        string[] str = areaParm.Split(';');
        for (int i = 0; i < str.Length; i++)
        {
            listAreaParm.Add(float.Parse(str[i]));
        }
        InitAction();
    }

    private void InitAction()
    {
        // With num at 1 only the skill id is added. A larger num would add id*10+1 upward, so id
        // 12 with num 3 gives 121, 122 and 123.
        int num = 1;
        if (num < 2)
        {
            listAction.Add(id);
        }
        else
        {
            for (int i = 0; i < num; i++)
            {
                listAction.Add(id * 10 + i + 1);//暂时定个规则，技能一同套动作序列id=技能id+序列数字
            }
        }
    }

    internal int GetMissileNum()
    {
        // Always 1, whatever the config holds.
        return 1;
    }

    public bool IsCommonSkill
    {
        get
        {
            // True when isCommon is 0 and false for any other value.
            return isCommon == 0;
        }
    }
}
