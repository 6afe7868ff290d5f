// Stand-in for Android.Runtime: JniHandleOwnership (MainApplication's constructor) and
// AndroidEnvironment.UnhandledExceptionRaiser (Helpers/MauiExceptions.cs). No Java code runs here, so the
// raiser never fires.
namespace Android.Runtime;

public enum JniHandleOwnership
{
    DoNotTransfer = 0,
}

public sealed class RaiseThrowableEventArgs(Exception exception) : EventArgs
{
    public Exception Exception { get; } = exception;
    public bool Handled { get; set; }
}

public static class AndroidEnvironment
{
    public static event EventHandler<RaiseThrowableEventArgs>? UnhandledExceptionRaiser;
}
