/// <summary>
/// Contract that requires implementers to expose a readable and writable string ID.
/// </summary>
public interface IEvent
{
    string ID { get; set; }
}
