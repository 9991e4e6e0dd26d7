/*
 * Builds a TLV byte array in a MemoryStream. Each Write call appends, and ToArray copies out
 * everything written so far. Ints and longs use the variable-length format Reader decompresses,
 * floats are four raw host-order bytes, and strings are a compressed UTF-8 byte count followed by
 * the bytes.
 */
using System.IO;
using System;
using UnityEngine;

namespace TLVCodec
{
    public class Writer:System.IDisposable
    {
        MemoryStream stream;
        public Writer () {
            this.stream = new MemoryStream();
        }

        public void Dispose () {
            this.stream.Close();
        }

        public byte[] ToArray () {
            return this.stream.ToArray();
        }

        public void WriteBytes (byte[] datas) {
            this.stream.Write(datas, 0, datas.Length);
        }

        public void WriteByte (byte data) {
            this.stream.WriteByte(data);
        }

        public void WriteBool (bool b) {
            this.WriteByte(b ? (byte)1 : (byte)0);
        }

        /*
         * -64--63之间，只要1byte 
         * -8192--8191只要2byte，假如第一个字节的第一个bit是1表示后面还有byte 
         * -1048576--1048575（-2的20次方--2的20次方 -1）只要3byte
         * */
        public void WriteIntAndCompress (Int32 n) {
            // For a non-negative value, the first byte carries 0x40 plus the low 6 bits, with 0x80
            // added when more bytes follow; after that, each byte holds 7 bits. Example: 100 gives
            // E4 (0x24 | 0xC0) and then 01.
            if (n >= 0) {
                if ((n & ~ 0x3F) == 0) {
                    // 0-63 [[01]xxxxxx]
                    this.WriteByte((byte)(n |
                        0x40));
                } else {
                    this.WriteByte((byte)(n | 0xC0));
                    n >>= 6;

                    //算法上当某个字节的最高位为1时 还需要下一个字节的最高七位
                    while (true) {
                        // The loop ends once the shifted value is below 128, which is written
                        // without 0x80 as the last byte.
                        if ((n & ~ 0x7F) == 0) {
                            this.WriteByte((byte)n);
                            break;
                        } else {
                            this.WriteByte((byte)(n | 0x80));
                            n >>= 7;
                        }
                    }
                }
            } else {
                // For a negative value, 0x40 stays clear, and the loop stops once every bit above
                // the low 7 is one, because Reader refills those bits. Example: -100 gives 9C,
                // then the shift leaves -2, which is written as 7E.
                if ((~ n & ~ 0x3F) == 0) {
                    // -64--1之间 [[00]xxxxxx]
                    this.WriteByte((byte)(n & 0x3F));
                } else {
                    this.WriteByte((byte)(n & 0x3F | 0x80));
                    // >>= on a signed value is arithmetic, so ones keep filling in from the top
                    // and the loop always reaches its stop condition.
                    n >>= 6;

                    while (true) {
                        if ((~ n & ~ 0x7F) == 0) {
                            this.WriteByte((byte)(n & 0x7F));
                            break;
                        } else {
                            this.WriteByte((byte)(n & 0x7F | 0x80));
                            n >>= 7;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Same byte layout as WriteIntAndCompress over 64 bits, so values in the int range produce
        /// identical bytes either way.
        /// </summary>
        public void WriteLongAndCompress (Int64 n) {
            if (n >= 0) {
                if ((n & ~ 0x3F) == 0) {
                    // 0-63 [[01]xxxxxx]
                    this.WriteByte((byte)(n |
                        0x40));
                } else {
                    this.WriteByte((byte)(n | 0xC0));
                    n >>= 6;

                    //算法上当某个字节的最高位为1时 还需要下一个字节的最高七位
                    while (true) {
                        if ((n & ~ 0x7F) == 0) {
                            this.WriteByte((byte)n);
                            break;
                        } else {
                            this.WriteByte((byte)(n | 0x80));
                            n >>= 7;
                        }
                    }
                }
            } else {
                if ((~ n & ~ 0x3F) == 0) {
                    // -64--1之间 [[00]xxxxxx]
                    this.WriteByte((byte)(n & 0x3F));
                } else {
                    this.WriteByte((byte)(n & 0x3F | 0x80));
                    n >>= 6;

                    while (true) {
                        if ((~ n & ~ 0x7F) == 0) {
                            this.WriteByte((byte)(n & 0x7F));
                            break;
                        } else {
                            this.WriteByte((byte)(n & 0x7F | 0x80));
                            n >>= 7;
                        }
                    }
                }
            }
        }

        public void WriteFloat (float n) {
            // Host byte order, which ReadFloat decodes correctly only on a machine with the same
            // order.
            byte[] arr = BitConverter.GetBytes(n);
            this.WriteBytes(arr);
        }

        public void WriteString (string str) {
            // The prefix counts UTF-8 bytes, not characters; an empty string writes the single
            // byte 0x40, which Reader returns as an empty string.
            byte[] arr = System.Text.Encoding.UTF8.GetBytes(str);
            this.WriteIntAndCompress(arr.Length);

            this.WriteBytes(arr);
        }
    }
}
