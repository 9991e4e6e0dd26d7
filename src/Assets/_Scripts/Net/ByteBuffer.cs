/*
 * Growable byte buffer that reassembles a received TCP stream. WriteBytes appends at position and
 * moves limit with it. Flip rewinds position to 0 for reading, and ReadInt and ReadBytes consume
 * from position up to limit. Compact either drops the consumed bytes or moves position back to
 * limit so the next write appends. Clear resets both cursors and shrinks an oversized array.
 */
using System;
using System.IO;

public class ByteBuffer
{
	public const int BUF_UNIT = 512;

	/// <summary>
	/// position is the read cursor after Flip and the write cursor after a write or Compact; limit
	/// marks the end of valid data.
	/// </summary>
	private int position;
	private int limit;
    private byte[] buf;
    public ByteBuffer()
    {
		buf = new byte[BUF_UNIT];
    }

	/// <summary>
	/// 按长度读取4个字节的数据
	/// </summary>
	public int ReadInt()
	{
		// Reads a 4-byte big-endian length: on a little-endian host BitConverter needs the bytes
		// reversed, so 00 00 01 02 gives 258.
		if (this.position + 4 <= this.limit)
		{
			byte[] arr4 = new byte[4];
			Buffer.BlockCopy(this.buf, position, arr4, 0, 4);
			this.position += 4;
			Array.Reverse(arr4);
			return BitConverter.ToInt32(arr4, 0);
		}
		else
		{
        	throw new IOException("buffer under flow");
		}
	}

	/// <summary>
	/// 字节数
	/// </summary>
	/// <param name="bs">Bs.</param>
	public void WriteBytes(byte[] bs, int start, int end) 
    {
        if (end < start) 
        {
            throw new ArgumentException();
        }
        if (start >= bs.Length || end > bs.Length)
        {
            throw new ArgumentException();
        }
        int len = end - start;
        // Growth adds 512 bytes for short writes and bs.Length for longer ones (bs.Length is at
        // least len); only the first limit bytes of the old array are carried over.
        if (this.position + len > this.buf.Length)
        {
			//字节数超过buf的长度，这里要扩容buf
			byte[] newBuf = new byte[this.buf.Length + (len > ByteBuffer.BUF_UNIT ? bs.Length : ByteBuffer.BUF_UNIT)];
			Buffer.BlockCopy(this.buf, 0, newBuf, 0, this.limit);

			//把原来字节里面的数据COPY到扩充的字节数组
            this.buf = newBuf;
        }
        //字节copy到buf里面
        Buffer.BlockCopy(bs, start, this.buf, this.position, len);
		// After a write, position and limit both sit at the end of the data, so Flip is needed
		// before reading.
		this.limit = (this.position += len);
    }

	/// <summary>
	///读取字符
	/// </summary>
	/// <returns>The bytes.</returns>
	/// <param name="len">Length.</param>
	public byte[] ReadBytes(int len)
	{
	    // A negative or too-large len throws IOException without moving position.
	    if (len >= 0 && len <= this.limit - this.position)
	    {
	        byte[] bs = new byte[len];
	        Buffer.BlockCopy(this.buf, this.position, bs, 0, len);
			this.position += len;
	        return bs;
	    }
		else
		{
            throw new IOException("buffer under flow");
	    }
	}

	public void Flip()
	{
		this.position = 0;
	}

	/// <summary>
	/// 清空buffer，buffer用512个字节的倍数来扩展，最大为5k多一点，当超过5k清除buffer，缩小data的大小为512
	/// </summary>
	public void Clear()
	{
        this.position = 0;
        this.limit = 0;
		//字节数超过512的倍数
		if (this.buf.Length > (10 * 512))
		{
			this.buf = new byte[ByteBuffer.BUF_UNIT];
		}
	}

	/// <summary>
	/// 剩余的未读字节流的长
	/// </summary>
	/// <returns>The remaing.</returns>
	public int Remaing()
	{
        return this.limit - this.position;
	}

	/// <summary>
	/// 压缩空间
	/// </summary>
	public void Compact()
    {
        // Example: with limit 10 and position 7 after reading a 4-byte header and a 3-byte body,
        // the 3 unread bytes are copied to a new 3-byte array, and position and limit both become
        // 3, ready to append.
        if (this.position > 0)
        {
            int remaining = this.Remaing();
            byte[] newBuf = new byte[remaining];
			Buffer.BlockCopy(this.buf, this.position, newBuf, 0, remaining);
			this.position = this.limit = remaining;//移动后赋值新buf的长度
            this.buf = newBuf;
        }
		//没有粘包压缩空间后position等于limit
        else
        {
			// With nothing consumed, the data stays in place and position moves to limit, so the
			// next WriteBytes appends after the partial frame instead of overwriting it.
			this.position = this.limit;
        }
    }
}
