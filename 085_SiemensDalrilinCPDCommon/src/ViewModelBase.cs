// Missing type of this part, written from its callers (088's assistant view models, 089's view models): a disposable view model.
using System;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// A view model that notifies property changes and releases what it holds when disposed.
    /// </summary>
    public abstract class ViewModelBase : PropertyChangedBase, IDisposable
    {
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Tells the bindings that every property may have changed (089's and 092's view models refresh their views so).
        /// </summary>
        public virtual void Refresh()
        {
            OnPropertyChanged(string.Empty);
        }

        public virtual void Dispose()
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
