/*
 * Encodes int values with Writer's variable-length compression and decodes them with the matching
 * Reader call; Encode unboxes, so entity must be a boxed int.
 */
using System;

namespace TLVCodec
{
    public class IntCodec: BaseCodec
    {
        public IntCodec () {

        }

        public override object Decode (TLVCodec.Reader reader,Type t) {
            return reader.ReadIntAndDecompression();
        }

        public override void Encode (object entity, TLVCodec.Writer writer) {
            writer.WriteIntAndCompress((int)entity);
        }

        public override Type GetTargetType () {
            return typeof(int);
        }
    }
}
