/*
 * Acts as the gate for the safety evaluation screen. OnShow asks the user to accept the
 * disclaimer; if they decline, it navigates back to the project and returns no view model. If they
 * accept, it turns off the explorer's auto-remove change tracking and returns a new
 * SafetyMainViewModel. OnHide turns tracking back on and resets the view model, so tracking is off
 * only while the screen is shown.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin
{
  internal class SafetyMainModule : PluginSubModule
  {
    private readonly ISafetyEvaluationExplorer _explorer;

    private readonly ViewModelFactory _factory;

    private readonly ILocalization _localization;
    private readonly INavigationService _navigationService;
    private readonly IPluginPopupService _pluginPopupService;


    public SafetyMainModule(ILocalization localization, ViewModelFactory factory, ISafetyEvaluationExplorer explorer, IPluginPopupService pluginPopupService, INavigationService navigationService)
    {
      _localization = localization;
      _factory = factory;
      _explorer = explorer;
      _pluginPopupService = pluginPopupService;
      _navigationService = navigationService;
    }

    public override string GetTitle(CultureInfo culture)
    {
      // The culture argument is ignored; the title comes from the shared localization object.
      return _localization.GetText("SafetyEvaluation.Navigation.Title");
    }

    public override bool IsVisible(IReadOnlyGraph graph)
    {
      // Always visible, whatever the graph holds.
      return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    /// <summary>
    /// Restores the tracking that OnShow disabled; the reset is skipped when the view model is not
    /// a SafetyMainViewModel, such as the null that OnShow returns when the user declines.
    /// </summary>
    public override void OnHide(INotifyPropertyChanged viewModel)
    {
      _explorer.TrackAutoRemoveChanges = true;
      (viewModel as SafetyMainViewModel)?.Reset();
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyGraph graph)
    {
      // Uses ProgramText instead of the injected localization, but with the same keys that
      // Plugin.GetDisclaimers lists.
      var disclaimerTitle = new ProgramText("SafetyEvaluation.Disclaimer.Text.Title").Text;
      var disclaimerText = new ProgramText("SafetyEvaluation.Disclaimer.Text").Text;
      // The popup service receives the key and lifetime and decides from them whether to ask the
      // user again.
      var disclaimerAccepted = _pluginPopupService.AskUserForDisclaimerAcceptance(disclaimerTitle, disclaimerText, "SafetyEvaluationDisclaimer", AcceptanceLifetime.UntilNextStart);

      if (!disclaimerAccepted)
      {
        // If the user declines, the view goes to the project node and no view model is returned.
        _navigationService.Navigate(graph.GetProject());
        return null;
      }


      // Tracking stays off until OnHide turns it back on.
      _explorer.TrackAutoRemoveChanges = false;
      return new SafetyMainViewModel(_factory, _explorer);
    }
  }
}
