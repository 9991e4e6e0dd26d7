/*
 * Holds one random-event config row plus a localized remark; Init parses nothing, so Random_type,
 * Random_id and probability stay raw text.
 */
using UnityEngine;

public class EventRandomConfigVo : BaseConfigVo {
    //随机类型
    public string Random_type;

    //随机id
    public string Random_id;

    //排列概率
    public string probability;

    public string RemarksChinese;
    public string RemarksEnglish;
    public string RemarksKorean;
    public string RemarksTw;
    public string Remarks { get { return GetStrByType(RemarksChinese, RemarksEnglish, RemarksKorean, RemarksTw); } }

    public override void Init()
    {
        
    }
}
