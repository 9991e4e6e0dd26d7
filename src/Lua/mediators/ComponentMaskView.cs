//界面后面的遮罩: 全屏的黑色半透明底图(tx_mask)和挡住点击的按钮(btn_mask)
//界面加载时由BaseMediator创建(默认遮罩预制体), 放在界面最下面
public class ComponentMaskView : BaseComponentView
{
    /// <summary>
    /// Alpha 0.5, applied over the black colour set in Init.
    /// </summary>
    private const float DEFAULT_ALPHA = 0.5f;

    public CButton btn_mask;
    public CTexture tx_mask;

    protected override void GetCom()
    {
        tx_mask = panel.GetCom("(Texture)tx_mask") as CTexture;
        btn_mask = panel.GetCom("(Button)btn_mask") as CButton;
    }

    public override void Init(CPanel panel)
    {
        // base.Init must run first, because the GetCom call inside it is what fills tx_mask before
        // it is coloured.
        base.Init(panel);
        tx_mask.SetTextureColor(UnityEngine.Color.black);
        tx_mask.SetTextureAlpha(DEFAULT_ALPHA);
    }
}
