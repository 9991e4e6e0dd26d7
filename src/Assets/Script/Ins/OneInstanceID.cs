/// <summary>
/// 单实例ID生成器: 每调用一次 GetInstanceID 给出一个新的本地唯一ID (从1递增)
/// Battlefield 用它给本地生成的场景实体/生物分配 uId
/// </summary>
public class OneInstanceID
{
    private long instanceID;

    public long GetInstanceID()
    {
        instanceID++;
        return instanceID;
    }
}
