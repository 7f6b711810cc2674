/*
 * Holds one of two arrangement view models for a DC link and swaps between them according to the
 * axis drive type. The constructor stores every injected service in fields and then calls
 * ChangeArrangementViewModel, which deinitializes the current child, builds a
 * SingleAxisArrangementViewModel or MultiAxisArrangementViewModel from those fields, and
 * initializes the new child. Every readonly field is handed to the multi-axis child, while the
 * single-axis child gets a smaller subset. The base class receives the DC link looked up by id
 * from the project, or null when the project is null. Deinitialize is passed on to whichever child
 * is current.
 */
using System.Diagnostics;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData;
using Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData;
using Shared.DCLink.ApplicationServices.SS_GetCapacitorModule;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.DCLink.DomainServices.Helpers;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Annotations;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    /// <summary>
    /// Class for the Arrangement view model.
    /// Wrapper for redirecting between different version of Arrangement view model
    /// </summary>
    public sealed class ArrangementViewModel : NavigatableViewModelBase
    {
        /// <summary>
        /// The services are kept for the lifetime of the wrapper because a child can be rebuilt at
        /// any later ChangeArrangementViewModel call, not only in the constructor.
        /// </summary>
        private readonly IChangeObserver _changeObserver;
        private readonly IProject _project;
        private readonly string _dcLinkId;
        private readonly ISS_GetDcLinkArrangement _getDcLinkArrangementService;
        private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
        private readonly IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> _changeConfiguration;
        private readonly ISS_GetBrakingResistorConfigData _getBrakingResistorConfigDataService;
        private readonly ISS_GetBrakingModuleCatalogData _getBrakingModuleCatalogDataService;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IUnitGlobalization _unitGlobalization;
        private readonly IUnitConverter _unitConverter;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly IDownloadableDatasheet _downloadableDatasheetLink;
        private readonly ICsmTemporaryIdProvider _csmTemporaryIdProvider;
        private readonly IFeatureToggleState _featureToggle;
        private readonly IArrangementInputCollector _inputCollector;
        private readonly IServiceBase<GetCapacitorModuleInput, GetCapacitorModuleResult> _getCapacitorModule;
        private readonly IDimSpecProviderFactory _dimSpecProviderFactory;
        private readonly ISizerLogger _logger;
        /// <summary>
        /// Stays null until the constructor's ChangeArrangementViewModel call, and then points at
        /// the most recently built child.
        /// </summary>
        private IViewModel _currentArrangementViewModel;

        /// <summary>
        /// Sets or gets the current visualization of the Arrangement.
        /// </summary>
        public IViewModel CurrentArrangementViewModel
        {
            get => _currentArrangementViewModel;
            // SetProperty raises the change notification, so a view bound to this property swaps
            // its content whenever a new child is assigned.
            set => SetProperty(ref _currentArrangementViewModel, value);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputCollector">Handler for collecting user inputs, like device replacement.</param>
        public ArrangementViewModel(
            IChangeObserver changeObserver,
            IProject project,
            string dcLinkId,
            AxisDriveType? dcLinkType,
            ISS_GetDcLinkArrangement getDcLinkArrangementService,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> ssGetConfiguration,
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> ssChangeConfiguration,
            IServiceBase<GetCapacitorModuleInput, GetCapacitorModuleResult> ssCapacitorModule,
            ISS_GetBrakingResistorConfigData getBrakingResistorConfigDataService,
            ISS_GetBrakingModuleCatalogData getBrakingModuleCatalogDataService,
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            IUnitGlobalization unitGlobalization,
            IUnitConverter unitConverter,
            ISizerDesktopGlobalization globalization,
            ISizerNavigator sizerNavigator,
            ISizerPluginPopUpService popupService,
            IDownloadableDatasheet downloadableDatasheetLink,
            ISizerLogger logger,
            IFeatureToggleState featureToggle,
            ICsmTemporaryIdProvider csmTemporaryIdProvider,
            IArrangementInputCollector inputCollector,
            IDimSpecProviderFactory dimSpecProviderFactory) : base(project?.GetDCLinkById(dcLinkId), sizerNavigator, SizerModule.DcLinkArrangement)
        {
            // Every one of these assignments has to run before the call below, because the Switch
            // methods read these fields when they build a child.
            _changeObserver = changeObserver;
            _project = project;
            _dcLinkId = dcLinkId;
            _getDcLinkArrangementService = getDcLinkArrangementService;
            _getConfiguration = ssGetConfiguration;
            _changeConfiguration = ssChangeConfiguration;
            _getBrakingResistorConfigDataService = getBrakingResistorConfigDataService;
            _getBrakingModuleCatalogDataService = getBrakingModuleCatalogDataService;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _unitGlobalization = unitGlobalization;
            _unitConverter = unitConverter;
            _globalization = globalization;
            _popupService = popupService;
            _downloadableDatasheetLink = downloadableDatasheetLink;
            _logger = logger;
            _csmTemporaryIdProvider = csmTemporaryIdProvider;
            _featureToggle = featureToggle;
            _inputCollector = inputCollector;
            _getCapacitorModule = ssCapacitorModule;
            _dimSpecProviderFactory = dimSpecProviderFactory;

            // Runs last so that the fields are already set. It leaves the wrapper holding a child
            // that is both built and initialized by the time the constructor returns.
            ChangeArrangementViewModel(dcLinkType);
        }

        /// <summary>
        /// Changes the arrangement viewmodel depending on type.
        /// </summary>
        /// <param name="dcLinkType">DcLinkType of selected device.</param>
        public void ChangeArrangementViewModel(AxisDriveType? dcLinkType)
        {
            // The outgoing child is deinitialized before it is replaced. On the first call from
            // the constructor nothing has been assigned yet, and the null-conditional skips the
            // call.
            CurrentArrangementViewModel?.Deinitialize();
            switch (dcLinkType)
            {
                // No type counts as single axis, so a null dcLinkType builds the single-axis
                // child, as SingleAxis and CoupledSingleAxis do.
                case null:
                case AxisDriveType.SingleAxis:
                case AxisDriveType.CoupledSingleAxis:
                    SwitchToSingleAxisViewModel();
                    break;
                case AxisDriveType.MultiAxis:
                    SwitchToMultiAxisViewModel();
                    break;
                // Any other value, such as one cast from an undefined integer, throws here. A new
                // AxisDriveType member therefore needs its own case, or it fails at this point.
                default:
                    throw new UnreachableException("Unknown AxisDriveType value");
            }
            // The new child is initialized only after it has been assigned and the property change
            // has been raised.
            CurrentArrangementViewModel?.Initialize();
        }

        /// <summary>
        /// Builds a fresh instance on every call. A switch back to single axis never reuses an
        /// earlier child.
        /// </summary>
        private void SwitchToSingleAxisViewModel()
        {
            // The single-axis child receives nine of the stored services. The configuration,
            // braking, capacitor, unit, popup, datasheet and dimension services are not passed to
            // it.
            CurrentArrangementViewModel = new SingleAxisArrangementViewModel(_changeObserver, _project, _dcLinkId, _getDcLinkArrangementService, _globalization, _logger, _csmTemporaryIdProvider, _featureToggle, _inputCollector);
        }

        /// <summary>
        /// Like the single-axis path, this creates a new instance each time the type changes to
        /// MultiAxis.
        /// </summary>
        private void SwitchToMultiAxisViewModel()
        {
            // The argument order has to match the MultiAxisArrangementViewModel constructor.
            // Several parameters share interface-like types, so a swapped pair of the same type
            // would still compile.
            CurrentArrangementViewModel = new MultiAxisArrangementViewModel(_changeObserver, _project, _dcLinkId, _getDcLinkArrangementService, _getConfiguration,
                _changeConfiguration, _getBrakingResistorConfigDataService, _getBrakingModuleCatalogDataService, _dbAdapterForFreqConv, _unitGlobalization, _unitConverter,
                _globalization, _downloadableDatasheetLink, _popupService, _logger, _featureToggle, _csmTemporaryIdProvider, _inputCollector, _getCapacitorModule, 
                _dimSpecProviderFactory);
        }

        /// <summary>
        /// Only the current child is deinitialized. The reference to it is kept, so a later
        /// ChangeArrangementViewModel call deinitializes that same child once more before it
        /// replaces it.
        /// </summary>
        public override void Deinitialize()
        {
            CurrentArrangementViewModel?.Deinitialize();
        }
    }
}
