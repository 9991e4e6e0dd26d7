/*
 * Keeps the client-side questionnaire state for one activity: the current QuestionnaireVo, a
 * dictionary of survey nodes keyed by question id, the node on screen and a running title index.
 * Nodes link to each other through their pro and next ids, and a next of 0 is treated as the last
 * question. UpdateQuestionnaireVo rebuilds these links from a JSON answer string and then fires
 * UpdateQuestionnaireVoDelegate so that listeners can redraw. GetQuestionnaireSurveyNodeList walks
 * the links from the activity's param1 question. FindNextQuestionnaireID2 picks the following id
 * from the question config and the chosen answer. The Send methods only build request objects and
 * hand them to NetManager.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class QuestionnaireData : BaseData
{
    public QuestionnaireData()
    {
    }

    /// <summary>
    /// Goes through DataManager on every access instead of caching the instance in this class.
    /// </summary>
    public static QuestionnaireData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<QuestionnaireData>();
        }
    }

    /// <summary>
    /// Activity id, raw answer JSON and questionnaire state; the mediator reads and writes the
    /// state field to decide which view and which button behaviour apply.
    /// </summary>
    public QuestionnaireVo curQuestionnaireVo = new QuestionnaireVo();

    /// <summary>
    /// Invoked at the end of each UpdateQuestionnaireVo; listeners are combined into it, not
    /// assigned.
    /// </summary>
    public System.Action UpdateQuestionnaireVoDelegate;

    /// <summary>
    /// Every node known in this session, keyed by surveyVo.id. The pro and next of each node refer
    /// to other keys here, so replacing an entry changes where the chain walk and the back button
    /// lead.
    /// </summary>
    public Dictionary<int, QuestionnaireSurveyNode> dicQuestionnaireSurveyNode = new Dictionary<int, QuestionnaireSurveyNode>();

    /// <summary>
    /// Node currently on screen; it starts as a placeholder with no survey, pro 0 and next -1. The
    /// mediator replaces it or rewrites it through UpdateInfo as the user moves between questions.
    /// </summary>
    public QuestionnaireSurveyNode curQuestionnaireSurveyNode = new QuestionnaireSurveyNode(null, 0, -1);

    /// <summary>
    /// Number printed before the question text; the mediator seeds it on open and then adds or
    /// subtracts one per step.
    /// </summary>
    public int curTitleIndex;

    /// <summary>
    /// Drops all listeners and starts again from empty state. The dictionary is cleared in place,
    /// so anything holding its reference sees it emptied.
    /// </summary>
    public override void Reset()
    {
        this.UpdateQuestionnaireVoDelegate = null;
        this.curQuestionnaireVo = new QuestionnaireVo();
        this.curQuestionnaireSurveyNode = new QuestionnaireSurveyNode(null, 0, -1);
        this.dicQuestionnaireSurveyNode.Clear();
    }

    public void SendGetQuestionsReq(int activityid)
    {
        GetQuestionsReqSendVo getQuestionsReqSendVo = new GetQuestionsReqSendVo();
        getQuestionsReqSendVo.activityid = activityid;
        NetManager.Ins.SendSocket(getQuestionsReqSendVo);
    }

    public void SendSubmitQuestionReq(int activity, string question)
    {
        SubmitQuestionReqSendVo submitQuestionReqSendVo = new SubmitQuestionReqSendVo();
        submitQuestionReqSendVo.activity = activity;
        submitQuestionReqSendVo.question = question;
        NetManager.Ins.SendSocket(submitQuestionReqSendVo);
    }

    public void SendSubmitContactReq(int activityid, string suggest, string phone, string qq, string equipment)
    {
        SubmitContactReqSendVo submitContactReqSendVo = new SubmitContactReqSendVo();
        submitContactReqSendVo.activityid = activityid;
        submitContactReqSendVo.suggest = suggest;
        submitContactReqSendVo.phone = phone;
        submitContactReqSendVo.qq = qq;
        submitContactReqSendVo.equipment = equipment;
        NetManager.Ins.SendSocket(submitContactReqSendVo);
    }

    /// <summary>
    /// Overwrites id, answer and state. When the answer is non-empty, it parses the answer as a
    /// JSON array and merges each record into the node dictionary; entries with other ids stay. The
    /// delegate fires even for a null or empty answer. A parse failure throws before the delegate
    /// runs.
    /// </summary>
    public void UpdateQuestionnaireVo(int activityId, string answer, QuestionnaireState state)
    {
        this.curQuestionnaireVo.activityid = activityId;
        this.curQuestionnaireVo.answer = answer;
        this.curQuestionnaireVo.state = state;
        if (!string.IsNullOrEmpty(answer))
        {
            List<QuestionnaireServerDataVo> nodeList = JsonMapper.ToObject<List<QuestionnaireServerDataVo>>(answer);
            this.UpdateQuestionnaireSurveyNode(nodeList);
        }
        if (this.UpdateQuestionnaireVoDelegate != null)
        {
            this.UpdateQuestionnaireVoDelegate();
        }
    }

    /// <summary>
    /// Returns null and stores nothing when the node or its survey is missing. For an id already
    /// present, the passed object itself becomes the entry, so later edits to it show up in the
    /// dictionary. For a new id, a fresh node with the same survey, pro and next is stored, so the
    /// caller's object stays separate. The stored entry is returned either way.
    /// </summary>
    public QuestionnaireSurveyNode UpdateQuestionnaireSurveyNode(QuestionnaireSurveyNode messageVo)
    {
        if (messageVo == null || messageVo.surveyVo == null)
        {
            return null;
        }
        int id = messageVo.surveyVo.id;
        // Ids 0 and -1 are only logged; the node is still stored under that key.
        if (id == -1 || id == 0)
        {
            LogUtil.LogError_sys("questionID: " + id, false);
        }
        // This pair of links is only logged and does not stop the store.
        if (messageVo.pro == 13 && messageVo.next == 14)
        {
            LogUtil.LogError_sys("错误", false);
        }
        if (this.dicQuestionnaireSurveyNode.ContainsKey(id))
        {
            this.dicQuestionnaireSurveyNode[id] = messageVo;
        }
        else
        {
            int pro = messageVo.pro;
            int next = messageVo.next;
            QuestionnaireSurveyNode value = new QuestionnaireSurveyNode(messageVo.surveyVo, pro, next);
            this.dicQuestionnaireSurveyNode.Add(id, value);
        }
        return this.dicQuestionnaireSurveyNode[id];
    }

    /// <summary>
    /// Turns each server record into a node whose survey id is quid and whose message carries
    /// answer and other, keeping the record's pro and next. A null list throws in the foreach.
    /// </summary>
    public void UpdateQuestionnaireSurveyNode(List<QuestionnaireServerDataVo> nodeList)
    {
        foreach (QuestionnaireServerDataVo questionnaireServerDataVo in nodeList)
        {
            QuestionItemMessageVo messageVo = new QuestionItemMessageVo
            {
                quid = questionnaireServerDataVo.quid,
                answer = questionnaireServerDataVo.answer,
                other = questionnaireServerDataVo.other
            };
            QuestionnaireSurveyVo surveyVo = new QuestionnaireSurveyVo(questionnaireServerDataVo.quid, messageVo);
            QuestionnaireSurveyNode messageVo2 = new QuestionnaireSurveyNode(surveyVo, questionnaireServerDataVo.pro, questionnaireServerDataVo.next);
            this.UpdateQuestionnaireSurveyNode(messageVo2);
        }
    }

    /// <summary>
    /// Starts at the node keyed by the activity's param1 and follows next links, adding each node,
    /// until a next id is not a key. Example: param1 "3" with nodes 3→7 and 7→0 gives [3, 7]; the
    /// walk stops because 0 is not a key. The result is empty when there is no activity, no message
    /// or no first node. The loop has no exit other than reaching an id that is not a key.
    /// </summary>
    public List<QuestionnaireSurveyNode> GetQuestionnaireSurveyNodeList()
    {
        List<QuestionnaireSurveyNode> list = new List<QuestionnaireSurveyNode>();
        QuestionnaireVo questionnaire = this.curQuestionnaireVo;
        if (questionnaire != null)
        {
            DBOActVo activity = DBOActivityData.Ins.GetActivity(questionnaire.activityid);
            if (activity != null && activity.messageVo != null)
            {
                int num = GameUtil.IntParse(activity.messageVo.param1);
                if (this.dicQuestionnaireSurveyNode.ContainsKey(num))
                {
                    QuestionnaireSurveyNode questionnaireSurveyNode = this.dicQuestionnaireSurveyNode[num];
                    if (questionnaireSurveyNode != null && questionnaireSurveyNode.surveyVo != null)
                    {
                        while (this.dicQuestionnaireSurveyNode.ContainsKey(questionnaireSurveyNode.surveyVo.id))
                        {
                            list.Add(questionnaireSurveyNode);
                            if (this.dicQuestionnaireSurveyNode.ContainsKey(questionnaireSurveyNode.next))
                            {
                                questionnaireSurveyNode = this.dicQuestionnaireSurveyNode[questionnaireSurveyNode.next];
                                continue;
                            }
                            break;
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns -1 unless a branch below sets a value. In UnStart it ignores id and returns the
    /// first question from param1. In Start it needs both a config and a stored node for id. Any
    /// other state logs and returns -1.
    /// </summary>
    public int FindNextQuestionnaireID2(int id)
    {
        int num = -1;
        if (this.curQuestionnaireVo != null)
        {
            if (this.curQuestionnaireVo.state == QuestionnaireState.UnStart)
            {
                DBOActVo activity = DBOActivityData.Ins.GetActivity(this.curQuestionnaireVo.activityid);
                if (activity != null && activity.messageVo != null)
                {
                    num = GameUtil.IntParse(activity.messageVo.param1);
                }
            }
            else if (this.curQuestionnaireVo.state == QuestionnaireState.Start)
            {
                QuestionnaireConfigVo questionnaireConfigVo = ConfigManager.Ins.Get<QuestionnaireConfigVo>(id);
                if (questionnaireConfigVo != null && this.dicQuestionnaireSurveyNode.ContainsKey(id))
                {
                    QuestionnaireSurveyNode questionnaireSurveyNode = this.dicQuestionnaireSurveyNode[id];
                    if (questionnaireSurveyNode != null && questionnaireSurveyNode.surveyVo != null)
                    {
                        QuestionnaireSurveyVo surveyVo = questionnaireSurveyNode.surveyVo;
                        if (surveyVo.messageVo != null)
                        {
                            // Answer 5 is checked first, so extranext wins even when other options
                            // are also chosen.
                            if (surveyVo.messageVo.answer != null && surveyVo.messageVo.answer.Contains(5))
                            {
                                num = questionnaireConfigVo.extranext;
                            }
                            else if (questionnaireConfigVo.type > 1)
                            {
                                // A config entry must look like "text;id" with exactly one ';';
                                // any other shape leaves -1. Example: "Yes;12" yields 12.
                                string[] array = questionnaireConfigVo.answerList[0].Split(new char[]
                                {
                                    ';'
                                });
                                if (array.Length == 2)
                                {
                                    num = GameUtil.IntParse(array[1]);
                                }
                            }
                            else if (surveyVo.messageVo.answer != null)
                            {
                                // Only single-answer questions map option n (1–4) to
                                // answerList[n-1]; zero or several answers are logged and return
                                // -1.
                                if (surveyVo.messageVo.answer.Count == 1)
                                {
                                    if (surveyVo.messageVo.answer[0] == 1)
                                    {
                                        string[] array2 = questionnaireConfigVo.answerList[0].Split(new char[]
                                        {
                                            ';'
                                        });
                                        if (array2.Length == 2)
                                        {
                                            num = GameUtil.IntParse(array2[1]);
                                        }
                                    }
                                    else if (surveyVo.messageVo.answer[0] == 2)
                                    {
                                        string[] array3 = questionnaireConfigVo.answerList[1].Split(new char[]
                                        {
                                            ';'
                                        });
                                        if (array3.Length == 2)
                                        {
                                            num = GameUtil.IntParse(array3[1]);
                                        }
                                    }
                                    else if (surveyVo.messageVo.answer[0] == 3)
                                    {
                                        string[] array4 = questionnaireConfigVo.answerList[2].Split(new char[]
                                        {
                                            ';'
                                        });
                                        if (array4.Length == 2)
                                        {
                                            num = GameUtil.IntParse(array4[1]);
                                        }
                                    }
                                    else if (surveyVo.messageVo.answer[0] == 4)
                                    {
                                        string[] array5 = questionnaireConfigVo.answerList[3].Split(new char[]
                                        {
                                            ';'
                                        });
                                        if (array5.Length == 2)
                                        {
                                            num = GameUtil.IntParse(array5[1]);
                                        }
                                    }
                                    else
                                    {
                                        LogUtil.Log_chq("没有该回答项");
                                    }
                                }
                                else
                                {
                                    LogUtil.Log_chq("非单选");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                LogUtil.Log_chq("非正常的问卷阶段不可以获取下一个问题的Id");
            }
        }
        return num;
    }

    /// <summary>
    /// Scans the reachable chain and returns the id of the last node whose next is 0, or -1 if
    /// there is none. Nodes that are stored but unreachable are not considered.
    /// </summary>
    public int FindEndQuestionId()
    {
        int result = -1;
        List<QuestionnaireSurveyNode> questionnaireSurveyNodeList = this.GetQuestionnaireSurveyNodeList();
        for (int i = 0; i < questionnaireSurveyNodeList.Count; i++)
        {
            if (questionnaireSurveyNodeList[i].next == 0 && questionnaireSurveyNodeList[i].surveyVo != null)
            {
                result = questionnaireSurveyNodeList[i].surveyVo.id;
            }
        }
        return result;
    }
}
