/*
 * Wraps one outgoing send VO or one decoded incoming message VO and converts between it and the
 * wire form. On send, that form is a 4-byte big-endian length, then a module byte, then the
 * TLV-encoded body. Combine strips the length before UnSerialize sees the bytes.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using TLVCodec;

public sealed class SocketNetPack : BaseNetPack
{
    public enum EDestModule
    {
        login, game, chat,
    }
    public BaseSendVo baseSendVo;
    public BaseMessageVo baseMessageVo;

    private const string Dest0 = "1";
    private const string Dest1 = "2";
    private const string Dest2 = "3";
    private const string Dest6 = "6";
    public SocketNetPack()
    {

    }
    /// <summary>
    /// The module comes from the first digit of the protocol id registered for the send VO's type:
    /// "1" gives 1, "2" gives 0, "6" gives 6, and anything else gives 2. Example: protocol 1005
    /// gives 1.
    /// </summary>
    public byte GetDestModule()
    {
        var protocol = ReceiveManager.Ins.GetSendVoProtocol(baseSendVo.GetType());
        var p = protocol.ToString();
        if (p.StartsWith(Dest0))
        {
            return 1;
        }
        else if (p.StartsWith(Dest1))
        {
            return 0;
        }
        else if (p.StartsWith(Dest6))
        {
            return 6;
        }
        return 2;
    }
    public override byte[] Serialize()
    {
        using (Writer writer = new Writer())
        {
            writer.WriteByte(GetDestModule());
            ReceiveManager.Ins.Encode(baseSendVo, writer);
            byte[] datas = writer.ToArray();
            // The length covers the module byte and the body but not the 4 prefix bytes. Reversing
            // makes it big-endian on a little-endian host, the order ByteBuffer.ReadInt expects.
            byte[] lenArr = BitConverter.GetBytes(datas.Length);
            Array.Reverse(lenArr);
            byte[] res = GameUtil.GetConnect(lenArr, datas);
            return res;
        }
    }

    public override void UnSerialize(byte[] datas)
    {
        using (Reader reader = new Reader(datas))
        {
            // Skips the module byte written by Serialize.
            reader.ReadByte();
            protocol = reader.ReadIntAndDecompression();
            baseMessageVo = ReceiveManager.Ins.Decode(protocol, reader);
            // An unknown protocol leaves baseMessageVo null and is only logged; the pack is still
            // queued for processing.
            if (baseMessageVo == null)
            {
                LogUtil.LogError_sys("协议号错误或者是没有相应的baseMessageVo类.");
            }
        }
    }

    public BaseSendVo Vo
    {
        set
        {
            baseSendVo = value;
        }
    }
}
