/// <summary>
/// NewMilitaryAffairs is explicitly 1 and the rest count up, so MarbleMining is 11.
/// </summary>
public enum LittleType
{
    NewMilitaryAffairs = 1 ,                //新兵操练
    Tonden,                                 //屯田
    Mining,                                 //采矿
    RecruitSoldiers,                        //征兵
    GemShopper,                             //宝石商人
    RecruitCarpenter,                       //招募工匠
    presedentShopper,                       //威望商人
    SellFood,                               //出售兵粮
    CallWorker,                             //召集民工
    BigGet,                                 //大收获
    MarbleMining,                           //大理石开采
}
