/*
 * Connects a question's answer data to the questionnaire flow. The wire message holds the question
 * ID, chosen option IDs and free text. A survey entry joins that message to the question's config
 * row, and a node adds progress and the next question's ID to a survey entry. The server copy
 * flattens the message together with progress and next. next defaults to -1, which the view logs
 * as an error when it is the result of a next-question lookup.
 */
using System.Collections.Generic;

/// <summary>
/// 功能描述：问卷节点数据
/// </summary>
public class QuestionItemMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int quid;
    [MessageMemberAttribute(2)]
    public List<int> answer;
    [MessageMemberAttribute(3)]
    public string other;
}

/// <summary>
/// 问卷节点
/// </summary>
public class QuestionnaireSurveyNode
{
    public QuestionnaireSurveyVo surveyVo;  //问卷信息
    public int pro; //进度
    public int next = -1;   //下一题ID	

    public QuestionnaireSurveyNode(QuestionnaireSurveyVo surveyVo, int pro, int next)
    {
        this.surveyVo = surveyVo;
        this.pro = pro;
        this.next = next;
    }

    public void UpdateInfo(QuestionnaireSurveyVo surveyVo, int pro, int next)
    {
        this.surveyVo = surveyVo;
        this.pro = pro;
        this.next = next;
    }
}

public class QuestionnaireServerDataVo
{
    public int quid;        //	问题ID
    public List<int> answer;    //选项ID列表
    public string other;	    //其他输入内容
    public int pro; //进度
    public int next = -1;   //下一题ID	

    public QuestionnaireServerDataVo()
    {
    }


    public QuestionnaireServerDataVo(int pro, int next, QuestionItemMessageVo itemVo)
    {
        // With a null itemVo every field keeps its default, so pro is 0 and next is -1 whatever
        // values were passed in.
        if (itemVo != null)
        {
            quid = itemVo.quid;
            // The list is shared with itemVo, not copied, so later edits through either object
            // show in both.
            answer = itemVo.answer;
            other = itemVo.other;

            this.pro = pro;
            this.next = next;
        }
    }
}

/// <summary>
/// 问卷调查节点
/// </summary>
public class QuestionnaireSurveyVo
{
    /// <summary>
    /// 见到C_QuestionnaireAnswer表
    /// </summary>
    public int id;

    /// <summary>
    /// 答案数据
    /// </summary>
    public QuestionItemMessageVo messageVo;
    /// <summary>
    /// 问题配置表数据
    /// </summary>
    public QuestionnaireConfigVo configVo;
    
    public QuestionnaireSurveyVo()
    {
    }

    public QuestionnaireSurveyVo(int id, QuestionItemMessageVo questionItemMessageVo)
    {
       this.id = id;
       this.messageVo = questionItemMessageVo;
       // configVo is looked up once by id here. The parameterless constructor leaves both configVo
       // and messageVo null.
       configVo = ConfigManager.Ins.Get<QuestionnaireConfigVo>(id);
    }

    public void UpdateInfo()
    {
        
    }
}
