/*
 * Holds one treasure config row with a name per language; the name property returns whichever one
 * GetStrByType picks, and Init does no further parsing.
 */
using UnityEngine;

public class TreasureConfigVo : BaseConfigVo
{
	//祭祀表格配置
	public string nameChinese;
	public string nameEnglish;
	public string nameKorean;
	public string nameTw;

	public string name {
		get {
			return GetStrByType (nameChinese, nameEnglish, nameKorean, nameTw);
		}
	}

	public int cost;

	public int limit;

	public string increase;

	public int getitem;

	public int getnumber;

	public float crtical;

	public string crticalnumber;

	public override void Init ()
	{
		return;
	}

}
