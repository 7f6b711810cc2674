/*
 * Loads the SemanticNetConfigurator product. Initialize creates its MasterViewModel from the
 * injected text component and hyperlink builder, then registers it with the navigation manager. It
 * subscribes to no state or message, so nothing here ever refreshes or resets that view model
 * after it is built.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Text;
using Cyravex.Talnedor.Product.SemanticNetConfigurator.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SemanticNetConfigurator
{
    /// <summary>
    ///     Module loader for the product 'SemanticNetConfigurator'.
    /// </summary>
    public class SemanticNetConfiguratorModule : IModule
    {
        private MasterViewModel _mainViewModel;
        private readonly INavigationManager _navigationManager;
        private readonly ITextAppComponent _textAppComponent;
        private readonly HyperlinkBuilder _hyperLinkBuilder;

        public SemanticNetConfiguratorModule(INavigationManager navigationManager, ITextAppComponent textAppComponent, HyperlinkBuilder hyperLinkBuilder)
        {
            _navigationManager = navigationManager;
            _textAppComponent = textAppComponent;
            _hyperLinkBuilder = hyperLinkBuilder;
        }

        /// <summary>
        ///     Initializes the module <see cref="SemanticNetConfiguratorModule" />.
        /// </summary>
        public void Initialize()
        {
            _mainViewModel = new MasterViewModel(_textAppComponent, _hyperLinkBuilder);
            // The registration key is the same text as MasterViewModel.ApplicationModuleName,
            // which the view model passes to its base constructor.
            _navigationManager.RegisterModule("SemanticNetConfigurator", _mainViewModel);
        }
    }
}
