/*
 * Queues floating tips of three kinds and releases at most one of each kind per interval in
 * Update. Each released tip gets a view from ComponentManager, which is placed under this panel
 * and tracked until its lifeTime runs out. The Enqueue methods open the panel and overwrite one
 * shared INTERVAL_TIME, so the last caller's interval applies to all three queues. Update does
 * nothing while the panel is closed, so queued tips wait until it is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Empty base type; AddTipView picks the view class from the runtime subtype.
/// </summary>
public class TipVo {
	public TipVo () {

	}
}

public class TipTextVo : TipVo {
	public string text;
	public Vector2 localPosition;
	public bool isShowBg;
	//存在时间
	public float lifeTime;

	public TipTextVo () {

	}
}

public class TipItemVo : TipVo {
	public int itemId;
	public int itemNum;
	/// <summary>
	/// Used by the item view as its lifetime, like TipTextVo.lifeTime.
	/// </summary>
	public float leftTime;
	public Vector2 localPosition;

	public TipItemVo () {

	}
}

public class TipSpriteVo : TipVo {
	public string spriteName;
	public float leftTime;
	public Vector2 localPosition;
	public float scale;

	public TipSpriteVo () {

	}
}

//飘字提示窗
public class TipMediator : BaseMediator {
	/// <summary>
	/// These hold the Time.time of the last release for each queue and start at 0, so the first tip
	/// of each kind is released at once.
	/// </summary>
	private float lastItemStartTime;
	private float lastTextStartTime;
	private float lastSpriteStartTime;
	//间隔时间
	private float INTERVAL_TIME = 0.5f;

	private List<ComponentTipView> showViewList = new List<ComponentTipView>();
    
	private Queue<TipItemVo> itemQueue = new Queue<TipItemVo>();
	private Queue<TipTextVo> textQueue = new Queue<TipTextVo>();
	private Queue<TipSpriteVo> itemSpriteQueue = new Queue<TipSpriteVo>();

	public TipMediator () {
	}

	public override void LoadWin() {
		LoadWinPrefab("panel/system/panel_tip");
	}

	protected override void Init() {
		this.SetFix(157);
        //关掉遮罩
		this.SetMaskActive(false);
	}

	public override void Update(float deltaTime) {
		if(!this.IsOpen) {
			return;
		}

		// Example: with an interval of 0.5 and a last text release at 10.0, the next text waits
		// until Time.time reaches 10.5; with an interval of 0, one text is released every frame.
		if(this.textQueue.Count != 0 && Time.time - this.lastTextStartTime >= INTERVAL_TIME) {
			this.lastTextStartTime = Time.time;
			TipVo vo = this.textQueue.Dequeue();
			this.AddTipView(vo);
		}

		if(this.itemQueue.Count != 0 && Time.time - this.lastItemStartTime >= INTERVAL_TIME) {
			this.lastItemStartTime = Time.time;
			TipVo vo = this.itemQueue.Dequeue();
			this.AddTipView(vo);
		}

		if(this.itemSpriteQueue.Count != 0 && Time.time - this.lastSpriteStartTime >= INTERVAL_TIME) {
			this.lastSpriteStartTime = Time.time;
			TipVo vo = this.itemSpriteQueue.Dequeue();
			this.AddTipView(vo);
		}

		//更新显示中的提示，过期的移除
		for (int i = this.showViewList.Count - 1; i >= 0; i--) {
			ComponentTipView componentTipView = this.showViewList[i];
			componentTipView.Update(deltaTime);
			// Expired views go back through ComponentManager.RemoveComponentView after leaving the
			// list.
			if(componentTipView.lifeTime <= 0) {
				this.showViewList.Remove(componentTipView);
				ComponentManager.Ins.RemoveComponentView(componentTipView);
			}
		}
	}

	private void AddTipView(TipVo tipVo) {
		ComponentTipView componentTipView;
		if(tipVo is TipItemVo) {
			componentTipView = ComponentManager.Ins.GetComponentView<ComponentTipItemView>();
		}else if(tipVo is TipTextVo) {
			componentTipView = ComponentManager.Ins.GetComponentView<ComponentTipTextView>();
		}else{
			componentTipView = ComponentManager.Ins.GetComponentView<ComponentTipSpriteView>();
		}

		// If no view is returned, the vo is lost, because it was already dequeued.
		if (componentTipView != null) {
			UITool.AddChild(componentTipView.go, this.panel.go);
			componentTipView.InitView(tipVo);
			this.showViewList.Add(componentTipView);
		}
	}
    
	public void EnqueueSysText(string text, bool showBg = true, float interalTime = 0.5f, float lifeTime = 3f) {
		// Opening is part of every enqueue, because Update ignores the queues while closed.
		this.Open();
		this.INTERVAL_TIME = interalTime;
		TipTextVo vo = new TipTextVo();
		vo.text = text;
		// The default text tip starts at (0, -200) with a background and a 3 s life.
		vo.localPosition = new Vector2(0f, -200f);
		vo.isShowBg = showBg;
		vo.lifeTime = lifeTime;
		this.textQueue.Enqueue(vo);
	}

	//指定位置的飘字
	public void EnqueueSysText(string text,Vector2 localPosition, bool showBg = false, float interalTime = 0f, float lifeTime = 2f) {
		// The positioned variant defaults to no background, a 2 s life and an interval of 0, and
		// that 0 also applies to the other queues.
		this.Open();
		this.INTERVAL_TIME = interalTime;
		TipTextVo vo = new TipTextVo();
		vo.text = text;
		vo.localPosition = localPosition;
		vo.isShowBg = showBg;
		vo.lifeTime = lifeTime;
		this.textQueue.Enqueue(vo);
	}

	public void EnqueueItem(int itemId, int itemNum, float leftTime, Vector2 localPosition, float intervalTime) {
		this.Open();
		TipItemVo vo = new TipItemVo();
		vo.itemId = itemId;
		vo.itemNum = itemNum;
		vo.leftTime = leftTime;
		vo.localPosition = localPosition;
		this.itemQueue.Enqueue(vo);
		// The interval is set after enqueueing, which has the same effect because Update reads it
		// later.
		this.INTERVAL_TIME = intervalTime;
	}

	public void EnqueueSprite(string spriteName, float leftTime, Vector2 localPosition, float interalTime, float scale) {
		this.Open();
		this.INTERVAL_TIME = interalTime;
		TipSpriteVo vo = new TipSpriteVo();
		vo.spriteName = spriteName;
		vo.leftTime = leftTime;
		vo.localPosition = localPosition;
		vo.scale = scale;
		this.itemSpriteQueue.Enqueue(vo);
	}
}
