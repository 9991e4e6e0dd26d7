/// <summary>
/// 资源相对路径
/// bundle资源(BundleManager按 相对路径+".ab" 在持久化目录和StreamingAssets下查找)
/// Resources资源(LoadManager/Resources.Load)
/// </summary>
public class PathUtil
{
    /// <summary>
    /// Each prefix ends with "/", so a getter only appends the name; e.g.
    /// GetConfigRelativePath("item") gives "config/item".
    /// </summary>
    private const string CONFIG = "config/";
    private const string TEXTURE = "texture/";
    private const string CHAR = "char/";
    private const string NPC = "npc/";
    private const string FLAG = "flag/";
    private const string EFFECT = "effect/";
    private const string MAP = "map/";
    /// <summary>
    /// A separate folder from map/, so grid data and ground textures can share a name without
    /// clashing.
    /// </summary>
    private const string MAP_JSON = "mapjson/";
    private const string WALL = "wall/";
    private const string PREFAB_DEFAULT = "prefab/default/";
    private const string TREE = "tree/";

    /// <summary>
    /// 表格 config/表名
    /// </summary>
    public static string GetConfigRelativePath(string name)
    {
        // The name is appended as given, so any subfolder or extension in it stays, and a null
        // name yields just the prefix.
        return CONFIG + name;
    }

    public static string GetTextureRelativePath(string name)
    {
        return TEXTURE + name;
    }

    /// <summary>
    /// 主公 武将 怪物模型
    /// </summary>
    public static string GetCharRelativePath(string name)
    {
        return CHAR + name;
    }

    public static string GetNpcRelativePath(string name)
    {
        return NPC + name;
    }

    public static string GetFlagRelativePath(string name)
    {
        return FLAG + name;
    }

    public static string GetEffectRelativePath(string name)
    {
        return EFFECT + name;
    }

    /// <summary>
    /// 战场地表贴图
    /// </summary>
    public static string GetMapRelativePath(string name)
    {
        return MAP + name;
    }

    /// <summary>
    /// 战场格子数据(TextAsset)
    /// </summary>
    public static string GetMapJsonRelativePath(string name)
    {
        return MAP_JSON + name;
    }

    public static string GetWallRelativePath(string name)
    {
        return WALL + name;
    }

    /// <summary>
    /// Resources下的默认资源
    /// </summary>
    public static string GetPrefabDefaultPath(string name)
    {
        // Resources.Load takes paths without an extension, so name should carry none.
        return PREFAB_DEFAULT + name;
    }

    /// <summary>
    /// Resources下的行为树(ExternalBehavior)
    /// </summary>
    public static string GetTreePath(string name)
    {
        // Also a Resources path, so name should carry no extension.
        return TREE + name;
    }
}
