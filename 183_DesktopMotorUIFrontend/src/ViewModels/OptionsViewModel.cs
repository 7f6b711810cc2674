/*
 * Motor-specific options panel built on BaseOptionsViewModel. It gives the base class motor
 * answers for three things: whether operational data exists, whether the motor is available in the
 * database, and which message texts to show. The constructor passes the axis's current motor, the
 * culture, and a newly created GetConfigurationControllerStrategy to the base. After each service
 * result, the gearbox short description is read from the configuration consequences.
 */
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Motor.UI.Backend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;


namespace Desktop.Motor.UI.Frontend.ViewModels
{
    /// <summary>
    /// ViewModel for the reset options button and textblocks options for intellegent standard.
    /// </summary>
    public class OptionsViewModel : BaseOptionsViewModel
    {
        private readonly IAxis _axis;
        private readonly ISizerGlobalization _globalization;
        /// <summary>
        /// Set from the configuration consequences in OnServiceResultChanged. It keeps its previous
        /// value when a result does not contain the description.
        /// </summary>
        private string _gearboxShortDescription;
        private readonly IOpDataAvailabilityCheckerFactory _opDataAvailabilityCheckerFactory;

        public string GearboxShortDescription
        {
            get { return _gearboxShortDescription; }
            set { SetProperty(ref _gearboxShortDescription, value, nameof(GearboxShortDescription)); }
        }

        public OptionsViewModel(
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
            IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService,
            ISizerPluginPopUpService popupService,
            Desktop.Common.UI.Backend.Controller.IChangeConfigurationControllerStrategy changeConfigurationControllerStrategy,
            IResetOptionsControllerStrategy resetOptionsControllerStrategy,
            IOpDataAvailabilityCheckerFactory opDataAvailabilityCheckerFactory,
            IConfigHelpDataFactory configurationHelpFactory,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerGlobalization globalization,
            IRepairConfigController repairConfigController,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger)
            : base(getConfigurationService, changeConfigurationService, startConfigurationService, popupService,
                axis.GetMotor(),
                new Desktop.Motor.UI.Backend.GetConfigurationControllerStrategy(axis, changeObserver, configInputBuilderFactory, globalization.GetCurrentCulture()),
                changeConfigurationControllerStrategy,
                resetOptionsControllerStrategy,
                configurationHelpFactory,
                globalization.GetCurrentCulture(),
                repairConfigController, logger)
        {
            _axis = axis;
            _globalization = globalization;
            _opDataAvailabilityCheckerFactory = opDataAvailabilityCheckerFactory;
        }

        /// <summary>
        /// Counts as selected when operational data is available for the axis. When the factory
        /// returns no checker for the axis, it returns true.
        /// </summary>
        protected override bool IsBaseTypeSelected()
        {
            var opChecker = _opDataAvailabilityCheckerFactory.Create(_axis.Id);
            if (opChecker == null)
                return true;
            return opChecker.IsOperationalDataAvailable();
        }

        /// <summary>
        /// A missing motor is treated as ValidationResult.Ok, so with no motor this returns true.
        /// Any non-Ok status returns false.
        /// </summary>
        protected override bool IsAvailableInDatabase()
        {
            return (_axis.GetMotor()?.GetDimensioningStatusProductAvailableInDataBase() ?? ValidationResult.Ok) ==
                   ValidationResult.Ok;
        }

        /// <summary>
        /// The base handling runs first so Config reflects the new result. If Config or
        /// ConfigConsequence is null, the comparison with true fails and nothing changes. A value
        /// that is not a string sets the description to null.
        /// </summary>
        protected override void OnServiceResultChanged(object sender, EventArgs e)
        {
            base.OnServiceResultChanged(sender, e);

            if (Config?.ConfigConsequence?.PrimaryConsequenceDictionary.
                TryGetValue(Siemens.Sizer.ConfigurationEngineInterface.ConfigurationConsequenceList.GearboxShortDescription, out var text) == true)
            {
                GearboxShortDescription = text as string;
            }
        }

        /// <summary>
        /// The second argument passed to GetTranslatedText is true here and in
        /// GetNoItemSelectedMessage.
        /// </summary>
        protected override string GetNotAvailableMessage()
        {
            return _globalization.GetTranslatedText("ID_Motor_ConfigurationNotAvailable", true);
        }

        protected override string GetNoItemSelectedMessage()
        {
            return _globalization.GetTranslatedText("ID_NoMotorSelected", true);
        }
    }
}
