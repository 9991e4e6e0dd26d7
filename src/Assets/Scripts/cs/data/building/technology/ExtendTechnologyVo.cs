/// <summary>
/// 扩展科技定理
/// </summary>
public class ExtendTechnologyVo  {

    public int type;
    /// <summary>
    /// Config id of the current level; type*100+1 while level is 0.
    /// </summary>
    public int id;
    public int level;
    public int maxLevel;

    public ExtendTechnologyVo()
    {

    }
}
