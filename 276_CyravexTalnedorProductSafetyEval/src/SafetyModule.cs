/*
 * Top-level navigation module for safety evaluation, built in Plugin.OnConfigured and wrapped by
 * SafetyModuleAdapter. It keeps its dependencies only to pass them to its one sub-module,
 * SafetyMainModule, which does the actual showing and hiding. The module itself is always visible
 * and does nothing on change or hide.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin
{
  internal class SafetyModule : GeneralPluginModule
  {
    private readonly ISafetyEvaluationExplorer _explorer;

    private readonly ViewModelFactory _factory;

    private readonly ILocalization _localization;
    private readonly INavigationService _navigationService;
    private readonly IPluginPopupService _pluginPopupService;


    public SafetyModule(ILocalization localization, ViewModelFactory factory, ISafetyEvaluationExplorer explorer, IPluginPopupService pluginPopupService, INavigationService navigationService)
    {
      _localization = localization;
      _factory = factory;
      _explorer = explorer;
      _pluginPopupService = pluginPopupService;
      _navigationService = navigationService;
    }

    /// <summary>
    /// Loads the embedded SVG again on every read of the property.
    /// </summary>
    public override object Icon => ImageLoader.EmbeddedSvg("se_navigation_b24.svg", IconSize.Medium);

    /// <summary>
    /// The iterator builds a new SafetyMainModule on each enumeration, all sharing this module's
    /// explorer, factory and services.
    /// </summary>
    public override IEnumerable<PluginSubModule> SubModules
    {
      get
      {
        yield return new SafetyMainModule(_localization, _factory,_explorer,_pluginPopupService,_navigationService);
      }
    }

    public override string GetTitle(CultureInfo culture)
    {
      // Same title key as the sub-module, so the module and its one entry share a title.
      return _localization.GetText("SafetyEvaluation.Navigation.Title");
    }

    public override bool IsVisible(IReadOnlyGraph graph)
    {
      return true;
    }

    /// <summary>
    /// Empty; graph changes are not handled at this level.
    /// </summary>
    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    /// <summary>
    /// Empty; the sub-module's OnHide restores the explorer's change tracking.
    /// </summary>
    public override void OnHide(INotifyPropertyChanged viewModel)
    {
    }
  }
}
