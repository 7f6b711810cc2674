/*
 * Validates an adapter geared motor on an axis by pairing a per-axis strategy with an injected
 * validation service. For each axis, the broker's CreateVSController builds a
 * ValidateAdapterGearedMotorBrokerStrategy and passes it and the service to a BrokerStateMachine.
 * The strategy decides whether the axis needs this validation at all. It assembles the service
 * input from one reader and several factories, and writes the service result back onto the axis
 * motor. Axis, Motor, the reader and the factories come from AbstractMotorBroker and are used here
 * as given.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Broker.Common;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.VS_ValidateAdapterGearedMotor;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.Infrastructure.Broker.ValidateAdapterGearedMotor
{
    /// <summary>
    /// Strategy for one axis; the constructor only forwards its dependencies to AbstractMotorBroker
    /// and keeps no state of its own.
    /// </summary>
    public class ValidateAdapterGearedMotorBrokerStrategy :
        AbstractMotorBroker<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult>
    {

        public ValidateAdapterGearedMotorBrokerStrategy(IAxis axis, 
            IChangeObserver changeObserver, 
            ISizerGlobalization globalization, 
            ISizerLogging logging, 
            IConfigurationResultsProviderFactory configResultsProviderFactory, 
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, 
            IMechanicalSystemDataFactory mechanicalSystemDataFactory, 
            ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory, 
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : 
            base(axis, changeObserver, globalization, logging, configResultsProviderFactory, loadDataProviderFactory, mechanicalSystemDataFactory, loadNotificationHandlerFactory, auxiliaryInterfacesFactory)
        {
        }

        /// <summary>
        /// Relevant only when all three hold: the axis is not a drive-system axis, it has a motor,
        /// and its portfolio gearbox reports the adapter gearbox motor type. Because &amp;&amp;
        /// short-circuits, the portfolio lookup runs only after the motor null check has passed.
        /// </summary>
        protected override bool IsMotorRelevant() 
            => Axis.IsAxis4DriveSystem() == false 
               && Axis.GetMotor() != null 
               && Axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsAdapterGearBoxMotor;

        public override ValidateAdapterGearedMotorInput GetInputData()
        {
            // A single reader serves both the load and settings lookup and the motor data id, so
            // both come from the same read of the axis.
            var reader = CreateReader();
            var (loadRelatedData, settings) = GetGearedLoadAndSettings(reader);
            // The configuration results provider is created specifically for adapter geared motors
            // and keyed by Axis.Id; auxiliary interfaces are built from the whole axis.
            return new ValidateAdapterGearedMotorInput(reader.RetrieveMotorDataId(), loadRelatedData, settings,
                AuxiliaryInterfacesFactory.Create(Axis), ConfigResultsProviderFactory.CreateForAdapterGearedMotor(Axis.Id), LogServiceMessage);
        }

        /// <summary>
        /// A null result writes nothing, so any results already stored on the motor stay in place.
        /// </summary>
        public override void SetValidationResult(ValidateAdapterGearedMotorResult result)
        {
            if (result != null)
            {
                // Prefetch
                var gearboxCategory = Axis.GetPortfolioSettings().GetGearboxCategory();

                // Each DimensioningStatus field is null-propagated, so a result without a
                // DimensioningStatus passes null for those nine arguments instead of throwing. The
                // gearbox category above is read even when Motor is null and the call is skipped.
                this.Motor?.SetValidationResults(
                    result.CurrentData,
                    result.SumOfMotorInertia,
                    result.RequiredOutputFrequency,
                    result.ShowHintThermalBehaviour,
                    result.DimensioningStatus?.Constraints,
                    result.DimensioningStatus?.Environment,
                    result.DimensioningStatus?.LoadMotor,
                    result.DimensioningStatus?.Mains,
                    result.DimensioningStatus?.PortfolioSettings,
                    result.DimensioningStatus?.DimensioningSpecs,
                    result.DimensioningStatus?.OkProductAvailableInDatabase,
                    result.DimensioningStatus?.OkOperatingConditions,
                    result.GearBoxDimensioningStatus,
                    result.AdapterDimensioningStatus,
                    (PlanetaryGearboxDetailsResults)null,  // PGBX Prüfung gibt es bei AGM nicht
                    result.GearboxFitsMotor,
                    result.OkServiceFactor,
                    gearboxCategory,
                    result.ConfigurationEngineResultMotor,
                    result.ConfigurationEngineResultAdapterGearBox,
                    result.ElectricalBrakingCheckResults,
                    result.MechanicalBrakeCheckStatus,
                    result.Default_VPM,
                    result.DimensioningStatus?.OkSelectedFreqConv);
            }
        }
    }

    /// <summary>
    /// Creates one validation state machine per axis. Every state machine it creates shares the
    /// same injected validation service and factories.
    /// </summary>
    public class ValidateAdapterGearedMotorBroker : BrokerBaseNewGeneration, IValidateAdapterGearedMotorBroker
    {
        private readonly IServiceBase<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult> _validationService;
        private readonly IChangeObserver _changeObserver;
        private readonly ISizerLogging _logging;
        private readonly ILoad4DimensioningNotificationHandlerFactory _loadNotificationHandlerFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        /// <summary>
        /// Read each time a strategy is created, so assigning a new value affects only controllers
        /// created afterwards.
        /// </summary>
        public ISizerGlobalization Globalization { get; set; }
        public IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
        public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
        private IMechanicalSystemDataFactory MechanicalSystemDataFactory { get; }

        /// <summary>
        /// The same observer goes to the base class and is also stored as IChangeObserver for the
        /// strategies this broker creates.
        /// </summary>
        public ValidateAdapterGearedMotorBroker(IServiceBase<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult> validationService,
            IProject project, ISizerObserver changeObserver, ISizerLogging logging, ISizerGlobalization globalization,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, 
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) :
            base(project, changeObserver, logging)
        {
            _validationService = validationService;
            _changeObserver = changeObserver;
            _logging = logging;
            Globalization = globalization;
            ConfigResultsProviderFactory = configResultsProviderFactory;
            LoadDataProviderFactory = loadDataProviderFactory;
            MechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _loadNotificationHandlerFactory = loadNotificationHandlerFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        protected override IBrokerStateMachine CreateVSController(IAxis axis)
        {
            // A fresh strategy is built on every call, so no strategy state is shared between
            // axes.
            var brokerStrategy = new ValidateAdapterGearedMotorBrokerStrategy(axis, _changeObserver, Globalization, _logging, 
                ConfigResultsProviderFactory, LoadDataProviderFactory, MechanicalSystemDataFactory, 
                _loadNotificationHandlerFactory, _auxiliaryInterfacesFactory);

            return
                new BrokerStateMachine<IServiceBase<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult>,
                    ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult>(_validationService, brokerStrategy, Logger);
        }
    }
}
