/*
 * Drives the questionnaire panel through four states: UnStart intro, Start answering, SubmitState
 * contact form and GetRewardState reward claim. RefreshUIByState both switches widgets and writes
 * the state into QuestionnaireData.curQuestionnaireVo, and every button handler branches on that
 * stored state. FirstOpen builds the option views, subscribes to data updates and seeds the first
 * node from the activity's param1. The left and right buttons move curQuestionnaireSurveyNode
 * along the pro and next links, creating nodes for questions reached for the first time. At a node
 * whose next is 0, the right button serializes the chain and submits it. Five option views keyed
 * 1–5 show the config answers, and key 5 doubles as the free-text slot.
 */
using System;
using System.Collections.Generic;

public class QuestionnaireMediator : BaseMediator
{
    public QuestionnaireMediator()
    {
    }

    public override void LoadWin()
    {
        this.LoadWinPrefab("panel/slg/questionnaire_survey/panel_questionnaire_survey");
    }

    /// <summary>
    /// Looks each widget up by its typed prefab name. The as casts leave a field null when the
    /// found component has another type, and Init then fails while wiring that widget.
    /// </summary>
    protected override void GetCom()
    {
        this.lbl_title_name = (base.panel.GetCom("(Label)lbl_title_name") as CLabel);
        this.btn_close = (base.panel.GetCom("(Button)btn_close") as CButton);
        this.btn_right = (base.panel.GetCom("(Button)btn_right") as CButton);
        this.lbl_right_title = (base.panel.GetCom("(Label)lbl_right_title") as CLabel);
        this.btn_left = (base.panel.GetCom("(Button)btn_left") as CButton);
        this.lbl_left_title = (base.panel.GetCom("(Label)lbl_left_title") as CLabel);
        this.go_contact_way = base.panel.GetCom("(GameObject)go_contact_way");
        this.lbl_contact_tip = (base.panel.GetCom("(Label)lbl_contact_tip") as CLabel);
        this.input_contact_content = (base.panel.GetCom("(Input)input_contact_content") as CInput);
        this.lbl_code_input = (base.panel.GetCom("(Label)lbl_code_input") as CLabel);
        this.input_phone = (base.panel.GetCom("(Input)input_phone") as CInput);
        this.lbl_phone_input = (base.panel.GetCom("(Label)lbl_phone_input") as CLabel);
        this.input_QQ = (base.panel.GetCom("(Input)input_QQ") as CInput);
        this.lbl_QQ_input = (base.panel.GetCom("(Label)lbl_QQ_input") as CLabel);
        this.input_mail = (base.panel.GetCom("(Input)input_mail") as CInput);
        this.lbl_mail_input = (base.panel.GetCom("(Label)lbl_mail_input") as CLabel);
        this.go_Start_End = base.panel.GetCom("(GameObject)go_Start_End");
        this.lbl_startEnd_tip = (base.panel.GetCom("(Label)lbl_startEnd_tip") as CLabel);
        this.spl_reward_items = (base.panel.GetCom("(ScrollPanel)spl_reward_items") as CScrollPanel);
        this.btn_state = (base.panel.GetCom("(Button)btn_state") as CButton);
        this.lbl_btnStartOrGet = (base.panel.GetCom("(Label)lbl_btnStartOrGet") as CLabel);
        this.go_do_exercise = base.panel.GetCom("(GameObject)go_do_exercise");
        this.lbl_do_exercise_title = (base.panel.GetCom("(Label)lbl_do_exercise_title") as CLabel);
        this.spl_questionnaire_item = (base.panel.GetCom("(ScrollPanel)spl_questionnaire_item") as CScrollPanel);
        this.lbl_contact_way_title = (base.panel.GetCom("(Label)lbl_contact_way_title") as CLabel);
        this.lbl_phone_title = (base.panel.GetCom("(Label)lbl_phone_title") as CLabel);
        this.lbl_QQ = (base.panel.GetCom("(Label)lbl_QQ") as CLabel);
        this.lbl_mail = (base.panel.GetCom("(Label)lbl_mail") as CLabel);
    }

