/*
 * Builds the simulation sections that a caller configures, wiring each one to the same engine
 * adapter and to one notification service made from the given notification control. An optional
 * saved SimulationState gives each section its own part of the state. When the state is null,
 * every section receives null for its part. The soft starter selection is the only section built
 * without any saved state.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ApplicationParametersConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.EnvironmentAndSupplyConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.LoadConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface
{
    public class CpdInterface : ICpdInterface
    {
        public IEnvironmentAndSupplySimulation EnvironmentAndSupplySimulation { get; }
        public IMotorSimulation MotorSimulation { get; }
        public ILoadSimulation LoadSimulation { get; }
        public IApplicationParametersSimulation ApplicationParametersSimulation { get; }
        public IAdditionalFunctionsSimulation AdditionalFunctionsSimulation { get; }
        public ISoftStarterSelection SoftStarterSelection { get; }

        public CpdInterface(IEngineAdapter engineAdapter, INotificationControl notificationControl, SimulationState? state)
        {
            // One notification service instance is created here and passed to all six sections, so
            // they all report through it.
            INotificationService notificationService = new NotificationService.NotificationService(engineAdapter, notificationControl);

            EnvironmentAndSupplySimulation = new EnvironmentAndSupplyConfigurator(engineAdapter, notificationService, state?.EnvironmentAndSupply);
            MotorSimulation = new MotorConfigurator(engineAdapter, notificationService, state?.MotorState);
            // The load configurator also receives the additional-functions part of the state,
            // besides its own load state.
            LoadSimulation = new LoadConfigurator(engineAdapter, notificationService, state?.LoadState, state?.AdditionalFunctions);
            ApplicationParametersSimulation = new ApplicationParametersSection(engineAdapter, notificationService, state?.ApplicationParameters);
            AdditionalFunctionsSimulation = new AdditionalFunctionsConfigurator(engineAdapter, notificationService, state?.AdditionalFunctions);
            SoftStarterSelection = new SoftStarterSelection(engineAdapter, notificationService);
        }
    }
}
