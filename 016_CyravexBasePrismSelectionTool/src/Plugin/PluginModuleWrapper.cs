/*
 * Gives each plugin module type its own wrapper class by taking the type as a generic argument.
 * The constructor passes every injected service unchanged to PluginModuleWrapperBase and adds no
 * state of its own. The only behaviour the class adds is WrappedModule, which picks out the module
 * instance stored in Plugins under typeof(TPluginModule). So one closed generic type, such as the
 * wrapper for a given module class, is tied to exactly one entry of that map.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.ComponentModel;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class PluginModuleWrapper<TPluginModule> : PluginModuleWrapperBase
    {
        /// <summary>
        /// Forwards all nineteen services in the same order the base constructor declares them, so
        /// adding or reordering a dependency means changing both constructors together.
        /// </summary>
        public PluginModuleWrapper(IDialogService dialogService, IPopupService popupService, IChangeTrackingService changeTrackingService, IGraphAccessorServices graphAccessorServices, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, INavigationManager navigationManager, IStateMachineClientApplication stateMachineClientApplication, IMessenger messenger, IKeyboardService keyboardService, IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository, IPluginDeviceAnalyzer pluginDeviceAnalyzer, IPluginRepository pluginRepository, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, IProductService productService) 
            : base(dialogService, popupService, changeTrackingService, graphAccessorServices, solutionGraph, stateMachineClientBusiness, navigationManager, stateMachineClientApplication, messenger, keyboardService, devicePropertiesStrategyRepository, pluginDeviceAnalyzer, pluginRepository, textProvider, commercialService, technicalCompareService, localeAppComponent, textAppComponent, productService)
        {
        }

        /// <summary>
        /// An expression-bodied property, so the lookup into Plugins runs again on every read
        /// rather than being cached; it gives the module registered under the exact TPluginModule
        /// type.
        /// </summary>
        protected override PluginModule WrappedModule => Plugins[typeof(TPluginModule)];
    }
}
