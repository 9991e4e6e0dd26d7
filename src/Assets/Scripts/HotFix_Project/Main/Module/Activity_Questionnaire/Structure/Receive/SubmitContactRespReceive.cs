/*
 * On a contact-submission reply, stores GetRewardState for the activity and keeps the current
 * questionnaire's answer. Nothing happens when there is no current questionnaire.
 */
using UnityEngine;

public class SubmitContactRespReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        SubmitContactRespMessageVo messageVo = baseMessageVo as SubmitContactRespMessageVo;
        if(QuestionnaireData.Ins.curQuestionnaireVo != null)
        {
            QuestionnaireData.Ins.UpdateQuestionnaireVo(messageVo.activityid, QuestionnaireData.Ins.curQuestionnaireVo.answer, QuestionnaireState.GetRewardState);
        }
        
    }


}
