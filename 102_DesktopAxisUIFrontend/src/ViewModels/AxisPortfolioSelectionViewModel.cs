/*
 * Drives the axis portfolio selection page. It owns two groups of sub view models. The first group
 * lasts as long as this view model: voltage level, possible solutions and load requirements. The
 * second group is built in one of two variants, depending on whether the portfolio settings report
 * an extra-low supply voltage. Initialize registers for a change notification on the axis,
 * initializes the first group and forces a build of the second. Each later notification rereads
 * the geared and voltage flags from the portfolio settings and rebuilds the second group only when
 * the voltage flag has flipped. Deinitialize tears down the second group, then the first, and
 * unregisters.
 */
using System.Collections.Generic;
using Desktop.Axis.UI.Backend;
using Desktop.Axis.UI.Backend.PortfolioControllers;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater;
using Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionExtraLowVoltage.SubViewModels;
using Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Multiaxis.UI.Interfaces;
using Shared.Axis.ApplicationServices.SS_GetCountrySelection;
using Shared.Axis.ApplicationServices.SS_GetGearboxDataForCompare;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Axis.UI.Frontend.ViewModels
{
    public class AxisPortfolioSelectionViewModel : NavigatableViewModelBase, IChangeNotifiable
    {
        /// <summary>
        /// Backing fields for the low-voltage sub view models. They are null before Initialize and
        /// while the axis is in extra-low-voltage mode, because only CreateLowVoltageSubViewModels
        /// assigns them.
        /// </summary>
        private          AmbientConditionsViewModel                                                                                                                     _ambientConditions;
        private          SupplyViewModel                                                                                                                                _supply;
        private          CertificatesViewModel                                                                                                                          _certificates;
        private          TechnologyViewModel                                                                                                                            _technology;
        private          PossibleSolutionsViewModel                                                                                                                     _possibleSolutions;
        private          LoadRequirementsViewModel                                                                                                                      _loadRequirements;
        private          InstallMotorGearboxViewModel                                                                                                                   _installMotorGearbox;
        /// <summary>
        /// These services are kept so the voltage-dependent sub view models can be rebuilt after
        /// construction. The other constructor parameters are not stored in fields.
        /// </summary>
        private readonly IAxis                                                                                                                                          _axis;
        private readonly ISizerDesktopGlobalization                                                                                                                     _globalization;
        private readonly IServiceBase<GetCountrySelectionInput, GetCountrySelectionResult>                                                                              _getCountrySelection;
        private readonly ISizerPluginPopUpService                                                                                                                       _pluginPopupService;
        private readonly IUnitGlobalization                                                                                                                             _unitGlobalization;
        private readonly IUpdateArticleModal                                                                                                                            _updateArticleModal;
        private readonly IFeatureToggleState                                                                                                                            _featureToggleState;
        private readonly IChangeObserver                                                                                                                                _changeObserver;
        private readonly IMultiAxisDialogs                                                                                                                              _multiAxisDialogs;
        private readonly IAxisTransformController                                                                                                                       _transformController;
        /// <summary>
        /// Written directly by UpdateIsGearedSolution rather than through the property setter.
        /// </summary>
        private          bool                                                                                                                                           _isGearedSolution;
        /// <summary>
        /// Last voltage flag read from the portfolio settings. UpdateIsExtraLowVoltage compares it
        /// with the settings to detect a switch between the two variants. It starts as false.
        /// </summary>
        private          bool                                                                                                                                           _isExtraLowVoltage;
        /// <summary>
        /// The voltage level sub view model is created in the constructor and survives voltage
        /// switches. Only Deinitialize clears it.
        /// </summary>
        private          VoltageLevelViewModel                                                                                                                          _voltageLevelViewModel;
        /// <summary>
        /// Backing fields for the extra-low-voltage variants. They stay null while the axis is in
        /// low-voltage mode.
        /// </summary>
        private          ExtraLowVoltageSupplyViewModel                                                                                                                 _extraLowVoltageSupplyViewModel;
        /// <summary>
        /// Backs the ExtraLowVoltageInstallMotorGearboxViewModel property despite the shorter field
        /// name.
        /// </summary>
        private          ExtraLowVoltageInstallMotorGearboxViewModel                                                                                                    _extraLowVoltageInstallMotorGearboxView;
        private          ExtraLowVoltageTechnologyViewModel                                                                                                             _extraLowVoltageTechnology;
        private          ExtraLowVoltageAmbientConditionsViewModel                                                                                                      _extraLowVoltageAmbientConditions;
        private          ExtraLowVoltageCertificatesViewModel                                                                                                           _extraLowVoltageCertificates;

        /// <summary>
        /// Mirrors whether the gearbox of the portfolio settings is enabled. HandleChange refreshes
        /// it from the axis on every notification.
        /// </summary>
        public bool IsGearedSolution
        {
            get { return _isGearedSolution; }
            set { SetProperty(ref _isGearedSolution, value); }
        }

        /// <summary>
        /// Null in extra-low-voltage mode, so HandleChange reaches it only through a
        /// null-conditional call.
        /// </summary>
        public AmbientConditionsViewModel AmbientConditionsModel
        {
            get { return _ambientConditions; }
            set { SetProperty(ref _ambientConditions, value); }
        }

        public SupplyViewModel SupplyModel
        {
            get { return _supply; }
            set { SetProperty(ref _supply, value); }
        }

        public CertificatesViewModel CertificatesModel
        {
            get { return _certificates; }
            set { SetProperty(ref _certificates, value); }
        }

        public TechnologyViewModel Technology
        {
            get { return _technology; }
            set { SetProperty(ref _technology, value); }
        }

        /// <summary>
        /// Created once in the constructor and kept across voltage switches, unlike the sub view
        /// models that depend on the voltage level.
        /// </summary>
        public PossibleSolutionsViewModel PossibleSolutions
        {
            get { return _possibleSolutions; }
            set { SetProperty(ref _possibleSolutions,  value); }
        }

        /// <summary>
        /// Created once in the constructor. Its controller also receives the load cycle services
        /// and the logger.
        /// </summary>
        public LoadRequirementsViewModel LoadRequirementsModel
        {
            get { return _loadRequirements; }
            set { SetProperty(ref _loadRequirements,  value); }
        }

        public InstallMotorGearboxViewModel InstallMotorGearbox
        {
            get { return _installMotorGearbox; }
            set { SetProperty(ref _installMotorGearbox, value); }
        }

        /// <summary>
        /// True only when a navigator exists and allows moving past this module, and the portfolio
        /// settings record that the selection page was visited. A null navigator yields false
        /// through the null-coalescing fallback. The value is computed, not stored, so HandleChange
        /// announces it explicitly.
        /// </summary>
        public override bool NextButtonEnabled => (_sizerNavigator?.CanNavigateToNext(_currentModuleId) ?? false)
                                                  && _axis.GetPortfolioSettings().GetPortfolioSelectionVisited();

        /// <summary>
        /// Notification ids handed to the change observer when registering under the axis id.
        /// Notify ignores which notification arrived and always reruns HandleChange(false).
        /// </summary>
        private readonly HashSet<int> _notifications = new HashSet<int>
                                                       {
                                                               20112
                                                       };

        /// <summary>
        /// Builds only the three sub view models that do not depend on the supply voltage level,
        /// each around a newly created controller. The voltage-dependent ones are created later
        /// through HandleChange, which is why their services are kept in fields.
        /// </summary>
        public AxisPortfolioSelectionViewModel(
            IAxis                                                                          axis,
            ISizerDesktopGlobalization                                                     globalization,
            IServiceBase<GetCountrySelectionInput, GetCountrySelectionResult>              getCountrySelection,
            ISizerPluginPopUpService                                                       pluginPopupService,
            ICombinationsServiceCaller                                                     combinationServiceCaller,
            ISizerNavigator                                                                sizerNavigator,
            ISS_GetGearboxDataForCompare                                                   gearCompareService,
            IUnitGlobalization                                                             unitGlobalization,
            IUpdateArticleModal                                                            updateArticleModal,
            IFeatureToggleState                                                            featureToggleState,
            IChangeObserver                                                                changeObserver,
            IMechanicalSystemDataFactory                                                   mechanicalSystemDataFactory,
            ICuNewUpdateArticleControllerFactory                                           cuNewUpdateArticleControllerFactory,
            IMultiAxisDialogs                                                              multiAxisDialogs,
            IAxisTransformController                                                       transformController,
            IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycleService,
            ICreateLoadCycle4DimensioningControllerStrategyFactory                         createLoadCycleStateControllerStrategyFactory,
            ISizerLogger logger
        ) : base(axis, sizerNavigator, SizerModule.AxisPortfolioSelection)
        {
            _axis                = axis;
            _globalization       = globalization;
            _getCountrySelection = getCountrySelection;
            _pluginPopupService  = pluginPopupService;
            _unitGlobalization   = unitGlobalization;
            _updateArticleModal  = updateArticleModal;
            _featureToggleState  = featureToggleState;
            _changeObserver      = changeObserver;
            _multiAxisDialogs    = multiAxisDialogs;
            _transformController = transformController;

            // The voltage level controller shares the axis, transform controller and change
            // observer with every other controller built here.
            VoltageLevelViewModel = new VoltageLevelViewModel(new VoltageLevelController(axis, _transformController, changeObserver), _multiAxisDialogs);
            PossibleSolutions = new PossibleSolutionsViewModel(
                                                               new PossibleSolutionsController(_axis, combinationServiceCaller, new ListUpdaterFactory(),
                                                                                               changeObserver), _pluginPopupService, gearCompareService, featureToggleState,
                                                               globalization);
            LoadRequirementsModel = new LoadRequirementsViewModel(new LoadRequirementsController(_axis, changeObserver, mechanicalSystemDataFactory, createLoadCycleService, createLoadCycleStateControllerStrategyFactory, logger));
        }

        /// <summary>
        /// Builds the five low-voltage sub view models, each over the shared axis, transform
        /// controller and change observer. Each is assigned to its property first and initialized
        /// right after. It is only reached after DeinitializeVoltageLevelDependedSubViewModels has
        /// cleared both variants, so no older instance is left initialized.
        /// </summary>
        private void CreateLowVoltageSubViewModels()
        {
            AmbientConditionsModel = new AmbientConditionsViewModel(
                                                                    new AmbientConditionsController(_axis, _transformController, _updateArticleModal, _changeObserver),
                                                                    _globalization, _unitGlobalization);
            AmbientConditionsModel.Initialize();

            SupplyModel = new SupplyViewModel(new SupplyController(_axis, _getCountrySelection, _transformController, _changeObserver));
            SupplyModel.Initialize();

            CertificatesModel = new CertificatesViewModel(new CertificatesController(_axis, _transformController, _changeObserver));
            CertificatesModel.Initialize();

            Technology = new TechnologyViewModel(new TechnologyController(_axis, _transformController, _changeObserver), _axis, _pluginPopupService,
                                                 _transformController, _changeObserver);
            Technology.Initialize();

            // Unlike its siblings, this sub view model receives the services directly instead of a
            // controller built here.
            InstallMotorGearbox = new InstallMotorGearboxViewModel(_axis, _transformController, _unitGlobalization, _globalization, _featureToggleState,
                                                                   _changeObserver, _multiAxisDialogs);
            InstallMotorGearbox.Initialize();
        }

        /// <summary>
        /// Extra-low-voltage counterpart of CreateLowVoltageSubViewModels, with the same
        /// assign-then-initialize pattern for five sub view models. Here the install motor gearbox
        /// part gets its own controller, and the feature toggle state goes to that controller.
        /// </summary>
        private void CreateExtraLowVoltageSubViewModels()
        {
            ExtraLowVoltageSupplyViewModel = new ExtraLowVoltageSupplyViewModel(new ExtraLowVoltageSupplyController(_axis, _transformController, _changeObserver));
            ExtraLowVoltageSupplyViewModel.Initialize();

            ExtraLowVoltageInstallMotorGearboxViewModel = new ExtraLowVoltageInstallMotorGearboxViewModel(new ExtraLowVoltageInstallMotorGearboxController(_axis,
                _transformController, _changeObserver, _featureToggleState));
            ExtraLowVoltageInstallMotorGearboxViewModel.Initialize();

            ExtraLowVoltageTechnologyViewModel = new ExtraLowVoltageTechnologyViewModel(new ExtraLowVoltageTechnologyController(_axis, _transformController, _changeObserver),
                _axis, _pluginPopupService,
                _transformController, _changeObserver);
            ExtraLowVoltageTechnologyViewModel.Initialize();

            ExtraLowVoltageAmbientConditionsViewModel = new ExtraLowVoltageAmbientConditionsViewModel(new ExtraLowVoltageAmbientConditionsController(_axis, _transformController,
                                                                                                   _updateArticleModal,
                                                                                                   _changeObserver));
            ExtraLowVoltageAmbientConditionsViewModel.Initialize();

            ExtraLowVoltageCertificatesViewModel = new ExtraLowVoltageCertificatesViewModel(new ExtraLowVoltageCertificatesController(_axis, _transformController, _changeObserver));
            ExtraLowVoltageCertificatesViewModel.Initialize();
        }

        /// <summary>
        /// Releases the voltage-dependent group first, then the long-lived group, and unregisters
        /// from the change observer last. Null-conditional calls skip any instance that was never
        /// created or was already cleared.
        /// </summary>
        public override void Deinitialize()
        {
            DeinitializeVoltageLevelDependedSubViewModels();

            VoltageLevelViewModel?.Deinitialize();
            VoltageLevelViewModel = null;

            PossibleSolutions?.Deinitialize();
            PossibleSolutions = null;

            LoadRequirementsModel?.Deinitialize();
            LoadRequirementsModel = null;
            
            // Removes the registration made in Initialize under the same axis id.
            _changeObserver.UnRegister(this, _axis.Id);
        }

        /// <summary>
        /// Deinitializes and clears the low-voltage and extra-low-voltage variant of each part in
        /// pairs. At most one variant of each pair is populated at a time, and the null-conditional
        /// calls skip the other. The properties are set to null through SetProperty rather than
        /// through the fields.
        /// </summary>
        private void DeinitializeVoltageLevelDependedSubViewModels()
        {
            SupplyModel?.Deinitialize();
            SupplyModel = null;

            ExtraLowVoltageSupplyViewModel?.Deinitialize();
            ExtraLowVoltageSupplyViewModel = null;

            InstallMotorGearbox?.Deinitialize();
            InstallMotorGearbox = null;

            ExtraLowVoltageInstallMotorGearboxViewModel?.Deinitialize();
            ExtraLowVoltageInstallMotorGearboxViewModel = null;

            Technology?.Deinitialize();
            Technology = null;

            ExtraLowVoltageTechnologyViewModel?.Deinitialize();
            ExtraLowVoltageTechnologyViewModel = null;

            AmbientConditionsModel?.Deinitialize();
            AmbientConditionsModel = null;

            ExtraLowVoltageAmbientConditionsViewModel?.Deinitialize();
            ExtraLowVoltageAmbientConditionsViewModel = null;

            CertificatesModel?.Deinitialize();
            CertificatesModel = null;

            ExtraLowVoltageCertificatesViewModel?.Deinitialize();
            ExtraLowVoltageCertificatesViewModel = null;
        }

        /// <summary>
        /// Registration comes first so that notifications raised while the sub view models
        /// initialize can reach Notify. HandleChange(true) then builds the voltage-dependent group
        /// even when no change is detected. Example: on a low-voltage axis, the stored flag and the
        /// settings are both false, so only the force argument leads to the build.
        /// </summary>
        public override void Initialize()
        {
            _changeObserver.Register(this, _axis.Id, _notifications);
            
            VoltageLevelViewModel.Initialize();
            PossibleSolutions.Initialize();
            LoadRequirementsModel.Initialize();

            HandleChange(true);
        }

        /// <summary>
        /// Discards whatever voltage-dependent sub view models exist and builds the variant
        /// matching IsExtraLowVoltage. That flag must already have been refreshed by
        /// UpdateIsExtraLowVoltage.
        /// </summary>
        private void UpdateVoltageLevelDependentSubViewModels()
        {
            DeinitializeVoltageLevelDependedSubViewModels();

            if (IsExtraLowVoltage)
            {
                CreateExtraLowVoltageSubViewModels();
            }
            else
            {
                CreateLowVoltageSubViewModels();
            }
        }

        /// <summary>
        /// Reacts the same way to any registered notification; the set of occurred notifications is
        /// not inspected.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleChange(false);
        }

        /// <summary>
        /// Order matters here. The voltage flag is updated before the rebuild chooses a variant.
        /// The splitter refresh runs after the rebuild, so it acts on the current
        /// AmbientConditionsModel, which is null in extra-low-voltage mode. Example: a notification
        /// after the supply switches from low to extra-low voltage sets isExtraLowVoltageChanged to
        /// true, tears down the five low-voltage sub view models and creates the five
        /// extra-low-voltage ones. A notification without a voltage change keeps the existing
        /// instances.
        /// </summary>
        private void HandleChange(bool forceUpdateVoltageLevelDependentSubViewModels)
        {
            UpdateIsGearedSolution();
            bool isExtraLowVoltageChanged = UpdateIsExtraLowVoltage();
            if (isExtraLowVoltageChanged || forceUpdateVoltageLevelDependentSubViewModels)
            {
                UpdateVoltageLevelDependentSubViewModels();
            }

            OnPropertyChanged(nameof(NextButtonEnabled));
            AmbientConditionsModel?.RefreshIsSplitterVisibleState();
        }

        /// <summary>
        /// Writes the field directly and raises the notification unconditionally, so bindings are
        /// told even when the gearbox setting has not changed.
        /// </summary>
        private void UpdateIsGearedSolution()
        {
            _isGearedSolution = _axis.GetPortfolioSettings().GetGearBoxForPortfolio().IsEnabled;
            OnPropertyChanged(nameof(IsGearedSolution));
        }

        /// <summary>
        /// Reports whether the voltage level in the settings disagrees with the stored flag, then
        /// stores the value from the settings. Example: stored false and settings extra-low gives
        /// true, and the stored flag becomes true. The settings are read twice, once for the
        /// comparison and once for the assignment.
        /// </summary>
        private bool UpdateIsExtraLowVoltage()
        {
            var changed = IsExtraLowVoltage != _axis.GetPortfolioSettings().GetSupplySystemVoltageLevel().IsExtraLowVoltage();
            IsExtraLowVoltage = _axis.GetPortfolioSettings().GetSupplySystemVoltageLevel().IsExtraLowVoltage();
            return changed;
        }

        /// <summary>
        /// Selects which variant of the voltage-dependent sub view models exists. Assigning it from
        /// outside does not rebuild them; only HandleChange does that.
        /// </summary>
        public bool IsExtraLowVoltage
        {
            get { return _isExtraLowVoltage; }
            set { SetProperty(ref _isExtraLowVoltage, value); }
        }

        /// <summary>
        /// Assigned in the constructor and set to null by Deinitialize.
        /// </summary>
        public VoltageLevelViewModel VoltageLevelViewModel
        {
            get { return _voltageLevelViewModel; }
            set { SetProperty(ref _voltageLevelViewModel, value); }
        }

        /// <summary>
        /// Null while the axis is in low-voltage mode; the same holds for the other
        /// extra-low-voltage properties below.
        /// </summary>
        public ExtraLowVoltageSupplyViewModel ExtraLowVoltageSupplyViewModel
        {
            get { return _extraLowVoltageSupplyViewModel; }
            set { SetProperty(ref _extraLowVoltageSupplyViewModel, value); }
        }

        public ExtraLowVoltageInstallMotorGearboxViewModel ExtraLowVoltageInstallMotorGearboxViewModel
        {
            get { return _extraLowVoltageInstallMotorGearboxView; }
            set { SetProperty(ref _extraLowVoltageInstallMotorGearboxView, value); }
        }

        public ExtraLowVoltageTechnologyViewModel ExtraLowVoltageTechnologyViewModel
        {
            get { return _extraLowVoltageTechnology; }
            set { SetProperty(ref _extraLowVoltageTechnology, value); }
        }

        public ExtraLowVoltageAmbientConditionsViewModel ExtraLowVoltageAmbientConditionsViewModel
        {
            get { return _extraLowVoltageAmbientConditions; }
            set { SetProperty(ref _extraLowVoltageAmbientConditions, value); }
        }

        public ExtraLowVoltageCertificatesViewModel ExtraLowVoltageCertificatesViewModel
        {
            get { return _extraLowVoltageCertificates; }
            set { SetProperty(ref _extraLowVoltageCertificates, value); }
        }
    }
}
