/// <summary>
/// Base for network packs: a protocol number plus byte serialization.
/// </summary>
public abstract class BaseNetPack
{
    public int protocol;
    public abstract byte[] Serialize();
    public abstract void UnSerialize(byte[] buff);
}
