/// <summary>
/// Exposes help texts as properties, and each one looks up a fixed HelpConfigVo id through
/// ConfigManager on every access, with no caching. The ids run from 101 to 113, plus 201 and 202,
/// and they do not follow declaration order: countryWar and conquer use 112 and 113 after
/// threeVisit and peachSworn. Each getter takes the localized text and replaces the stored
/// two-character sequence backslash-n with a real newline, so stored "a\nb" displays as two lines.
/// A new help entry follows the same pattern with its own id.
/// </summary>
public class HelpManager : Singleton<HelpManager>
{
    public HelpManager()
    {
    }

    public string fief
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(101);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string guard
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(102);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string interalRefresh
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(103);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string recruit
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(104);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string general
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(105);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string gem
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(106);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string equip
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(107);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string strategics
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(108);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string sacrifice
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(109);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string instance
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(110);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string militaryExploits
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(111);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string threeVisit
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(201);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string peachSworn
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(202);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string countryWar
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(112);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }

    public string conquer
    {
        get
        {
            var helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(113);
            return helpConfigVo.text.Replace("\\n", "\n");
        }
    }
}
