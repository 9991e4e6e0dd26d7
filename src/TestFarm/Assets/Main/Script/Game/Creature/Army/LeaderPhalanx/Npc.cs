//Npc对应的游戏内对象
public class Npc : AnimationEntity
{
    /// <summary>
    /// Npc itself never assigns this; it must be set from outside.
    /// </summary>
    public NpcConfigVo npcConfigVo;

    public Npc()
    {

    }
}
