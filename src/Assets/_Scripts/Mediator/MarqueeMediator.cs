/*
 * Shows queued marquee chat messages scrolling right to left across a strip, more than one at a
 * time. Each frame, Update pulls a new message once no item is still in the start state. It moves
 * each item left at a fixed speed and takes each item through start, complete and disappear. An
 * item leaving start lets the next one in, and an item that reaches disappear is removed on the
 * next frame. The background is visible only while items exist.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start means the item still blocks the next message. Complete means the next message may follow.
/// Disappear means the item is removed on the next Update.
/// </summary>
public enum EMarqueeViewState {
    start,
    complete,
    disappear,
}

public class MarqueeMediator : BaseMediator {
    #region Widget
    private CSprite sp_chat_marquee_bg;
    private CScrollPanel spl_chat_marquee;
    #endregion

    private List<ComponentChatMarqueeView> marqueeViewList = new List<ComponentChatMarqueeView>();
    private const float SPEED = 50f;
    private const float INTERVAL_WIDTH = 200f;
    private const float PANEL_WIDTH = 420f;

    public MarqueeMediator() {
    }

    public override void LoadWin() {
        LoadWinPrefab("panel/slg/panel_marquee");
    }

    protected override void GetCom() {
        this.sp_chat_marquee_bg = this.panel.GetCom("(Sprite)sp_chat_marquee_bg") as CSprite;
        this.spl_chat_marquee = this.panel.GetCom("(ScrollPanel)spl_chat_marquee") as CScrollPanel;
    }

    protected override void Init() {
        GetCom();
        SetFix(147);
        SetMaskActive(false);
    }

    protected override void FirstOpen() {
        marqueeViewList.Clear();
        spl_chat_marquee.ClearItem();
    }
    /// <summary>
    /// The list is walked backwards so that removing an item does not skip the one after it.
    /// </summary>
    public override void Update(float deltaTime) {
        if (CanShowNext()) {
            ShowNextMarquee();
        }
        if (marqueeViewList.Count > 0) {
            this.sp_chat_marquee_bg.SetActive(true);
            for (int i = marqueeViewList.Count - 1; i >= 0; i--) {
                ComponentChatMarqueeView view = marqueeViewList[i];
                // Items move left at 50 units per second.
                view.position -= new Vector3(deltaTime * SPEED, 0f, 0f);
                view.go.transform.localPosition = view.position;
                switch (view.eMarqueeViewState) {
                    case EMarqueeViewState.start:
                        // With a 300-wide label, the item leaves start after 500 units, which
                        // takes 10 seconds. It reaches disappear after 720 units, which takes 14.4
                        // seconds.
                        if (view.position.x < -(view.lbl_chat_marquee.Size.x + INTERVAL_WIDTH)) {
                            view.eMarqueeViewState = EMarqueeViewState.complete;
                            ShowNextMarquee();
                        }
                        break;
                    case EMarqueeViewState.complete:
                        if (view.position.x < -(view.lbl_chat_marquee.Size.x + PANEL_WIDTH)) {
                            view.eMarqueeViewState = EMarqueeViewState.disappear;
                        }
                        break;
                    case EMarqueeViewState.disappear:
                        this.spl_chat_marquee.RemoveItem(view);
                        marqueeViewList.Remove(view);
                        break;
                }
            }
        }
        else {
            this.sp_chat_marquee_bg.SetActive(false);
        }
    }

    /// <summary>
    /// An empty marquee queue adds nothing. CanShowNext keeps returning true, so the queue is
    /// checked again every frame.
    /// </summary>
    void ShowNextMarquee() {
        ChatVo vo = ChatData.Ins.MarqueeDequeue();
        if (vo != null) {
            ComponentChatMarqueeView view = spl_chat_marquee.AddItem<ComponentChatMarqueeView>();
            view.lbl_chat_marquee.Text = vo.messageVo.sendText;
            view.position = Vector3.zero;
            view.eMarqueeViewState = EMarqueeViewState.start;
            marqueeViewList.Add(view);
        }
    }

    /// <summary>
    /// True only when no item is in the start state, so a new message appears only after the
    /// previous one has moved its width plus 200 units.
    /// </summary>
    bool CanShowNext() {
        bool canAdd = true;
        foreach (var view in marqueeViewList) {
            if (view.eMarqueeViewState == EMarqueeViewState.start) {
                canAdd = false;
            }
        }
        return canAdd;
    }
}
