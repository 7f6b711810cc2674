/*
 * Builds, per axis, a start-configuration strategy for linear motors paired with a controller
 * state machine that runs the start-configuration service through it. The constructor stores the
 * service, config input builder factory, globalization and a logger. Create makes a new strategy
 * and state machine on each call and shares the same injected instances across them.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public class StartConfigurationControllerStrategyFactory : IStartConfigurationControllerStrategyFactory
    {
        public StartConfigurationControllerStrategyFactory(IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration, IConfigInputBuilderFactory configInputBuilderFactory, ISizerGlobalization globalization, ISizerLogging logging)
        {
            StartConfiguration = startConfiguration;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            Globalization = globalization;
            // Logger is null when no logging is injected, and that null goes to every state
            // machine.
            Logger = logging?.GetLogger("Controller");
        }

        private IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration { get; }
        public ISizerGlobalization Globalization { get; }
        private ISizerLogger Logger { get; }
        private IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
        
        public (object, IControllerStateMachine) Create(IAxis axis, DetailedConfigurationProductType productType)
        {
            // The strategy is always built with DetailedConfigurationProductType.LinearMotor,
            // whatever productType is passed to Create. GetCurrentCulture is read on each call.
            var strategy = new StartConfigurationMotorSelectorControllerStrategy(axis, DetailedConfigurationProductType.LinearMotor, Globalization.GetCurrentCulture(),
                ConfigInputBuilderFactory);
            // The same strategy instance is returned to the caller and used by the state machine.
            var stateMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>(StartConfiguration, strategy, Logger);

            return (strategy, stateMachine);
        }
    }
}
