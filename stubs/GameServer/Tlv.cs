// Stand-in game server: the server's end of the client's TLV codec (net.md §2), built on src's own Writer, Reader and field codecs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using TLVCodec;

namespace GameServer
{
    /// <summary>Protocol id to class, as the client registered them in ReceiveManager.Ins (MvcManager.InitConnect).</summary>
    public static class Registry
    {
        static readonly object gate = new object();
        static Dictionary<int, Type> sendVos = new Dictionary<int, Type>();
        static Dictionary<int, Type> messageVos = new Dictionary<int, Type>();

        public static Type SendVo(int protocol) { return Find(true, protocol); }
        public static Type MessageVo(int protocol) { return Find(false, protocol); }

        static Type Find(bool send, int protocol)
        {
            lock (gate)
            {
                Type t;
                if ((send ? sendVos : messageVos).TryGetValue(protocol, out t)) return t;
                Scan();    // registrations may have been added since the last look
                (send ? sendVos : messageVos).TryGetValue(protocol, out t);
                return t;
            }
        }

        static void Scan()
        {
            var sends = new Dictionary<int, Type>();
            var messages = new Dictionary<int, Type>();
            Assembly game = typeof(BaseMessageVo).Assembly;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != game && !a.GetReferencedAssemblies().Any(n => n.Name == game.GetName().Name)) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                {
                    if (t.IsAbstract) continue;
                    if (t.IsSubclassOf(typeof(BaseSendVo)))
                    {
                        int p = ReceiveManager.Ins.GetSendVoProtocol(t);
                        if (p != 0) sends[p] = t;
                    }
                    else if (t.IsSubclassOf(typeof(BaseMessageVo)))
                    {
                        int p = ReceiveManager.Ins.GetProtocolByMessageVo(t);
                        if (p != 0) messages[p] = t;
                    }
                }
            }
            sendVos = sends;
            messageVos = messages;
        }

        /// <summary>
        /// For the server run as a program: ReceiveManager.Ins holds nothing until MvcManager.InitConnect runs (the client's Game
        /// does that). Runs it once here, found by name so the server builds while MvcManager is still left out of the build.
        /// Returns false when MvcManager is not in the build.
        /// </summary>
        public static bool LoadClientRegistrations()
        {
            if (ReceiveManager.Ins.GetSendVoProtocol(typeof(HeartBeatSendVo)) != 0) return true;
            Type mvc = typeof(BaseMessageVo).Assembly.GetType("MvcManager");
            if (mvc == null) return false;
            MethodInfo init = mvc.GetMethod("InitConnect", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            init.Invoke(Activator.CreateInstance(mvc), null);
            lock (gate) Scan();
            return true;
        }
    }

    /// <summary>Values to and from the wire by the C# field's type, as ReceiveManager's codec table does.</summary>
    public static class Tlv
    {
        static readonly Dictionary<Type, BaseCodec> codecs = new BaseCodec[]
        {
            new ByteCodec(), new IntCodec(), new LongCodec(), new FloatCodec(), new StringCodec(), new BoolCodec(),
            new DateTimeCodec(), new ByteArrayCodec(), new IntArrayCodec(), new LongArrayCodec(), new FloatArrayCodec(),
            new StringArrayCodec(), new BoolArrayCodec(),
        }.ToDictionary(c => c.GetTargetType());

        static bool IsMessage(Type t) { return t.IsSubclassOf(typeof(BaseMessageVo)); }
        static bool IsList(Type t) { return typeof(IList).IsAssignableFrom(t) && !t.IsArray; }

        static Dictionary<string, MyFieldInfo> FieldsByName(Type t)
        {
            return ReceiveManager.Ins.GetDicFieldInfo(t).Values.ToDictionary(f => f.fieldInfo.Name);
        }

        // ---------- server -> client ----------

        /// <summary>One server frame: [int32 BE length][0][varint protocol][fields named in the JSON object].</summary>
        public static byte[] Frame(int protocol, JsonElement fields, Func<string, string> expand)
        {
            using (Writer w = new Writer())
            {
                w.WriteByte(0);
                w.WriteIntAndCompress(protocol);
                if (fields.ValueKind == JsonValueKind.Object && fields.EnumerateObject().Any())
                {
                    Type t = Registry.MessageVo(protocol);
                    if (t == null) throw new FormatException("protocol " + protocol + " is not a registered message: its fields cannot be named");
                    WriteFields(t, fields, w, expand);
                }
                byte[] payload = w.ToArray();
                byte[] frame = new byte[payload.Length + 4];
                frame[0] = (byte)(payload.Length >> 24);
                frame[1] = (byte)(payload.Length >> 16);
                frame[2] = (byte)(payload.Length >> 8);
                frame[3] = (byte)payload.Length;
                Buffer.BlockCopy(payload, 0, frame, 4, payload.Length);
                return frame;
            }
        }

        /// <summary>The fields of a message: field := varint id, varint length, value. Only the fields the JSON names go out.</summary>
        public static void WriteFields(Type t, JsonElement fields, Writer w, Func<string, string> expand)
        {
            if (fields.ValueKind != JsonValueKind.Object) throw new FormatException(t.Name + ": expected an object of fields, got " + fields.ValueKind);
            Dictionary<string, MyFieldInfo> byName = FieldsByName(t);
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                MyFieldInfo f;
                if (!byName.TryGetValue(p.Name, out f)) throw new FormatException(t.Name + " has no message field '" + p.Name + "'");
                byte[] value = Value(f.fieldInfo.FieldType, p.Value, expand, t.Name + "." + p.Name);
                w.WriteIntAndCompress(f.id);
                w.WriteIntAndCompress(value.Length);
                w.WriteBytes(value);
            }
        }

        static byte[] Value(Type ft, JsonElement v, Func<string, string> expand, string where)
        {
            using (Writer w = new Writer())
            {
                if (IsMessage(ft))
                {
                    WriteFields(ft, v, w, expand);
                }
                else if (IsList(ft))
                {
                    if (v.ValueKind != JsonValueKind.Array) throw new FormatException(where + ": expected a list");
                    Type element = ft.GetGenericArguments()[0];
                    w.WriteIntAndCompress(v.GetArrayLength());
                    int i = 0;
                    foreach (JsonElement e in v.EnumerateArray())
                    {
                        byte[] item = Value(element, e, expand, where + "[" + i++ + "]");
                        w.WriteIntAndCompress(item.Length);
                        w.WriteBytes(item);
                    }
                }
                else
                {
                    BaseCodec codec;
                    if (!codecs.TryGetValue(ft, out codec)) throw new FormatException(where + ": the client's codec has no encoding for " + ft.Name);
                    codec.Encode(Scalar(ft, v, expand, where), w);
                }
                return w.ToArray();
            }
        }

        static object Scalar(Type ft, JsonElement v, Func<string, string> expand, string where)
        {
            try
            {
                if (ft == typeof(DateTime)) return Time(v);
                if (ft == typeof(string)) return v.ValueKind == JsonValueKind.Null ? "" : expand(v.GetString());
                if (ft == typeof(string[])) return v.EnumerateArray().Select(e => expand(e.GetString())).ToArray();
                return v.Deserialize(ft);
            }
            catch (Exception e) when (!(e is FormatException))
            {
                throw new FormatException(where + ": " + v.GetRawText() + " is not a " + ft.Name + " (" + e.Message + ")");
            }
        }

        /// <summary>DateTime: "now", "now+SECONDS", "now-SECONDS", an ISO date ("2026-01-01T08:00:00Z"; no zone = local) or milliseconds since 1970 UTC.</summary>
        static DateTime Time(JsonElement v)
        {
            if (v.ValueKind == JsonValueKind.Number) return DateTime.UnixEpoch.AddMilliseconds(v.GetInt64()).ToLocalTime();
            string s = v.GetString().Trim();
            if (s.StartsWith("now"))
            {
                string rest = s.Substring(3).Replace(" ", "");
                return rest.Length == 0 ? DateTime.Now : DateTime.Now.AddSeconds(double.Parse(rest, CultureInfo.InvariantCulture));
            }
            return DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal).ToLocalTime();
        }

        // ---------- client -> server ----------

        /// <summary>
        /// A client payload ([module byte][varint protocol][fields]) decoded into its registered send VO (vo is null when the
        /// protocol is not registered); text lists the fields in wire order.
        /// </summary>
        public static BaseSendVo ReadRequest(byte[] payload, out byte module, out int protocol, out string text)
        {
            using (Reader r = new Reader(payload))
            {
                module = r.ReadByte();
                protocol = r.ReadIntAndDecompression();
                Type t = Registry.SendVo(protocol);
                var sb = new StringBuilder();
                sb.Append(protocol).Append(' ').Append(t == null ? "(not registered)" : t.Name).Append(' ');
                object vo = t == null ? null : Activator.CreateInstance(t);
                ReadFields(t, r, vo, sb);
                text = sb.ToString();
                return vo as BaseSendVo;
            }
        }

        static void ReadFields(Type t, Reader r, object target, StringBuilder sb)
        {
            Dictionary<int, MyFieldInfo> byId = t == null ? new Dictionary<int, MyFieldInfo>() : ReceiveManager.Ins.GetDicFieldInfo(t);
            sb.Append('{');
            bool first = true;
            while (r.HasRemain())
            {
                int id = r.ReadIntAndDecompression();
                if (id <= 0) { sb.Append(" !field id ").Append(id); break; }
                int len = r.ReadIntAndDecompression();
                byte[] bytes = r.ReadByteByLen(len);
                sb.Append(first ? " " : ", ");
                first = false;
                MyFieldInfo f;
                if (!byId.TryGetValue(id, out f))
                {
                    sb.Append('#').Append(id).Append(": ").Append(BitConverter.ToString(bytes).Replace('-', ' '));
                    continue;
                }
                sb.Append(f.fieldInfo.Name).Append(": ");
                using (Reader value = new Reader(bytes))
                    f.fieldInfo.SetValue(target, ReadValue(f.fieldInfo.FieldType, value, sb));
            }
            sb.Append(first ? "}" : " }");
        }

        static object ReadValue(Type ft, Reader r, StringBuilder sb)
        {
            if (IsMessage(ft))
            {
                object vo = Activator.CreateInstance(ft);
                ReadFields(ft, r, vo, sb);
                return vo;
            }
            if (IsList(ft))
            {
                Type element = ft.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(ft);
                int count = r.ReadIntAndDecompression();
                sb.Append('[');
                for (int i = 0; i < count; i++)
                {
                    if (i > 0) sb.Append(", ");
                    using (Reader item = new Reader(r.ReadByteByLen(r.ReadIntAndDecompression())))
                        list.Add(ReadValue(element, item, sb));
                }
                sb.Append(']');
                return list;
            }
            BaseCodec codec;
            if (!codecs.TryGetValue(ft, out codec)) { sb.Append("(no codec for ").Append(ft.Name).Append(')'); return null; }
            object o = codec.Decode(r, ft);
            sb.Append(Show(o));
            return o;
        }

        static string Show(object o)
        {
            if (o is string) return "\"" + o + "\"";
            if (o is DateTime) return ((DateTime)o).ToString("yyyy-MM-dd HH:mm:ss");
            if (o is float) return ((float)o).ToString(CultureInfo.InvariantCulture);
            if (o is bool) return (bool)o ? "true" : "false";
            if (o is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)o).Cast<object>().Select(Show)) + "]";
            return Convert.ToString(o, CultureInfo.InvariantCulture);
        }
    }
}
