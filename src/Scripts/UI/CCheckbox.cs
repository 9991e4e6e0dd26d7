/*
 * Builds checkboxes that act as radio-style members of a shared list. Checking one box unchecks
 * another checked member and fires the state-change callbacks for both. Init hooks the UIButton
 * click to OnClick and hides the child named checkmark, whose active state mirrors isChecked.
 * Boxes share state only through the list passed to SetGroup, and Enabled adds a box to that list
 * or removes it.
 */
using System.Collections.Generic;
using UnityEngine;

//复选
public class CCheckbox : CGameObject
{
    public CCheckbox()
    {
        componentType = eComponentType.Checkbox;
    }
	private  UIButton uiButton;
	private  Transform checkmark;

	// 通用点击委托
	private OnCheckBoxClick onClick;

    //状态改变回调
    private OnCheckBoxStateChange onStateChange;
    //可被全部取消（单选）
    public bool canEmpty = false;
    //复选组状态
    private bool isChecked = false;
    private List<CCheckbox> checkboxGroup = new List<CCheckbox>();

    //是否可被操作
    private bool enabled = true;

    public bool IsChecked
    {
        get { return isChecked; }
        set
        {
            // Writes to a disabled box are ignored. Enabled calls SetValue directly to force the
            // box off.
            if (!enabled)
            {
                return;
            }
            SetValue(value);
        }
    }

    public bool Enabled
    {
        get { return enabled; }
        set
        {
            // Disabling unchecks the box, firing its state callback, and drops it from the group,
            // so other boxes no longer uncheck it.
            if (!value)
            {
                //取消不可用的checkbox
                SetValue(false);
                //将不可用的checkbox移出操作组
                if (checkboxGroup.Contains(this))
                {
                    checkboxGroup.Remove(this);
                }
            }
            else
            {
                //将可用的checkbox添加到操作组中
                if (!checkboxGroup.Contains(this))
                {
                    checkboxGroup.Add(this);
                }
            }
            enabled = value;
        }
    }


	public override void Init()
	{
		uiButton = _Go.GetComponent<UIButton>();
		if(uiButton == null)
		{
			uiButton = _Go.AddComponent<UIButton>();
		}
		uiButton.hover = Color.white;
		uiButton.pressed = Color.white;
		// Clearing first keeps repeated Init calls from stacking OnClick handlers.
		uiButton.onClick.Clear();
		EventDelegate.Add(uiButton.onClick, OnClick);

		checkmark = _Go.transform.Find ("checkmark");
        if (checkmark==null)
        {
            LogUtil.LogError_sys("CCheckbox checkmark not found : " + Panel.go.transform.name + " -> " + _Go.transform.name, false);
			// Without a checkmark, isChecked stays as it was and SetValue skips the visual change.
			return;
		}
		checkmark.gameObject.SetActive (false);
		isChecked = checkmark.gameObject.activeSelf;
	}

    public void SetStateChange(OnCheckBoxStateChange onStateChangeDelegate)
    {
        onStateChange = onStateChangeDelegate;
    }

    public void SetOnClick(OnCheckBoxClick onClickDelegate)
    {
        onClick = onClickDelegate;
    }

    private void OnClick()
    {
        // 通用点击事件
        if (onClick != null)
        {
            // The general click callback fires even for a disabled box, because it runs before the
            // enabled check.
            onClick(this);
        }

        if (!enabled)
        {
            return;
        }

        // Without canEmpty, a click only checks, so a checked box stays checked. With canEmpty, a
        // click toggles.
        if (!canEmpty)
        {
            this.SetValue(true);
        }
        else
        {
            this.SetValue(!this.isChecked);
		}
    }

    //加载操作组
    public void SetGroup(List<CCheckbox> list)
    {
        // The list is shared by reference, so every box given the same list sees the others'
        // membership changes.
        checkboxGroup = list;
        if (!checkboxGroup.Contains(this))
        {
            checkboxGroup.Add(this);
        }
    }

    private void SetValue(bool value)
    {
        if (value)
        {
            //查找已选择checkbox，如果存在，取消选择
            foreach (var item in checkboxGroup)
            {
                if (item != this && item.isChecked)
                {
                    item.isChecked = false;
                    if (item.checkmark != null)
                    {
                        item.checkmark.gameObject.SetActive(false);
                    }

                    // 改变通用off状态
                    if (item.onStateChange != null)
                    {
                        item.onStateChange(item, item.isChecked);
                    }
                    // Only the first other checked box found is cleared.
                    break;
                }
            }
        }
        //设置checkbox选择状态
        isChecked = value;
        if (checkmark != null)
        {
            checkmark.gameObject.SetActive(value);
        }
        //通用状态回调
        if (onStateChange != null)
        {
            // Fires even when the value did not change, for example when clicking an already
            // checked box without canEmpty.
            onStateChange(this, isChecked);
        }
    }

}
