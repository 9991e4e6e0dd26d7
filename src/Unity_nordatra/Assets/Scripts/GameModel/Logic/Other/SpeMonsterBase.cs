/*
 * Entity that runs a timed build at a map location, with a HUD progress bar and an effect at its
 * center bind point. When the time runs out it sends a fight item request. Init caches the bind
 * transforms, StartBuild reads the duration from item config 1100101 and attaches the effect, and
 * Update counts down and finishes.
 */
using UnityEngine;
public class SpeMonsterBase : AnimationEntity
{
    private ComponentSpeMonsterBuildView view;
    private GameObject eff_go;
    public GameObject go;
    private Transform bind_head;
    private Transform bind_center;
    private float buildLeftTime;
    private int location;

    public SpeMonsterBase()
    {
    }
    public void Init(GameObject _go)
    {
        this.tf = _go.transform;
        this.go = _go;
        this.bind_head = this.go.transform.Find("bind_head");
        this.bind_center = this.go.transform.Find("bind_center");
        this.buildLeftTime = 0f;
    }
    public void StartBuild(int location)
    {
        this.location = location;
        if (this.view == null)
        {
            this.view = ComponentManager.Ins.GetComponentView<ComponentSpeMonsterBuildView>();
            UITool.AddChild(this.view.go, UIRootManager.Ins.panelHud);
        }
        this.view.SetActive(true);
        // The duration is param2 of item config 1100101 parsed as a float. A non-numeric value
        // throws FormatException.
        this.buildLeftTime = float.Parse(ConfigManager.Ins.Get<ItemConfigVo>(1100101).param2);
        this.view.SetTotalTime(this.buildLeftTime);
        if (this.eff_go == null)
        {
            eff_go = Singleton<EffectManager>.Ins.LoadResourcesEffect("toushita_shengji2", false);
        }
        UITool.AddChild(eff_go.transform, bind_center);
        eff_go.SetActive(true);
    }
    public override void Update(float deltaTime)
    {
        // Once the countdown reaches zero Update returns here, so the request below is sent once
        // per StartBuild.
        if (this.view == null || this.buildLeftTime <= 0f)
        {
            return;
        }
        // Keeps the progress bar over the head bind point while the build runs.
        this.view.pb_time.tf.position = CameraMgr.Ins.WorldPointToNGUI(this.bind_head.position);
        this.buildLeftTime -= deltaTime;
        if (this.buildLeftTime > 0f)
        {
            this.view.RefreshProgress(this.buildLeftTime);
        }
        else
        {
            this.view.SetActive(false);
            this.eff_go.SetActive(false);
            BattleData.Ins.SendPlayerFightItemReq(1100101, this.location);
        }
    }
}
