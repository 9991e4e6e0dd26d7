/*
 * Connects nested message fields to ReceiveManager. The message codec decodes by looking up the
 * field type's protocol and encodes by calling ReceiveManager.Encode, so nested messages recurse
 * through the same tag-length-value format. MyFieldInfo pairs a tag with its reflected field and
 * remembers the last value SetValue wrote.
 */
using System;
using System.Reflection;

using LANDETOR.Net;

/*
 * 消息格式：
 * 
 * 每个域包括标志位，长度，内容
 * 
 * 如果域是数组，那么还要使用长度标志
 * */

namespace TLVCodec {
public class BaseMessageVoCodec : BaseCodec {
    public override object Decode(Reader reader, Type t) {
        int p = ReceiveManager.Ins.GetProtocolByMessageVo(t);
        return ReceiveManager.Ins.Decode(p,reader);
    }

    /// <summary>
    /// Exceptions while encoding a nested message are logged and swallowed, leaving whatever had
    /// already been written to the writer.
    /// </summary>
    public override void Encode(object entity,Writer writer) {
        try {
            ReceiveManager.Ins.Encode(entity, writer);
        }
        catch (Exception e) { 
            LogUtil.LogError_sys(e.ToString(),false); 
        }
    }

    public override Type GetTargetType() {
        return typeof(BaseMessageVo);
    }
}

public class MyFieldInfo {
	public int id;
	public bool isList;
	public FieldInfo fieldInfo;

    public MyFieldInfo(int id, bool isList, FieldInfo fieldInfo) {
        this.id = id;
        this.isList = isList;
        this.fieldInfo = fieldInfo;
    }

    private object _o;

    public object o {
        get { return _o; }
    }

    /// <summary>
    /// Writes the field on the target and keeps the value, which UpdateData later reads through o.
    /// </summary>
    public void SetValue(object obj,object o) {
        _o = o;
        fieldInfo.SetValue(obj,o);
    }

}

}
