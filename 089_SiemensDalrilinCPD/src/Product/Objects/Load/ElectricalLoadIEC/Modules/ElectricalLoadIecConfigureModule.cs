/*
 * Builds the configuration page for an IEC electrical load and tears it down again. OnShow wraps a
 * save command for the device, creates the configure view model with all injected services, and
 * registers it with the backend change tracker. OnHide reverses this: it unregisters the view
 * model and disposes it. Each view model created by OnShow should therefore reach OnHide, or it
 * stays registered as a change listener.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Commands;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using System.ComponentModel;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Modules;

public class ElectricalLoadIecConfigureModule : ElectricalLoadIecConfigureModuleBase
{
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
    private readonly ILoadDataProviderIec m_LoadDataProvider;

    private readonly ILoadIecValidator m_LoadIecValidator;
    
    private readonly IInfeedIecHelper m_InfeedHelper;
    private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
    private readonly IGraphHelper m_GraphHelper;
    private readonly ICpdFeatureService m_FeatureService;
    private readonly ICpdService m_CpdService;
    /// <summary>
    /// Built with the private parameterless constructor, so none of the dependencies passed to the
    /// public constructor are set on this instance.
    /// </summary>
    public static ElectricalLoadIecConfigureModule ReferenceInstance { get; set; } = new ElectricalLoadIecConfigureModule();

    public ElectricalLoadIecConfigureModule(ICpdServiceContainer services, ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
        ILoadDataProviderIec loadDataProvider, ILoadIecValidator loadIecValidator, IInfeedIecHelper infeedHelper,
        ISinamicsLoadHelper sinamicsLoadHelper, IGraphHelper graphHelper, ICpdFeatureService featureService, IPluginCommandFactory pluginCommandFactory,
        ICpdService cpdService)
        : this()
    {
        m_Services = services;
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_LoadDataProvider = loadDataProvider;
        m_LoadIecValidator = loadIecValidator;
        m_InfeedHelper = infeedHelper;
        m_SinamicsLoadHelper = sinamicsLoadHelper;
        m_GraphHelper = graphHelper;
        m_FeatureService = featureService;
        m_PluginCommandFactory = pluginCommandFactory;
        m_CpdService = cpdService;
    }

    private ElectricalLoadIecConfigureModule() : base() { }

    public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
    {
        // The save command is bound to this device and the load data provider; the view model and
        // its configurators execute it later.
        var saveCommand = m_PluginCommandFactory.CreateParametrizedCpdPluginCommand(new SaveElectricalLoadDeviceCommand(device, m_LoadDataProvider));
        var loadIecViewModel = new ElectricalLoadIecConfigureViewModel(device, m_Services, m_MainCircuitEnvironmentIec, m_InfeedHelper,
               saveCommand, m_GraphHelper, m_FeatureService, m_CpdService, m_SinamicsLoadHelper, m_LoadDataProvider, m_LoadIecValidator, m_PluginCommandFactory);

        // Registration lets backend changes reach the view model; OnHide undoes it.
        m_Services.Backend.ChangeTracker.RegisterListener(loadIecViewModel);
        return loadIecViewModel;
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        // Only view models of this interface are unregistered and disposed; any other object
        // passed in is ignored.
        if (viewModel is IElectricalLoadConfigureViewModel disposable)
        {
            m_Services.Backend.ChangeTracker.UnregisterListener(disposable);
            disposable.Dispose();
        }
    }

    public override bool IsVisible(IReadOnlyDevice device)
    {
        return true;
    }
}
