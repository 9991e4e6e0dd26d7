/*
 * One row of the prestige shop configuration. Init turns the text columns into int arrays: item is
 * split on '|' into itemInfo, and require and require_details are split on ';' into parallel
 * arrays that ComponentPrestigeShopItem reads by index. int.Parse throws on any non-numeric piece,
 * including an empty one.
 */
using UnityEngine;

public class PrestigeShopConfigVo  : BaseConfigVo{
	//商店类型
	public int storetype;
	//兑换道具
	public string item;
	//商店刷新类型
	public int type;
	//限制条件
	public string require;
	public string require_details;
	//商品数量
	public int num;
	//兑换资源类型
	public int propsid;
	//兑换资源数量
	public int propsnum;
	public int[] itemInfo;
	public int[] _requires;
	public int[] _require_details;

	public override void Init(){
		// Example: "1001|5" gives itemInfo [1001, 5]; Trim removes only whitespace at the ends of
		// the whole string.
		string[] kes = item.Trim().Split(new char[]{'|'});
		itemInfo = new int[kes.Length];
		for(int i = 0 ; i < kes.Length ; i++){
			itemInfo[i] = int.Parse(kes[i]);;
		}
		// require and require_details must split into the same number of pieces, because the shop
		// item indexes both arrays with the same i.
		kes = require.Trim().Split(new char[]{';'});
		_requires = new int[kes.Length];
		for(int i = 0 ; i < kes.Length ; i++){
			_requires[i] = int.Parse(kes[i]);;
		}
		kes = require_details.Trim().Split(new char[]{';'});
		_require_details = new int[kes.Length];
		for(int i = 0 ; i < kes.Length ; i++){
			_require_details[i] = int.Parse(kes[i]);;
		}
	}
}
