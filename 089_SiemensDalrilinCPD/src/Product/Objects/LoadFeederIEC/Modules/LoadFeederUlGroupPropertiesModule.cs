/*
 * Properties module for UL load feeder groups: OnShow builds a
 * LoadFeederGroupUlPropertiesViewModel from the group, the service container and the UL main
 * circuit environment.
 */
using System.ComponentModel;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl.ViewModels;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.Modules;

public class LoadFeederUlGroupPropertiesModule : LoadFeederUlGroupPropertiesModuleBase
{
    /// <summary>
    /// Its services and environment are null, so a view model created from it fails the not-null
    /// checks in its constructor.
    /// </summary>
    public static LoadFeederUlGroupPropertiesModule ReferenceInstance { get; } = new LoadFeederUlGroupPropertiesModule(null, null);

    private readonly ICpdServiceContainer m_Services;
    private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;

    public LoadFeederUlGroupPropertiesModule(ICpdServiceContainer services, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl)
    {
        m_Services = services;
        m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        return new LoadFeederGroupUlPropertiesViewModel(group, m_Services, m_MainCircuitEnvironmentUl);
    }
}
