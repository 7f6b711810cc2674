/*
 * Abstract base for connection details view models that are disposable, refreshable through
 * IDialogUpdateViewModel, and able to hide their details.
 */
using Microsoft.Practices.Prism.Mvvm;
using System;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    public abstract class ConnectionDetailsBaseViewModel : BindableBase, IDisposable, IDialogUpdateViewModel
    {
        #region Dispose

        public abstract void Dispose();

        #endregion Dispose

        #region IDialogUpdateViewModel

        public bool RefreshContentIsRunning { get; set; }

        /// <summary>
        /// Sets and clears the flag with no work in between, so any real refresh has to come from
        /// an override.
        /// </summary>
        public virtual void RefreshContent()
        {
            RefreshContentIsRunning = true;
            RefreshContentIsRunning = false;
        }

        #endregion IDialogUpdateViewModel

        #region DetailsVisible

        public bool DetailsVisible { get; protected set; } = true;

        #endregion
    }
}
