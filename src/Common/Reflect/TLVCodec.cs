/*
 * Defines the codec contract (target type, encode to a Writer, decode from a Reader) and codecs
 * for byte, bool and arrays of bool, byte, float, int, long and string. Array codecs write a
 * compressed element count and then each element. The bool, float, int, long and string decoders
 * reject a negative count and throw OverflowException as soon as the count asks for more elements
 * than the reader holds. Decoders return arrays to match the array field types they target.
 */
using System;
using System.Collections.Generic;

namespace TLVCodec {
#region Infrastructure
    /// <summary>
    /// Each codec serves one exact target type, which is its key in ReceiveManager's codec table.
    /// </summary>
    public abstract class BaseCodec {
        public abstract Type GetTargetType();

        public abstract void Encode(object entity, Writer writer);

        /// <summary>
        /// t is the declared field type. Most codecs ignore it, but the message codec uses it to
        /// find a protocol.
        /// </summary>
        public abstract object Decode(Reader reader, Type t);
    }
#endregion Infrastructure

#region CodecImplement

    /// <summary>
    /// byte- 1byte
    /// </summary>
    public class ByteCodec : BaseCodec {
        public override object Decode(Reader reader, Type t) {
            return reader.ReadByte();
        }

        /// <summary>
        /// Unboxes directly, so entity must be a boxed byte. A boxed int would throw
        /// InvalidCastException.
        /// </summary>
        public override void Encode(object entity, Writer writer) {
            writer.WriteByte((byte)entity);
        }

        public override Type GetTargetType() {
            return typeof(byte);
        }
    }

    /// <summary>
    /// bool - 1byte
    /// </summary>
    public class BoolCodec : BaseCodec {
        public override object Decode(Reader reader, Type t) {
            return reader.ReadBool();
        }

        /// <summary>
        /// Same unboxing rule as ByteCodec: entity must be a boxed bool.
        /// </summary>
        public override void Encode(object entity, Writer writer) {
            writer.WriteBool((bool)entity);
        }

        public override Type GetTargetType() {
            return typeof(bool);
        }
    }

#endregion CodecImplemenet

	public class BoolArrayCodec : BaseCodec {
		public override object Decode (Reader reader, Type t)
		{
		    // Example: {true, false} is written as count 2 and then two bools. Decoding checks
		    // HasRemain before each element, so a count of 1000 with two bools of data throws on
		    // the third element.
		    int size = reader.ReadIntAndDecompression();
            if (size < 0) {
                throw new OverflowException("array size " + size);
            }
            List<bool> result = new List<bool>();
			for (int i=0;i<size;i++) {
                if (!reader.HasRemain()) {
                    throw new OverflowException("array size " + size + " exceeds data");
                }
                result.Add(reader.ReadBool());
			}
			// Elements are collected in a list and converted, so the result is a bool[] that fits
			// the field type.
			return result.ToArray();
		}

		public override void Encode (object entity, Writer writer)
		{
            // as yields null for anything that is not a bool[], and Length then throws.
            bool[] vec = entity as bool[];
            writer.WriteIntAndCompress(vec.Length);

            foreach (bool num in vec)
            {
                writer.WriteBool(num);
            }
		}

		public override Type GetTargetType ()
		{
            return typeof(bool[]);
		}
	}

	public class ByteArrayCodec : BaseCodec {
		public override object Decode (Reader reader, Type t)
		{
		    // No per-element check here. The length goes straight to ReadByteByLen, which reads
		    // the whole block at once.
		    int len = reader.ReadIntAndDecompression();
			return reader.ReadByteByLen(len:len);
		}

		public override void Encode (object entity, Writer writer)
		{
            byte[] vec = entity as byte[];
            writer.WriteIntAndCompress(vec.Length);
            
            writer.WriteBytes(vec);
		}

		public override Type GetTargetType ()
		{
            return typeof(byte[]);
		}
	}

	public class FloatArrayCodec : BaseCodec {
		public override object Decode (Reader reader, Type t)
		{
            // Same count-then-elements layout. Floats go through ReadFloat and WriteFloat, while
            // the count uses the compressed int form.
            int size = reader.ReadIntAndDecompression();
            if (size < 0)
            {
                throw new OverflowException("array size " + size);
            }
            List<float> result = new List<float>();
            for (int i = 0; i < size; i++)
            {
                if (!reader.HasRemain())
                {
                    throw new OverflowException("array size " + size + " exceeds data");
                }
                result.Add(reader.ReadFloat());
            }
            return result.ToArray();
		}

		public override void Encode (object entity, Writer writer)
		{
            // A null or non-float[] entity makes vec null, and Length throws.
            float[] vec = entity as float[];
            writer.WriteIntAndCompress(vec.Length);
            foreach (float num in vec)
            {
                writer.WriteFloat(num);
            }
		}

		public override Type GetTargetType ()
		{
            return typeof(float[]);
		}
	}

	public class IntArrayCodec : BaseCodec {
		public override object Decode (Reader reader, Type t)
		{
		    int size = reader.ReadIntAndDecompression();
			if (size < 0) {
				throw new OverflowException("array size " + size);
			}
			List<int> result=new List<int>();
			for (int i=0;i<size;i++) {
				if (!reader.HasRemain()) {
					throw new OverflowException("array size " + size + " exceeds data");
				}
				// Elements use the same compressed int form as the count, so their sizes vary.
				// HasRemain bounds the loop rather than size times a fixed width.
				result.Add(reader.ReadIntAndDecompression());
			}
			return result.ToArray();
		}

		public override void Encode (object entity, Writer writer)
		{
            int[] vec = entity as int[];
            writer.WriteIntAndCompress(vec.Length);
            
            foreach(int num in vec) {
                writer.WriteIntAndCompress(num);
            }
		}

		public override Type GetTargetType ()
		{
            return typeof(int[]);
		}
	}

	public class LongArrayCodec : BaseCodec {
		public override object Decode (Reader reader, Type t)
		{
            int size = reader.ReadIntAndDecompression();
			if (size < 0) {
				throw new OverflowException("array size " + size);
			}
			List<long> result=new List<long>();
			for (int i=0;i<size;i++) {
				if (!reader.HasRemain()) {
					throw new OverflowException("array size " + size + " exceeds data");
				}
                // Elements use the long compression pair, while the count stays a compressed int.
                result.Add(reader.ReadLongAndDecompression());
			}
			return result.ToArray();
		}

		public override void Encode (object entity, Writer writer)
		{
			long[] vec = entity as long[];
			writer.WriteIntAndCompress (vec.Length);

			foreach(long num in vec) {
				writer.WriteLongAndCompress(num);
			}
		}

		public override Type GetTargetType ()
		{
			return typeof(long[]);
		}
	}

	public class StringArrayCodec : BaseCodec {
		public override object Decode (Reader reader, Type t)
		{
            // A negative count is rejected before any allocation or reading.
            int size = reader.ReadIntAndDecompression();
			if (size < 0) {
				throw new OverflowException("array size " + size);
			}
			List<string> result=new List<string>();
			for (int i=0;i<size;i++) {
				if (!reader.HasRemain()) {
					throw new OverflowException("array size " + size + " exceeds data");
				}
				// Each element's extent is left to ReadString, matching WriteString on the encode
				// side.
				result.Add(reader.ReadString());
			}
			return result.ToArray();
		}

		public override void Encode (object entity, Writer writer)
		{
            string[] vec = entity as string[];
            writer.WriteIntAndCompress(vec.Length);

            foreach(string num in vec) {
                writer.WriteString(num);
            }
		}

		public override Type GetTargetType ()
		{
            return typeof(string[]);
		}
	}
}
