/*
 * Runs the arena panel, which shows one of twelve chapters at a time, each with six arena nodes, a
 * grey path line and six reward boxes. Init fetches widgets and builds the position table, nodes
 * and boxes; FirstOpen subscribes to ArenaData and GeneralData; Open picks the starting chapter
 * from the role's last unlocked main task. The current chapter lives in
 * ArenaData.Ins.curChapterId. The up and down buttons and a vertical drag move it between 1 and 12
 * with wrap-around, and each change ends in RefreshUIByChapterID. Node and box contents are filled
 * by the subscribed UpdateArena and UpdateBoxProgressState callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ArenaMediator : BaseMediator
{
    private CGameObject go_panel_info;
    //左上角标题名字
    private CLabel lbl_title_name;

    //场景名字
    private CLabel lbl_chapter_name;

    //场景切换按钮
    private CButton btn_chapter_up;
    /// <summary>
    /// Shown when the chapter the up button leads to has a true entry in
    /// ArenaData.Ins.dicShowRedPointState; sp_redPoint_down does the same for the down button.
    /// </summary>
    private CSprite sp_redPoint_up;
    private CButton btn_chapter_down;
    private CSprite sp_redPoint_down;
    //关闭按钮
    private CButton btn_close;

    private CLabel lbl_txt_tip;
    //领取,不可领取,已领取
    private CSprite sp_state_icon;
    //拖拽背景按钮
    private CButton btn_chapter_bg;
    //场景的六张Icon
    private CGameObject[] go_chapterArray;

    //场景灰线
    private CGameObject[] go_chapter_line;

    /// <summary>
    /// Filled in sixths, one sixth per box with progress.
    /// </summary>
    private CProgressBar pb_arena_value;

    //宝箱GRID
    private CGrid grid_reward_item;

    //通用补给
    private CGameObject go_general_supply;

    //当前场景的下面灰线
    private CGameObject cur_chapter_line;

    /// <summary>
    /// Maps chapter id 1 to 12 to six local positions, one per node in go_chapterArray order. Every
    /// value curChapterId can take must have an entry, or RefreshUIByChapterID throws.
    /// </summary>
    private Dictionary<int, Vector3[]> dicArenaChapterVec = new Dictionary<int, Vector3[]>();

    /// <summary>
    /// Nodes keyed 1 to 6 in go_chapterArray order.
    /// </summary>
    private Dictionary<int, ComponentArenaChapterItem> dicArenaChapterItem = new Dictionary<int, ComponentArenaChapterItem>();

    /// <summary>
    /// Boxes keyed 1 to 6; key k shows entry k-1 of ArenaData.Ins.curChapterBoxStateList.
    /// </summary>
    private Dictionary<int, ComponentBoxView> dicBoxItem = new Dictionary<int, ComponentBoxView>();

    //鼠标操作
    private Vector2 mouseDownPosition;
    /// <summary>
    /// Press and release positions of a drag on the chapter background; only their vertical
    /// difference is used.
    /// </summary>
    private Vector2 mouseUpPosition;

    private ComponentGeneralSupplyView generalSupplyView;
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/arena/panel_arena");
    }



    /// <summary>
    /// Looks widgets up by a "(Type)name" key. Nodes are go_chapter1 to go_chapter6 and lines
    /// go_chapter_line1 to go_chapter_line12, so line index chapter-1 belongs to that chapter.
    /// </summary>
    protected override void GetCom()
    {
        go_panel_info = panel.GetCom("(GameObject)go_panel_info");
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        lbl_chapter_name = panel.GetCom("(Label)lbl_chapter_name") as CLabel;
        btn_chapter_up = panel.GetCom("(Button)btn_chapter_up") as CButton;
        sp_redPoint_up= panel.GetCom("(Sprite)sp_redPoint_up") as CSprite;
        btn_chapter_down = panel.GetCom("(Button)btn_chapter_down") as CButton;
        sp_redPoint_down= panel.GetCom("(Sprite)sp_redPoint_down") as CSprite;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_txt_tip = panel.GetCom("(Label)lbl_txt_tip") as CLabel;
        sp_state_icon = panel.GetCom("(Sprite)sp_state_icon") as CSprite;
        btn_chapter_bg = panel.GetCom("(Button)btn_chapter_bg") as CButton;
        go_chapterArray = new CGameObject[6];
        for (int i = 0; i < 6; i++)
        {
            go_chapterArray[i] = panel.GetCom("(GameObject)go_chapter" + (i + 1));
        }
        go_chapter_line = new CGameObject[12];
        for (int i = 0; i < go_chapter_line.Length; i++) {
            go_chapter_line[i] = panel.GetCom("(GameObject)go_chapter_line" + (i + 1));
        }
        pb_arena_value = panel.GetCom("(ProgressBar)pb_arena_value") as CProgressBar;
        grid_reward_item = panel.GetCom("(Grid)grid_reward_item") as CGrid;
        go_general_supply = panel.GetCom("(GameObject)go_general_supply");
    }

    protected override void Init()
    {
        GetCom();
        SetFix(117);
        //a window loaded again (after a re-login's DestoryWin): the old window's chapters and boxes go
        dicArenaChapterVec.Clear();
        dicArenaChapterItem.Clear();
        dicBoxItem.Clear();
        // The position table and the item dictionaries are filled with Dictionary.Add, which
        // throws on a key already present, so the Clear calls above must come first.
        InitArenaChapterVec();
        SetMaskActive(true);
        InitCreateArenaChapterItem();
        InitCreateBoxItem();
        // FirstOpen subscribes this instance's methods to GeneralData and refreshes it, so the
        // view must exist by then.
        generalSupplyView = go_general_supply.AddItem<ComponentGeneralSupplyView>();
        btn_chapter_up.SetClickDelegate(ClickBtnChapterUp);
        btn_chapter_down.SetClickDelegate(ClickBtnChapterDown);
        btn_close.SetClickDelegate(Close);
        btn_chapter_bg.SetPressDownDeleate(DragBtnPressDown);
        btn_chapter_bg.SetPressUpDeleate(DragBtnPressUp);
        btn_chapter_bg.StateColor(false);
    }

    /// <summary>
    /// GeneralData's supply start and complete events go straight to the supply view.
    /// UpdateGeneralSupply is called once here so the view shows current data before any event
    /// fires.
    /// </summary>
    protected override void FirstOpen()
    {
        ArenaData.Ins.UpdateArenaDelegate += this.UpdateArena;
        ArenaData.Ins.UpdateBoxProgressStateDelegate += this.UpdateBoxProgressState;
        GeneralData.Ins.generalSupplyStartDelegate += generalSupplyView.UpdateGeneralSupply;
        GeneralData.Ins.generalSupplyCompleteDelegate+=generalSupplyView.GeneralSupplyComplete;
        generalSupplyView.UpdateGeneralSupply();
    }

    public override void Open()
    {
        base.Open();
        // Nothing is refreshed when there is no current role.
        if (RoleData.Ins.GetCurRole() != null)
        {
            // A lastUnlockMainTaskId of 0 resolves the chapter from fixed scene 501001. Otherwise
            // the chapter comes from the nextid of that task's config row, and if that row is
            // missing, curChapterId keeps its previous value.
            if (RoleData.Ins.GetCurRole().lastUnlockMainTaskId == 0)
            {
                ArenaData.Ins.curChapterId = ArenaData.Ins.GetChapterTypeBySceneID(501001);
            }
            else {
                InstanceMainTaskConfigVo curMainTaskVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(RoleData.Ins.GetCurRole().lastUnlockMainTaskId);
                if (curMainTaskVo != null) { 
                    ArenaData.Ins.curChapterId = ArenaData.Ins.GetChapterTypeBySceneID(curMainTaskVo.nextid);
                }
            }
            RefreshUIByChapterID();
        }
    }
    public override void Update(float deltaTime)
    {
        // The null check covers calls made before Init has created the supply view.
        if (generalSupplyView != null) { 
            generalSupplyView.UpdateData();
        }
    }
    /// <summary>
    /// 修改韩文字体大小
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_txt_tip.FontSize = 22;
        lbl_chapter_name.FontSize = 28;
    }
    /// <summary>
    /// Steps to the previous chapter, wrapping 1 to 12. A value outside 1 to 12 is left unchanged,
    /// but the panel is still redrawn.
    /// </summary>
    public void ClickBtnChapterUp(CButton resource) {
        if (ArenaData.Ins.curChapterId > 1)
        {
            ArenaData.Ins.curChapterId --;
        }
        else if (ArenaData.Ins.curChapterId == 1) {
            ArenaData.Ins.curChapterId = 12;
        }
        RefreshUIByChapterID();
    }

    /// <summary>
    /// Steps to the next chapter, wrapping 12 to 1.
    /// </summary>
    public void ClickBtnChapterDown(CButton resource)
    {
        if (ArenaData.Ins.curChapterId < 12)
        {
            ArenaData.Ins.curChapterId++;
        }
        else if (ArenaData.Ins.curChapterId == 12)
        {
            ArenaData.Ins.curChapterId = 1;
        }
        RefreshUIByChapterID();
    }

    private void DragBtnPressDown(CButton source) {
        this.mouseDownPosition = Input.mousePosition;
    }
    private void DragBtnPressUp(CButton source) {
        this.mouseUpPosition =Input.mousePosition;
        // Input.mousePosition grows upward in y. An upward drag of more than 50 pixels goes to the
        // next chapter, like the down button, and a downward drag of more than 50 goes back.
        // Pressing at y 300 and releasing at y 380 gives 80, so chapter 5 becomes 6.
        if ((mouseUpPosition - mouseDownPosition).y > 50) {
            if (ArenaData.Ins.curChapterId < 12)
            {
                ArenaData.Ins.curChapterId++;
            }
            else if (ArenaData.Ins.curChapterId == 12) {
                ArenaData.Ins.curChapterId = 1;
            }
        }
        else if ((mouseUpPosition - mouseDownPosition).y < -50) {
            if (ArenaData.Ins.curChapterId > 1)
            {
                ArenaData.Ins.curChapterId--;
            }
            else if (ArenaData.Ins.curChapterId == 1) {
                ArenaData.Ins.curChapterId = 12;
            }
        }
        // Runs even for a drag under 50 pixels, which redraws the same chapter and sends its
        // request again.
        RefreshUIByChapterID();
        this.mouseDownPosition = this.mouseUpPosition;
    }

    //更新擂台
    private void UpdateArena(int chapterID)
    {
        // Pairs the chapter's ArenaVo values with nodes 1, 2, 3 and so on, in the order the
        // dictionary enumerates them. Values past the sixth find no node and are skipped, and an
        // unknown chapter changes nothing. chapterID is used as passed, not compared with
        // curChapterId.
        if (ArenaData.Ins.dicChapterArenaType.ContainsKey(chapterID))
        {
            Dictionary<int, ArenaVo> dic = ArenaData.Ins.dicChapterArenaType[chapterID];
            int i = 1;
            foreach (ArenaVo vo in dic.Values)
            {
                if (dicArenaChapterItem.ContainsKey(i))
                {
                    dicArenaChapterItem[i].RefreshUI(vo);
                }
                i++;
            }
        }
    }


    private void UpdateBoxProgressState(int chapterID) {
        if (ArenaData.Ins.curChapterBoxStateList != null)
        {
            // Each box with progress adds one sixth: 3 gives 0.5, and 6 gives about 1.
            float value = (ArenaData.Ins.boxNumHasProgress)*0.16666667f;
            pb_arena_value.SetValue(value);
            // Boxes are redrawn only when the state list has exactly six entries, matching the six
            // box views. Any other count is logged, and the boxes keep their old state.
            if (ArenaData.Ins.curChapterBoxStateList.Count == 6)
            {
                for (int i = 0; i < dicBoxItem.Count; i++)
                {
                    if (dicBoxItem.ContainsKey(i+1))
                    {
                        dicBoxItem[i + 1].RefreshItem(ArenaData.Ins.curChapterBoxStateList[i]);
                    }
                }
            }
            else {
                LogUtil.Log_soltenor("不存在擂台宝箱个数为:" + ArenaData.Ins.curChapterBoxStateList.Count);
            }
        }
    }
    private void RefreshUIByChapterID() {
        // The background sprite is named after the chapter, for example Ins_3.
        string iconName = "Ins_" + ArenaData.Ins.curChapterId;
        btn_chapter_bg.SetSpriteName(iconName);
        int curSceneId = ArenaData.Ins.curChapterId;
        ArenaData.Ins.UpdateArena(curSceneId);
        // Each chapter's text comes from main task row 500000 + chapter * 1000 + 1, so chapter 3
        // reads 503001.
        int id = 500000 + curSceneId * 1000+1;
        InstanceMainTaskConfigVo configvo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(id);
        if (configvo != null) { 
            // Config text stores line breaks as the two characters backslash and n; they are
            // turned into real newlines here.
            lbl_chapter_name.Text = configvo.chapter.Replace("\\n", "\n");
            lbl_txt_tip.Text = configvo.information.Replace("\\n", "\n");
        }

        ArenaData.Ins.SendGetDupMainTaskInfoReq(curSceneId);

        for (int i = 0; i < go_chapterArray.Length; i++)
        {
            // Moves the six existing nodes to this chapter's layout instead of rebuilding them.
            go_chapterArray[i].tf.localPosition = dicArenaChapterVec[curSceneId][i];
        }
        // Only one line is shown at a time: the previous one is hidden before the one at index
        // chapter-1 is shown and remembered.
        if (cur_chapter_line != null) {
            cur_chapter_line.SetActive(false);
        }
        go_chapter_line[curSceneId - 1].SetActive(true);
        cur_chapter_line = go_chapter_line[curSceneId - 1];
        this.RefreshRedPointShow();
    }

    /// <summary>
    /// Does the same steps as RefreshUIByChapterID, with two differences: the background is set
    /// from a loaded Texture on its UITexture instead of a sprite name, and red points are not
    /// refreshed. The (string, Object) signature fits an asset-load callback.
    /// </summary>
    private void LoadDelegateTexture(string interim, UnityEngine.Object asset) {
        this.btn_chapter_bg.tf.GetComponent<UITexture>().mainTexture = asset as Texture;
        int curSceneId = ArenaData.Ins.curChapterId;
        ArenaData.Ins.UpdateArena(curSceneId);
        int id = 500000 + curSceneId * 1000+1;
        InstanceMainTaskConfigVo configvo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(id);
        if (configvo != null) {
            lbl_chapter_name.Text = configvo.chapter.Replace("\\n", "\n");
            lbl_txt_tip.Text = configvo.information.Replace("\\n", "\n");
        }

        ArenaData.Ins.SendGetDupMainTaskInfoReq(curSceneId);

        for (int i = 0; i < go_chapterArray.Length; i++)
        {
            go_chapterArray[i].tf.localPosition = dicArenaChapterVec[curSceneId][i];
        }
        if (cur_chapter_line != null) {
            cur_chapter_line.SetActive(false);
        }
        go_chapter_line[curSceneId - 1].SetActive(true);
        cur_chapter_line = go_chapter_line[curSceneId - 1];
    }

    protected override void UnloadBigRes()
    {
    }

    /// <summary>
    /// Node i+1 is built on go_chapter(i+1), so dictionary keys follow the layout order of
    /// dicArenaChapterVec.
    /// </summary>
    private void InitCreateArenaChapterItem() {
        for (int i = 0; i < 6; i++)
        {
            CreateArenaChapterItem(go_chapterArray[i], i + 1);
        }
    }

    /// <summary>
    /// 初始化创建场景6个点
    /// </summary>
    private void InitArenaChapterVec()
    {
        // Each array holds the local positions of nodes 1 to 6 for one chapter, in node order;
        // chapters 7 and 8 use identical positions.
        Vector3[] array_1_t = new Vector3[6];
        array_1_t[0] = new Vector3(150, 374, 0);
        array_1_t[1] = new Vector3(367, 332, 0);
        array_1_t[2] = new Vector3(581, 376, 0);
        array_1_t[3] = new Vector3(656, 180, 0);
        array_1_t[4] = new Vector3(432, 131, 0);
        array_1_t[5] = new Vector3(148, 105, 0);

        Vector3[] array_2_s = new Vector3[6];
        array_2_s[0] = new Vector3(112, 336, 0);
        array_2_s[1] = new Vector3(361, 330, 0);
        array_2_s[2] = new Vector3(627, 391, 0);
        array_2_s[3] = new Vector3(683, 164, 0);
        array_2_s[4] = new Vector3(366, 104, 0);
        array_2_s[5] = new Vector3(120, 105, 0);

        Vector3[] array_3_p = new Vector3[6];
        array_3_p[0] = new Vector3(100, 342, 0);
        array_3_p[1] = new Vector3(369, 349, 0);
        array_3_p[2] = new Vector3(615, 400, 0);
        array_3_p[3] = new Vector3(452, 226, 0);
        array_3_p[4] = new Vector3(220, 133, 0);
        array_3_p[5] = new Vector3(500, 100, 0);


        Vector3[] array_4 = new Vector3[6];
        array_4[0] = new Vector3(96, 342, 0);
        array_4[1] = new Vector3(172, 124, 0);
        array_4[2] = new Vector3(361, 300, 0);
        array_4[3] = new Vector3(590, 413, 0);
        array_4[4] = new Vector3(505, 209, 0);
        array_4[5] = new Vector3(623, 100, 0);


        Vector3[] array_5 = new Vector3[6];
        array_5[0] = new Vector3(104, 400, 0);
        array_5[1] = new Vector3(348, 365, 0);
        array_5[2] = new Vector3(611, 386, 0);
        array_5[3] = new Vector3(628, 125, 0);
        array_5[4] = new Vector3(367, 121, 0);
        array_5[5] = new Vector3(101, 155, 0);


        Vector3[] array_6 = new Vector3[6];
        array_6[0] = new Vector3(75, 370, 0);
        array_6[1] = new Vector3(288, 269, 0);
        array_6[2] = new Vector3(163, 96, 0);
        array_6[3] = new Vector3(417, 98, 0);
        array_6[4] = new Vector3(638, 208, 0);
        array_6[5] = new Vector3(581, 409, 0);

        Vector3[] array_7 = new Vector3[6];
        array_7[0] = new Vector3(120, 395, 0);
        array_7[1] = new Vector3(318, 302, 0);
        array_7[2] = new Vector3(546, 425, 0);
        array_7[3] = new Vector3(673, 199, 0);
        array_7[4] = new Vector3(433, 112, 0);
        array_7[5] = new Vector3(164, 105, 0);

        Vector3[] array_8 = new Vector3[6];
        array_8[0] = new Vector3(120, 395, 0);
        array_8[1] = new Vector3(318, 302, 0);
        array_8[2] = new Vector3(546, 425, 0);
        array_8[3] = new Vector3(673, 199, 0);
        array_8[4] = new Vector3(433, 112, 0);
        array_8[5] = new Vector3(164, 105, 0);


        Vector3[] array_9 = new Vector3[6];
        array_9[0] = new Vector3(96, 375, 0);
        array_9[1] = new Vector3(325, 252, 0);
        array_9[2] = new Vector3(559, 413, 0);
        array_9[3] = new Vector3(669, 193, 0);
        array_9[4] = new Vector3(488, 103, 0);
        array_9[5] = new Vector3(239, 105, 0);

        Vector3[] array_10 = new Vector3[6];
        array_10[0] = new Vector3(96, 375, 0);
        array_10[1] = new Vector3(219, 183, 0);
        array_10[2] = new Vector3(377, 334, 0);
        array_10[3] = new Vector3(452, 172, 0);
        array_10[4] = new Vector3(548, 425, 0);
        array_10[5] = new Vector3(672, 210, 0);

        Vector3[] array_11 = new Vector3[6];
        array_11[0] = new Vector3(72, 367, 0);
        array_11[1] = new Vector3(367, 372, 0);
        array_11[2] = new Vector3(158, 140, 0);
        array_11[3] = new Vector3(430, 103, 0);
        array_11[4] = new Vector3(697, 160, 0);
        array_11[5] = new Vector3(589, 393, 0);

        Vector3[] array_12 = new Vector3[6];
        array_12[0] = new Vector3(72, 367, 0);
        array_12[1] = new Vector3(124, 153, 0);
        array_12[2] = new Vector3(376, 181, 0);
        array_12[3] = new Vector3(397, 391, 0);
        array_12[4] = new Vector3(638, 182, 0);
        array_12[5] = new Vector3(688, 404, 0);

        // Keys 1 to 12 cover every value the chapter buttons and the drag can produce.
        this.dicArenaChapterVec.Add(1, array_1_t);
        this.dicArenaChapterVec.Add(2, array_2_s);
        this.dicArenaChapterVec.Add(3, array_3_p);
        this.dicArenaChapterVec.Add(4, array_4);
        this.dicArenaChapterVec.Add(5, array_5);
        this.dicArenaChapterVec.Add(6, array_6);
        this.dicArenaChapterVec.Add(7, array_7);
        this.dicArenaChapterVec.Add(8, array_8);
        this.dicArenaChapterVec.Add(9, array_9);
        this.dicArenaChapterVec.Add(10, array_10);
        this.dicArenaChapterVec.Add(11, array_11);
        this.dicArenaChapterVec.Add(12, array_12);
    }

    /// <summary>
    /// Attaches the node view to its game object and wires the icon button to that node's own
    /// BtnClick, which acts on whatever ArenaVo the node last received.
    /// </summary>
    private void CreateArenaChapterItem(CGameObject go, int index)
    {
        ComponentArenaChapterItem item = go.AddItem<ComponentArenaChapterItem>();
        this.dicArenaChapterItem.Add(index, item);
        item.btn_icon.SetClickDelegate(item.BtnClick);
    }

    private void InitCreateBoxItem() {
        for (int i = 0; i < 6; i++)
        {
            // Each box is added as a grid child, and its icon button's click, press and release go
            // to the box's arena handlers.
            ComponentBoxView item = grid_reward_item.AddItem<ComponentBoxView>();
            this.dicBoxItem.Add(i + 1, item);
            item.btn_box_icon.SetClickDelegate(item.BtnClickBoxByArena);
            item.btn_box_icon.SetPressDownDeleate(item.BtnPressDownBoxByArena);
            item.btn_box_icon.SetPressUpDeleate(item.BtnPressUpBoxByArena);
        }
        // Lays out the grid once all six boxes exist.
        grid_reward_item.Reposition();
    }

    /// <summary>
    /// Builds vertical text by putting a newline after every character, so "ab" becomes a, newline,
    /// b, newline; an empty string gives an empty result.
    /// </summary>
    private string rotationText(string str) {
        string rotationStr = string.Empty;
        for (int i = 0; i < str.Length; i++)
        {
            rotationStr = rotationStr + str[i] + "\n";
        }
        return rotationStr;
    }

    /// <summary>
    /// Works out the chapters the up and down buttons would reach, with the same wrap-around:
    /// chapter 1 gives 12 and 2, chapter 12 gives 11 and 1, and chapter 5 gives 4 and 6. A chapter
    /// missing from dicShowRedPointState counts as having no red point.
    /// </summary>
    private void RefreshRedPointShow() {
        int curChapterUP = 0;
        int curChapterDown = 0;

        if (ArenaData.Ins.curChapterId == 1)
        {
            curChapterUP = 12;
            curChapterDown = ArenaData.Ins.curChapterId + 1;
        }
        else if (ArenaData.Ins.curChapterId == 12)
        {
           curChapterUP = ArenaData.Ins.curChapterId -1;
           curChapterDown = 1;
        }
        else {
            curChapterUP = ArenaData.Ins.curChapterId - 1;
            curChapterDown = ArenaData.Ins.curChapterId + 1;
        }
        if (ArenaData.Ins.dicShowRedPointState.ContainsKey(curChapterUP) && ArenaData.Ins.dicShowRedPointState[curChapterUP])
        {
            sp_redPoint_up.SetActive(true);
        }
        else {
            sp_redPoint_up.SetActive(false);
        }

        if (ArenaData.Ins.dicShowRedPointState.ContainsKey(curChapterDown) && ArenaData.Ins.dicShowRedPointState[curChapterDown])
        {
            sp_redPoint_down.SetActive(true);
        }
        else {
            sp_redPoint_down.SetActive(false);
        }
    }
}
