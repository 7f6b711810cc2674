/*
 * Properties module for IEC load feeder groups: OnShow passes the shown group, the service
 * container and the IEC main circuit environment to a new LoadFeederGroupIecPropertiesViewModel.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.Modules;

public class LoadFeederIecGroupPropertiesModule : LoadFeederIecGroupPropertiesModuleBase
{
    /// <summary>
    /// Holds null collaborators; a view model created from it fails its not-null checks on services
    /// and environment.
    /// </summary>
    public static LoadFeederIecGroupPropertiesModule ReferenceInstance { get; } = new LoadFeederIecGroupPropertiesModule(null, null);

    private readonly ICpdServiceContainer m_Services;
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

    public LoadFeederIecGroupPropertiesModule(ICpdServiceContainer services, ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec)
    {
        m_Services = services;
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        return new LoadFeederGroupIecPropertiesViewModel(group, m_Services, m_MainCircuitEnvironmentIec);
    }
}
