/*
 * Holds the four configurator view models of a soft-starter load simulation and builds them from
 * the load's app container. SetCpdInterface first writes frequency, voltage and site altitude into
 * the load's simulation state. It then requests an interface from the container, passing that same
 * state. If an interface comes back, each view model is created with the same device, services,
 * load, save command and service, and is handed its matching simulation part. The view model
 * properties stay unset until such a call succeeds.
 */
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.SoftStarterSimulation.Models;
public class SoftStarterLoadSimulation(ICpdElectricalLoad electricalLoad, IParamterizedCpdPluginCommand saveCommand,
    ICpdService cpdService, IInfeedIecHelper infeedHelper)
{
    public StsMotorConfiguratorViewModel MotorConfiguration { get; set; }
    public StsLoadConfiguratorViewModel MechanicalLoadConfiguration { get; set; }
    public StsApplicationParametersConfiguratorViewModel ApplicationParameterConfiguration { get; set; }
    public StsAdditionalFunctionsViewModel AdditionalFunctionsConfiguration { get; set; }
    /// <summary>
    /// Reads through AdditionalFunctionsConfiguration, so SetCpdInterface must have obtained an
    /// interface before this is read.
    /// </summary>
    public string OnPeriodDisplayText => StsConfigHelper.GetOnPeriodDisplayText(AdditionalFunctionsConfiguration.AdditionalFunctionsConfigurator);
    private readonly ICpdElectricalLoad m_ElectricalLoad = electricalLoad;
    private readonly IParamterizedCpdPluginCommand m_SaveCommand = saveCommand;
    private readonly ICpdService m_CpdService = cpdService;
    private readonly IInfeedIecHelper m_InfeedHelper = infeedHelper;

    internal void SetCpdInterface(Cyravex.Plugin.IReadOnlyDevice loadDevice, ICpdServiceContainer services)
    {
        // Supply values are written before the interface is requested, because the request below
        // passes this same simulation state.
        m_ElectricalLoad.StsSimulationState.EnvironmentAndSupply.Frequency = StsConfigHelper.SetFrequency(m_ElectricalLoad);
        m_ElectricalLoad.StsSimulationState.EnvironmentAndSupply.Voltage = StsConfigHelper.SetVoltage(m_ElectricalLoad);
        m_ElectricalLoad.StsSimulationState.EnvironmentAndSupply.SiteAltitude = StsConfigHelper.GetInstallationAltitude(loadDevice, m_ElectricalLoad, m_InfeedHelper);

        // If the container or the returned interface is null, the four view models keep whatever
        // they held before.
        var cpdInterface = m_ElectricalLoad?.StsAppContainer?.GetCpdInterface(m_CpdService.StsNotification, m_ElectricalLoad?.StsSimulationState);
        if (cpdInterface != null)
        {
            // The configurator is set through an object initializer, so it is assigned only after
            // the view model's constructor has run.
            MotorConfiguration = new(loadDevice, services, m_ElectricalLoad, m_SaveCommand, m_CpdService) { MotorConfigurator = cpdInterface.MotorSimulation };
            MechanicalLoadConfiguration = new(loadDevice, services, m_ElectricalLoad, m_SaveCommand, m_CpdService) { LoadConfigurator = cpdInterface.LoadSimulation };
            ApplicationParameterConfiguration = new(loadDevice, services, m_ElectricalLoad, m_SaveCommand, m_CpdService) { ApplicationParametersConfigurator = cpdInterface.ApplicationParametersSimulation };
            AdditionalFunctionsConfiguration = new(loadDevice, services, m_ElectricalLoad, m_SaveCommand, m_CpdService) { AdditionalFunctionsConfigurator = cpdInterface.AdditionalFunctionsSimulation };
        }
    }
}
