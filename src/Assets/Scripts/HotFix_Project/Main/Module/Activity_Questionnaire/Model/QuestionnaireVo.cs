/// <summary>
/// 功能描述：问卷调查数据
/// </summary>
public class QuestionnaireVo
{
    public int activityid;
    /// <summary>
    /// Kept as a single string; nothing here splits it into IDs.
    /// </summary>
    public string answer;
    public QuestionnaireState state;
    
}
