/*
 * Holds the registry and reflection codec for the binary protocol. It maps protocol numbers to
 * receive handlers and message types, send types to protocols, and field types to codecs. Encode
 * writes a send vo as its protocol number followed by a tag, length and bytes for each tagged
 * field, recursing through the message codec for nested messages. Decode reverses this for a given
 * protocol, skipping tags the type lacks. Registrations must happen before traffic, since an
 * unregistered protocol only logs and yields null or 0.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using LANDETOR.Net;

using TLVCodec;

public class ReceiveManager
{
    /// <summary>
    /// 唯一实例
    /// </summary>
    public static readonly ReceiveManager Ins = new ReceiveManager();

    /// <summary>
    /// One handler per protocol. AddReceive logs a duplicate and then Dictionary.Add throws.
    /// </summary>
    private Dictionary<int, BaseReceive> dicProtocol_Receive = new Dictionary<int, BaseReceive>();

	//协议号和数据类型的对应
	private Dictionary<Type, int> dicSendVo_Protocol = new Dictionary<Type, int> ();

	//协议号和数据类型的对应
	private Dictionary<int, Type> dicProtocol_MessageVo = new Dictionary<int, Type>();
	/// <summary>
	/// Reverse of dicProtocol_MessageVo, used to find the protocol when a nested message field has
	/// to be decoded.
	/// </summary>
	private Dictionary<Type, int> dicMessageVo_Protocol = new Dictionary<Type, int>();

    /// <summary>
    /// Keyed by each codec's exact target type. A type without an entry has no codec.
    /// </summary>
    private Dictionary<Type, BaseCodec> dicFieldType_Codec = new Dictionary<Type, BaseCodec>();

    public static readonly Type tBaseMessageVo = typeof(BaseMessageVo);

    /// <summary>
    /// Element types outside this set, and generic lists as single values, get no codec from
    /// GetCodec.
    /// </summary>
    public ReceiveManager() {
        RegistCodec(new ByteCodec());
        RegistCodec(new IntCodec());
        RegistCodec(new LongCodec());
        RegistCodec(new FloatCodec());
        RegistCodec(new StringCodec());
        RegistCodec(new BoolCodec());
        RegistCodec(new DateTimeCodec());
        RegistCodec(new ByteArrayCodec());
        RegistCodec(new IntArrayCodec());
        RegistCodec(new LongArrayCodec());
        RegistCodec(new FloatArrayCodec());
        RegistCodec(new StringArrayCodec());
        RegistCodec(new BoolArrayCodec());
        RegistCodec(new BaseMessageVoCodec());
    }

    private void RegistCodec(BaseCodec codec) {
        this.dicFieldType_Codec.Add(codec.GetTargetType(), codec);
    }

    /// <summary>
    /// Any direct subclass of BaseMessageVo shares the one message codec. A deeper subclass falls
    /// through to the exact-type lookup and gets null, as does any unregistered type.
    /// </summary>
    private BaseCodec GetCodec(Type t) {
        if (t.BaseType == tBaseMessageVo) {
            return this.dicFieldType_Codec[tBaseMessageVo];
        }

        if (dicFieldType_Codec.ContainsKey(t)) {
            return this.dicFieldType_Codec[t];
        }
        return null;
    }


    /// <summary>
    /// Dispatches a socket pack to the handler registered for its protocol. An unknown protocol is
    /// only logged.
    /// </summary>
    public void ProcessProtocol(SocketNetPack pack) {
        int protocol = pack.protocol;
        BaseReceive br;
        this.dicProtocol_Receive.TryGetValue(protocol, out br);
        if (br != null) {
            br.ProcessData(pack);
        }
        else {
            LogUtil.Log_sys("protocol receive error:" + protocol);
        }
    }

    //接收监听事件
    public void AddReceive(int protocol, BaseReceive action)
    {
        // The handler is told its own protocol number before it is stored.
        action.protocol = protocol;

        if (dicProtocol_Receive.ContainsKey(protocol))
        {
            LogUtil.LogError_sys("AddReceive Error！Protocol = " + protocol, false);
        }

        dicProtocol_Receive.Add(protocol, action);
    }

    public BaseReceive GetReceive(Protocol protocol)
    {
        BaseReceive receive;

        this.dicProtocol_Receive.TryGetValue((int)protocol, out receive);

        return receive;
    }

    /// <summary>
    /// Registers both directions. A duplicate in either direction is logged, and that direction
    /// keeps its first entry.
    /// </summary>
    public void AddProtocolMessageVo(int p, Type type)
    {
        if (!dicProtocol_MessageVo.ContainsKey(p))
        {
            dicProtocol_MessageVo.Add(p, type);
        }
        else
        {
            LogUtil.LogError_sys("dicProtocol_MessageVo Add Dup Key : " + p + " Value : " + type, false);
        }

        if (!dicMessageVo_Protocol.ContainsKey(type))
        {
            dicMessageVo_Protocol.Add(type, p);
        }
        else
        {
            LogUtil.LogError_sys("dicMessageVo_Protocol Add Dup Key : " + type + " Value : " + p, false);
        }
    }

    private Type GetMessageVoByProtocol(int p)
    {
        if (dicProtocol_MessageVo.ContainsKey(p))
        {
            return dicProtocol_MessageVo[p];
        }
        return null;
    }

    public int GetProtocolByMessageVo(Type type)
    {
        if (dicMessageVo_Protocol.ContainsKey(type))
        {
            return dicMessageVo_Protocol[type];
        }
        return 0;
    }

    /// <summary>
    /// Throws on a duplicate type, unlike AddProtocolMessageVo.
    /// </summary>
    public void AddSendVoProtocol(Type type, int p)
    {
        dicSendVo_Protocol.Add(type, p);
    }

	public int GetSendVoProtocol(Type type) {
		if (dicSendVo_Protocol.ContainsKey (type)) {
			return dicSendVo_Protocol[type];
		}
		return 0;
	}

	/// <summary>
	/// A top-level send vo writes its protocol first. A nested message has no send protocol and is
	/// written without one. Example: a vo with protocol 5 and an int field tagged 3 holding 7
	/// writes 5, then 3, then the byte length of 7's compressed encoding, then those bytes. Null
	/// fields are skipped, so Decode leaves them at their defaults.
	/// </summary>
	public void Encode(object vo,Writer writerVo) {    // BaseSendVo，或其中作为成员的 MessageVo（不写协议号）
        Type type = vo.GetType();
	    int p = GetSendVoProtocol(type);
	    if(p == 0 && vo is BaseSendVo) {
	    	LogUtil.LogError_sys ("vo protocol 0 " + vo, false);
	    	return ;
	    }
	    
	    //写入协议号
	    if(p != 0) writerVo.WriteIntAndCompress(p);
        Dictionary<int, MyFieldInfo> dicFieldInfo = GetDicFieldInfo(type);
        // Field order on the wire does not matter to Decode, which looks each tag up separately.
        foreach (MyFieldInfo mi in dicFieldInfo.Values) {
            object o = mi.fieldInfo.GetValue(vo);

            if(o == null) {
                continue;
            }
            //写入标识
            writerVo.WriteIntAndCompress(mi.id);
            // Each field is encoded into its own buffer first, so its length can be written before
            // its bytes.
            using (Writer writer=new Writer()) {

                if(mi.isList) {
                    this.EncodeList(o as IList, mi.fieldInfo.FieldType, writer);
                }
                else {
                    BaseCodec codecTemp = GetCodec(mi.fieldInfo.FieldType);
                    if (codecTemp == null) {//MessageVo 或者不支持的类型
                        LogUtil.LogError_sys("序列化成员 不支持的类型:" + type, false);
                        continue;
                    }
                    codecTemp.Encode(o, writer);
                }
                byte[] buff = writer.ToArray();
                //写入内容的长度
                writerVo.WriteIntAndCompress(buff.Length);
                //写入内容的数据
                writerVo.WriteBytes(buff);
            }
        }
	}

    /// <summary>
    /// Builds the tag map by reflection on every call, over public fields only. Fields without
    /// MessageMemberAttribute are ignored. A repeated tag keeps the first field and logs the rest.
    /// </summary>
    public Dictionary<int, MyFieldInfo> GetDicFieldInfo(Type type)
    {
        Dictionary<int, MyFieldInfo> dicFieldInfo = new Dictionary<int, MyFieldInfo>();
        foreach (FieldInfo fi in type.GetFields())
        {
            object[] attrs = fi.GetCustomAttributes(typeof(MessageMemberAttribute), true);
            if (attrs.Length > 0)
            {
                MessageMemberAttribute mma = (MessageMemberAttribute)attrs[0];
                if (dicFieldInfo.ContainsKey(mma.id))
                {
                    LogUtil.LogError_sys("序列化成员Key值不能重复" + type + "\t id = " + mma.id, false);
                    continue;
                }

                // True for IList types other than arrays. List<T> fields therefore go through
                // EncodeList and DecodeList, while arrays use the array codecs.
                bool isList = typeof(IList).IsAssignableFrom(fi.FieldType) && !typeof(Array).IsAssignableFrom(fi.FieldType);
                dicFieldInfo.Add(mma.id, new MyFieldInfo(mma.id, isList, fi));
            }
        }

        return dicFieldInfo;
    }

    /// <summary>
    /// Writes the element count, then each element as length plus bytes. A List&lt;int&gt; {1, 2}
    /// becomes 2, len, bytes of 1, len, bytes of 2. The element codec comes from GetCodec on the
    /// generic argument.
    /// </summary>
    private void EncodeList(IList list, Type typeList, Writer writer)
    {
        Type[] genericArguments = typeList.GetGenericArguments();
        Type typeGeneric = genericArguments[0];

        BaseCodec codecTemp = this.GetCodec(typeGeneric);

        writer.WriteIntAndCompress(list.Count);

        foreach (object item in list)
        {
            Writer writerItem = new Writer();
            codecTemp.Encode(item, writerItem);

            byte[] bufferItem = writerItem.ToArray();
            //写入单个元素的长度
            writer.WriteIntAndCompress(bufferItem.Length);
            //写入单个元素的数据
            writer.WriteBytes(bufferItem);
        }
    }

    /// <summary>
    /// Mirrors EncodeList. The HasRemain check throws OverflowException when the count claims more
    /// items than there are bytes, before any item length is read.
    /// </summary>
    private IList DecodeList(Type listType, Reader reader)
    {
        Type[] genericArguments = listType.GetGenericArguments();
        Type typeGeneric = genericArguments[0];
        BaseCodec codecTemp = this.GetCodec(typeGeneric);

        // The list instance is created from the field's declared type, so the field's own list
        // type is what gets assigned.
        IList result = (IList)Activator.CreateInstance(listType);

        //数量
        int count = reader.ReadIntAndDecompression();
        for (int k = 0; k < count; k++)
        {
            if (!reader.HasRemain())
            {
                throw new OverflowException("list size " + count + " exceeds data");
            }
            int len = reader.ReadIntAndDecompression();
            byte[] b = reader.ReadByteByLen(len);

            Reader readerItem = new Reader(b);
            object itemData = codecTemp.Decode(readerItem, typeGeneric);
            result.Add(itemData);
        }

        return result;
    }

    //解码数据
    public BaseMessageVo Decode(int protocol, Reader readerVo)
    {

        // GetProtocolByMessageVo returns 0 for an unregistered nested type, so such a field
        // decodes to null through this check.
        if (protocol <= 0)
        {
            LogUtil.LogError_sys("protocol error:" + protocol, false);
            return null;
        }
        try
        {
            Type tMessageVo = this.GetMessageVoByProtocol(protocol);
            if (tMessageVo == null)
            {
                LogUtil.LogError_sys("MessageVo 未注册:" + protocol, false);
                return null;
            }

            // The message type needs a public parameterless constructor for Activator.
            BaseMessageVo messageVo = Activator.CreateInstance(tMessageVo) as BaseMessageVo;
            Dictionary<int, MyFieldInfo> dicFieldInfo = this.GetDicFieldInfo(tMessageVo);
            //循环读取
            while (readerVo.HasRemain())
            {
                //读取FieldID
                int idField = readerVo.ReadIntAndDecompression();
                // A tag of 0 or below is treated as corrupt and stops reading. The partly filled
                // message is still returned.
                if (idField <= 0)
                {
                    LogUtil.LogError_sys("idField error!!! protocol : " + protocol + " ,idField = " + idField, false);
                    break;
                }

                // The payload is consumed even when the tag is unknown, which keeps the reader
                // aligned on the next tag.
                int lenvalue = readerVo.ReadIntAndDecompression();
                byte[] buff = readerVo.ReadByteByLen(len:lenvalue);

                if (!dicFieldInfo.ContainsKey(idField))
                {
                    continue;
                }

                MyFieldInfo mi = dicFieldInfo[idField];

                // Recorded so that a later UpdateData copies only the fields that were received.
                messageVo.AddFieldInfo(mi);

                using (Reader readerValue = new Reader(buff))
                {

                    if (mi.isList)
                    {
                        mi.SetValue(messageVo, DecodeList(mi.fieldInfo.FieldType, readerValue));
                    }
                    else
                    {//非list
                        BaseCodec baseCodec = this.GetCodec(mi.fieldInfo.FieldType);
                        if (baseCodec == null)
                        {//MessageVo 或者不支持的类型
                            LogUtil.LogError_sys("序列化成员 不支持的类型:" + mi.fieldInfo.FieldType, false);
                            continue;
                        }
                        object o = baseCodec.Decode(readerValue, mi.fieldInfo.FieldType);
                        mi.SetValue(messageVo, o);
                    }
                }
            }
            return messageVo;
        }
        catch (Exception e)
        {
            // Any exception, including OverflowException from list or array decoding, is logged
            // and turns the whole message into null.
            LogUtil.LogError_sys(protocol + " Decode Error : " + e, false);
            return null;
        }
    }


}
