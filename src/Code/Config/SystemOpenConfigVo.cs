/*
 * Holds one system-unlock config row: localized name, description and preview text, plus raw
 * unlock-level and preview-id strings. Init turns those strings into the LevelUnLock and IdPreview
 * int arrays.
 */
using UnityEngine;

public class SystemOpenConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string describeChinese;
    public string describeEnglish;
    public string describeKorean;
    public string describeTw;
    public string level_unlock;
    public int level_pre;
    public string id_pre;
    public string describe_preChinese;
    public string describe_preEnglish;
    public string describe_preKorean;
    public string describe_preTw;
    public string icon;
    public int move_type;
    public int guideid;

    /// <summary>
    /// Each of these three properties passes its four language variants to GetStrByType and returns
    /// whichever string that call selects.
    /// </summary>
    public string name { get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); } }
    public string describe { get { return GetStrByType(describeChinese, describeEnglish, describeKorean, describeTw); } }
    public string describe_pre { get { return GetStrByType(describe_preChinese, describe_preEnglish, describe_preKorean, describe_preTw); } }

    /// <summary>
    /// Both arrays stay null when their source string is null or empty, so readers have to check
    /// for null before indexing.
    /// </summary>
    public int[] LevelUnLock;
    public int[] IdPreview;

    public override void Init()
    {
        if (!string.IsNullOrEmpty(level_unlock))
        {
            // Unlock levels are '|'-separated; for example "10|20" gives LevelUnLock = [10, 20].
            string[] temp_unlocklevel = level_unlock.Split('|');
            LevelUnLock = new int[temp_unlocklevel.Length];
            for (int i = 0; i < temp_unlocklevel.Length; ++i)
            {
                LevelUnLock[i] = GameUtil.IntParse(temp_unlocklevel[i]);
            }
        }
        if (!string.IsNullOrEmpty(id_pre))
        {
            // Preview ids use ';' as the separator, not '|'; for example "3;7" gives IdPreview =
            // [3, 7].
            string[] temp_idpreview = id_pre.Split(';');
            IdPreview = new int[temp_idpreview.Length];
            for (int i = 0; i < temp_idpreview.Length; ++i)
            {
                IdPreview[i] = GameUtil.IntParse(temp_idpreview[i]);
            }
        }
    }
}
