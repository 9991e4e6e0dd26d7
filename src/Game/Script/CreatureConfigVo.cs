/*
 * Holds one creature's config row and, in Init, builds its skill list and army type from the raw
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreatureConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    /// <summary>
    /// Chooses one of the four localized names through the base class.
    /// </summary>
    public string name
    {
        get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); }
    }


    public int job;
    public string res = string.Empty;
    public int skillId;
    public string tactics = string.Empty;
    public int hp;
    public int atk;
    public int def;
    public float size;
    public string dead_effect = string.Empty;
    public float bodyHeight = 2;

    public int mon_type;
    public float bodyRadius;
    public List<int> listSkill = new List<int>();
    public EArmyType eArmyType;
    public float moveSpeed;


    /// <summary>
    /// listSkill starts with skillId, followed by each ';'-separated tactics entry: skillId 10 with
    /// tactics "11;12" gives [10, 11, 12]. Calling Init again appends duplicates. Ids whose integer
    /// division by 100000 gives 512 and whose job is 1 also get skill 5018. job is cast directly to
    /// EArmyType.
    /// </summary>
    public override void Init()
    {
        listSkill.Add(skillId);

        if (tactics != string.Empty)
        {
            string[] skillIds = tactics.Split(';');
            for (int j = 0; j < skillIds.Length; j++)
            {
                listSkill.Add(GameUtil.IntParse(skillIds[j]));
            }
        }


        if (id / 100000 == 512 && job == 1)
            listSkill.Add(5018);

        eArmyType = (EArmyType)job;
    }

    public override string ToString()
    {
        return " id " + id + "name " + name;
    }
}
