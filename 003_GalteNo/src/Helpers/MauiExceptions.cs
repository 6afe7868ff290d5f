/*
 * Funnels unhandled exceptions from the .NET app domain and the Android runtime into one static
 * event; both hooks are installed the first time the class is used.
 */
using Android.Runtime;

namespace GalteNo.Helpers
{
    public static class MauiExceptions
    {
        public static event UnhandledExceptionEventHandler UnhandledException;

        static MauiExceptions() 
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                UnhandledException?.Invoke(sender, args);
            };
            AndroidEnvironment.UnhandledExceptionRaiser += (sender, args) =>
            {
                // Marks the Android exception handled before forwarding it.
                args.Handled = true;
                UnhandledException?.Invoke(sender,
                    new UnhandledExceptionEventArgs(args.Exception, true));
            };
        }
    }
}
