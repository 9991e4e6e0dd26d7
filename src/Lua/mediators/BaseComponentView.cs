/*
 * Base for repeated interface pieces such as list items and HUD tips. Init stores the panel and
 * its node, then calls GetCom so subclasses can look up child controls. When Game.Ins exists and
 * its language is ELanguageType.Korea, Init also calls InitFontSettingKorea.
 */
using UnityEngine;

//组件基类: 界面里重复的一块(列表项 HUD 提示...)
//由容器的AddItem<T>()或ComponentManager.GetComponentView<T>()创建: 创建组件节点, new T(), Init(new CPanel(节点))
public class BaseComponentView
{
    public CPanel panel;
    public GameObject go;

    //AddItem创建时所在的控件
    internal CGameObject container;

    public BaseComponentView()
    {
    }

    public virtual void Init(CPanel panel)
    {
        this.panel = panel;
        go = panel.go;
        GetCom();
        if (Game.Ins != null && Game.Ins.curLanguageType == ELanguageType.Korea)
        {
            InitFontSettingKorea();
        }
    }

    protected virtual void GetCom()
    {
    }

    public virtual void InitFontSettingKorea()
    {
    }

    //刷新显示
    public virtual void UpdateData()
    {
    }

    public virtual void Update(float deltaTime)
    {
    }

    /// <summary>
    /// Shows or hides the whole node; go stays null until Init runs.
    /// </summary>
    public void SetActive(bool active)
    {
        go.SetActive(active);
    }
}
