/*
 * Common base for this configurator's pages; each page's model is looked up in the core by page
 * name.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ViewModels
{
    public abstract class PageViewModelBase : PageViewModel
    {
        /// <summary>
        /// core must not be null, because GetPage is called on it while the base constructor's
        /// arguments are evaluated.
        /// </summary>
        protected PageViewModelBase(IUserSelectionConfiguratorCore core, string pageName) : base(core, core.GetPage(pageName), "NetworkManagementAndDiagnostics", null)
        {
        }

        public override bool DisableIfInvisible { get; }
    }
}
