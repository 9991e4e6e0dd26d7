/*
 * Base for decoded server messages. Besides the shared ret, curTime and operate fields, each
 * instance records which fields the decoder actually filled, so UpdateData can copy only those
 * onto an existing instance. List fields of message types are merged by id rather than replaced,
 * using GetId on the field tagged 1. GetStrByType picks one of four strings by the current
 * language.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;


using TLVCodec;

public class BaseMessageVo
{
    //错误码
    [MessageMemberAttribute(99)]
    public int ret;

    [MessageMemberAttribute(100)]
    public DateTime curTime;
    //操作
    [MessageMemberAttribute(101)]
    public int operate;

    /// <summary>
    /// Filled by ReceiveManager.Decode through AddFieldInfo, with one entry per field read, in
    /// arrival order.
    /// </summary>
    private List<MyFieldInfo> list = new List<MyFieldInfo>();

    public BaseMessageVo()
    {
    }

    /// <summary>
    /// 唯一id
    /// </summary>
    /// <returns></returns>
    public virtual string GetId()
    {
        // The id is whichever field carries tag 1, converted to text, so an int 42 gives "42". A
        // type with no tag-1 field, or a null value, yields an empty string.
        Dictionary<int, MyFieldInfo> dicFieldInfo = ReceiveManager.Ins.GetDicFieldInfo(this.GetType());
        if (dicFieldInfo.ContainsKey(1))
        {
            object o = dicFieldInfo[1].fieldInfo.GetValue(this);
            if (o != null)
            {
                return Convert.ToString(o);
            }
            else
            {
                LogUtil.LogError_sys("BaseMessageVo id �ֶ�null", false);
            }
        }

        return String.Empty;
    }

    public void AddFieldInfo(MyFieldInfo mi) {
        list.Add(mi);
    }

    /// <summary>
    /// Matches by field name, not by tag.
    /// </summary>
    public bool ContainFieldInfo(string fieldInfoName) {
        foreach (MyFieldInfo mi in list) {
            if (mi.fieldInfo.Name == fieldInfoName) {
                return true;
            }
        }
        return false;
    }

    public void UpdateData(BaseMessageVo voUpdate) {
        if (voUpdate == null) {
            return;
        }

        Type t = this.GetType();

        // Walks only the fields present in voUpdate, so fields that voUpdate did not receive keep
        // their current values here.
        for (int i = 0; i < voUpdate.list.Count; i++) {
            MyFieldInfo mi = voUpdate.list[i];
            FieldInfo fi = t.GetField(mi.fieldInfo.Name);
            if (mi.isList) {
                //T泛型值
                Type typeGeneric = mi.fieldInfo.FieldType.GetGenericArguments()[0];

                // Only lists whose element type derives directly from BaseMessageVo are merged.
                // Lists of any other element type are replaced outright by SetValue.
                if (typeGeneric.BaseType == ReceiveManager.tBaseMessageVo) {//集合类型MessageVo

                    List<BaseMessageVo> _list = new List<BaseMessageVo>();

                    IList elegan = mi.o as IList;
                    foreach (BaseMessageVo e in elegan) {
                        _list.Add(e);
                    }

                    object value = fi.GetValue(this);
                    UpdateList(value, mi.o);
                }
                else {
                    fi.SetValue(this, mi.o);
                }
            }
            else {
                fi.SetValue(this, mi.o);
            }
        }
    }

    /// <summary>
    /// Indexes the current items by GetId. Incoming items with a known id update in place, unknown
    /// ones are appended, and nothing is removed. Current ids 1 and 2 with an update holding 2 and
    /// 3 give item 2 updated and 3 appended, so 1, 2, 3.
    /// </summary>
    private void UpdateList(object oThis, object oUpdate) {
        IList listThis = oThis as IList;
        IList listUpdate = oUpdate as IList;

        //列表
        Dictionary<string, BaseMessageVo> dic = new Dictionary<string, BaseMessageVo>();

        foreach (BaseMessageVo b in listThis) {
            // Two current items with the same id make Dictionary.Add throw.
            dic.Add(b.GetId(), b);
        }

        foreach (BaseMessageVo b in listUpdate) {
            if (dic.ContainsKey(b.GetId())) {
                dic[b.GetId()].UpdateData(b);
            }
            else {
                listThis.Add(b);//集合要增加,数据中心要只做更新
            }
        }
    }

    /// <summary>
    /// Returns empty for any language other than the four handled.
    /// </summary>
    public string GetStrByType(string name1,string name2,string name3,string name4){
        //0中文 1英文 2韩文 3台湾
		if(Game.Ins.curLanguageType == ELanguageType.Chinese){
			return name1;
		}else if(Game.Ins.curLanguageType == ELanguageType.English){
			return name2;
		}else if(Game.Ins.curLanguageType == ELanguageType.Korea){
			return name3;
		}else if(Game.Ins.curLanguageType == ELanguageType.Tw){
			return name4;
		}
		return string.Empty;
    }
}
