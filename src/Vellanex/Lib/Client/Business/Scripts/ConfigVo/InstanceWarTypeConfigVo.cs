/// <summary>
/// One war-line row. number is the field count, and the war-line tab uses number * 6 as its
/// progress maximum.
/// </summary>
public class InstanceWarTypeConfigVo : BaseConfigVo {
    /// <summary>
    /// 战线名称(中文)
    /// </summary>
    public string nameChinese;
    /// <summary>
    /// 战线名称(英文)
    /// </summary>
    public string nameEnglish;
    /// <summary>
    /// 战线名称(韩文)
    /// </summary>
    public string nameKorean;
    /// <summary>
    /// 战线名称(繁体)
    /// </summary>
    public string nameTw;
    /// <summary>
    /// 图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 图片
    /// </summary>
    public string pic;
    /// <summary>
    /// 排序
    /// </summary>
    public int list;
    /// <summary>
    /// 描述（中文）
    /// </summary>
    public string descInstanceChinese;
    /// <summary>
    /// 描述（英文）
    /// </summary>
    public string descInstanceEnglish;
    /// <summary>
    /// 描述（韩文）
    /// </summary>
    public string descInstanceKorean;
    /// <summary>
    /// 描述（繁体）
    /// </summary>
    public string descInstanceTw;
    /// <summary>
    /// 开放条件
    /// </summary>
    public int openlevel;
    /// <summary>
    /// 战场数
    /// </summary>
    public int number;

    public new string name {
        get {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    public string descInstance {
        get {
            return GetStrByType(descInstanceChinese, descInstanceEnglish, descInstanceKorean, descInstanceTw);
        }
    }

    /// <summary>
    /// Nothing is derived, so the loaded columns are used as they are.
    /// </summary>
    public override void Init() {
        
    }
}
