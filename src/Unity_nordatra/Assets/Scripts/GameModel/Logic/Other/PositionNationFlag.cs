/*
 * Animated entity that shows a countdown and a count at a map position flag, using a HUD info view
 * and a small-map sprite view. Init gets the HUD view once and anchors its labels to the model's
 * head and center bind points. BindMonsterSprite attaches the small-map sprite. Update does
 * nothing until both views exist; after that it re-projects the labels each frame and shows the
 * countdown while lastTime is above -3. DoClear returns both views to ComponentManager and marks
 * the entity removed.
 */
using UnityEngine;
public class PositionNationFlag : AnimationEntity
{
    public int index;

    /// <summary>
    /// Seconds left on the countdown, with -3 meaning idle. Values between 0 and -3 keep the labels
    /// visible and showing zero until the timer drops to -3.
    /// </summary>
    public float lastTime;

    public int generalCount;

    private ComponentPositionNationFlagInfoView flagInfoView;

    private ComponentFlagSpriteView flagSpriteView;

    private Transform tfBindHead;

    private Transform tfBindCenter;

    private const float COUNT_DOWN_CLOSE_DELAY_TIME = -3f;

    public PositionNationFlag()
    {
    }

    public void Init(GameObject go, int location)
    {
        this.InitAnim(go);
        this.index = location;
        this.lastTime = -3f;
        this.generalCount = 0;
        // The view lookup and bind point lookup run once per instance. Later Init calls only reset
        // the view name and hide the labels.
        if (this.flagInfoView == null)
        {
            this.flagInfoView = ComponentManager.Ins.GetComponentView<ComponentPositionNationFlagInfoView>();
            UITool.AddChild(this.flagInfoView.go, UIRootManager.Ins.panelHud);
            this.tfBindHead = this.GetBindPointTransform(EBindPoint.head);
            this.tfBindCenter = this.GetBindPointTransform(EBindPoint.center);
            this.SyncPosition();
        }
        this.flagInfoView.go.name = "PositionNationFlag:" + this.index;
        this.flagInfoView.lbl_last_time.SetActive(false);
        this.flagInfoView.lbl_general_count.SetActive(false);
    }

    public void BindMonsterSprite(ComponentFlagSpriteView view)
    {
        this.flagSpriteView = view;
        if (this.flagSpriteView != null && this.flagSpriteView.go != null)
        {
            // The sprite is placed only here, because Update never moves it. The 3D position is
            // converted to 2D map coordinates, scaled to the small map, and y is negated on
            // placement.
            Vector2 localPos = MapManager.Ins.Change3DTo2D(this.Position) * MapManager.Ins.smallMapScale;
            this.flagSpriteView.go.transform.localPosition = new Vector3(localPos.x, -localPos.y, 0f);
        }
    }

    public override void Update(float deltaTime)
    {
        // Update waits until both Init and BindMonsterSprite have supplied their views.
        if (this.flagInfoView == null || this.flagSpriteView == null)
        {
            return;
        }
        this.SyncPosition();
        // Example: lastTime 5 with deltaTime 0.5 becomes 4.5 and shows 4 through int truncation.
        // Once below 0 the label shows zero, and when lastTime reaches -3 or less the else branch
        // resets and hides everything.
        if (this.lastTime > -3f)
        {
            this.lastTime -= deltaTime;
            this.flagInfoView.lbl_last_time.SetActive(true);
            this.flagInfoView.lbl_general_count.SetActive(true);
            this.flagInfoView.lbl_general_count.Text = this.generalCount.ToString();
            this.flagSpriteView.go_monster_refresh.SetActive(true);
            this.flagSpriteView.lbl_monster_refresh_num.Text = this.generalCount.ToString();
            if (this.lastTime >= 0f)
            {
                this.flagInfoView.lbl_last_time.Text = GameUtil.GetTimeStringFilterHour((int)this.lastTime);
            }
            else
            {
                this.flagInfoView.lbl_last_time.Text = GameUtil.GetTimeStringFilterHour(0);
            }
        }
        else
        {
            this.lastTime = -3f;
            this.flagInfoView.lbl_last_time.SetActive(false);
            this.flagInfoView.lbl_general_count.SetActive(false);
            this.flagSpriteView.go_monster_refresh.SetActive(false);
        }
    }

    private void SyncPosition()
    {
        // Projects the bind point world positions into NGUI space so the labels follow the model.
        // This relies on Init having looked up the bind transforms.
        this.flagInfoView.lbl_last_time.tf.position = CameraMgr.Ins.WorldPointToNGUI(this.tfBindHead.position);
        this.flagInfoView.lbl_general_count.tf.position = CameraMgr.Ins.WorldPointToNGUI(this.tfBindCenter.position);
    }

    public override void ForceRemove()
    {
        this.DoClear();
        this.Release();
    }

    /// <summary>
    /// Views are nulled after being returned, so a second call only sets isRemove and Update
    /// returns early.
    /// </summary>
    public void DoClear()
    {
        if (this.flagInfoView != null)
        {
            ComponentManager.Ins.RemoveComponentView(this.flagInfoView);
            this.flagInfoView = null;
        }
        if (this.flagSpriteView != null)
        {
            ComponentManager.Ins.RemoveComponentView(this.flagSpriteView);
            this.flagSpriteView = null;
        }
        this.isRemove = true;
    }
}
