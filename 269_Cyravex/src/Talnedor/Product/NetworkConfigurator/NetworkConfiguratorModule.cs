/*
 * Creates three configurator view models for the logical, physical and 24 V DC configurators and
 * registers each with the navigation manager under its module name. It then subscribes to state
 * and message events so that each view model is refreshed when its module is selected in a project
 * and reset when it is unselected. The logical and physical view models are also reset when the
 * solution closes. Initialize must run before any of these events arrive, because the handlers use
 * view model fields that only Initialize assigns. The module names are string literals repeated in
 * registration, filtering and the switches, so every copy must match.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NetworkConfigurator
{
  /// <summary>
  /// The Network configurator module.
  /// </summary>
  public class NetworkConfiguratorModule : IModule
  {
    private readonly IAppSettings _appSettings;
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IDialogService _dialogService;
    private readonly IStatisticsService _statisticsService;

    /// <summary>
    /// These three fields stay null until Initialize runs, and every handler below assumes they are
    /// set.
    /// </summary>
    private MasterViewModel _dc24VoltConfigurator;
    private MasterViewModel _logicalNetworkConfigurator;
    private MasterViewModel _topologicallyNetworkConfigurator;

    public NetworkConfiguratorModule(
      INavigationManager navigationManager,
      IMessenger messenger,
      IAppSettings appSettings,
      IStatisticsService statisticsService,
      IStateMachineClientApplication stateMachineClientApplication,
      IStateMachineClientBusiness stateMachineClientBusiness,
      IDialogService dialogService
      )
    {
      _navigationManager = navigationManager;
      _messenger = messenger;
      _appSettings = appSettings;
      _statisticsService = statisticsService;
      _stateMachineClientApplication = stateMachineClientApplication;
      _stateMachineClientBusiness = stateMachineClientBusiness;
      _dialogService = dialogService;
    }

    /// <summary>
    /// Initializes the network configurator module.
    /// </summary>
    public void Initialize()
    {
      // Each view model is registered under the same string that IsConfiguratorModule and the
      // handler switches test, so an event carrying that name reaches the matching instance.
      _logicalNetworkConfigurator = new MasterViewModel(_dialogService, ConfiguratorTypes.Logical, "LogicalNetworkConfigurator");
      _topologicallyNetworkConfigurator = new MasterViewModel(_dialogService, ConfiguratorTypes.Physical, "PhysicalNetworkConfigurator");
      _navigationManager.RegisterModule("LogicalNetworkConfigurator", _logicalNetworkConfigurator);
      _navigationManager.RegisterModule("PhysicalNetworkConfigurator", _topologicallyNetworkConfigurator);

      _dc24VoltConfigurator = new MasterViewModel(_dialogService, ConfiguratorTypes.Dc24Volt, "Dc24VoltConfigurator");
      _navigationManager.RegisterModule("Dc24VoltConfigurator", _dc24VoltConfigurator);

      // The predicate passes only SolutionClosedState to the handler, and OnSolutionClosed checks
      // the state type again.
      _stateMachineClientBusiness.Subscribe<IState>(OnSolutionClosed, state => state is SolutionClosedState);

      // The filter drops selections of any other app module, so the handler switch only ever sees
      // one of the three configurator names.
      _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState,
        state => IsConfiguratorModule(state.AppModule));

      _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
        message => IsConfiguratorModule(message.AppModule));
    }

    /// <summary>
    /// Uses exact, case-sensitive comparison, so a null or differently cased name returns false.
    /// </summary>
    private static bool IsConfiguratorModule(string moduleName)
    {
      return moduleName == "LogicalNetworkConfigurator"
              || moduleName == "PhysicalNetworkConfigurator"
              || moduleName == "Dc24VoltConfigurator";
    }

    /// <summary>
    /// Resets only the view model whose module was unselected, and the other two keep their state.
    /// </summary>
    private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
      switch (message.AppModule)
      {
        case "LogicalNetworkConfigurator":
          _logicalNetworkConfigurator.Reset();
          break;
        case "PhysicalNetworkConfigurator":
          _topologicallyNetworkConfigurator.Reset();
          break;
        case "Dc24VoltConfigurator":
          _dc24VoltConfigurator.Reset();
          break;
      }
    }

    /// <summary>
    /// All three cases refresh their view model and record a statistics event, but only the logical
    /// and physical cases store a last-used configurator.
    /// </summary>
    private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
    {
      switch (state.AppModule)
      {
        case "LogicalNetworkConfigurator":
          _logicalNetworkConfigurator.Refresh();
          SetLastUsedNetworkConfigurator("LogicalNetworkConfigurator");
          _statisticsService.RecordAsync(StatisticsEventIds.EcadOpenedSelectionToolLinear);
          break;
        case "PhysicalNetworkConfigurator":
          _topologicallyNetworkConfigurator.Refresh();
          SetLastUsedNetworkConfigurator("PhysicalNetworkConfigurator");
          _statisticsService.RecordAsync(StatisticsEventIds.EcadOpenedSelectionToolTopologically);
          break;
        case "Dc24VoltConfigurator":
          _dc24VoltConfigurator.Refresh();
          _statisticsService.RecordAsync(StatisticsEventIds.PypOpenedMikroSelectionTool);
          break;
      }
    }

    private void OnSolutionClosed(IState state)
    {
      // Any state other than SolutionClosedState returns here without touching the view models.
      if (!(state is SolutionClosedState))
      {
        return;
      }

      // Only the logical and physical configurators are reset here.
      _logicalNetworkConfigurator.Reset();
      _topologicallyNetworkConfigurator.Reset();
    }

    private void SetLastUsedNetworkConfigurator(string networkConfigurator)
    {
      // Writes only when the value changes, so storing "LogicalNetworkConfigurator" while it is
      // already stored returns early, and a null stored value always leads to the write.
      if (_appSettings.LastUsedNetworkConfigurator != null
          && _appSettings.LastUsedNetworkConfigurator == networkConfigurator)
      {
        return;
      }

      _appSettings.LastUsedNetworkConfigurator = networkConfigurator;
    }
  }
}
