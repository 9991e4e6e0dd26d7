/*
 * Holds one strategics config row and, in Init, parses its two packed strings. pre_strategics is
 * split on ';' into key|value pairs: key 1 sets unlockLevel, and any other key adds a prerequisite
 * id. property is split the same way into attribute type and value pairs.
 */
using System;
using System.Collections.Generic;

public class StrategicsConfigVo : BaseConfigVo
{
	public string nameChinese;
	public string nameEnglish;
	public string nameKorean;
	public string nameTw;

	public string name {
		get {
			return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
		}
	}

	public string icon;

	public string pre_strategics;

	public List<int> preStrategicsIdList = new List<int>();

	public int unlockLevel;

	public string army;

	public int stra_stage;

	public int level;

	public int max_level;

	public string property;

	public Dictionary<int, float> dicAttributeType_Value = new Dictionary<int, float>();

	public float strategicsAddValue;

	public int per_cost;

	public int cost;

	public int sudden_open;

	public float sudden_learn;

	public float crtical;

	public string crticalnumber;

	public int gold_use;

	public float property_up;

	public int nextid;

	public override void Init ()
	{
		// pre_strategics must not be null, and pairs without exactly one '|' are skipped. Example:
		// 1|10;2|5003 gives unlockLevel 10 and prerequisite id 5003.
		string[] arr = pre_strategics.Split(new char[]{';'});
		foreach (string str in arr) {
			string[] strArr = str.Split(new char[]{'|'});
			if (strArr.Length == 2) {
				string strIndex = strArr[0];
				string strValue = strArr[1];
				if (strIndex == "1") {
					unlockLevel = GameUtil.IntParse(strValue);
				}else {
					preStrategicsIdList.Add(GameUtil.IntParse(strValue));
				}
			}
		}
		arr = property.Split(new char[]{';'});
		foreach (string str in arr) {
			string[] strArr = str.Split(new char[]{'|'});
			if (strArr.Length == 2) {
				int index = GameUtil.IntParse(strArr[0]);
				float propertyvalue = float.Parse(strArr[1]);
				// Overwritten on each pair, so it ends as the last pair's value divided by 100;
				// the Add below throws on a repeated attribute type.
				strategicsAddValue = propertyvalue / 100f;
				dicAttributeType_Value.Add(index,propertyvalue);
			}
		}
	}

}
