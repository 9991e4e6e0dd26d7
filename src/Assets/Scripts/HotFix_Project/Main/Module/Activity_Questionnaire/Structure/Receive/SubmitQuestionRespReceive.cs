/*
 * On an answer-submission reply, stores SubmitState for the activity with the current
 * questionnaire's existing answer. Nothing happens when there is no current questionnaire.
 */
using UnityEngine;


public class SubmitQuestionRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        SubmitQuestionRespMessageVo messageVo = baseMessageVo as SubmitQuestionRespMessageVo;
        if(QuestionnaireData.Ins.curQuestionnaireVo != null)
        {
            QuestionnaireData.Ins.UpdateQuestionnaireVo(messageVo.activityid, QuestionnaireData.Ins.curQuestionnaireVo.answer, QuestionnaireState.SubmitState);
        }
        
    }

}
