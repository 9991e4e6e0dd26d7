/*
 * Steps through a stage's opening dialogue one line at a time, for the chapter held in
 * ThreeKindomsWarData.curSelectThreeKindomsWarVo. RefreshUI draws line curDialogIndex from the
 * config's roleList, placeList and dialogueList and places the portrait on the left or right. Each
 * tap on btn_dialog_next advances the index. After the last role line, the tap hides the tip
 * through BattleMediator and sends the scene-enter-finish notification. Init resets the index to
 * 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComponentThreeKindomsWarStartTipItem : BaseComponentView {

    public CButton btn_dialog_next;
    public CSprite sp_dialog_next;
    public CLabel lbl_dialog_role_name;
    public CSprite sp_dialog_role_image;
    public CLabel lbl_dialog_content;
    public CLabel lbl_dialog_next;


    /// <summary>
    /// Index into roleList, placeList and dialogueList. RefreshUI sets it when a selection exists,
    /// and the next button advances it.
    /// </summary>
    private int curDialogIndex = 0;

    protected override void GetCom() {
        btn_dialog_next = panel.GetCom("(Button)btn_dialog_next") as CButton;
        sp_dialog_next = panel.GetCom("(Sprite)sp_dialog_next") as CSprite;
        lbl_dialog_role_name = panel.GetCom("(Label)lbl_dialog_role_name") as CLabel;
        sp_dialog_role_image = panel.GetCom("(Sprite)sp_dialog_role_image") as CSprite;
        lbl_dialog_content = panel.GetCom("(Label)lbl_dialog_content") as CLabel;
        lbl_dialog_next = panel.GetCom("(Label)lbl_dialog_next") as CLabel;
    }

    public override void Init(CPanel panel) {
        base.Init(panel);
        btn_dialog_next.SetClickDelegate(BtnClickStart);
        curDialogIndex = 0;
    }

    private void BtnClickStart(CButton resource) {
        // Stays 0 when no selection or config is present, so the first tap finishes the dialogue.
        int maxDialogIndex = 0;
        SelectThreeKindomsWarVo selectThreeKindomsWarVo = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo;
        if(selectThreeKindomsWarVo!=null && selectThreeKindomsWarVo.curThreeKindomsWarVo!=null && selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo!=null) {
            // Last valid index. With three role lines maxDialogIndex is 2, so taps at index 0 and
            // 1 advance and the tap at 2 finishes. An empty roleList gives -1, which finishes at
            // once.
            maxDialogIndex = selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.roleList.Count-1;
        }

        if(curDialogIndex>= maxDialogIndex) {
            // The tip is hidden before the notification is sent.
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().RefreshThreeKindomsWarStartTip(false);
            InstanceData.Ins.SendDupSceneEnterFinishUPNotify();
        } else {
            curDialogIndex += 1;
            RefreshUI(curDialogIndex);
        }
    }

    public void RefreshUI(int dialogIndex) {
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if(roleMessageVo!=null) {
            SelectThreeKindomsWarVo selectThreeKindomsWarVo = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo;
            if (selectThreeKindomsWarVo != null && selectThreeKindomsWarVo.curThreeKindomsWarVo != null && selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo != null) {
                // The index is stored even if the count check below fails and nothing is drawn.
                curDialogIndex = dialogIndex;
                List<string> roleList = selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.roleList;//角色
                List<string> placeList = selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.placeList;//立场
                // The role and place lists must have equal length and must contain the index.
                // Otherwise the panel keeps whatever it showed before.
                if (roleList.Count == placeList.Count && roleList.Count>curDialogIndex) {
                    string[] roles = roleList[curDialogIndex].Split('|');
                    // A place entry equal to language text 181 puts the portrait on the left; any
                    // other value puts it on the right.
                    if(placeList[curDialogIndex] == Language.GetTextByLanguageId(181)) {
                        //left

                        float rx = sp_dialog_role_image.tf.localEulerAngles.x;
                        float ry = 0;
                        float rz = sp_dialog_role_image.tf.localEulerAngles.z;
                        // The x and z angles are kept from the current transform and only y is
                        // replaced: 0 here, 180 on the right side to mirror the portrait.
                        sp_dialog_role_image.tf.rotation = Quaternion.Euler(rx, ry, rz);
                        sp_dialog_role_image.tf.localPosition = new Vector3(-400, -81, 0);    
                    } else {
                        //right

                        sp_dialog_role_image.tf.localPosition = new Vector3(400, -81, 0);
                        float rx = sp_dialog_role_image.tf.localEulerAngles.x;
                        float ry = 180;
                        float rz = sp_dialog_role_image.tf.localEulerAngles.z;
                        sp_dialog_role_image.tf.rotation = Quaternion.Euler(rx, ry, rz);
                    }
                    // Each role entry must be exactly "name|imageId". With another field count the
                    // portrait is moved, but the name, picture and text stay unchanged.
                    if (roles.Length==2) {
                        string roleName = roles[0];//role name
                        string imageId = roles[1];//image Id
                        // A name equal to language text 182 stands for the player. The role's own
                        // name is shown, and the sprite name is built from its imageId, so imageId
                        // 3 gives "pic_rwyh_0001_03".
                        if (roleName == Language.GetTextByLanguageId(182)) {
                            lbl_dialog_role_name.Text = roleMessageVo.rolename;
                            string spriteName = "pic_rwyh_0001_0" + roleMessageVo.imageId;
                            sp_dialog_role_image.SetSprite(Singleton<AtlasMgr>.Ins.GetAtlasByName("33_rwyh"), spriteName, UIWidget.Pivot.Center);
                            // Dialogue text is only replaced when dialogueList has an entry at
                            // this index, so a shorter dialogue list leaves the previous line on
                            // screen.
                            if (selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.dialogueList.Count > curDialogIndex) {
                                lbl_dialog_content.Text = selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.dialogueList[curDialogIndex];
                            }
                        } else {
                            lbl_dialog_role_name.Text = roleName;
                            // For any other role, the second field is used directly as the sprite
                            // name in the same atlas.
                            sp_dialog_role_image.SetSprite(Singleton<AtlasMgr>.Ins.GetAtlasByName("33_rwyh"), imageId, UIWidget.Pivot.Center);
                            if (selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.dialogueList.Count > curDialogIndex) {
                                lbl_dialog_content.Text = selectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.dialogueList[curDialogIndex];
                            }
                        }
                    }
                }
            }
        }
    }
}
