/*
 * Holds one wheel disc config row: name picks a language column, and Init parses lunpantype into a
 * WheelDiscType and propertynum into a map from property id to value.
 */
using System.Collections.Generic;
using UnityEngine;
public class WheelDiscConfigVo : BaseConfigVo
{
	public string nameChinese; 
	public string nameEnglish; 
	public string nameKorean; 
	public string nameTw ;
	public string lunpantype;//1、神格，轮盘的ID，不可重复
	public int lunpanlevel;//2、神格等级
	public int unlocklevel;//3、解锁条件
	public string propertynum;//4、属性及数值：26102|0.05;26105|0.05
	public int nextId;

	public string name{
		get {
			return GetStrByType(nameChinese,nameEnglish,nameKorean,nameTw);
		}
	}
	public WheelDiscType lunPanType;
	public Dictionary<int,float> propertyAddDic = new Dictionary<int, float>();

	public override void Init() {
		lunPanType = ((WheelDiscType)GameUtil.IntParse (lunpantype));
		// The map is cleared first, so calling Init again rebuilds it instead of adding
		// duplicates.
		propertyAddDic.Clear ();
		string[] valueArr = propertynum.Split(StringConstant.STR_SIGN_SEMICOLON[0]);
		for (int j = 0; j < valueArr.Length; j++) {
			string[] valueArr1 = valueArr[j].Split(StringConstant.STR_SIGN_OR[0]);
            // Each entry needs both an id and a value. A repeated id keeps its first value and
            // logs an error.
            if (!propertyAddDic.ContainsKey(GameUtil.IntParse (valueArr1[0])))
            {
                propertyAddDic.Add(GameUtil.IntParse(valueArr1[0]), GameUtil.FloatParse(valueArr1[1]));
            }
            else
            {
                LogUtil.LogError_sys("轮盘属性加成配置重复的ID : " + valueArr1[0],false);
            }
		}
	}
}
