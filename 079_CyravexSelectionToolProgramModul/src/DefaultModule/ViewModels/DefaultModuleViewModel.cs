/*
 * Placeholder view model registered under the name the container falls back to when no device or
 * application module is found; its Refresh and Reset do nothing.
 */
using Cyravex.Base.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Modules.DefaultModule.ViewModels
{
    public class DefaultModuleViewModel : ModuleViewModelBase
    {
        public const string ApplikationModuleName = "EmptyAppModule";

        #region Constructors

        public DefaultModuleViewModel()
            : base(ApplikationModuleName, null, null)
        {
        }

        #endregion Constructors

        #region Methods

        #region Public

        public override void Refresh()
        {
        }

        public override void Reset()
        {
        }

        #endregion Public

        #endregion Methods
    }
}
