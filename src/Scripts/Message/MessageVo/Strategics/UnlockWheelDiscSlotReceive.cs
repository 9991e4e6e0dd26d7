/*
 * Stores the updated wheel disc from an unlock reply. If UnLockSlotSuccessDelegate is set, it
 * receives the disc type and the unlocked slots. Otherwise, when the current role's level reaches
 * WenYinOpenPlayerLevel, one tip is shown per unlocked slot and one sound plays after the loop. A
 * registered listener therefore suppresses both the tips and the sound.
 */
using UnityEngine;

public class UnlockWheelDiscSlotReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        UnlockWheelDiscSlotMessageVo messageVo = baseMessageVo as UnlockWheelDiscSlotMessageVo;

        GrainPrintingData.Ins.UpdateWheelDisc(messageVo.wheelDisc);
        if (GrainPrintingData.Ins.UnLockSlotSuccessDelegate != null)
        {
            GrainPrintingData.Ins.UnLockSlotSuccessDelegate(messageVo.wheelDisc.wheelDiscType, messageVo.unlockslotIds);
        }
        else
        {
            if (RoleData.Ins.GetCurRole() != null
                && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.WenYinOpenPlayerLevel)
            {
                for (int i = 0; i < messageVo.unlockslotIds.Length; i++)
                {
                    // Slot ids below 1 get no tip. For example, ids {0, 2} show one tip, with %s1
                    // set to the disc name and %s2 set to "2".
                    if (messageVo.unlockslotIds[i] >= (1))
                    {
                        string wheelDiscTypeName = GrainPrintingData.Ins.GetWheelDiscTypeName(messageVo.wheelDisc.wheelDiscType);
                        TipsConfigVo tip = ConfigManager.Ins.Get<TipsConfigVo>(333);
                        if (tip.text != null)
                        {
                            MediatorManager.Ins.OpenTipsMediator(tip.text.Replace("%s1", wheelDiscTypeName).Replace("%s2", messageVo.unlockslotIds[i].ToString()));
                        }
                    }
                }
                SoundManager.Ins.sePlayer.PlaySE("ui_baoshishengji");
            }
        }
    }
}
