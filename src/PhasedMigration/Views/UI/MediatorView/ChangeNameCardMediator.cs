/*
 * Runs the rename-card dialog. FirstOpen builds the surname, male and female name pools from
 * RandomNameConfigVo and shows the item cost, and Open clears the input on each show. While the
 * player types, the name is cut to 12 width units; a random button combines a surname with a given
 * name, and confirm sends the rename request or shows a tip if the field is empty.
 */
using System.Collections.Generic;

public class ChangeNameCardMediator : BaseMediator
{
    private CLabel lbl_consume_num;   
    private CButton btn_canel;
    private CButton btn_sure;   
    private CInput input_name;
    private CLabel lbl_name;
    private CButton btn_random_name;

    List<string> firstName = new List<string>();
    List<string> maleName = new List<string>();
    List<string> femaleName = new List<string>();

    /// <summary>
    /// Chooses the given-name pool in RandomName: 0 uses male names and any other value uses female
    /// names. FirstOpen resets it to 0.
    /// </summary>
    private int sex = 0;

    //kr
    private CLabel lbl_title;
    private CLabel lbl_input_tip;
    private CLabel lbl_consume;
    private CLabel lbl_canel;
    private CLabel lbl_sure;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/change_name_card/panel_change_name_card");
    }

    protected override void GetCom()
    {
        lbl_consume_num = panel.GetCom("(Label)lbl_consume_num") as CLabel;
        btn_canel = panel.GetCom("(Button)btn_canel") as CButton;
        btn_sure = panel.GetCom("(Button)btn_sure") as CButton;
        btn_random_name = panel.GetCom("(Button)btn_random_name") as CButton;
        input_name = panel.GetCom("(Input)input_name") as CInput;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_input_tip = panel.GetCom("(Label)lbl_input_tip") as CLabel;
        lbl_consume = panel.GetCom("(Label)lbl_consume") as CLabel;
        lbl_canel = panel.GetCom("(Label)lbl_canel") as CLabel;
        lbl_sure = panel.GetCom("(Label)lbl_sure") as CLabel;
    }

    protected override void Init()
    {
        // GetCom runs before the delegates and texts are set, because both use the controls it
        // looks up.
        GetCom();
        SetFix(39);

        btn_canel.SetClickDelegate(Close);
        btn_sure.SetClickDelegate(BtnClickSure);
        btn_random_name.SetClickDelegate(RandomName);
        input_name.SetChange(OnInputChange);
        
        lbl_title.Text = Language.GetTextByLanguageId(1064);
        lbl_input_tip.Text = Language.GetTextByLanguageId(1065);
        lbl_consume.Text = Language.GetTextByLanguageId(1066);
        lbl_canel.Text = Language.GetTextByLanguageId(2);
        lbl_sure.Text = Language.GetTextByLanguageId(1067);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 34;
        lbl_input_tip.FontSize = 22;
        lbl_consume.FontSize = 22;
        lbl_consume_num.FontSize = 22;
        lbl_name.FontSize = 22;
        lbl_canel.FontSize = 32;
        lbl_sure.FontSize = 32;
    }

    protected override void FirstOpen()
    {
        // The pools are cleared before filling, so running this again does not duplicate names.
        // Any config entry equal to "0" is skipped for that pool.
        firstName.Clear();
        maleName.Clear();
        femaleName.Clear();
        foreach (var vo in ConfigManager.Ins.GetList<RandomNameConfigVo>())
        {
            if (!vo.firstname.Equals("0"))
            {
                firstName.Add(vo.firstname);
            }
            if (!vo.male.Equals("0"))
            {
                maleName.Add(vo.male);
            }
            if (!vo.female.Equals("0"))
            {
                femaleName.Add(vo.female);
            }
        }

        sex = 0;

        ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(1090101);
        if (itemConfigVo != null)
        {
            lbl_consume_num.Text = itemConfigVo.name + "*1";
        }
    }

    public override void Open()
    {
        base.Open();
        input_name.Text = string.Empty;
        lbl_name.Text = Language.GetTextByLanguageId(86);
        lbl_name.SetColor(Const.blackGreenTextColor);
    }

    /// <summary>
    /// Only an empty field is rejected here with the id-87 tip; any other text is sent to BagData
    /// as the new name.
    /// </summary>
    private void BtnClickSure(CButton resource)
    {
        if (!string.IsNullOrEmpty(input_name.Text))
            BagData.Ins.SendReNameReq(input_name.Text);
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(87));
        }
    }

    /// <summary>
    /// Counts width as the text is typed: characters from 0x4E00 to 0x9FBB count 2, all others
    /// count 1. The text is cut before the first character that would take the total past 12. For
    /// example, six such characters reach exactly 12, so a seventh is dropped, and "ab" plus five
    /// of them (2 + 10) still fits.
    /// </summary>
    private void OnInputChange()
    {
        char[] cArray = input_name.Text.ToCharArray();
        int checkLength = 0;
        string strTime = string.Empty;

        for (int i = 0; i < cArray.Length; i++)
        {
            char temp = cArray[i];
            if (temp >= 0x4E00 && temp <= 0x9FBB)
            {
                checkLength += 2;
            }
            else
            {
                checkLength++;
            }

            if (checkLength <= 12)
            {
                strTime += temp;
            }
            else
            {
                input_name.Text = strTime;
                break;
            }
        }
    }

    /// <summary>
    /// Joins a surname with a given name from the pool chosen by sex; indexing an empty pool
    /// throws.
    /// </summary>
    private void RandomName(CButton source = null)
    {
        if (sex == 0)
        {
            input_name.Text = firstName[RandomUtil.RandomInt(firstName.Count)] +
                maleName[RandomUtil.RandomInt(maleName.Count)];
        }
        else
        {
            input_name.Text = firstName[RandomUtil.RandomInt(firstName.Count)] +
                femaleName[RandomUtil.RandomInt(femaleName.Count)];
        }
    }
}
