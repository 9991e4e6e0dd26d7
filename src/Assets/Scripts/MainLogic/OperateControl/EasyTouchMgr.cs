/*
 * Joystick input singleton: Init loads the joystick prefab under the game object and then disables
 * input.
 */
using UnityEngine;

public class EasyTouchMgr : Singleton<EasyTouchMgr>
{	
	private const float MOVE_LIMIT_AREA = 0.2f;
	private const float TOUCH_CLICK_AREA = 30f;
	                    
	private Vector2 axisCur;
	private Vector2 lastPressPos = Vector2.zero;
	private float joyButtonTimePress;
	private bool isFirst;
	public bool isEasyTouchUsing;
	private bool isEnable = true;
	private bool isPressGround;

   	internal void Init()
	{
		LoadJoy();		
		isFirst = true;
		SetEnable(false);
		BindEvent();
	}

	public void SetEnable(bool enable)
	{
		// isFirst stays false until Init runs, so calls made before Init are ignored.
		if (!isFirst) return;
		if (this.isEnable == enable) return;
		this.isEnable = enable;
	}

	private void LoadJoy()
	{
		GameObject prefab = LoadManager.Ins.LoadResourcesGoIns("prefab/joy");
		UITool.AddChild(prefab, Game.Ins.gameObject);
        GameObject _EasyJoystick = prefab.transform.Find("EasyJoystick").gameObject;
	}

	private void BindEvent()
	{
	}
}
