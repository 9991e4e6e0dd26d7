/*
 * Shows one answer option of a questionnaire question and toggles it in the shared answer data on
 * QuestionnaireData.Ins. UpdateUI rebuilds curAnswerItemVo from the stored answer list, so the
 * check mark shows the selection already recorded. It displays a text label, or a free-text input
 * for index 5. On a click, BtnClickSelect counts the options already picked and RefreshCurNode2
 * adds or removes this index in the question's QuestionItemMessageVo, with additions capped by the
 * config's type. RefreshNode then writes that message into the current survey node, updates its
 * next-question ID and sets the mark. Clicks do nothing until UpdateUI has run at least once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// 功能描述：问卷调查答案选项
/// </summary>
public class ComponentQuestionnaireView : BaseComponentView
{
    /// <summary>
    /// 选择组件
    /// </summary>
    public CButton btn_select;
    /// <summary>
    /// 选择框
    /// </summary>
    public CSprite sp_select_mark;
    /// <summary>
    /// 文字
    /// </summary>
    public CLabel lbl_exercise_item;
    /// <summary>
    /// "其他"输入框
    /// </summary>
    public CInput input_other;
    /// <summary>
    /// "其他"文本
    /// </summary>
    public CLabel lbl_other_input;

    /// <summary>
    /// Replaced by each UpdateUI call. It is null before the first call, and clicks are ignored
    /// while it is null.
    /// </summary>
    public AnswerItemVo curAnswerItemVo;

    protected override void GetCom()
    {
        btn_select = panel.GetCom("(Button)btn_select") as CButton;
        sp_select_mark = panel.GetCom("(Sprite)sp_select_mark") as CSprite;
        
        lbl_exercise_item = panel.GetCom("(Label)lbl_exercise_item") as CLabel;
        
        input_other = panel.GetCom("(Input)input_other") as CInput;
        
        lbl_other_input = panel.GetCom("(Label)lbl_other_input") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_select.SetClickDelegate(BtnClickSelect);
    }

    public override void InitFontSettingKorea()
    {
        lbl_exercise_item.FontSize = 24;
        lbl_other_input.FontSize = 24;
    }

    /// <summary>
    /// 选择下列选项
    /// </summary>
    /// <param name="resourece"></param>
    void BtnClickSelect(CButton resourece)
    {
        if (curAnswerItemVo != null)
        {
            // selectNum is the number of option IDs already stored for this question. It is 0 when
            // the question has no node, survey, message or answer list, and RefreshCurNode2 uses
            // it only when adding.
            int selectNum = 0;
            
            if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curAnswerItemVo.questionID))
            {
                QuestionnaireSurveyNode surveyNode = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curAnswerItemVo.questionID];
                if (surveyNode != null && surveyNode.surveyVo != null)
                {
                    QuestionnaireSurveyVo vo = surveyNode.surveyVo;
                    if (vo.messageVo != null && vo.messageVo.answer != null)
                    {
                        selectNum += vo.messageVo.answer.Count;
                    }
                }
            }
            
            // The negated flag is the requested new state: true adds this option and false removes
            // it. For example, an unselected option on a question with two answers already stored
            // calls RefreshCurNode2(true, 2).
            RefreshCurNode2(!curAnswerItemVo.isSelect, selectNum);
        }
    }
    
    /// <summary>
    /// 更新显示
    /// </summary>
    /// <param name="questionID">问题ID</param>
    /// <param name="index">对应问题的答案</param>
    /// <param name="isInput"></param>
    /// <param name="str"></param>
    public void UpdateUI(int questionID, int index, bool isInput, string str)
    {
        RefreshCurAnswerItemVoData(questionID, index, isInput, str);

        // The mark reflects the stored answer list, not earlier clicks on this view.
        sp_select_mark.SetActive(curAnswerItemVo.isSelect);

        // Index 5 is the free-text option, so it swaps the option label for the input field.
        if (index == 5)
        {
            lbl_exercise_item.SetActive(false);
            input_other.SetActive(true);
            // When this option is selected, the stored other text from the message is shown;
            // otherwise the passed str is shown. If the option is selected but no node or message
            // exists, the label keeps its previous text.
            if (curAnswerItemVo.isSelect)
            {
                if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(questionID))
                {
                    QuestionnaireSurveyNode surveyNode = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[questionID];
                    if (surveyNode != null && surveyNode.surveyVo != null && surveyNode.surveyVo.messageVo != null)
                    {
                        lbl_other_input.Text = surveyNode.surveyVo.messageVo.other;
                    }
                    
                }
            }
            else
            {
                lbl_other_input.Text = str;
            }
        }
        else
        {
            lbl_exercise_item.SetActive(true);
            input_other.SetActive(false);

            // str is expected to have two ';'-separated parts, and only the first is shown.
            // "Yes;1" shows "Yes", while a bare "Yes" leaves the label unchanged, and a null str
            // throws here.
            string[] text = str.Split(';');
            if (text.Length == 2)
            {
                lbl_exercise_item.Text = text[0];
            }
        }
    }
    
    /// <summary>
    /// 刷新当前答案节点数据
    /// </summary>
    /// <param name="questionID"></param>
    /// <param name="index"></param>
    /// <param name="isInput"></param>
    /// <param name="str"></param>
    void RefreshCurAnswerItemVoData(int questionID, int index, bool isInput, string str)
    {
        // isSelect is true only when this question's stored answer list contains this index. A
        // missing node, survey, message or list all give false.
        bool isSelect = false;
        
        if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(questionID))
        {
            QuestionnaireSurveyNode surveyNode = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[questionID];
            if (surveyNode != null && surveyNode.surveyVo != null)
            {
                QuestionItemMessageVo messageVo = surveyNode.surveyVo.messageVo;
                if (messageVo != null && messageVo.answer != null && messageVo.answer.Contains(index))
                {
                    isSelect = true;
                }
            }
        }
        
        // A new object replaces the old one rather than updating it, so any earlier reference
        // keeps its old values.
        AnswerItemVo answerItemVo = new AnswerItemVo();
        answerItemVo.Init(questionID, index, isInput, str, isSelect);
        curAnswerItemVo = answerItemVo;
    }

    /// <summary>
    /// 刷新当前节点
    /// </summary>
    void RefreshCurNode2(bool state, int selectNum)
    {
        // The question's config row supplies type, which is compared with selectNum as the cap on
        // selected options. Without a config row the click changes nothing.
        QuestionnaireConfigVo configVo = ConfigManager.Ins.Get<QuestionnaireConfigVo>(curAnswerItemVo.questionID);
        if (configVo != null)
        {
            if (state) //选项
            {
                // With type 1 and one option already stored, 1 < 1 fails, so a second option is
                // not added and its mark stays off until the first is cleared.
                if (selectNum < configVo.type)
                {
                    if (curAnswerItemVo != null)
                    {
                        //更新答案记录ID
                        if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curAnswerItemVo.questionID))
                        {
                            QuestionnaireSurveyNode surveyNode = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curAnswerItemVo.questionID];
                            if (surveyNode != null && surveyNode.surveyVo != null)
                            {
                                QuestionItemMessageVo messageVo = surveyNode.surveyVo.messageVo;
                                if (messageVo != null)
                                {
                                    if (messageVo.answer != null)
                                    {
                                        // The Contains check keeps the list free of duplicate
                                        // indexes.
                                        if (!messageVo.answer.Contains(curAnswerItemVo.index))
                                        {
                                            messageVo.answer.Add(curAnswerItemVo.index);
                                        }
                                    }
                                    else
                                    {
                                        messageVo.answer = new List<int>();
                                        messageVo.answer.Add(curAnswerItemVo.index);
                                    }
                                }
                                else
                                {
                                    // A survey without a message gets a new one for this question.
                                    // It is attached to the survey by RefreshNode, not here.
                                    messageVo = new QuestionItemMessageVo();
                                    messageVo.quid = curAnswerItemVo.questionID;
                                    if(messageVo.answer == null){messageVo.answer = new List<int>();}
                                    messageVo.answer.Add(curAnswerItemVo.index);
                                }
                                RefreshNode(messageVo, true);
                            }
                        }
                        else
                        {
                            // When the question has no node, a new message is built and passed on.
                            // RefreshNode stores it only if the current survey node has the same
                            // question ID.
                            QuestionItemMessageVo messageVo = new QuestionItemMessageVo();
                            messageVo.quid = curAnswerItemVo.questionID;
                            if(messageVo.answer == null){messageVo.answer = new List<int>();}
                            messageVo.answer.Add(curAnswerItemVo.index);
                            RefreshNode(messageVo, true);
                        }
                    }
                }
            }
            else
            {
                if (curAnswerItemVo != null)
                {
                    //更新答案记录ID
                    if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curAnswerItemVo.questionID))
                    {
                        QuestionnaireSurveyNode surveyNode =
                            QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curAnswerItemVo.questionID];
                        if (surveyNode != null && surveyNode.surveyVo != null)
                        {
                            QuestionnaireSurveyVo surveyVo = surveyNode.surveyVo;
                            
                            if (surveyVo.messageVo != null)
                            {
                                // Deselecting the free-text option also clears its typed text.
                                if (curAnswerItemVo.index == 5)
                                {
                                    surveyVo.messageVo.other = string.Empty; //其他选项，去掉输入内容
                                }

                                // Adds in this class never duplicate an index, so one Remove
                                // clears lists built here.
                                List<int> answerList = surveyVo.messageVo.answer;
                                if (answerList != null && answerList.Contains(curAnswerItemVo.index))
                                {
                                    answerList.Remove(curAnswerItemVo.index);
                                }

                                surveyVo.messageVo.answer = answerList;

                                // Removal is written back only when the survey already has a
                                // message. With no message, nothing changes and the mark stays on.
                                RefreshNode(surveyVo.messageVo, false);
                            }
                            
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刷新节点
    /// </summary>
    /// <param name="isShow">True:显示勾选，false:显示反选</param>
    void RefreshNode(QuestionItemMessageVo itemMessageVo, bool isShow)
    {
        // The update targets the current survey node, which need not be the node for
        // itemMessageVo.quid. The dictionary entry is replaced only when the two IDs match.
        QuestionnaireSurveyNode curSurveyNode = QuestionnaireData.Ins.curQuestionnaireSurveyNode;
        if (curSurveyNode != null && curSurveyNode.surveyVo != null)
        {
            if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curSurveyNode.surveyVo.id))
            {
                QuestionnaireSurveyNode node = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curSurveyNode.surveyVo.id];
                if (node != null)
                {
                    if (itemMessageVo.quid == curSurveyNode.surveyVo.id)
                    {
                        QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curSurveyNode.surveyVo.id].surveyVo.messageVo = itemMessageVo;
                        // next is looked up after the new message has been stored in the
                        // dictionary entry.
                        QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curSurveyNode.surveyVo.id].next =
                            QuestionnaireData.Ins.FindNextQuestionnaireID2(curSurveyNode.surveyVo.id);
                    }
                }
            }
            

            // The lookup is repeated for the current node. A result of -1 logs an error and leaves
            // that node's message and next unchanged, although the dictionary entry above may
            // already hold the new message.
            int nextId = QuestionnaireData.Ins.FindNextQuestionnaireID2(curSurveyNode.surveyVo.id);
            if(nextId == -1)
            {
                LogUtil.LogError_sys("nextID:-1");
            }
            else
            {
                // The message goes onto the current node's survey first. UpdateInfo then reassigns
                // the same survey and pro together with the new next ID.
                curSurveyNode.surveyVo.messageVo = itemMessageVo;
                QuestionnaireData.Ins.curQuestionnaireSurveyNode.UpdateInfo(curSurveyNode.surveyVo, curSurveyNode.pro, nextId);
            }
        }
        
        // isSelect and the mark are set even when no node was updated, for example when there is
        // no current survey node.
        if (isShow)
        {
            curAnswerItemVo.isSelect = true;
            sp_select_mark.SetActive(true);
        }
        else
        {
            curAnswerItemVo.isSelect = false;
            sp_select_mark.SetActive(false);
        }
    }
}
