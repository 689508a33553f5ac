/// <summary>
/// 委托方法和该方法需要的参数
/// </summary>
class DelegateCallBack
{
    public ProtoBuf.IExtensible data;
    public SC_DELEGATE delegat;

    /// <summary>
    /// Both parameters default to null, and excute does nothing while delegat is null.
    /// </summary>
    public DelegateCallBack( ProtoBuf.IExtensible _data  = null, SC_DELEGATE _delegat = null) {
        data = _data;
        delegat = _delegat;
    }

    /// <summary>
    /// 执行改回调方法
    /// </summary>
    public void excute() {
        if (delegat != null)
            delegat(data);
    }
}
