/*
 * Maps a questionnaire reply onto local state. The receiveProgress of the activity's single task
 * selects which state is stored with the answer string in QuestionnaireData: 0 gives None, 1 gives
 * SubmitState and 2 gives GetRewardState.
 */
using UnityEngine;

public class GetQuestionsRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetQuestionsRespMessageVo messageVo = baseMessageVo as GetQuestionsRespMessageVo;
        DBOActVo data = DBOActivityData.Ins.GetActivity(messageVo.activityid);
        // The reply is ignored when the activity is unknown or has more or fewer than one task. A
        // progress value outside 0 to 2 also updates nothing.
        if (data != null && data.tasks.Count == 1)
        {
            /* 0问卷填写中；1问卷已提交；2已领取奖励；*/

            
            if (data.tasks[0].receiveProgress == 0)
            {
                QuestionnaireData.Ins.UpdateQuestionnaireVo(messageVo.activityid, messageVo.answer, QuestionnaireState.None);
            }
            else if (data.tasks[0].receiveProgress == 1)
            {
                QuestionnaireData.Ins.UpdateQuestionnaireVo(messageVo.activityid, messageVo.answer, QuestionnaireState.SubmitState);
            }
            else if (data.tasks[0].receiveProgress == 2)
            {
                QuestionnaireData.Ins.UpdateQuestionnaireVo(messageVo.activityid, messageVo.answer, QuestionnaireState.GetRewardState);
            }
        }
    }



}
