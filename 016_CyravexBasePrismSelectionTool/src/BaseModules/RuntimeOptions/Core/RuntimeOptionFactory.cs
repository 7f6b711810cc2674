/*
 * Builds the runtime-options configurator for the selection engine: it supplies the article and
 * triggered actions the engine runs, and it creates the option graph those actions work on.
 * CreateRootGraph makes a new graph with a root composition named "RuntimeOptions". Through
 * CreateMainPage it adds a "MainPage" composition that holds five string options. The constructor
 * only stores its dependencies. The device identifier and the device go to the triggered actions,
 * the services go to CreateArticles, and the model initializer goes to every option that is added.
 * StructureHelper and MainPageViewModel look options up by these same strings, so renaming one
 * side breaks the lookup.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core.TriggeredActions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core.ArticleActions;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Base.Locale;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core
{
    public class RuntimeOptionFactory : IUserSelectionConfiguratorFactory
    {
        private readonly IModelInitializer _modelInitializer;
        private readonly string _currentDeviceMlfb;
        private readonly Device _currentDevice;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IConfigurationWizardService _configurationWizardService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ILocaleAppComponent _localeAppComponent;

        public RuntimeOptionFactory(IModelInitializer modelInitializer, string currentDeviceMlfb, Device currentDevice, IAccessoryTypeService accessoryTypeService, IConfigurationWizardService configurationWizardService, IProductService productService, ISolutionGraph solutionGraph, ILocaleAppComponent localeAppComponent)
        {
            _modelInitializer = modelInitializer;
            _currentDeviceMlfb = currentDeviceMlfb;
            _currentDevice = currentDevice;
            _accessoryTypeService = accessoryTypeService;
            _configurationWizardService = configurationWizardService;
            _productService = productService;
            _solutionGraph = solutionGraph;
            _localeAppComponent = localeAppComponent;
        }

        /// <summary>
        /// Lazily yields a single CreateArticles action. Each enumeration builds a new instance
        /// that shares the stored services.
        /// </summary>
        public IEnumerable<IArticleAction> ArticleActions
        {
            get
            {
                yield return new CreateArticles(_accessoryTypeService, _configurationWizardService, _productService, _solutionGraph, _localeAppComponent);
            }
        }

        /// <summary>
        /// Yields three triggered actions in a fixed order: populating the root model from the
        /// device identifier, showing the secondary type, and showing the articles of the selected
        /// type. Each enumeration creates fresh instances.
        /// </summary>
        public IEnumerable<ITriggeredAction> TriggeredActions
        {
            get
            {
                yield return new PopulateRootModel(_currentDeviceMlfb);
                yield return new ShowSecondaryType(_currentDevice);
                yield return new ShowArticlesOfSelectedType();
            }
        }

        /// <summary>
        /// Adds the "MainPage" composition under root and registers its five string options on it.
        /// MasterViewModel.GetPages later fetches this page by the same name.
        /// </summary>
        private void CreateMainPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var main = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "MainPage", root);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PanelType", main, _modelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PanelMlfb", main, _modelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ControlDeviceType", main, _modelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CpuMlfb", main, _modelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "GraphPathValues", main, _modelInitializer);
        }
        
        public IGraph CreateRootGraph()
        {
            var model = new GraphFactory().CreateGraph();
            // Set on the new graph before any composition is added, so the flag is already on
            // while the structure is built.
            model.RaiseAggregatesObjectChanged = true;
            var root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, "RuntimeOptions");
            CreateMainPage(model, root);
            return model;
        }
    }
}
