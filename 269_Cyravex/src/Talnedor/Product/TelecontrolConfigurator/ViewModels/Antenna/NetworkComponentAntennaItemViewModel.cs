using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels.BaseViewModels;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels.Antenna
{
    /// <summary>
    /// Specialized element viewmodel for an item of the networkComponentAntennaItemsList table on the networkComponents page
    /// </summary>
    public sealed class NetworkComponentAntennaItemViewModel : AntennaItemViewModelBase
    {
        #region constructors

        /// <summary>
        /// Constructs an instance of the <see cref="NetworkComponentAntennaItemViewModel"/>
        /// </summary>
        /// <param name="core">configurator core which will be comming the changes</param>
        /// <param name="listElementModel">the list element (row) in the table which this viewmodel represents</param>
        /// <param name="serviceWrapper">wrapper that wraps commonly used services</param>
        /// <param name="dialogService">the dialogService implementation <see cref="IDialogService" /></param>
        /// <param name="appSettings">holds current dialog options<see cref="IAppSettings" />.</param>
        /// <param name="textProvider">text provider</param>
        /// <param name="commercialService">The service for commercial purposes which holds up the bundle price lists</param>
        /// <param name="technicalCompareService">The module manager for compare modules</param>
        /// <param name="messenger">The messenger instance</param>
        /// <param name="solutionGraph">The current solutiongraph</param>
        /// <param name="stateMachineClientBusiness">The state machine client business</param>
        /// <param name="groupService">Groupservice instance</param>
        /// <param name="catalogInfosService">CatalogInfosService instance</param>
        /// <param name="accessoryTypeService">AccessoryType instance</param>
        /// <param name="statisticsService">StatisticsService instance</param>
        /// <param name="userSelectionService">A user selection service</param>
        /// <param name="changeTrackingService">A change tracking service</param>
        /// <param name="waitingPopUpService">The InfoWaiting PopUp Service</param>
        /// <param name="deviceFactoryService">Service to create new device</param>
        /// <param name="configurationWizardService">The wizard service</param>
        public NetworkComponentAntennaItemViewModel
        (
            IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorListElement listElementModel,
            ServiceWrapper serviceWrapper,
            IDialogService dialogService,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IGroupService groupService,
            ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService,
            IUserSelectionService userSelectionService,
            IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService,
            IDeviceFactoryService deviceFactoryService,
            IConfigurationWizardService configurationWizardService) : base(core, listElementModel, serviceWrapper, dialogService, appSettings, textProvider, commercialService, technicalCompareService, messenger, solutionGraph, stateMachineClientBusiness, groupService, catalogInfosService, accessoryTypeService, statisticsService, userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService, configurationWizardService)
        {

        }

        #endregion
    }
}
