/*
 * Configurator panel module for circuit breaker groups. OnShow builds a view model only when the
 * group's parent is a load group. It bundles the repository, the IEC main circuit environment, the
 * IEC helper and the group's infeed parent into a LoadGroupCbDataIec, and passes that bundle
 * together with the shared services. The view model is then registered with the backend change
 * tracker. OnHide unregisters it and disposes it, so each OnShow is meant to be paired with one
 * OnHide.
 */
using System;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.CpdAssistant;
using Siemens.Dalrilin.CPD.Product.Objects.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;
using System.ComponentModel;
using System.Windows;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.Modules;

public class LoadGroupCbConfiguratorModule : LoadGroupCbConfiguratorModuleBase
{
    /// <summary>
    /// Created through the private constructor, so every field of this instance is null.
    /// </summary>
    public static LoadGroupCbConfiguratorModule ReferenceInstance { get; } =
        new LoadGroupCbConfiguratorModule();

    private readonly ICpdServiceContainer m_Services;
    private readonly ILoadGroupCbIecRepository m_LoadGroupCbIecRepository;
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
    private readonly IInfeedIecHelper m_InfeedHelper;
    private readonly ICpdService m_CpdService;
    private readonly ICpdStatistics m_Statistics;
    private readonly CommonInterfaces.IGraphHelper m_GraphHelper;
    private readonly IDisclaimerService m_DisclaimerService;
    private readonly IPluginCommandFactory m_PluginCommandFactory;
    private readonly IHybridStarterHelper m_HybridStarterHelper;

    /// <summary>
    /// Only the IEC environment and IEC helper are stored from the environment and helper
    /// arguments; the stored collaborators are handed to each view model built in OnShow.
    /// </summary>
    public LoadGroupCbConfiguratorModule(ICpdServiceContainer services, ILoadGroupCbIecRepository LoadGroupCbIecRepository, ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, IInfeedIecHelper infeedHelper, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl, IInfeedUlHelper infeedHelperUl, ICpdService cpdService,
        ICpdStatistics statistics, IDisclaimerService disclaimerService, CommonInterfaces.IGraphHelper graphHelper, IPluginCommandFactory pluginCommandFactory, IHybridStarterHelper hybridStarterHelper)
    {
        m_Services = services;
        m_LoadGroupCbIecRepository = LoadGroupCbIecRepository;
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_InfeedHelper = infeedHelper;
        m_CpdService = cpdService;
        m_Statistics = statistics;
        m_DisclaimerService = disclaimerService;
        m_GraphHelper = graphHelper;
        m_PluginCommandFactory = pluginCommandFactory;
        m_HybridStarterHelper = hybridStarterHelper;
    }
    /// <summary>
    /// Used only by ReferenceInstance; leaves all readonly fields at null.
    /// </summary>
    private LoadGroupCbConfiguratorModule() { }

    public override string GetTitle(System.Globalization.CultureInfo culture)
    {
        return TextProvider.GetText("Configure", culture);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    /// <summary>
    /// m_Services is dereferenced without a null check, unlike the calls on the view model.
    /// </summary>
    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        // Reverses the change tracker registration from OnShow before disposing a view model that
        // implements IDisposable.
        m_Services.Backend.ChangeTracker.UnregisterListener(viewModel as IChangeTrackingListener);
        (viewModel as IDisposable)?.Dispose();
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        LoadGroupCbConfiguratorViewModel viewModel = null;
        // A null group gives a null parent here; in that case, and whenever the parent is not a
        // load group, no view model is built.
        if (LoadGroupExtensibleGroupType.IsLoadGroupGroupType(@group?.GetParent()))
        {
            var loadGroupCbDataIec = new LoadGroupCbDataIec
            {
                LoadGroupCbRepository = m_LoadGroupCbIecRepository,
                MainCircuitEnvironment = m_MainCircuitEnvironmentIec,
                InfeedHelper = m_InfeedHelper,
                Infeed = m_InfeedHelper.GetInfeedParent(@group)
            };

            viewModel = new LoadGroupCbConfiguratorViewModel(m_Services,
                @group,
                loadGroupCbDataIec,
                m_CpdService,
                m_Statistics,
                m_DisclaimerService,
                m_GraphHelper,
                m_PluginCommandFactory,
                m_HybridStarterHelper);
        }

        // Registration runs even when the parent is not a load group, so a null view model is
        // registered and returned.
        m_Services.Backend.ChangeTracker.RegisterListener(viewModel);
        return viewModel;
    }
}
