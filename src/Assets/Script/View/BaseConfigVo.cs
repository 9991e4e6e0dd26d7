/// <summary>
/// Base for config records with an integer id and an overridable Init hook. GetStrByType returns
/// the argument matching Game's current language: the three-argument form covers Chinese, English
/// and Korea, the four-argument form adds Tw, and any other language gets an empty string.
/// </summary>
public abstract class BaseConfigVo
{
    public int id;

    public virtual void Init()
    {

    }

    /// <summary>
    /// With this overload Tw falls through to the empty string.
    /// </summary>
    public string GetStrByType(string name1, string name2, string name3)
    {
        if (Game.Ins.curLanguageType == ELanguageType.Chinese)
        {
            return name1;
        }
        else if (Game.Ins.curLanguageType == ELanguageType.English)
        {
            return name2;
        }
        else if (Game.Ins.curLanguageType == ELanguageType.Korea)
        {
            return name3;
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetStrByType(string name1, string name2, string name3, string name4)
    {
        if (Game.Ins.curLanguageType == ELanguageType.Chinese)
        {
            return name1;
        }
        else if (Game.Ins.curLanguageType == ELanguageType.English)
        {
            return name2;
        }
        else if (Game.Ins.curLanguageType == ELanguageType.Korea)
        {
            return name3;
        }
        else if (Game.Ins.curLanguageType == ELanguageType.Tw)
        {
            return name4;
        }
        else
        {
            return string.Empty;
        }
    }
}
