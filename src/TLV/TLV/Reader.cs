/*
 * Reads TLV fields in sequence from a byte array through a MemoryStream: single bytes, bools, raw
 * floats, length-prefixed UTF-8 strings, and variable-length ints and longs in the format Writer
 * produces. Running out of data is logged, not thrown. The affected read returns 0, an empty
 * string or a zero-filled array, so a short message decodes into default values.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;

namespace TLVCodec
{
    public class Reader:IDisposable
    {
        MemoryStream stream;
        public Reader (byte[] datas) {
            stream = new MemoryStream(datas);
        }

        public bool HasRemain()
        {
            return this.stream.Position < this.stream.Length;
        }

        /// <summary>
        /// A read past the end yields 0, which ReadIntAndDecompression decodes as -64.
        /// </summary>
        public byte ReadByte () {
            if (this.stream.Length - this.stream.Position < 1) {
                LogUtil.LogError_sys("ReadByteByLen error  ");
                return (byte)0;
            }
            return (byte)this.stream.ReadByte();
        }

        public bool ReadBool () {
            byte b = this.ReadByte();
            return b == 0 ? false : true;
        }

        public float ReadFloat () {
            // The bytes are in host order, matching Writer.WriteFloat on a machine with the same
            // byte order.
            byte[] arr = this.ReadByteByLen(4);
            return BitConverter.ToSingle(arr, 0);
        }

        public String ReadString () {
            Int32 len = this.ReadIntAndDecompression();
            if (len <= 0) {
                return string.Empty;
            }
            // On a short stream the length prefix is already consumed but the string bytes are
            // not, so later reads start inside the string data.
            if (this.stream.Length - this.stream.Position < len) {
                LogUtil.LogError_sys("ReadString error len: " + len);
                return string.Empty;
            }
            byte[] arr = this.ReadByteByLen(len);
            return System.Text.Encoding.UTF8.GetString(arr);
        }

        public byte[] ReadByteByLen(Int32 len) {
            if (len < 0) {
                LogUtil.LogError_sys("ReadByteByLen error len: " + len);
                return new byte[0];
            }
            byte[] arr = new byte[len];
            // When too few bytes remain, the array comes back zero-filled and the position does
            // not move.
            if (this.stream.Length - this.stream.Position < len) {
                LogUtil.LogError_sys("ReadByteByLen error len: " + len);
            } else {
                this.stream.Read(arr, 0, len);
            }
            return arr;
        }

        public Int32 ReadIntAndDecompression () {
            // The first byte holds a sign flag in 0x40 (set for non-negative), a continuation flag
            // in 0x80 and the low 6 bits. Each further byte adds 7 bits above those, with 0x80
            // again marking that more bytes follow.
            Int32 b = this.ReadByte() & 0xFF;
            if ((b & 0x40) == 0) {
                Int32 acc = 0;
                acc |= (b & 0x3F);
                if ((b & 0x80) == 0) {
                    // A negative one-byte value gets every bit above the six payload bits set; for
                    // example, 0x3F gives -1.
                    return acc |(~ 0x3F);
                }
                Int32 i = 1;
                while (true) {
                    b = this.ReadByte();
                    acc |= ((b & 0x7F) << ((i - 1) * 7 + 6));
                    if ((b & 0x80) == 0) {
                        if (i < 4) {
                            // Example: for the bytes 9C 7E, the first byte gives 0x1C, 0x7E
                            // shifted by 6 raises it to 0x1F9C, and filling the bits from 13
                            // upward gives -100. After four extra bytes, 34 bits are already
                            // covered, so no fill is needed.
                            acc |= (~ 0 << (i * 7 + 6));
                        }
                        break;
                    }
                    i++;
                }
                return acc;
            } else {
                // Example: for the bytes E4 01, the first byte gives 0x24 (36) and 1 shifted by 6
                // adds 64, giving 100.
                Int32 acc = 0;
                acc |= (b & 0x3F);
                if ((b & 0x80) == 0) {
                    return acc;
                }
                Int32 i = 0;
                while (true) {
                    b = this.ReadByte();
                    acc |= ((b & 0x7F) << (i * 7 + 6));
                    if ((b & 0x80) == 0) {
                        return acc;
                    }
                    i++;
                }
            }
        }


        /// <summary>
        /// Same format on 64 bits; the sign fill stops at nine extra bytes because 6 + 9 × 7 = 69
        /// bits already cover the value.
        /// </summary>
        public Int64 ReadLongAndDecompression () {
            Int64 b = this.ReadByte() & 0xFF;
            if ((b & 0x40) == 0) {
                Int64 acc = 0;
                acc |= (b & 0x3F);
                if ((b & 0x80) == 0) {
                    return acc |(~ 0x3FL);
                }
                Int64 i = 1;
                while (true) {
                    b = this.ReadByte();
                    acc |= ((b & 0x7F) << ((Int32)(i - 1) * 7 + 6));
                    if ((b & 0x80) == 0) {
                        if (i < 9) {
                            acc |= (~ 0L << ((Int32)i * 7 + 6));
                        }
                        break;
                    }
                    i++;
                }
                return acc;
            } else {
                Int64 acc = 0;
                acc |= (b & 0x3F);
                if ((b & 0x80) == 0) {
                    return acc;
                }
                Int32 i = 0;
                while (true) {
                    b = this.ReadByte();
                    acc |= ((b & 0x7F) << (i * 7 + 6));
                    if ((b & 0x80) == 0) {
                        return acc;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Closing the stream ends the reader; SocketNetPack disposes it through using.
        /// </summary>
        public void Dispose () {
            this.stream.Close();
        }
    }
}
