/// <summary>
/// None is 0 and is the default; UIShow is 2.
/// </summary>
public enum EDisplayPanelType {
	None,	//无需创建
	CreatePlayer,	//玩家创建界面展示
	UIShow,
	DialogPortrait   //对话展示
}
