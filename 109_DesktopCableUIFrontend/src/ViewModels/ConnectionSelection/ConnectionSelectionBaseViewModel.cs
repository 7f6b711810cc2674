/*
 * Abstract base for connection selection view models. It has the same dispose and refresh shape as
 * ConnectionDetailsBaseViewModel, without the details visibility flag.
 */
using Microsoft.Practices.Prism.Mvvm;
using System;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    public abstract class ConnectionSelectionBaseViewModel : BindableBase, IDisposable, IDialogUpdateViewModel
    {
        #region Dispose

        public abstract void Dispose();

        #endregion Dispose

        #region IDialogUpdateViewModel

        public bool RefreshContentIsRunning { get; set; }

        /// <summary>
        /// Does nothing between setting and clearing the flag, so overrides must do the actual
        /// refresh.
        /// </summary>
        public virtual void RefreshContent()
        {
            RefreshContentIsRunning = true;
            RefreshContentIsRunning = false;
        }

        #endregion IDialogUpdateViewModel
    }
}
