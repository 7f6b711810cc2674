/*
 * Drives the configuration options page for the control unit that is currently selected. The
 * constructor hands three control-unit strategies to the shared options base class: one reads the
 * configuration, one changes it and one resets it. It also builds two child view models, one for
 * the summary state and one for the terminal modules. Whether the selected unit has a
 * configuration is read from its database record. Each time the base class reports a new service
 * result, that flag picks the message shown and is pushed into the summary state.
 */
using System;
using Desktop.CE.Infrastructure.Globalization;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit
{
    public class ControlUnitConfigurationViewModel : BaseOptionsViewModel
    {
        private readonly ISizerGlobalization _globalization;
        private readonly IControlUnitAdapter _controlUnit;
        private readonly IDBAdapterForControlElectronics _dbAdapter;
        private SumStateViewModel _sumStateViewModel;
        private TerminalModules.TerminalModuleGroupViewModel _terminalModuleGroupViewModel;

        public SumStateViewModel SumStateViewModel
        {
            get => _sumStateViewModel;
            set => SetProperty(ref _sumStateViewModel, value);
        }

        public TerminalModules.TerminalModuleGroupViewModel TerminalModuleGroupViewModel
        {
            get => _terminalModuleGroupViewModel;
            set => SetProperty(ref _terminalModuleGroupViewModel, value);
        } 

        /// <summary>
        /// The culture handed to each strategy and to the base class is read from globalization
        /// once, here, and stored as a value.
        /// </summary>
        public ControlUnitConfigurationViewModel(IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService,
            ISizerPluginPopUpService popupService,
            IConfigHelpDataFactory configurationHelpFactory,
            ISizerDesktopGlobalization globalization,
            IControlElectronicsGroup ceGroupAdapter,
            IControlElectronicsAdapter ceAdapter,
            IReadOnlyProject projectAdapter,
            IControlUnitAdapter controlUnit,
            IDBAdapterForControlElectronics dbAdapter,
            IControlUnitConfigFactory controlUnitConfigFactory,
            IControlUnitConfigInputBuilderFactory configInputBuilderFactory,
            IDateTimeProvider dateTimeProvider,
            IChangeObserver changeObserver,
            IRepairConfigController repairConfigController,
            ISizerLogger logger)
            : base(getConfigurationService,
                changeConfigurationService,
                startConfigurationService,
                popupService,
                controlUnit,
                new GetControlUnitConfigurationControllerStrategy(ceGroupAdapter, ceAdapter, projectAdapter,
                    controlUnit, controlUnitConfigFactory, configInputBuilderFactory,
                    changeObserver, globalization.GetCurrentCulture()),
                new ChangeControlUnitConfigurationControllerStrategy(ceGroupAdapter, ceAdapter, controlUnit, dbAdapter,
                    controlUnitConfigFactory, globalization.GetCurrentCulture()),
                new ResetControlUnitConfigurationControllerStrategy(ceGroupAdapter, ceAdapter, controlUnit, dbAdapter, 
                    controlUnitConfigFactory, configInputBuilderFactory, globalization.GetCurrentCulture()),
                configurationHelpFactory,
                globalization.GetCurrentCulture(),
                repairConfigController,
                logger)
        {
            // These fields must be assigned before the SumStateConfigViewModel line below, because
            // HasConfig reads _controlUnit and _dbAdapter.
            _globalization = globalization;
            _controlUnit = controlUnit; 
            _dbAdapter = dbAdapter; 

            // The configuration flag passed here is a snapshot taken at construction. Later values
            // reach the summary through Update in OnServiceResultChanged. RepairCommand is
            // inherited from the base class.
            SumStateViewModel = new SumStateConfigViewModel(this.RepairCommand, globalization, controlUnit, this.HasConfig());
            TerminalModuleGroupViewModel = new TerminalModules.TerminalModuleGroupViewModel(controlUnit, changeObserver, 
                dbAdapter, globalization, dateTimeProvider, ceGroupAdapter, ceAdapter);
        }

        /// <summary>
        /// Looks up the database record for whichever control unit is selected at the moment of the
        /// call and returns its HasConfig flag. It is called again on every service result, so the
        /// answer follows changes of selection.
        /// </summary>
        private bool HasConfig()
        {
            var unitId = _controlUnit.GetSelectedControlUnitId();
            var unitData = _dbAdapter.GetControlUnitDataById(unitId);

            return unitData.HasConfig;
        }

        /// <summary>
        /// Terminal modules are started before the base class loads the options. The reset handler
        /// is attached before the summary view model initializes, so a reset raised during its
        /// setup already reaches ResetOptions.
        /// </summary>
        public override void Initialize()
        {
            _terminalModuleGroupViewModel.Initialize();
            base.Initialize();
            _sumStateViewModel.ResetConfiguration += OnResetConfiguration;
            _sumStateViewModel.Initialize();        
        }

        /// <summary>
        /// Mirrors Initialize step by step. The reset handler is detached before the summary view
        /// model is deinitialized, so this page keeps no subscription on it afterwards.
        /// </summary>
        public override void Deinitialize()
        {
            _terminalModuleGroupViewModel.Deinitialize();
            base.Deinitialize();
            _sumStateViewModel.ResetConfiguration -= OnResetConfiguration;
            _sumStateViewModel.Deinitialize();
        }

        /// <summary>
        /// Forwards a reset request raised by the summary state view model to the base class's
        /// ResetOptions.
        /// </summary>
        private void OnResetConfiguration(object sender, EventArgs e)
        {
            ResetOptions();
        }

        /// <summary>
        /// The base class handles the result first, so Config is current when it is passed to the
        /// summary. When the selected unit has no stored configuration, the not-available text
        /// overwrites ConfigMessage; otherwise the message stays as the base class left it.
        /// </summary>
        protected override void OnServiceResultChanged(object sender, EventArgs e)
        {
            base.OnServiceResultChanged(sender, e);

            bool cuHasConfiguration = this.HasConfig();
            if (!cuHasConfiguration)
                ConfigMessage = GetNotAvailableMessage();

            _sumStateViewModel.Update(Config, cuHasConfiguration);
        }

        /// <summary>
        /// Translates the resource key with the culture held by the base class in _cultureInfo.
        /// </summary>
        protected override string GetNotAvailableMessage()
        {
            return _globalization.GetTranslatedText("ID_ControlUnit_ConfigurationNotAvailable", _cultureInfo);
        }

        protected override string GetNoItemSelectedMessage()
        {
            return _globalization.GetTranslatedText("ID_NoControlUnitSelected", _cultureInfo);
        }

        /// <summary>
        /// Returns true unconditionally for control units. The per-unit check on the stored
        /// configuration is done in HasConfig instead.
        /// </summary>
        protected override bool IsAvailableInDatabase()
        {
            return true;
        }

        /// <summary>
        /// Returns true unconditionally, so this check never blocks the control unit page.
        /// </summary>
        protected override bool IsBaseTypeSelected()
        {
            return true;
        }
    }
}
