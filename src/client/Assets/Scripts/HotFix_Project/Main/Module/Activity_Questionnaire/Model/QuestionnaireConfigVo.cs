using System.Collections.Generic;

public class QuestionnaireConfigVo : BaseConfigVo
{
    /// <summary>
    /// 中文问题
    /// </summary>
    public string questionChinese;
    /// <summary>
    /// 英文问题
    /// </summary>
    public string questionEnglish;
    /// <summary>
    /// 韩文问题
    /// </summary>
    public string questionKorean;
    /// <summary>
    /// 台湾文问题
    /// </summary>
    public string questionTw;

    /// <summary>
    /// 填空说明
    /// 1为选项，2为输入。
    /// </summary>
    public int type;
    /// <summary>
    /// 分支说明 （选项答案显示0 至答案分别为1，2，3，4，5,6  输入选项 为7  提交数据1002-1006  联系方式1007)
    /// </summary>
    public int typedetails;
    /// <summary>
    /// 追加下一题数量
    /// </summary>
    public int extranext;
    /// <summary>
    /// 中文答案
    /// </summary>
    public string answerChinese;
    /// <summary>
    /// 英文答案
    /// </summary>
    public string answerEnglish;
    /// <summary>
    /// 韩文答案
    /// </summary>
    public string answerKorean;
    /// <summary>
    /// 台湾文答案
    /// </summary>
    public string answerTw;

    /// <summary>
    /// Filled by Init, which only appends, so Init must run once per instance.
    /// </summary>
    public List<string> answerList = new List<string>();
    
    
    /// <summary>
    /// GetStrByType picks one of the four language columns. answer below uses the same choice.
    /// </summary>
    public string question => GetStrByType(questionChinese, questionEnglish, questionKorean, questionTw);
    public string answer => GetStrByType(answerChinese, answerEnglish, answerKorean, answerTw);

    public override void Init()
    {
        // Answers are split on '|', so "A|B|C" gives three entries. The answer for the chosen
        // language must not be null.
        string[] answerStr = answer.Split('|');
        for (int i = 0; i < answerStr.Length; i++)
        {
            answerList.Add(answerStr[i]);
        }
    }
}
