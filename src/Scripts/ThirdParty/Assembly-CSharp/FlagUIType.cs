/// <summary>
/// Values start at 1; no member is 0.
/// </summary>
public enum FlagUIType
{
    ContainOtherSteps = 1,      //流程包含其他的步骤
    Special = 2,                //特殊
    Mormal = 3,                 //常规步骤
}
