/*
 * Drives the chapter map of a three-kingdoms war. Six level slots are positioned, linked by a line
 * and filled for the current chapter of the selected war. The player pages through chapters with
 * buttons or vertical swipes, which wrap between 1 and the war's chapter count. Init fetches
 * components, FirstOpen builds the slot items, the position table and the subscriptions, and every
 * open or page change goes through RefreshUIByChapterID. The panel also shows the count of item
 * 1080101 and updates a general-supply view each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThreeKindomsLevelMediator : BaseMediator
{
    private CGameObject go_panel_info;
    private CLabel lbl_title_name;
    private CLabel lbl_chapter_name;  //当前关卡
    private CButton btn_chapter_down;  //下一页
    private CSprite sp_redPoint_down;
    private CButton btn_chapter_up;  //上一页
    private CSprite sp_redPoint_up;
    private CButton btn_close;
    private CLabel lbl_txt_tip;
    private CLabel lbl_txt_tip2;
    private CLabel lbl_txt_tip3;
    private CGameObject go_chapter1;
    private CGameObject go_chapter2;
    private CGameObject go_chapter3;
    private CGameObject go_chapter4;
    private CGameObject go_chapter5;
    private CGameObject go_chapter6;
    //连线
    private CGameObject go_chapter_line1;
    private CGameObject go_chapter_line2;
    private CGameObject go_chapter_line3;
    private CGameObject go_chapter_line4;
    private CGameObject go_chapter_line5;
    private CGameObject go_chapter_line6;
    private CGameObject go_chapter_line7;
    private CGameObject go_chapter_line8;
    private CGameObject go_chapter_line9;
    private CGameObject go_chapter_line10;
    private CGameObject go_chapter_line11;
    private CGameObject go_chapter_line12;
    private CButton btn_chapter_bg;
    private CGameObject go_general_supply;
    private CLabel lbl_tip;
    private CLabel lbl_tiger_number;
    private CLabel lbl_tiger_consumeNum;
    private CScrollPanel spl_tip_items;  //小贴士
    private CLabel lbl_tiger_title;  //虎符
    /// <summary>
    /// Maps a chapter number (1–12) to the local positions of the six slots, indexed by slot;
    /// InitArenaChapterVec fills it.
    /// </summary>
    private Dictionary<int, Vector3[]> dicArenaChapterVec = new Dictionary<int, Vector3[]>();
    //根据对应的关卡嗯出战位置序号获取对应的位置
    private Dictionary<int, ComponentThreeKindomsWarChapterItem> dicArenaChapterItem = new Dictionary<int, ComponentThreeKindomsWarChapterItem>();
    /// <summary>
    /// go_chapterArray holds the six slot objects and go_chapter_line the twelve line objects, one
    /// per chapter. dicArenaChapterItem keys 1–6 refer to the item under go_chapterArray[key-1],
    /// and cur_chapter_line remembers the line currently shown so it can be hidden on the next
    /// change.
    /// </summary>
    private CGameObject[] go_chapterArray;
    private CGameObject[] go_chapter_line;
    private CGameObject cur_chapter_line;
    private ComponentGeneralSupplyView generalSupplyView;   //武将补给

    /// <summary>
    /// Screen positions of the last press and release on the background, compared to detect a
    /// vertical swipe.
    /// </summary>
    Vector2 mouseDownPosition;
    Vector2 mouseUpPosition;
    public ThreeKindomsLevelMediator()
    {
       
    }
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/three_kindoms_war/panel_three_kindoms_level");
    }
    protected override void GetCom()
    {
        go_panel_info = (CGameObject)(panel.GetCom("(GameObject)go_panel_info"));
        lbl_title_name = (CLabel)(panel.GetCom("(Label)lbl_title_name"));
        lbl_chapter_name = (CLabel)(panel.GetCom("(Label)lbl_chapter_name"));
        btn_chapter_down = (CButton)(panel.GetCom("(Button)btn_chapter_down"));
        sp_redPoint_down = (CSprite)(panel.GetCom("(Sprite)sp_redPoint_down"));
        btn_chapter_up = (CButton)(panel.GetCom("(Button)btn_chapter_up"));
        sp_redPoint_up = (CSprite)(panel.GetCom("(Sprite)sp_redPoint_up"));
        btn_close = (CButton)(panel.GetCom("(Button)btn_close"));
        lbl_txt_tip = (CLabel)(panel.GetCom("(Label)lbl_txt_tip"));
        lbl_txt_tip2 = (CLabel)(panel.GetCom("(Label)lbl_txt_tip2"));
        lbl_txt_tip3 = (CLabel)(panel.GetCom("(Label)lbl_txt_tip3"));
        go_chapter1 = (CGameObject)(panel.GetCom("(GameObject)go_chapter1"));
        go_chapter2 = (CGameObject)(panel.GetCom("(GameObject)go_chapter2"));
        go_chapter3 = (CGameObject)(panel.GetCom("(GameObject)go_chapter3"));
        go_chapter4 = (CGameObject)(panel.GetCom("(GameObject)go_chapter4"));
        go_chapter5 = (CGameObject)(panel.GetCom("(GameObject)go_chapter5"));
        go_chapter6 = (CGameObject)(panel.GetCom("(GameObject)go_chapter6"));
        go_chapter_line1 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line1"));
        go_chapter_line2 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line2"));
        go_chapter_line3 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line3"));
        go_chapter_line4 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line4"));
        go_chapter_line5 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line5"));
        go_chapter_line6 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line6"));
        go_chapter_line7 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line7"));
        go_chapter_line8 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line8"));
        go_chapter_line9 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line9"));
        go_chapter_line10 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line10"));
        go_chapter_line11 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line11"));
        go_chapter_line12 = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line12"));
        btn_chapter_bg = (CButton)(panel.GetCom("(Button)btn_chapter_bg"));
        go_general_supply = (CGameObject)(panel.GetCom("(GameObject)go_general_supply"));
        lbl_tip = (CLabel)(panel.GetCom("(Label)lbl_tip"));
        lbl_tiger_number = (CLabel)(panel.GetCom("(Label)lbl_tiger_number"));
        lbl_tiger_consumeNum = (CLabel)(panel.GetCom("(Label)lbl_tiger_consumeNum"));
        // The same named objects are also gathered into arrays, so slot or line number n sits at
        // index n-1.
        go_chapterArray = new CGameObject[6];
        for (int i = 0; i < 6; i++)
        {
            go_chapterArray[i] = (CGameObject)(panel.GetCom("(GameObject)go_chapter" + (i + 1)));
        }
        go_chapter_line = new CGameObject[12];
        for (int i = 0; i < 12; i++)
        {
            go_chapter_line[i] = (CGameObject)(panel.GetCom("(GameObject)go_chapter_line" + (i + 1)));
        }
        spl_tip_items = (CScrollPanel)(panel.GetCom("(ScrollPanel)spl_tip_items"));
        lbl_tiger_title = (CLabel)(panel.GetCom("(Label)lbl_tiger_title"));
    }
    protected override void FirstOpen()
    {
        // FirstOpen relies on GetCom having already run in Init, because it reads go_chapterArray
        // and the buttons.
        InitArenaChapterVec();
        SetMaskActive(true);
        InitCreateArenaChapterItem();

        generalSupplyView = go_general_supply.AddItem<ComponentGeneralSupplyView>();
        btn_chapter_up.SetClickDelegate(ClickBtnChapterUp);
        btn_chapter_down.SetClickDelegate(ClickBtnChapterDown);
        btn_close.SetClickDelegate(Close);
        btn_chapter_bg.SetPressDownDeleate(DragBtnPressDown);
        btn_chapter_bg.SetPressUpDeleate(DragBtnPressUp);
        btn_chapter_bg.StateColor(false);
        // From this point, data-side updates call UpdateThreeKindomsWar and the supply view's
        // handlers directly.
        ThreeKindomsWarData.Ins.UpdateThreeKindomsWarDelegate += UpdateThreeKindomsWar;
        GeneralData.Ins.generalSupplyStartDelegate += generalSupplyView.UpdateGeneralSupply;
        GeneralData.Ins.generalSupplyCompleteDelegate += generalSupplyView.GeneralSupplyComplete;
        generalSupplyView.UpdateGeneralSupply();
        //虎符
        ItemData.Ins.updateItemDelegate += UpdateTigerItem;
        ThreeKindomsWarData.Ins.UpdateTigerNumberDelegate += UpdateTigerNumberDelegate;
        // The order matters: both handlers write lbl_tiger_number, so calling
        // UpdateTigerNumberDelegate last leaves the count that includes addTigerNumber.
        UpdateTigerItem(1080101);
        UpdateTigerNumberDelegate(1080101);
        // The consumption label shows config 3226's parameter string as it is; without that config
        // it keeps its prefab text.
        CurConfigConfigVo curConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(3226);
        if(curConfigConfigVo!=null)
        {
            lbl_tiger_consumeNum.Text = curConfigConfigVo.parameter;
        }
        lbl_tiger_title.Text = Language.GetTextByLanguageId(1128);
        lbl_title_name.Text = Language.GetTextByLanguageId(1129);
    }
    protected override void Init()
    {
        GetCom();
        SetFix(52);
    }

    public override void Open()
    {
        base.Open();
        // The panel refreshes from the stored chapter on each open, so it reopens on whatever
        // chapter the selection points to.
        RefreshUIByChapterID();
    }

    public override void Update(float deltaTime)
    {
        // generalSupplyView exists only after FirstOpen; this check covers updates that arrive
        // before it is created.
        if(generalSupplyView!=null)
        {
            generalSupplyView.UpdateData();
        }
    }

    public override void InitFontSettingKorea()
    {
        lbl_chapter_name.FontSize = 24;
    }
    //点关卡上一页
    public void ClickBtnChapterUp(CButton resource)
    {
        if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo != null)
        {
            // Moves to the previous chapter with wrap-around: 3 goes to 2, and 1 goes to the max
            // chapter. If the max is unknown (0), the chapter stays at 1 and a log is written. The
            // view still refreshes whenever a selection exists.
            if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId > 1)
            {
                ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId--;
            }
            else if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId == 1)
            {
                int maxChapterId = GetMaxChapterID();
                if (maxChapterId != 0)
                {
                    ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId = maxChapterId;
                }
                else
                {
                    LogUtil.Log_chq("找不到三国战役的最大的章节id");
                }
            }
            RefreshUIByChapterID();
        }
    }
    //点关卡下一页
    public void ClickBtnChapterDown(CButton resource)
    {
        if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo != null)
        {
            // Moves to the next chapter with wrap-around, so the max goes back to 1. Unlike paging
            // up, an unknown max skips the refresh entirely.
            int maxChapterId = GetMaxChapterID();
            if (maxChapterId != 0)
            {
                if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId < maxChapterId)
                {
                    ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId++;
                }
                else if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId == maxChapterId)
                {
                    ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId = 1;
                }
                RefreshUIByChapterID();
            }
            else
            {
                LogUtil.Log_chq("找不到三国战役的最大的章节id");
            }
        }
    }
    private void DragBtnPressDown(CButton source)
    {
        // Only records where the press began; the chapter changes on release.
        mouseDownPosition = Input.mousePosition;
    }
    private void DragBtnPressUp(CButton source)
    {
        int maxChapterId = GetMaxChapterID();
        if (maxChapterId != 0)
        {
            mouseUpPosition = Input.mousePosition;
            // Unity screen y grows upward, so a drag of more than 50 pixels up goes to the next
            // chapter and more than 50 down goes to the previous one, both wrapping like the
            // buttons. For example, press at y=200 and release at y=270 gives +70, so the next
            // chapter. Shorter drags still refresh but keep the chapter.
            if (mouseUpPosition.y - mouseDownPosition.y > 50)
            {
                if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId < maxChapterId)
                {
                    ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId++;
                }
                else if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId == maxChapterId)
                {
                    ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId = 1;
                }
            }
            else if (mouseUpPosition.y - mouseDownPosition.y < -50)
            {
                if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId > 1)
                {
                    ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId--;
                }
                else if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId == 1)
                {
                    ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId = maxChapterId;
                }
            }
            RefreshUIByChapterID();
            // The release point becomes the baseline, although the next press overwrites it.
            mouseDownPosition = mouseUpPosition;
        }
        else
        {
            LogUtil.Log_chq("找不到三国战役的最大的章节id");
        }
    }
    //现在一个战役共有多少章
    private int GetMaxChapterID()
    {
        // MaxChapterNum is indexed by war id minus one, so war 1 reads element 0. The result is 0
        // when there is no selection or the list is too short, and callers treat 0 as unknown.
        int id = 0;
        if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo != null)
        {
            int index = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curSelectWarId - 1;
            if (ThreeKindomsWarData.Ins.MaxChapterNum.Count > index)
            {
                id = ThreeKindomsWarData.Ins.MaxChapterNum[index];
            }
        }
        return id;
    }
    private void InitArenaChapterVec()
    {
        // The table is rebuilt from scratch on each call, so the ContainsKey checks below never
        // find an existing key.
        dicArenaChapterVec.Clear();
        //第一章
        Vector3[] vecChapter1 = new Vector3[6] {
            new Vector3(150, 374, 0),
            new Vector3(367, 332, 0),
            new Vector3(581, 376, 0),
            new Vector3(656, 180, 0),
            new Vector3(432, 131, 0),
            new Vector3(148, 105, 0)  //左下方第一个位置
        };
        //第二章
        Vector3[] vecChapter2 = new Vector3[6] {
            new Vector3(112, 336, 0),  //左上第一个
            new Vector3(361, 330, 0),
            new Vector3(627, 391, 0),
            new Vector3(683, 164, 0),
            new Vector3(366, 104, 0),
            new Vector3(120, 105, 0)  //左下方
        };
        //第三章
        Vector3[] vecChapter3 = new Vector3[6] {
            new Vector3(100, 342, 0),
            new Vector3(369, 349, 0),
            new Vector3(615, 400, 0),
            new Vector3(452, 226, 0),
            new Vector3(220, 133, 0),
            new Vector3(500, 100, 0)
        };
        //第四章
        Vector3[] vecChapter4 = new Vector3[6] {
            new Vector3(96, 342, 0),
            new Vector3(172, 124, 0),
            new Vector3(361, 300, 0),
            new Vector3(590, 413, 0),
            new Vector3(505, 209, 0),
            new Vector3(623, 100, 0)
        };
        //第五章
        Vector3[] vecChapter5 = new Vector3[6] {
            new Vector3(104, 400, 0),
            new Vector3(348, 365, 0),
            new Vector3(611, 386, 0),
            new Vector3(628, 125, 0),
            new Vector3(367, 121, 0),
            new Vector3(101, 155, 0)
        };
        //第六章
        Vector3[] vecChapter6 = new Vector3[6] {
            new Vector3(75, 370, 0),
            new Vector3(288, 269, 0),
            new Vector3(163, 96, 0),
            new Vector3(417, 98, 0),
            new Vector3(638, 208, 0),
            new Vector3(581, 409, 0)
        };
        //第七章
        Vector3[] vecChapter7 = new Vector3[6] {
            new Vector3(120, 395, 0),
            new Vector3(318, 302, 0),
            new Vector3(546, 425, 0),
            new Vector3(673, 199, 0),
            new Vector3(433, 112, 0),
            new Vector3(164, 105, 0)
        };
        //第八章
        Vector3[] vecChapter8 = new Vector3[6] {
            new Vector3(120, 395, 0),
            new Vector3(318, 302, 0),
            new Vector3(546, 425, 0),
            new Vector3(673, 199, 0),
            new Vector3(433, 112, 0),
            new Vector3(164, 105, 0)
        };
        //第九章
        Vector3[] vecChapter9 = new Vector3[6] {
            new Vector3(96, 375, 0),
            new Vector3(325, 252, 0),
            new Vector3(559, 413, 0),
            new Vector3(669, 193, 0),
            new Vector3(488, 103, 0),
            new Vector3(239, 105, 0)
        };
        //第十章
        Vector3[] vecChapter10 = new Vector3[6] {
            new Vector3(96, 375, 0),
            new Vector3(219, 183, 0),
            new Vector3(377, 334, 0),
            new Vector3(452, 172, 0),
            new Vector3(548, 425, 0),
            new Vector3(672, 210, 0)
        };
        //第十一章
        Vector3[] vecChapter11 = new Vector3[6] {
            new Vector3(72, 367, 0),
            new Vector3(367, 372, 0),
            new Vector3(158, 140, 0),
            new Vector3(430, 103, 0),
            new Vector3(697, 160, 0),
            new Vector3(589, 393, 0)
        };
        //第十二章
        Vector3[] vecChapter12 = new Vector3[6] {
            new Vector3(72, 367, 0),
            new Vector3(124, 153, 0),
            new Vector3(376, 181, 0),
            new Vector3(397, 391, 0),
            new Vector3(638, 182, 0),
            new Vector3(688, 404, 0)
        };
        // Keys 1–12 map to the arrays above. For a chapter outside this range,
        // RefreshUIByChapterID moves no slots, so they keep the previous chapter's positions.
        if (!dicArenaChapterVec.ContainsKey(1))
        {
            dicArenaChapterVec.Add(1, vecChapter1);
        }
        if (!dicArenaChapterVec.ContainsKey(2))
        {
            dicArenaChapterVec.Add(2, vecChapter2);
        }
        if (!dicArenaChapterVec.ContainsKey(3))
        {
            dicArenaChapterVec.Add(3, vecChapter3);
        }
        if (!dicArenaChapterVec.ContainsKey(4))
        {
            dicArenaChapterVec.Add(4, vecChapter4);
        }
        if (!dicArenaChapterVec.ContainsKey(5))
        {
            dicArenaChapterVec.Add(5, vecChapter5);
        }
        if (!dicArenaChapterVec.ContainsKey(6))
        {
            dicArenaChapterVec.Add(6, vecChapter6);
        }
        if (!dicArenaChapterVec.ContainsKey(7))
        {
            dicArenaChapterVec.Add(7, vecChapter7);
        }
        if (!dicArenaChapterVec.ContainsKey(8))
        {
            dicArenaChapterVec.Add(8, vecChapter8);
        }
        if (!dicArenaChapterVec.ContainsKey(9))
        {
            dicArenaChapterVec.Add(9, vecChapter9);
        }
        if (!dicArenaChapterVec.ContainsKey(10))
        {
            dicArenaChapterVec.Add(10, vecChapter10);
        }
        if (!dicArenaChapterVec.ContainsKey(11))
        {
            dicArenaChapterVec.Add(11, vecChapter11);
        }
        if (!dicArenaChapterVec.ContainsKey(12))
        {
            dicArenaChapterVec.Add(12, vecChapter12);
        }
    }
    private void InitCreateArenaChapterItem()
    {
        // Each of the six slots is cleared and then gets one ComponentThreeKindomsWarChapterItem,
        // keyed by slot number 1–6.
        dicArenaChapterItem.Clear();
        for (int i = 0; i < 6; i++)
        {
            go_chapterArray[i].ClearItem();
            CreateArenaChapterItem(go_chapterArray[i], i + 1);
        }
    }
    private void CreateArenaChapterItem(CGameObject go, int index)
    {
        if (!dicArenaChapterItem.ContainsKey(index))
        {
            ComponentThreeKindomsWarChapterItem componentChapterItem = go.AddItem<ComponentThreeKindomsWarChapterItem>();
            dicArenaChapterItem.Add(index, componentChapterItem);
            // The item's icon button is wired to that item's own BtnClick handler.
            componentChapterItem.btn_icon.SetClickDelegate(componentChapterItem.BtnClick);
        }
    }
    //修改关卡状态
    private void UpdateThreeKindomsWar(int warID, int chapterID)
    {
        // The chapter's levels are handed to slots 1, 2, 3 and so on in the dictionary's
        // enumeration order. Levels past the sixth have no slot and are skipped, and when there
        // are fewer levels the remaining slots keep their earlier contents. Unknown war or chapter
        // ids change nothing.
        if (ThreeKindomsWarData.Ins.dicThreekindomsWarVo.ContainsKey(warID))
        {
            if (ThreeKindomsWarData.Ins.dicThreekindomsWarVo[warID].ContainsKey(chapterID))
            {
                Dictionary<int, ThreeKindomsWarVo> dicArenaTaskVo = ThreeKindomsWarData.Ins.dicThreekindomsWarVo[warID][chapterID];
                int index = 1;
                foreach (var arenaTaskVo in dicArenaTaskVo.Values)
                {
                    if (dicArenaChapterItem.ContainsKey(index))
                    {
                        dicArenaChapterItem[index].RefreshUI(arenaTaskVo);
                    }
                    index++;
                }
            }
        }
    }
    private void RefreshUIByChapterID()
    {
        if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo != null)
        {
            // The background sprite name is "Ins_" followed by the chapter number; for example,
            // chapter 3 uses Ins_3.
            string bgSpriteName = "Ins_" + ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId;
            btn_chapter_bg.SetSpriteName(bgSpriteName);
            int chapterID = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId;
            int warID = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curSelectWarId;
            // Asks the data singleton to update this war and chapter; slot contents arrive through
            // UpdateThreeKindomsWarDelegate, which FirstOpen subscribed to UpdateThreeKindomsWar.
            ThreeKindomsWarData.Ins.UpdateThreeKindomsWar(warID, chapterID);

            // For example, war 2, chapter 3 gives 700000 + 2000 + 300 + 1 = 702301.
            int configId = 700000 + (warID * 1000) + chapterID * 100 + 1;
            InstanceWarConfigVo arenaTaskConfigVo = ConfigManager.Ins.Get<InstanceWarConfigVo>(configId);
            if (arenaTaskConfigVo != null)
            {
                // Literal backslash-n sequences in the config text become real line breaks.
                lbl_chapter_name.Text = arenaTaskConfigVo.chapter.Replace("\\n", "\n");
  
                lbl_tip.Text = arenaTaskConfigVo.information;

            }
            for (int i = 0; i < go_chapterArray.Length; i++)
            {
                // Each slot moves to its entry for this chapter; a chapter missing from the table
                // leaves every slot where it was.
                if (dicArenaChapterVec.ContainsKey(chapterID))
                {
                    if (dicArenaChapterVec[chapterID].Length > i)
                    {
                        go_chapterArray[i].tf.localPosition = dicArenaChapterVec[chapterID][i];
                    }
                }
            }
            // Only one line is visible at a time: the previous one is hidden, then line
            // chapterID-1 is shown, so chapter 3 shows go_chapter_line3. A chapter above 12 hides
            // the old line and shows none.
            if (cur_chapter_line != null)
            {
                cur_chapter_line.SetActive(false);
            }
            if (go_chapter_line.Length > (chapterID - 1) && chapterID >= 1)
            {
                go_chapter_line[chapterID - 1].SetActive(true);
                cur_chapter_line = go_chapter_line[chapterID - 1];
            }
        }
    }
    void LoadDelegateTexture(string interim, UnityEngine.Object asset)
    {
        // Takes a loaded asset as the background's UITexture main texture, then repeats the same
        // chapter refresh as RefreshUIByChapterID, without setting the sprite name.
        btn_chapter_bg.tf.GetComponent<UITexture>().mainTexture = asset as Texture;

        int chapterID = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curChapterId;
        int warID = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curSelectWarId;
        ThreeKindomsWarData.Ins.UpdateThreeKindomsWar(warID, chapterID);

        int configId = 700000 + (warID * 1000) + chapterID * 100 + 1;
        InstanceWarConfigVo arenaTaskConfigVo = ConfigManager.Ins.Get<InstanceWarConfigVo>(configId);
        if (arenaTaskConfigVo != null)
        {
            lbl_chapter_name.Text = arenaTaskConfigVo.chapter.Replace("\\n", "\n");

            lbl_tip.Text = arenaTaskConfigVo.information;

        }
        for (int i = 0; i < go_chapterArray.Length; i++)
        {
            if (dicArenaChapterVec.ContainsKey(chapterID))
            {
                if (dicArenaChapterVec[chapterID].Length > i)
                {
                    go_chapterArray[i].tf.localPosition = dicArenaChapterVec[chapterID][i];
                }
            }
        }
        if (cur_chapter_line != null)
        {
            cur_chapter_line.SetActive(false);
        }
        if (go_chapter_line.Length > (chapterID - 1) && chapterID >= 1)
        {
            go_chapter_line[chapterID - 1].SetActive(true);
            cur_chapter_line = go_chapter_line[chapterID - 1];
        }
    }
    //虎符数量
    private void UpdateTigerNumberDelegate(int itemID)
    {
        // Acts only for item 1080101 and ignores any other id.
        if(itemID == 1080101)
        {
            ItemVo itemVo = ItemData.Ins.GetItem(itemID);
            if (itemVo != null && itemVo.messageVo != null && itemVo.configVo != null)
            {
                // Shows owned plus addTigerNumber over the item's configured max; for example, 3
                // owned, 2 added and max 10 gives "5/10". With no owned item record it falls back
                // to 0 over the config max, or an empty label when that config is also missing.
                lbl_tiger_number.Text = (itemVo.messageVo.itemNum + ThreeKindomsWarData.Ins.addTigerNumber) + "/" + itemVo.configVo.max;
            }
            else
            {
                ItemConfigVo tmpItemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(1080101);
                if(tmpItemConfigVo!=null)
                {
                    lbl_tiger_number.Text = 0 + "/" + tmpItemConfigVo.max;
                }
                else
                {
                    lbl_tiger_number.Text = string.Empty;
                }
            }
        }
    }
    private void UpdateTigerItem(int itemID)
    {
        // Runs on every item update, so the id check narrows it to 1080101. It shows only the
        // owned count over max, without addTigerNumber, and its text stays until the tiger-number
        // handler writes the label again.
        if(itemID == 1080101)
        {
            ItemVo itemVo = ItemData.Ins.GetItem(itemID);
            if (itemVo != null && itemVo.messageVo != null && itemVo.configVo != null)
            {
                lbl_tiger_number.Text = itemVo.messageVo.itemNum + "/" + itemVo.configVo.max;
            }
            else
            {
                ItemConfigVo tmpItemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(1080101);
                if (tmpItemConfigVo != null)
                {
                    lbl_tiger_number.Text = 0 + "/" + tmpItemConfigVo.max;
                }
                else
                {
                    lbl_tiger_number.Text = string.Empty;
                }
            }
        }
    }
}
