/// <summary>
/// Event with the outcome of a connection attempt in result, typed Connect_Result by its
/// constructor.
/// </summary>
public class TcpClientEvent :FLEventBase{

    public const string Connect_Result = "Connect_Result";

    public bool result;

    public TcpClientEvent() : base(Connect_Result) {
    }
}
