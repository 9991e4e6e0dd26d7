using System;
using UnityEngine;
using System.Reflection;

[AttributeUsage(AttributeTargets.Field,Inherited=true)]
public class MessageMemberAttribute:Attribute
{
    public Int32 id;
    public MessageMemberAttribute (Int32 i) {
        id = i;
    }
}

namespace TLVCodec
{
// MyFieldInfo stands twice: the copy in src/Common/Reflect/Reflect.cs is built.
#if MYFIELDINFO_TLV
    public class MyFieldInfo
    {
        public Int32 id;
        public bool isList;

        public FieldInfo fieldInfo;
    
        public object o;

        public MyFieldInfo (Int32 id, bool isList, FieldInfo fieldInfo) {
            this.id = id;
            this.isList = isList;
            this.fieldInfo = fieldInfo;
        }

        public void SetValue (BaseMessageVo baseMessageVo, object obj) {
            o = obj;
            fieldInfo.SetValue(baseMessageVo, obj);
        }
    }
#endif
}
