/*
 * Root access point for the CPD-facing configuration, with one read-only property for each
 * section. The sections are additional functions, application parameters, environment and supply,
 * load, motor, and soft-starter selection. Callers reach every section element through it. The
 * properties have no setters, so the section objects cannot be replaced through this interface.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ApplicationParametersConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.EnvironmentAndSupplyConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.LoadConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface
{
    public interface ICpdInterface
    {
        IAdditionalFunctionsSimulation AdditionalFunctionsSimulation { get; }
        IApplicationParametersSimulation ApplicationParametersSimulation { get; }
        IEnvironmentAndSupplySimulation EnvironmentAndSupplySimulation { get; }
        ILoadSimulation LoadSimulation { get; }
        IMotorSimulation MotorSimulation { get; }
        ISoftStarterSelection SoftStarterSelection { get; }
    }
}
