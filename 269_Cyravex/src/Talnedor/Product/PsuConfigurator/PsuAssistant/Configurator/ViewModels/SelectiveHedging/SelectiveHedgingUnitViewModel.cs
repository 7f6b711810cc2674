/*
 * Provides a concrete selective hedging unit row that adds no behaviour of its own. It takes the
 * same dependencies as ModuleConsumersUnitViewModel and hands every one of them to that base class
 * unchanged. The module catalog, the consumers chooser, the refresh logic and the commands
 * therefore all come from the base.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using static Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Business.App;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.SelectiveHedging
{
  /// <summary>
  /// Works as a named concrete type for rows that need exactly the base behaviour, with module and
  /// consumer editing driven by the given hedging type.
  /// </summary>
  internal class SelectiveHedgingUnitViewModel : ModuleConsumersUnitViewModel
  {
    /// <summary>
    /// Each parameter is forwarded in the same order to the base constructor, which stores them and
    /// creates the four commands; the body itself is empty.
    /// </summary>
    public SelectiveHedgingUnitViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement rowModel
      , SelectiveHedgingTypes selectiveHedgingType, IDialogService dialogService
      , IPopupService popupService, IProductService productService
      , ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider
      , ICommercialService commercialService, ITechnicalCompareService technicalCompareService
      , IMessenger messenger, ISolutionGraph solutionGraph
      , IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService
      , ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService
      , IStatisticsService statisticsService, IUserSelectionService userSelectionService
      , IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService
      , IDeviceFactoryService deviceFactoryService, IApplicationMode applicationMode)
      : base(core, rowModel, selectiveHedgingType, dialogService, popupService, productService, textAppComponent, localeAppComponent, appSettings, textProvider
      , commercialService, technicalCompareService, messenger, solutionGraph, stateMachineClientBusiness, groupService, catalogInfosService, accessoryTypeService
      , statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService, applicationMode)
    { }
  }
}
