/*
 * Adds a main-menu command that imports a safety evaluation exchange file through the explorer. If
 * the explorer's import returns true, the command records usage event 120 with the toolbar-menu
 * location. It then navigates to the first submodule of the safety module. On false, nothing is
 * recorded and no navigation happens.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;

public class SafetyEvaluationImportMenuItem : MenuItem
{
    private readonly ILocalization _localization;
    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly INavigationService _servicesNavigationService;
    private readonly GeneralPluginModule _safetyModule;
    private readonly IStatistics _statisticsService;

    /// <summary>
    /// The constructor is internal on a public class, so only code in this assembly can create the
    /// item.
    /// </summary>
    internal SafetyEvaluationImportMenuItem(
        ILocalization localization,
        ISafetyEvaluationExplorer explorer,
        INavigationService servicesNavigationService,
        GeneralPluginModule safetyModule,
        IStatistics statisticsService)
    {
        _localization = localization;
        _explorer = explorer;
        _servicesNavigationService = servicesNavigationService;
        _safetyModule = safetyModule;
        _statisticsService = statisticsService;
    }

    public override string AutomationId => "MainMenuItem_Import_SafetyEvaluationExchangeFile";

    public override ICommand Command => new DelegateCommand(OpenSafetyEvaluationExchangeFile);

    private void OpenSafetyEvaluationExchangeFile()
    {
        var showExport = _explorer.ShowSafexpertImport();
        if (showExport)
        {
            var additionalData = new Dictionary<string, string> { { "Location", "Toolbar menu" } };
            _statisticsService.Record(Plugin.PluginGuid, 120, additionalData);
            // Navigation comes after the statistic is recorded. First() throws if the safety
            // module has no submodules.
            _servicesNavigationService.Navigate(_safetyModule.SubModules.First());
        }
    }

    public override string GetTitle(CultureInfo culture)
    {
        return _localization.GetText("SafetyEvaluation.ExchangeFileImport.MenuItemTitle");
    }
}
