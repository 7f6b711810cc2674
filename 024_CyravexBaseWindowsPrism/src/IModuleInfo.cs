using Cyravex.Windows.Prism;

namespace Cyravex.Base.Windows.Prism
{
    /// <summary>
    /// Describes one module; modules are ordered by Sort.
    /// </summary>
    public interface IModuleInfo
    {
        #region Properties

        /// <summary>
        ///     Used for saving/restoring modules states.
        /// </summary>
        string ModuleId { get; }

        /// <summary>
        ///     Display name.
        /// </summary>
        string Name { get; }

        /// <summary>
        ///     Sort the modules afterwards.
        /// </summary>
        int Sort { get; }

        bool IsEnabled { get; }

        /// <summary>
        /// When this is false, CannotLeaveModuleMessage holds the text for the user.
        /// </summary>
        bool CanLeaveModule { get; }

        string CannotLeaveModuleMessage { get; }

        IViewModelBase ViewModel { get; }

        #endregion

        #region Methods

        void Refresh();
        /// <summary>
        /// Overload that passes the object that triggered the refresh.
        /// </summary>
        void Refresh(object updateObject);

        /// <summary>
        /// Is called after abort changes and is used to reset the module to its last saved state
        /// </summary>
        /// <param name="resettable"></param>
        void Reset(object resettable);

        #endregion
    }
}
