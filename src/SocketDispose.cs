using System;



/// <summary>
/// Dispose pattern base class: SelfDispose runs at most once, whether called directly or from the
/// finalizer.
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
        // The finalizer also calls SelfDispose with true, so subclasses may release managed
        // objects from the finalizer thread.
        Dispose(true);
    }
}
