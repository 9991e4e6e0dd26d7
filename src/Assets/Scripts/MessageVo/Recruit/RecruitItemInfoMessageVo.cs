/// <summary>
/// One drawn result for a slot, where itemType chooses the handling. Types 7 and 2 are read through
/// general by the receivers, and the view reads itemId for types 2, 4 and 1. The second constructor
/// defaults itemNum to 1 and general to null.
/// </summary>
public class RecruitItemInfoMessageVo : BaseMessageVo
{
	[MessageMemberAttribute(1)]
	public int index;//求贤卡位
	[MessageMemberAttribute(2)]
	public int itemType;//物品类型
	[MessageMemberAttribute(3)]
	public int itemId;//物品id
	[MessageMemberAttribute(4)]
	public int itemNum;//物品数量
	[MessageMemberAttribute(5)]
	public GeneralMessageVo general;//将领信息
	[MessageMemberAttribute(6)]
	public bool isNew;//是否新武将

    public RecruitItemInfoMessageVo()
    {

    }

    public RecruitItemInfoMessageVo(int index, int itemType, int itemId, int itemNum = 1, GeneralMessageVo general = null)
    {
        this.index = index;
        this.itemType = itemType;
        this.itemId = itemId;
        this.itemNum = itemNum;
        this.general = general;
    }
}
