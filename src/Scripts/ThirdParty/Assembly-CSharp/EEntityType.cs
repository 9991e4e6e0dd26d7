/// <summary>
/// npc is 0 and so the default entity type; portal is 3.
/// </summary>
public enum EEntityType{
    npc,
    monster,
    collect_item,
    portal
}
