using System.ComponentModel;
using System.Globalization;

using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;

public class MainSwitchConfiguratorModule : MainSwitchConfiguratorModuleBase
{
    /// <summary>
    /// Built with the private parameterless constructor, so every service field stays null; this
    /// instance must not be used to show or hide pages.
    /// </summary>
    public static MainSwitchConfiguratorModule ReferenceInstance { get; } = new();

    private readonly ICpdServiceContainer m_Services;
    private readonly IMainSwitchIecRepository m_MainSwitchIecRepository;
    private readonly IMainSwitchUlRepository m_MainSwitchUlRepository;
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
    private readonly IInfeedIecHelper m_InfeedHelper;
    private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;
    private readonly IInfeedUlHelper m_InfeedHelperUl;
    private readonly ICpdService m_CpdService;
    private readonly ICpdStatistics m_Statistics;
    private readonly IGraphHelper m_GraphHelper;
    private readonly IDisclaimerService m_DisclaimerService;
    private readonly IPluginCommandFactory m_PluginCommandFactory;

    /// <summary>
    /// Constructor of the Main Switch Configurator module.
    /// </summary>
    /// <param name="services">Service container containing all needed services.</param>
    /// <param name="mainSwitchIecRepository">Repository for IEC type main switches</param>
    /// <param name="mainSwitchUlRepository">Repository for UL type main switches</param>
    /// <param name="mainCircuitEnvironmentIec">The MainSwitch.MainCircuitEnvironment Dataobject</param>
    /// <param name="infeedHelper">Needed for exchanging user selected current limiter in Infeed object</param>
    /// <param name="mainCircuitEnvironmentUl">The MainSwitch.MainCircuitEnvironmentUl Dataobject</param>
    /// <param name="infeedHelperUl">Needed for exchanging user selected current limiter in Infeed object</param>
    /// <param name="cpdService">The CPD service collection for direct CPD access</param>
    /// <param name="statistics">Needed for access to statistics service</param>
    /// <param name="disclaimerService">Needed for access to disclaimers</param>
    /// <param name="graphHelper">Needed for access to graph infrastructure to generate bitmap for user help</param>
    /// <param name="pluginCommandFactory">Needed to access commands defined by CpdCommonModule items</param>
    public MainSwitchConfiguratorModule(ICpdServiceContainer services, IMainSwitchIecRepository mainSwitchIecRepository, IMainSwitchUlRepository mainSwitchUlRepository,
                                        ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, IInfeedIecHelper infeedHelper, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl, IInfeedUlHelper infeedHelperUl,
                                        ICpdService cpdService, ICpdStatistics statistics, IDisclaimerService disclaimerService, IGraphHelper graphHelper, IPluginCommandFactory pluginCommandFactory)
    {
        m_Services = services;
        m_MainSwitchIecRepository = mainSwitchIecRepository;
        m_MainSwitchUlRepository = mainSwitchUlRepository;
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_InfeedHelper = infeedHelper;
        m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
        m_InfeedHelperUl = infeedHelperUl;
        m_CpdService = cpdService;
        m_Statistics = statistics;
        m_DisclaimerService = disclaimerService;
        m_GraphHelper = graphHelper;
        m_PluginCommandFactory = pluginCommandFactory;
    }

    /// <summary>
    /// Leaves all services null; only the reference instance uses it.
    /// </summary>
    private MainSwitchConfiguratorModule()
    {
    }

    public override string GetTitle(CultureInfo culture)
    {
        return TextProvider.GetText("Configure", culture);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup? group)
    {
        // Always visible, unlike the properties modules which require a non-null group.
        return true;
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        // Unregister before disposing so the change tracker never notifies a disposed viewmodel.
        m_Services.Backend.ChangeTracker.UnregisterListener(viewModel as IChangeTrackingListener);
        (viewModel as IDisposable)?.Dispose();
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup? group)
    {
        MainSwitchConfiguratorViewModel? viewModel = null;

        // The parent group decides between the IEC and UL data sets; IEC is tested first.
        if (InfeedIecExtensibleGroupType.IsInfeedGroup(group?.GetParent()))
        {
            MainSwitchDataIec mainSwitchData = new MainSwitchDataIec
            {
                MainSwitchRepository = m_MainSwitchIecRepository,
                MainCircuitEnvironment = m_MainCircuitEnvironmentIec,
                InfeedHelper = m_InfeedHelper
            };

            // The null-forgiving operator is justified because IsInfeedGroup matched on group's
            // parent, so group cannot be null here.
            viewModel = new MainSwitchConfiguratorViewModel(m_Services, group!, mainSwitchData, m_CpdService, m_Statistics, m_DisclaimerService, m_GraphHelper, m_PluginCommandFactory);
        }
        else if(InfeedUlExtensibleGroupType.IsInfeedGroup(group?.GetParent()))
        {
            // Same construction as the IEC branch, but with UL repository, environment and infeed
            // helper.
            MainSwitchDataUl mainSwitchData = new MainSwitchDataUl()
            {
                MainSwitchRepository = m_MainSwitchUlRepository,
                MainCircuitEnvironment = m_MainCircuitEnvironmentUl,
                InfeedHelper = m_InfeedHelperUl
            };

            viewModel = new MainSwitchConfiguratorViewModel(m_Services, group!, mainSwitchData, m_CpdService, m_Statistics, m_DisclaimerService, m_GraphHelper, m_PluginCommandFactory);
        }

        // If the parent is neither an IEC nor a UL infeed, viewModel is still null at this point
        // and null is both registered and returned.
        m_Services.Backend.ChangeTracker.RegisterListener(viewModel);

        // OnHide undoes the registration made here, so every shown viewmodel must be passed back
        // to OnHide.
        return viewModel;
    }
}
