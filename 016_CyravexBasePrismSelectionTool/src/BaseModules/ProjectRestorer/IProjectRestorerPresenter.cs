using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectRestorer
{
    /// <summary>
    /// An interface which enables to communicate with a Project-Restore-Ui for testability and abstraction
    /// </summary>
    public interface IProjectRestorerPresenter
    {
        /// <summary>
        /// Set the Presenter / ViewModel to a initial State
        /// </summary>
        void Refresh();

        /// <summary>
        /// Returns the presenter to its initial state.
        /// </summary>
        void Reset();
        /// <summary>
        /// Raised when the restore dialog should close.
        /// </summary>
        event Action RaiseCloseDialog;
    }
}