    /// <summary>
    /// GetCom has to run first, since the click handlers and label texts below use the fields it
    /// fills.
    /// </summary>
    protected override void Init()
    {
        this.GetCom();
        this.btn_close.SetClickDelegate(new ClickDelegate(this.BtnClickClose));
        this.btn_state.SetClickDelegate(new ClickDelegate(this.BtnClickState));
        this.btn_left.SetClickDelegate(new ClickDelegate(this.BtnClickLeft));
        this.btn_right.SetClickDelegate(new ClickDelegate(this.BtnClickRight));
        this.lbl_contact_way_title.Text = Language.GetTextByLanguageId(1093);
        this.lbl_phone_title.Text = Language.GetTextByLanguageId(1094);
        this.lbl_QQ.Text = Language.GetTextByLanguageId(1095);
        this.lbl_mail.Text = Language.GetTextByLanguageId(1096);
    }

    /// <summary>
    /// Replaces the prefab font sizes for the Korean layout; it touches labels only.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        this.lbl_title_name.FontSize = 34;
        this.lbl_right_title.FontSize = 24;
        this.lbl_left_title.FontSize = 24;
        this.lbl_contact_tip.FontSize = 30;
        this.lbl_code_input.FontSize = 18;
        this.lbl_contact_way_title.FontSize = 30;
        this.lbl_phone_title.FontSize = 24;
        this.lbl_phone_input.FontSize = 18;
        this.lbl_QQ.FontSize = 24;
        this.lbl_QQ_input.FontSize = 18;
        this.lbl_mail.FontSize = 24;
        this.lbl_mail_input.FontSize = 18;
        this.lbl_startEnd_tip.FontSize = 20;
        this.lbl_btnStartOrGet.FontSize = 30;
        this.lbl_do_exercise_title.FontSize = 30;
    }

    /// <summary>
    /// The option views are created before anything refreshes, because RefreshQuestionnairItems
    /// reads dicQuestionnaireView. The listener is added with Delegate.Combine, so earlier
    /// subscribers stay.
    /// </summary>
    protected override void FirstOpen()
    {
        this.SetFix(67);
        this.InitRewardItem();
        this.InitQuestionnairItem();
        QuestionnaireData.Ins.UpdateQuestionnaireVoDelegate = (System.Action)Delegate.Combine(QuestionnaireData.Ins.UpdateQuestionnaireVoDelegate, new System.Action(this.UpdateQuestionnaireVoUI));
        QuestionnaireVo curQuestionnaireVo = QuestionnaireData.Ins.curQuestionnaireVo;
        if (curQuestionnaireVo != null)
        {
            DBOActVo activity = DBOActivityData.Ins.GetActivity(curQuestionnaireVo.activityid);
            if (activity != null && activity.messageVo != null)
            {
                // The first question id from param1 becomes both the title index and a bare
                // current node (no message, pro 0, next -1). That node is then stored, which puts
                // a copy in the dictionary when the id is new.
                int num = GameUtil.IntParse(activity.messageVo.param1);
                QuestionnaireData.Ins.curTitleIndex = num;
                QuestionnaireSurveyVo surveyVo = new QuestionnaireSurveyVo(num, null);
                QuestionnaireData.Ins.curQuestionnaireSurveyNode = new QuestionnaireSurveyNode(surveyVo, 0, -1);
                QuestionnaireData.Ins.UpdateQuestionnaireSurveyNode(QuestionnaireData.Ins.curQuestionnaireSurveyNode);
            }
            // Only the submitted and reward states request the questions from the server here.
            if (curQuestionnaireVo.state == QuestionnaireState.SubmitState || curQuestionnaireVo.state == QuestionnaireState.GetRewardState)
            {
                QuestionnaireData.Ins.SendGetQuestionsReq(curQuestionnaireVo.activityid);
            }
        }
    }

    /// <summary>
    /// Redraws from the stored state on every open. RefreshUIByState writes the same state back, so
    /// nothing changes in the data.
    /// </summary>
    public override void Open()
    {
        base.Open();
        QuestionnaireVo curQuestionnaireVo = QuestionnaireData.Ins.curQuestionnaireVo;
        if (curQuestionnaireVo != null)
        {
            this.RefreshUIByState(curQuestionnaireVo.state);
        }
    }

    private void BtnClickClose(CButton source)
    {
        base.Close(null);
    }

    /// <summary>
    /// From UnStart this only switches the view to Start locally and sends no request. In the
    /// reward state it claims the award only when the activity has exactly one task; otherwise the
    /// click does nothing.
    /// </summary>
    private void BtnClickState(CButton source)
    {
        QuestionnaireVo curQuestionnaireVo = QuestionnaireData.Ins.curQuestionnaireVo;
        if (curQuestionnaireVo != null)
        {
            if (curQuestionnaireVo.state == QuestionnaireState.UnStart)
            {
                this.RefreshUIByState(QuestionnaireState.Start);
            }
            else if (curQuestionnaireVo.state == QuestionnaireState.GetRewardState)
            {
                DBOActVo activity = DBOActivityData.Ins.GetActivity(curQuestionnaireVo.activityid);
                if (activity != null && activity.tasks.Count == 1)
                {
                    ActivityData.Ins.SendReceiveAward(curQuestionnaireVo.activityid, activity.tasks[0].taskId);
                }
            }
        }
    }

    /// <summary>
    /// In Start this steps back to the node keyed by the current pro and lowers the title index by
    /// one. The current node becomes a fresh copy of that entry, so later UpdateInfo calls on it
    /// leave the stored entry alone. From the contact form it reopens the last question instead.
    /// </summary>
    private void BtnClickLeft(CButton resource)
    {
        if (QuestionnaireData.Ins.curQuestionnaireVo.state == QuestionnaireState.Start)
        {
            QuestionnaireSurveyNode curQuestionnaireSurveyNode = QuestionnaireData.Ins.curQuestionnaireSurveyNode;
            if (curQuestionnaireSurveyNode != null && curQuestionnaireSurveyNode.surveyVo != null)
            {
                // The first node has pro 0, which is normally not a key, so there the step is only
                // logged. RefreshQuestionnairItems also hides this button on the first question.
                if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curQuestionnaireSurveyNode.pro))
                {
                    QuestionnaireData ins = QuestionnaireData.Ins;
                    int curTitleIndex = ins.curTitleIndex;
                    ins.curTitleIndex = curTitleIndex - 1;
                    QuestionnaireSurveyNode questionnaireSurveyNode = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curQuestionnaireSurveyNode.pro];
                    if (questionnaireSurveyNode != null)
                    {
                        int pro = questionnaireSurveyNode.pro;
                        int next = questionnaireSurveyNode.next;
                        QuestionnaireSurveyVo surveyVo = questionnaireSurveyNode.surveyVo;
                        QuestionnaireSurveyNode curQuestionnaireSurveyNode2 = new QuestionnaireSurveyNode(surveyVo, pro, next);
                        QuestionnaireData.Ins.curQuestionnaireSurveyNode = curQuestionnaireSurveyNode2;
                    }
                    // Options are drawn for the previous id, which is the same id the new current
                    // node carries.
                    this.RefreshQuestionnairItems(curQuestionnaireSurveyNode.pro);
                }
                else
                {
                    LogUtil.Log_chq("找不到前面一个问题Id");
                }
            }
        }
        else if (QuestionnaireData.Ins.curQuestionnaireVo.state == QuestionnaireState.SubmitState)
        {
            // Leaving the contact form puts the title index at the chain length and loads the end
            // node. Example: chain 3→7→0 gives index 2 and shows question 7.
            QuestionnaireData.Ins.curTitleIndex = QuestionnaireData.Ins.GetQuestionnaireSurveyNodeList().Count;
            int num = QuestionnaireData.Ins.FindEndQuestionId();
            if (num != -1 && QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(num))
            {
                QuestionnaireSurveyNode questionnaireSurveyNode2 = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[num];
                int pro2 = questionnaireSurveyNode2.pro;
                int next2 = questionnaireSurveyNode2.next;
                QuestionnaireSurveyVo surveyVo2 = questionnaireSurveyNode2.surveyVo;
                QuestionnaireData.Ins.curQuestionnaireSurveyNode.UpdateInfo(surveyVo2, pro2, next2);
                this.RefreshUIByState(QuestionnaireState.Start);
            }
        }
        else
        {
            LogUtil.Log_chq("点击阶段出错");
        }
    }

    /// <summary>
    /// In Start nothing happens until the current node's message holds at least one answer. Then it
    /// either submits, when the current next is 0, or advances to the next id.
    /// </summary>
    private void BtnClickRight(CButton resource)
    {
        if (QuestionnaireData.Ins.curQuestionnaireVo.state == QuestionnaireState.Start)
        {
            QuestionnaireSurveyNode curQuestionnaireSurveyNode = QuestionnaireData.Ins.curQuestionnaireSurveyNode;
            if (curQuestionnaireSurveyNode != null && curQuestionnaireSurveyNode.surveyVo != null)
            {
                if (curQuestionnaireSurveyNode.surveyVo.messageVo == null)
                {
                    return;
                }
                if (curQuestionnaireSurveyNode.surveyVo.messageVo.answer == null || curQuestionnaireSurveyNode.surveyVo.messageVo.answer.Count == 0)
                {
                    return;
                }
                // When the stored entry has answer 5 and slot 5 exists, the free text from that
                // slot is saved into other. Next is recomputed through FindNextQuestionnaireID2,
                // which gives extranext for answer 5, and the entry is written back.
                if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curQuestionnaireSurveyNode.surveyVo.id))
                {
                    QuestionnaireSurveyNode questionnaireSurveyNode = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curQuestionnaireSurveyNode.surveyVo.id];
                    if (questionnaireSurveyNode != null && questionnaireSurveyNode.surveyVo != null && questionnaireSurveyNode.surveyVo.messageVo != null && questionnaireSurveyNode.surveyVo.messageVo.answer != null && questionnaireSurveyNode.surveyVo.messageVo.answer.Contains(5) && this.dicQuestionnaireView.ContainsKey(5))
                    {
                        questionnaireSurveyNode.surveyVo.messageVo.other = this.dicQuestionnaireView[5].lbl_other_input.Text;
                        int next = QuestionnaireData.Ins.FindNextQuestionnaireID2(questionnaireSurveyNode.surveyVo.id);
                        questionnaireSurveyNode.UpdateInfo(questionnaireSurveyNode.surveyVo, questionnaireSurveyNode.pro, next);
                        QuestionnaireData.Ins.UpdateQuestionnaireSurveyNode(questionnaireSurveyNode);
                    }
                }
                // A next of 0 marks the last question. The current node is stored, the contact
                // form is shown, and the whole reachable chain is sent as a JSON list of pro, next
                // and message records.
                if (curQuestionnaireSurveyNode.next == 0)
                {
                    QuestionnaireData.Ins.UpdateQuestionnaireSurveyNode(curQuestionnaireSurveyNode);
                    this.RefreshUIByState(QuestionnaireState.SubmitState);
                    if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curQuestionnaireSurveyNode.surveyVo.id))
                    {
                        QuestionnaireSurveyNode questionnaireSurveyNode2 = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curQuestionnaireSurveyNode.surveyVo.id];
                        if (questionnaireSurveyNode2 != null)
                        {
                            QuestionnaireSurveyVo surveyVo = questionnaireSurveyNode2.surveyVo;
                            // Submission also needs the stored entry for the current id to have a
                            // non-empty answer.
                            if (surveyVo != null && surveyVo.messageVo != null && surveyVo.messageVo.answer.Count > 0)
                            {
                                QuestionnaireVo curQuestionnaireVo = QuestionnaireData.Ins.curQuestionnaireVo;
                                if (curQuestionnaireVo != null)
                                {
                                    List<QuestionnaireSurveyNode> questionnaireSurveyNodeList = QuestionnaireData.Ins.GetQuestionnaireSurveyNodeList();
                                    List<QuestionnaireServerDataVo> list = new List<QuestionnaireServerDataVo>();
                                    for (int i = 0; i < questionnaireSurveyNodeList.Count; i++)
                                    {
                                        if (questionnaireSurveyNodeList[i].surveyVo != null)
                                        {
                                            QuestionnaireServerDataVo item = new QuestionnaireServerDataVo(questionnaireSurveyNodeList[i].pro, questionnaireSurveyNodeList[i].next, questionnaireSurveyNodeList[i].surveyVo.messageVo);
                                            list.Add(item);
                                        }
                                    }
                                    string text = LitJson.JsonMapper.ToJson(list);
                                    if (!string.IsNullOrEmpty(text))
                                    {
                                        QuestionnaireData.Ins.SendSubmitQuestionReq(curQuestionnaireVo.activityid, text);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The title index goes up before either branch, so it follows every forward
                    // step.
                    QuestionnaireData ins = QuestionnaireData.Ins;
                    int curTitleIndex = ins.curTitleIndex;
                    ins.curTitleIndex = curTitleIndex + 1;
                    // When the next question was visited before, it is shown again, and both the
                    // current node and the stored entry get pro set to this question. Back then
                    // returns along the path taken this time, not the earlier one.
                    if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curQuestionnaireSurveyNode.next))
                    {
                        this.RefreshQuestionnairItems(curQuestionnaireSurveyNode.next);
                        QuestionnaireSurveyNode questionnaireSurveyNode3 = QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curQuestionnaireSurveyNode.next];
                        if (questionnaireSurveyNode3 != null && questionnaireSurveyNode3.surveyVo != null)
                        {
                            QuestionnaireSurveyVo surveyVo2 = questionnaireSurveyNode3.surveyVo;
                            int pro = curQuestionnaireSurveyNode.surveyVo.id;
                            int next = questionnaireSurveyNode3.next;
                            QuestionnaireData.Ins.curQuestionnaireSurveyNode.UpdateInfo(surveyVo2, pro, next);
                            questionnaireSurveyNode3.surveyVo = surveyVo2;
                            questionnaireSurveyNode3.pro = pro;
                            questionnaireSurveyNode3.next = next;
                            QuestionnaireData.Ins.UpdateQuestionnaireSurveyNode(questionnaireSurveyNode3);
                        }
                    }
                    else
                    {
                        // On a first visit a node is created with a message holding only quid, and
                        // pro is set to this question.
                        QuestionItemMessageVo messageVo = new QuestionItemMessageVo
                        {
                            quid = curQuestionnaireSurveyNode.next
                        };
                        QuestionnaireSurveyVo surveyVo3 = new QuestionnaireSurveyVo(curQuestionnaireSurveyNode.next, messageVo);
                        // FindNextQuestionnaireID2 runs before the new node is stored. With state
                        // Start it finds no entry for this id and returns -1, and that value
                        // becomes the new node's next.
                        int num = QuestionnaireData.Ins.FindNextQuestionnaireID2(curQuestionnaireSurveyNode.next);
                        QuestionnaireSurveyNode questionnaireSurveyNode4 = new QuestionnaireSurveyNode(surveyVo3, curQuestionnaireSurveyNode.surveyVo.id, num);
                        QuestionnaireData.Ins.UpdateQuestionnaireSurveyNode(questionnaireSurveyNode4);
                        if (QuestionnaireData.Ins.dicQuestionnaireSurveyNode.ContainsKey(curQuestionnaireSurveyNode.surveyVo.id))
                        {
                            if (curQuestionnaireSurveyNode.surveyVo.id == 14 && curQuestionnaireSurveyNode.next == 14)
                            {
                                LogUtil.LogError_sys(".......出错", false);
                            }
                            // The stored entry of the question being left is pointed at the new
                            // id, so GetQuestionnaireSurveyNodeList reaches it.
                            QuestionnaireData.Ins.dicQuestionnaireSurveyNode[curQuestionnaireSurveyNode.surveyVo.id].next = curQuestionnaireSurveyNode.next;
                        }
                        this.RefreshQuestionnairItems(curQuestionnaireSurveyNode.next);
                        // The current node takes the new node's values in place, not its object.
                        QuestionnaireData.Ins.curQuestionnaireSurveyNode.UpdateInfo(questionnaireSurveyNode4.surveyVo, questionnaireSurveyNode4.pro, questionnaireSurveyNode4.next);
                    }
                }
            }
        }
        else if (QuestionnaireData.Ins.curQuestionnaireVo.state == QuestionnaireState.SubmitState)
        {
            QuestionnaireVo curQuestionnaireVo2 = QuestionnaireData.Ins.curQuestionnaireVo;
            if (curQuestionnaireVo2 != null)
            {
                // All four inputs must be non-empty; otherwise a tip opens and nothing is sent.
                // Values are passed as code maps them: input_contact_content as equipment,
                // input_phone as phone, input_QQ as qq and input_mail as suggest.
                if (!string.IsNullOrEmpty(this.input_contact_content.Text) && !string.IsNullOrEmpty(this.input_phone.Text) && !string.IsNullOrEmpty(this.input_QQ.Text) && !string.IsNullOrEmpty(this.input_mail.Text))
                {
                    string equipment = this.input_contact_content.Text;
                    string phone = this.input_phone.Text;
                    string qq = this.input_QQ.Text;
                    string suggest = this.input_mail.Text;
                    QuestionnaireData.Ins.SendSubmitContactReq(curQuestionnaireVo2.activityid, suggest, phone, qq, equipment);
                }
                else
                {
                    MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(0x10F));
                }
            }
        }
        else
        {
            LogUtil.Log_chq("点击阶段出错");
        }
    }

    /// <summary>
    /// Adds one item view per id/count pair across all reward configs. A config whose ids and nums
    /// arrays differ in length is skipped entirely rather than cut short.
    /// </summary>
    private void InitRewardItem()
    {
        this.spl_reward_items.ClearItem();
        QuestionnaireVo curQuestionnaireVo = QuestionnaireData.Ins.curQuestionnaireVo;
        if (curQuestionnaireVo != null)
        {
            DBOActVo activity = DBOActivityData.Ins.GetActivity(curQuestionnaireVo.activityid);
            if (activity != null && activity.messageVo != null && activity.messageVo.rewardConfigs != null)
            {
                List<RewardConfigMessageVo> rewardConfigs = activity.messageVo.rewardConfigs;
                for (int i = 0; i < rewardConfigs.Count; i++)
                {
                    if (rewardConfigs[i].ids.Length == rewardConfigs[i].nums.Length)
                    {
                        for (int j = 0; j < rewardConfigs[i].ids.Length; j++)
                        {
                            ComponentItemView componentItemView = this.spl_reward_items.AddItem<ComponentItemView>();
                            componentItemView.ShowItem(rewardConfigs[i].ids[j], rewardConfigs[i].nums[j], 0.732f, string.Empty, 0);
                        }
                    }
                }
            }
        }
        this.spl_reward_items.Reposition(true);
    }

    /// <summary>
    /// Creates exactly five option views keyed 1–5, matching answer numbers 1–5. Key 5 is also the
    /// free-text slot read by BtnClickRight.
    /// </summary>
    private void InitQuestionnairItem()
    {
        this.spl_questionnaire_item.ClearItem();
        this.dicQuestionnaireView.Clear();
        for (int i = 0; i < 5; i++)
        {
            ComponentQuestionnaireView componentQuestionnaireView = this.spl_questionnaire_item.AddItem<ComponentQuestionnaireView>();
            this.dicQuestionnaireView.Add(i + 1, componentQuestionnaireView);
        }
        this.spl_questionnaire_item.Reposition(true);
    }

    /// <summary>
    /// Subscribed in FirstOpen; it redraws whatever state UpdateQuestionnaireVo stored.
    /// </summary>
    private void UpdateQuestionnaireVoUI()
    {
        QuestionnaireVo curQuestionnaireVo = QuestionnaireData.Ins.curQuestionnaireVo;
        if (curQuestionnaireVo != null)
        {
            this.RefreshUIByState(curQuestionnaireVo.state);
        }
    }

    /// <summary>
    /// Writes the state into the shared vo before switching widgets. Calling this therefore also
    /// changes what the button handlers and FindNextQuestionnaireID2 see afterwards.
    /// </summary>
    private void RefreshUIByState(QuestionnaireState state)
    {
        QuestionnaireVo curQuestionnaireVo = QuestionnaireData.Ins.curQuestionnaireVo;
        if (curQuestionnaireVo != null)
        {
            curQuestionnaireVo.state = state;
            if (state == QuestionnaireState.UnStart)
            {
                this.lbl_title_name.SetActive(true);
                this.go_contact_way.SetActive(false);
                this.go_Start_End.SetActive(true);
                this.go_do_exercise.SetActive(false);
                this.btn_right.SetActive(false);
                this.btn_left.SetActive(false);
                this.lbl_btnStartOrGet.Text = Language.GetTextByLanguageId(0x9E);
                DBOActVo activity = DBOActivityData.Ins.GetActivity(curQuestionnaireVo.activityid);
                if (activity != null && activity.messageVo != null)
                {
                    ActivityDescribeConfigVo activityDescribeConfigVo = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(GameUtil.IntParse(activity.messageVo.desID));
                    if (activityDescribeConfigVo != null)
                    {
                        // The description must split into exactly two parts: the first is the
                        // intro tip here, and the second is the reward tip below. Any other count
                        // leaves the tip text unchanged.
                        string[] array = activityDescribeConfigVo.act_des.Split(new char[]
                        {
                            ';'
                        });
                        if (array.Length == 2)
                        {
                            this.lbl_startEnd_tip.Text = array[0];
                        }
                    }
                }
            }
            else if (state == QuestionnaireState.Start)
            {
                this.lbl_title_name.SetActive(false);
                this.go_contact_way.SetActive(false);
                this.go_Start_End.SetActive(false);
                this.go_do_exercise.SetActive(true);
                this.btn_right.SetActive(true);
                this.btn_left.SetActive(true);
                this.lbl_right_title.Text = Language.GetTextByLanguageId(0x9F);
                // Start redraws the options of the current node's question; without a survey on
                // that node the old options stay.
                QuestionnaireSurveyNode curQuestionnaireSurveyNode = QuestionnaireData.Ins.curQuestionnaireSurveyNode;
                if (curQuestionnaireSurveyNode != null && curQuestionnaireSurveyNode.surveyVo != null)
                {
                    this.RefreshQuestionnairItems(curQuestionnaireSurveyNode.surveyVo.id);
                }
            }
            else if (state == QuestionnaireState.SubmitState)
            {
                this.lbl_title_name.SetActive(false);
                this.go_contact_way.SetActive(true);
                this.go_Start_End.SetActive(false);
                this.go_do_exercise.SetActive(false);
                this.btn_right.SetActive(true);
                this.btn_left.SetActive(true);
                this.lbl_right_title.Text = Language.GetTextByLanguageId(0xA0);
            }
            else if (state == QuestionnaireState.GetRewardState)
            {
                this.lbl_title_name.SetActive(true);
                this.go_contact_way.SetActive(false);
                this.go_Start_End.SetActive(true);
                this.go_do_exercise.SetActive(false);
                this.btn_right.SetActive(false);
                this.btn_left.SetActive(false);
                this.lbl_btnStartOrGet.Text = Language.GetTextByLanguageId(0x18);
                DBOActVo activity2 = DBOActivityData.Ins.GetActivity(curQuestionnaireVo.activityid);
                if (activity2 != null && activity2.messageVo != null)
                {
                    ActivityDescribeConfigVo activityDescribeConfigVo2 = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(GameUtil.IntParse(activity2.messageVo.desID));
                    if (activityDescribeConfigVo2 != null)
                    {
                        string[] array2 = activityDescribeConfigVo2.act_des.Split(new char[]
                        {
                            ';'
                        });
                        if (array2.Length == 2)
                        {
                            this.lbl_startEnd_tip.Text = array2[1];
                        }
                    }
                }
            }
            else
            {
                LogUtil.Log_chq("没有此问卷调查的界面类型");
            }
        }
    }

    /// <summary>
    /// Does nothing without a config for id. Back is hidden only when id equals the activity's
    /// first question. Title example: index 2 with question "Q" shows "2.Q".
    /// </summary>
    private void RefreshQuestionnairItems(int id)
    {
        QuestionnaireConfigVo questionnaireConfigVo = ConfigManager.Ins.Get<QuestionnaireConfigVo>(id);
        if (questionnaireConfigVo != null)
        {
            QuestionnaireVo curQuestionnaireVo = QuestionnaireData.Ins.curQuestionnaireVo;
            if (curQuestionnaireVo != null)
            {
                DBOActVo activity = DBOActivityData.Ins.GetActivity(curQuestionnaireVo.activityid);
                if (activity != null && activity.messageVo != null)
                {
                    if (GameUtil.IntParse(activity.messageVo.param1) == id)
                    {
                        this.btn_left.SetActive(false);
                    }
                    else
                    {
                        this.btn_left.SetActive(true);
                    }
                }
            }
            this.lbl_do_exercise_title.Text = QuestionnaireData.Ins.curTitleIndex + "." + questionnaireConfigVo.question;
            // Selection marks are cleared on every slot that has an answer entry before any slot
            // is redrawn.
            for (int i = 0; i < questionnaireConfigVo.answerList.Count; i++)
            {
                if (this.dicQuestionnaireView.ContainsKey(i + 1))
                {
                    this.dicQuestionnaireView[i + 1].sp_select_mark.SetActive(false);
                }
            }
            // Slots with an empty answer text are hidden. Slots past answerList.Count are not
            // touched here and keep their previous visibility.
            for (int j = 0; j < questionnaireConfigVo.answerList.Count; j++)
            {
                if (this.dicQuestionnaireView.ContainsKey(j + 1))
                {
                    if (string.IsNullOrEmpty(questionnaireConfigVo.answerList[j]))
                    {
                        this.dicQuestionnaireView[j + 1].SetActive(false);
                    }
                    else
                    {
                        this.dicQuestionnaireView[j + 1].SetActive(true);
                        this.dicQuestionnaireView[j + 1].UpdateUI(id, j + 1, false, questionnaireConfigVo.answerList[j]);
                    }
                }
            }
            // Slot 5 is set last, so typedetails decides its final state: above 0 it becomes the
            // free-text option, otherwise it is hidden, even if answerList filled it.
            if (questionnaireConfigVo.typedetails > 0)
            {
                if (this.dicQuestionnaireView.ContainsKey(5))
                {
                    this.dicQuestionnaireView[5].SetActive(true);
                    this.dicQuestionnaireView[5].UpdateUI(id, 5, true, Language.GetTextByLanguageId(0xA2));
                }
            }
            else if (this.dicQuestionnaireView.ContainsKey(5))
            {
                this.dicQuestionnaireView[5].SetActive(false);
            }
            this.spl_questionnaire_item.Reposition(true);
        }
    }

    private CLabel lbl_title_name;

    private CButton btn_close;

    private CButton btn_right;

    private CLabel lbl_right_title;

    private CButton btn_left;

    private CLabel lbl_left_title;

    private CGameObject go_contact_way;

    private CLabel lbl_contact_tip;

    private CInput input_contact_content;

    private CLabel lbl_code_input;

    private CInput input_phone;

    private CLabel lbl_phone_input;

    private CInput input_QQ;

    private CLabel lbl_QQ_input;

    private CInput input_mail;

    private CLabel lbl_mail_input;

    private CGameObject go_Start_End;

    private CLabel lbl_startEnd_tip;

    private CScrollPanel spl_reward_items;

    private CButton btn_state;

    private CLabel lbl_btnStartOrGet;

    private CGameObject go_do_exercise;

    private CLabel lbl_do_exercise_title;

    private CScrollPanel spl_questionnaire_item;

    /// <summary>
    /// Option views keyed 1–5 as created by InitQuestionnairItem; public, and read by BtnClickRight
    /// for slot 5's text.
    /// </summary>
    public Dictionary<int, ComponentQuestionnaireView> dicQuestionnaireView = new Dictionary<int, ComponentQuestionnaireView>();

    private CLabel lbl_contact_way_title;

    private CLabel lbl_phone_title;

    private CLabel lbl_QQ;

    private CLabel lbl_mail;
}
