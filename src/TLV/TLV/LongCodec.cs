/*
 * Handles 64-bit values with the variable-length compression on write and the matching
 * decompression on read; entity must be a boxed long, not a boxed int.
 */
using System;

namespace TLVCodec
{
    public class LongCodec: BaseCodec
    {
        public LongCodec () {

        }

        public override object Decode (TLVCodec.Reader reader,Type t) {
            return reader.ReadLongAndDecompression();
        }

        public override void Encode (object entity, TLVCodec.Writer writer) {
            writer.WriteLongAndCompress((Int64)entity);
        }

        public override Type GetTargetType () {
            return typeof(long);
        }
    }
}
