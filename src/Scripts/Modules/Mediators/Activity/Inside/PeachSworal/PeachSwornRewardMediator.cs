/*
 * Builds a popup that previews the three reward tiers of the PeachSworn inside activity. It reads
 * the current activity config, splits each reward string by tier and fills one scroll panel per
 * tier with item cells. Init calls GetCom first, so the component fields are bound before anything
 * is written to them. It then wires the mask to Close. In each tier the extra items are added
 * before the regular rewards, so extras come first in that list. The title labels are filled from
 * language ids whether or not the config was found.
 */
using UnityEngine;

public class PeachSwornRewardMediator : BaseMediator
{
    private CLabel lbl_title;

    /// <summary>
    /// One scroll list per tier: tier index 0 of the split config fills the wine panel, 1 the pome
    /// panel and 2 the sworn panel.
    /// </summary>
    private CScrollPanel spl_wine_items;
    private CScrollPanel spl_pome_items;
    private CScrollPanel spl_sworn_items;
    
    /// <summary>
    /// Heading labels over the three tier panels; their text is set at the end of Init.
    /// </summary>
    private CLabel lbl_wine_title;
    private CLabel lbl_pome_title;
    private CLabel lbl_sworn_title;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/activity/ins_activity/peach_sworn_activity/panel_peach_sworn_reward");
    }

    protected override void GetCom()
    {
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        
        spl_wine_items = panel.GetCom("(ScrollPanel)spl_wine_items") as CScrollPanel;
        spl_pome_items = panel.GetCom("(ScrollPanel)spl_pome_items") as CScrollPanel;
        spl_sworn_items = panel.GetCom("(ScrollPanel)spl_sworn_items") as CScrollPanel;
        
        lbl_wine_title = panel.GetCom("(Label)lbl_wine_title") as CLabel;
        lbl_pome_title = panel.GetCom("(Label)lbl_pome_title") as CLabel;
        lbl_sworn_title = panel.GetCom("(Label)lbl_sworn_title") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        
        SetFix((int)Confined.peachSwornReward);
        
        // Clicking the mask's button closes the window.
        maskView.btn_mask.SetClickDelegate(Close);

        InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.PeachSworn);
        
        // Every link of the chain is checked; if any is null, no cells are added and only the
        // labels below are filled.
        if (insideActVo != null && insideActVo.messageVo != null && insideActVo.messageVo.curActInsideMessageVo != null)
        {
            Act_insideMessageVo curActivityVo = insideActVo.messageVo.curActInsideMessageVo;

            // The config strings have two levels. ';' separates the three tiers and '|' separates
            // entries within a tier. reward/number and extra_id/extra_number pair up by position.
            // Example: reward "1|2;3;4" with number "10|20;1;5" gives tier 0 item 1 x10 and item 2
            // x20.
            string[] rewards = curActivityVo.reward.Split(';');
            string[] numbers = curActivityVo.number.Split(';');
            
            string[] extra_ids = curActivityVo.extra_id.Split(';');
            string[] extra_numbers = curActivityVo.extra_number.Split(';');
            // All four strings must split into exactly three tiers; any other count shows no cells
            // at all. Adding a tier would mean changing this check and the branches below.
            if ((rewards.Length == 3) && (numbers.Length == 3) && (extra_ids.Length == 3) && (extra_numbers.Length == 3))
            {
                // The loop index picks the branch, so each tier goes to its own panel.
                for (int i = 0; i < rewards.Length; i++)
                {
                    if (i == 0)
                    {
                        string[] wineList = extra_ids[i].Split('|');
                        string[] wine_numberList = extra_numbers[i].Split('|');
                        // If this tier's id and count lists differ in length, only the extra part
                        // is skipped; the regular rewards below are still added.
                        if (wineList.Length == wine_numberList.Length)
                        {
                            for (int j = 0; j < wineList.Length; j++)
                            {
                                int id = GameUtil.IntParse(wineList[j]);
                                int number = GameUtil.IntParse(wine_numberList[j]);

                                ComponentItemView componentItemView = spl_wine_items.AddItem<ComponentItemView>();
                                componentItemView.ShowItem(id, number);
                                // Each cell is drawn at 75% of its prefab scale.
                                componentItemView.panel.go.transform.localScale = Vector3.one * 0.75f;
                            }
                        }
                        
                        // Regular rewards are appended to the same panel after the extras.
                        string[] itemList = rewards[i].Split('|');
                        string[] numberList = numbers[i].Split('|');
                        if (numberList.Length == itemList.Length)
                        {
                            for (int j = 0; j < itemList.Length; j++)
                            {
                                int id = GameUtil.IntParse(itemList[j]);
                                int number = GameUtil.IntParse(numberList[j]);
                                
                                ComponentItemView componentItemView = spl_wine_items.AddItem<ComponentItemView>();
                                componentItemView.ShowItem(id, number);
                                componentItemView.panel.go.transform.localScale = Vector3.one * 0.75f;
                            }
                        }
                        
                        // Reposition runs once, after both parts are added, so the layout covers
                        // every new cell.
                        spl_wine_items.Reposition();
                    }
                    else if (i == 1)
                    {
                        // Same two-part fill as tier 0, into the pome panel.
                        string[] pomeList = extra_ids[i].Split('|');
                        string[] pome_numberList = extra_numbers[i].Split('|');
                        if (pomeList.Length == pome_numberList.Length)
                        {
                            for (int j = 0; j < pomeList.Length; j++)
                            {
                                int id = GameUtil.IntParse(pomeList[j]);
                                int number = GameUtil.IntParse(pome_numberList[j]);

                                ComponentItemView componentItemView = spl_pome_items.AddItem<ComponentItemView>();
                                componentItemView.ShowItem(id, number);
                                componentItemView.panel.go.transform.localScale = Vector3.one * 0.75f;
                            }
                        }
                        
                        string[] itemList = rewards[i].Split('|');
                        string[] numberList = numbers[i].Split('|');
                        if (numberList.Length == itemList.Length)
                        {
                            for (int j = 0; j < itemList.Length; j++)
                            {
                                int id = GameUtil.IntParse(itemList[j]);
                                int number = GameUtil.IntParse(numberList[j]);
                                
                                ComponentItemView componentItemView = spl_pome_items.AddItem<ComponentItemView>();
                                componentItemView.ShowItem(id, number);
                                componentItemView.panel.go.transform.localScale = Vector3.one * 0.75f;
                            }
                        }
                        
                        spl_pome_items.Reposition();
                    }
                    else if (i == 2)
                    {
                        // Same two-part fill as tier 0, into the sworn panel.
                        string[] swornList = extra_ids[i].Split('|');
                        string[] sworn_numberList = extra_numbers[i].Split('|');
                        if (swornList.Length == sworn_numberList.Length)
                        {
                            for (int j = 0; j < swornList.Length; j++)
                            {
                                int id = GameUtil.IntParse(swornList[j]);
                                int number = GameUtil.IntParse(sworn_numberList[j]);

                                ComponentItemView componentItemView = spl_sworn_items.AddItem<ComponentItemView>();
                                componentItemView.ShowItem(id, number);
                                componentItemView.panel.go.transform.localScale = Vector3.one * 0.75f;
                            }
                        }
                        
                        string[] itemList = rewards[i].Split('|');
                        string[] numberList = numbers[i].Split('|');
                        if (numberList.Length == itemList.Length)
                        {
                            for (int j = 0; j < itemList.Length; j++)
                            {
                                int id = GameUtil.IntParse(itemList[j]);
                                int number = GameUtil.IntParse(numberList[j]);
                                
                                ComponentItemView componentItemView = spl_sworn_items.AddItem<ComponentItemView>();
                                componentItemView.ShowItem(id, number);
                                componentItemView.panel.go.transform.localScale = Vector3.one * 0.75f;
                            }
                        }
                        
                        spl_sworn_items.Reposition();
                    }
                }
            }
        }
        
        // These texts are set after the tier loop, so they appear even when the config is missing
        // or malformed.
        lbl_wine_title.Text = Language.GetTextByLanguageId(1102);
        lbl_pome_title.Text = Language.GetTextByLanguageId(1103);
        lbl_sworn_title.Text = Language.GetTextByLanguageId(1104);

        lbl_title.Text = Language.GetTextByLanguageId(1105);
    }
    
    /// <summary>
    /// Korean font sizes: 30 for the window title and 24 for each tier heading.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 30;
        
        lbl_wine_title.FontSize = 24;
        lbl_pome_title.FontSize = 24;
        lbl_sworn_title.FontSize = 24;
    }

    /// <summary>
    /// Nothing is subscribed on first open; all content is built once in Init.
    /// </summary>
    protected override void FirstOpen()
    {
    }
}
