/*
 * Writes a float as its four raw bytes in host byte order and reads it back the same way; Encode
 * needs a boxed float, because unboxing any other type throws.
 */
using System;

namespace TLVCodec
{
    public class FloatCodec: BaseCodec
    {
        public FloatCodec () {

        }

        public override object Decode (TLVCodec.Reader reader,Type t) {
            return reader.ReadFloat();
        }

        public override void Encode (object entity, TLVCodec.Writer writer) {
            writer.WriteFloat((float)entity);
        }

        public override Type GetTargetType () {
            return typeof(float);
        }
    }
}
