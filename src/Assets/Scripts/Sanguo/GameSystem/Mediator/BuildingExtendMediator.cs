/*
 * A popup that lists a building's extension technologies and offers an extend action. Show opens
 * the panel, stores the building and builds the text. Because FirstOpen subscribes to
 * BuildingData.updateBuildingDelegate, server updates for the same building rebuild the text while
 * the panel is open. The extend button sends SendExtBuild when the building can extend and closes
 * the panel otherwise. After each rebuild, RePosition resizes the background and layout to fit the
 * text.
 */
using System;
using System.Text;
using UnityEngine;

namespace NullSpace
{
	public class BuildingExtendMediator : BaseMediator
	{	
		CSprite sp_bg;
		CButton btn_close;
		CTable tb_building_extend;
		CGameObject go_title;
		CLabel lbl_title;
		CSprite sp_separate;
		CGameObject go_content;
		CLabel lbl_content;
		CGameObject go_button;
		CButton btn_extend;
		CLabel lbl_extend;
		private BuildingVo currentBuildingVo;

        public BuildingExtendMediator()
        {
        }

        public override void LoadWin()
		{
            LoadWinPrefab("panel/slg/building/panel_building_extend");		
		}

		protected override void GetCom()
		{
			// Components are found by their "(Type)name" keys in the loaded prefab, so renaming a
			// prefab node breaks the lookup.
			sp_bg = panel.GetCom("(Sprite)sp_bg") as CSprite;
			btn_close = panel.GetCom("(Button)btn_close") as CButton;
			tb_building_extend = panel.GetCom("(Table)tb_building_extend") as CTable;
			go_title = panel.GetCom("(GameObject)go_title");
            lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
			sp_separate = panel.GetCom("(Sprite)sp_separate") as CSprite;
			go_content = panel.GetCom("(GameObject)go_content");
            lbl_content = panel.GetCom("(Label)lbl_content") as CLabel;
			go_button = panel.GetCom("(GameObject)go_button");
			btn_extend = panel.GetCom("(Button)btn_extend") as CButton;
            lbl_extend = panel.GetCom("(Label)lbl_extend") as CLabel;			
		}		
		protected override void Init()
		{			
			GetCom();
			SetFix(17);
			btn_close.SetClickDelegate(Close);
			btn_extend.SetClickDelegate(ExtendBtnClick);
            lbl_title.Text = Language.GetTextByLanguageId(449);			
		}

        protected override void FirstOpen()
        {
            // Subscribing uses +=, so BuildingData.Reset removes this handler along with the
            // others.
            currentBuildingVo = null;
            BuildingData.Ins.updateBuildingDelegate += UpdateBuilding;
        }

        void ExtendBtnClick(CButton source)
        {
            // When extending is not possible the button acts as a close button, matching the label
            // set in UpdateBuildingExtendInfo.
            if (currentBuildingVo.CanExtend())
            {
                BuildingData.Ins.SendExtBuild(currentBuildingVo.id);
            }
            else
            {
                this.Close(null);
                currentBuildingVo = null;
            }
        }

        public void Show(BuildingVo buildingVo)
        {
            // The panel is opened before the building is stored; the content is filled right
            // after.
            Open();
            currentBuildingVo = buildingVo;
            UpdateBuildingExtendInfo();
        }

        void UpdateBuilding(int buildingId)
        {
            // Updates for other buildings, or while the panel is closed, are ignored.
            if (IsOpen && currentBuildingVo != null && currentBuildingVo.id == buildingId)
            {
                UpdateBuildingExtendInfo();
            }
        }

        void UpdateBuildingExtendInfo()
        {
            if (currentBuildingVo == null)
                return;

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("\n");
            for(int i = 0; i< currentBuildingVo.configVo.technologyList.Count;i++)
            {
                int techId = currentBuildingVo.configVo.technologyList[i];
                BuildingTechnologyConfigVo techVo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(techId);
                if(techVo != null)
                {
                    // Technologies below extLevel are shown as unlocked. Later ones show the
                    // building-level requirement if extendBuildingLevelList covers that index,
                    // else the player-level requirement. An index covered by neither list is
                    // omitted.
                    if(i < currentBuildingVo.extLevel)
                    {
                        stringBuilder.Append(Const.GetColorString(techVo.effect + "  (" + Language.GetTextByLanguageId(524) + ")", "fdc500") + "\n");
                    }
                    else if(i < currentBuildingVo.configVo.extendBuildingLevelList.Count)
                    {
                        stringBuilder.Append(Const.GetColorString(techVo.effect + "  (" + Language.GetTextByLanguageId(525) + currentBuildingVo.configVo.extendBuildingLevelList[i] + ")", "5F5E5C") + "\n");
                    }
                    else if (i < currentBuildingVo.configVo.extendPlayerLevelList.Count)
                    {
                        stringBuilder.Append(Const.GetColorString(techVo.effect + "  (" + Language.GetTextByLanguageId(526) + currentBuildingVo.configVo.extendPlayerLevelList[i] + ")", "5F5E5C") + "\n");
                    }
                }
            }
            lbl_content.Text = stringBuilder.ToString();

            // The button text tells whether pressing it extends or just closes.
            if (currentBuildingVo.CanExtend())
            {
                lbl_extend.Text = Language.GetTextByLanguageId(435);
            }
            else
            {
                lbl_extend.Text = Language.GetTextByLanguageId(1);
            }		

			RePosition();
        }

		void RePosition()
		{
            int spSizeY = 0;
            // Width is the label width plus 100, never below 450. Example: a 300-wide label gives
            // 400, raised to 450.
            int spSizeX = (int)lbl_content.Size.x + 100;
            if (spSizeX < 450)    //描述写的太短时
            {
                spSizeX = 450;
            }
            // Height is the title, plus the content (label height + 20), plus the button row, with
            // 10 more added for the background.
            spSizeY += go_title.GetWidget().height;
            // The label is moved left by half its width so it sits centered.
            lbl_content.tf.localPosition = new Vector3(-lbl_content.Size.x / 2, 0,0);
            go_content.GetWidget().height = (int)lbl_content.Size.y + 20;
            spSizeY += go_content.GetWidget().height;
            spSizeY += go_button.GetWidget().height;
            // The table is repositioned after the content height changes, so the rows stack on the
            // new size.
            tb_building_extend.Reposition();
            sp_bg.Size = new Vector2(spSizeX, spSizeY + 10);
            sp_separate.Size = new Vector2(spSizeX - 50, 4);
            // The close button's anchor is re-applied after the background is resized.
            btn_close.tf.GetComponent<UIAnchor>().Reposition();
		}

	
	}
}
