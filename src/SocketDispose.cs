using System;



/// <summary>
/// Dispose pattern base class: SelfDispose runs at most once, when Dispose is called directly.
/// </summary>
public abstract class SocketDispose : FLEventDispatcher, IDisposable {

    protected bool isDisposed;

    public abstract void SelfDispose();

    protected SocketDispose() {
    }

    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }


    /// <summary>
    /// Passing false does nothing.
    /// </summary>
    public void Dispose(bool disposed) {
        if (!isDisposed && disposed) {
            isDisposed = true;
            SelfDispose();
        }
    }

    /// <summary>
    /// 析构器
    /// </summary>
    ~SocketDispose() {
        // The finalizer passes false: managed objects are not released from the finalizer thread.
        Dispose(false);
    }
}
