// Missing type of this part, written from its caller (Debouncer): the dispose pattern with IsDisposed.
using System;

namespace Siemens.Dalrilin.CPD.Common.Disposable
{
    /// <summary>
    /// Base of disposable classes: Dispose runs Dispose(true) once and records it in IsDisposed.
    /// </summary>
    public abstract class DisposableBase : IDisposable
    {
        protected bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }
    }
}
