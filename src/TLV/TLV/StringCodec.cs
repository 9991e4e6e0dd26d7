/*
 * Reads and writes strings as a compressed UTF-8 byte count followed by the bytes, delegating both
 * directions to Reader and Writer.
 */
using System;

namespace TLVCodec
{
    public class StringCodec: BaseCodec
    {
        public StringCodec () {

        }

        public override object Decode (TLVCodec.Reader reader,Type t) {
            return reader.ReadString();
        }

        public override void Encode (object entity, TLVCodec.Writer writer) {
            writer.WriteString((string)entity);
        }

        public override Type GetTargetType () {
            return typeof(string);
        }
    }
}
