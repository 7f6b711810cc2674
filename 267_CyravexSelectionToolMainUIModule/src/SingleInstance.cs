/*
 * Limits the application to one instance through the named system mutex "TstMutex". Start waits up
 * to one second for the mutex and returns whether it got it, and Stop releases it only if Start
 * got it, then disposes it. ShowFirstInstance broadcasts a registered window message, which
 * Shell's window procedure answers by restoring and activating itself.
 */
using System;
using System.Threading;


// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.MainUIModule
{
    internal static class SingleInstance
    {
        private static  Mutex _appMutex;
        private static  bool  _releaseMutex;
        
        /// <summary>
        /// RegisterWindowMessage returns the same id for the same string in every process, so both
        /// instances agree on the value.
        /// </summary>
        internal static readonly int WM_SHOWFIRSTINSTANCE = NativeMethods.RegisterWindowMessage("WM_SHOWFIRSTINSTANCE");


        public static void ShowFirstInstance() => NativeMethods.PostMessage(
                                                      (IntPtr) NativeMethods.HWND_BROADCAST,
                                                      WM_SHOWFIRSTINSTANCE,
                                                      IntPtr.Zero,
                                                      IntPtr.Zero);

        public static bool Start()
        {
            _appMutex?.Dispose();
            _appMutex = new Mutex(false, "TstMutex");

            return _releaseMutex = _appMutex.WaitOne(TimeSpan.FromSeconds(1));
        }


        public static void Stop()
        {
            if ( _releaseMutex )
            {
                _appMutex?.ReleaseMutex();
            }

            _appMutex?.Dispose();
        }
    }
}
