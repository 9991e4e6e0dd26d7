/*
 * Floating tip views for items, sprites and text. The base InitView activates the view and sets a
 * 3 s life, and each subclass then fills its widgets from its own vo type and overwrites lifeTime.
 * Each frame Update lowers lifeTime by deltaTime and uses it, clamped to 0..1, as alpha, so a tip
 * stays opaque until its last second and then fades out. Item and text tips also drift upward at
 * 100 and 50 units per second; sprite tips stay in place.
 */
using UnityEngine;

//道具飘字
public class ComponentTipItemView : ComponentTipView {
	private CSprite sp_item;
	private CLabel lbl_item;

	public ComponentTipItemView () {
	}

	protected override void GetCom() {
		this.sp_item = this.panel.GetCom ("(Sprite)sp_item") as CSprite;
		this.lbl_item = this.panel.GetCom ("(Label)lbl_item") as CLabel;
	}

	public override void InitView(TipVo tipVo) {
		base.InitView (tipVo);
		// The config found for itemId decides which icon and name fields are used; a config of any
		// other type leaves the icon and label as the previous use set them.
		TipItemVo vo = tipVo as TipItemVo;
		BaseConfigVo baseConfigVo = Singleton<IdSectionUtil>.Ins.GetConfigVo (vo.itemId);
		if (baseConfigVo is ItemConfigVo) {
			ItemConfigVo configVo = baseConfigVo as ItemConfigVo;
			this.sp_item.SetSpriteName (configVo.icon);
			this.lbl_item.Text = configVo.name + " + " + vo.itemNum;
		} else if (baseConfigVo is GemConfigVo) {
			GemConfigVo configVo = baseConfigVo as GemConfigVo;
			this.sp_item.SetSpriteName (configVo.gemicon);
			this.lbl_item.Text = configVo.gemname + " + " + vo.itemNum;
		} else if (baseConfigVo is EquipConfigVo) {
			EquipConfigVo configVo = baseConfigVo as EquipConfigVo;
			this.sp_item.SetSpriteName (configVo.icon);
			this.lbl_item.Text = configVo.name + " + " + vo.itemNum;
		} else if(baseConfigVo is LeaderConfigVo) {
			LeaderConfigVo configVo = baseConfigVo as LeaderConfigVo;
			this.sp_item.SetSpriteName (configVo.headsculpture);
			this.lbl_item.Text = configVo.name + " + " + vo.itemNum;
		} else if(baseConfigVo is GrainPrintingConfigVo) {
			GrainPrintingConfigVo configVo = baseConfigVo as GrainPrintingConfigVo;
			this.sp_item.SetSpriteName (configVo.wenyinicon);
			this.lbl_item.Text = configVo.name + " + " + vo.itemNum;
		}

		// The vo's Vector2 position is widened to a Vector3 with z = 0.
		this.go.transform.localPosition = vo.localPosition;
		// leftTime overwrites the 3 s set by the base InitView.
		this.lifeTime = vo.leftTime;
	}

	//图标浮动出现
	public override void Update(float deltaTime) {
		this.lifeTime -= deltaTime;
		//position 往上动
		this.go.transform.localPosition += deltaTime * new Vector3(0f, 100f, 0f);
		//alpha 刷新
		this.SetAlpha(this.lifeTime);
	}

	private void SetAlpha(float f) {
		// Example: a lifeTime of 2.5 gives alpha 1, 0.4 gives 0.4, and -0.1 gives 0.
		if(f < 0) {
			f = 0f;
		}else if(f > 1f) {
			f = 1f;
		}

		this.sp_item.SetSpriteAlpha(f);
		this.lbl_item.uiLabel.alpha = f;
	}
}


//图片提示
public class ComponentTipSpriteView : ComponentTipView {
	public CSprite sp_sprite;

	public ComponentTipSpriteView () {

	}

	protected override void GetCom() {
		this.sp_sprite = this.panel.GetCom ("(Sprite)sp_sprite") as CSprite;
	}

	public override void InitView(TipVo tipVo) {
		base.InitView (tipVo);
		TipSpriteVo vo = tipVo as TipSpriteVo;
		this.sp_sprite.SetSpriteName (vo.spriteName);
		// The scale is applied evenly on all three axes.
		this.sp_sprite.tf.localScale = Vector3.one * vo.scale;
		this.go.transform.localPosition = vo.localPosition;
		this.lifeTime = vo.leftTime;
	}

	public override void Update(float deltaTime) {
		this.lifeTime -= deltaTime;
		this.SetAlpha(this.lifeTime);
	}

	private void SetAlpha(float f) {
		if(f < 0) {
			f = 0f;
		}else if(f > 1f) {
			f = 1f;
		}

		this.sp_sprite.SetSpriteAlpha(f);
	}
}


//文字飘字
public class ComponentTipTextView : ComponentTipView {
	private CSprite sp_bg;
	private CLabel lbl_txt;

	public ComponentTipTextView () {

	}

	protected override void GetCom() {
		this.sp_bg = this.panel.GetCom ("(Sprite)sp_bg") as CSprite;
		this.lbl_txt = this.panel.GetCom ("(Label)lbl_txt") as CLabel;
	}

	public override void InitView(TipVo tipVo) {
		base.InitView (tipVo);
		TipTextVo vo = tipVo as TipTextVo;
		this.lifeTime = vo.lifeTime;
		this.lbl_txt.Text = vo.text;
		//底框
		this.sp_bg.Size = this.lbl_txt.Size + new Vector2(30f, 20f);
		this.sp_bg.SetActive(vo.isShowBg);
		this.go.transform.localPosition = vo.localPosition;
	}

	//往上飘
	public override void Update(float deltaTime) {
		this.lifeTime -= deltaTime;
		this.go.transform.localPosition += deltaTime * new Vector3(0f, 50f, 0f);
        //透明度的过渡
		this.SetAlpha(this.lifeTime);
	}

	private void SetAlpha(float f) {
		if(f < 0) {
			f = 0f;
		}else if(f > 1f) {
			f = 1f;
		}
        
		this.sp_bg.SetSpriteAlpha(f);
		this.lbl_txt.uiLabel.alpha = f;
	}
}


//提示组件的基类
public class ComponentTipView : BaseComponentView {
	/// <summary>
	/// Read by TipMediator, which removes the view once it reaches 0 or below.
	/// </summary>
	public float lifeTime;
	private const float LIFE_TIME = 3f;

	public ComponentTipView () {

	}

	public virtual void InitView(TipVo tipVo) {
		// This default holds only if a subclass does not overwrite lifeTime after calling the
		// base.
		this.lifeTime = LIFE_TIME;
		this.go.SetActive (true);
	}

    public virtual void Update(float deltaTime) {

	}
}
