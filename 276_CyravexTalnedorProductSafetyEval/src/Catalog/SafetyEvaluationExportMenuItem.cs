/*
 * Adds a main-menu command that exports the safety evaluation exchange file through the explorer.
 * If the explorer's root has at least one area, the command runs the explorer's export. When that
 * returns true, it records usage event 121 tagged with the toolbar-menu location. With no areas,
 * it shows an OK-only message box instead and exports nothing.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;

internal class SafetyEvaluationExportMenuItem : MenuItem
{
    private readonly ILocalization _localization;
    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly IPluginPopupService _popupService;
    private readonly IStatistics _statisticsService;

    public SafetyEvaluationExportMenuItem(
        ILocalization localization,
        ISafetyEvaluationExplorer explorer,
        IPluginPopupService popupService,
        IStatistics statisticsService)
    {
        _localization = localization;
        _explorer = explorer;
        _popupService = popupService;
        _statisticsService = statisticsService;
    }

    public override string AutomationId => "MainMenuItem_Export_SafetyEvaluationExchangeFile";

    /// <summary>
    /// Each read of the property creates a new DelegateCommand bound to the export method.
    /// </summary>
    public override ICommand Command => new DelegateCommand(ExportSafetyEvaluationExchangeFile);

    private void ExportSafetyEvaluationExchangeFile()
    {
        // Export is tried only when at least one area exists. Otherwise control skips this block
        // and falls through to the message box.
        if (_explorer.Root.Areas.Any())
        {
            // The statistic is recorded only when the export call reports true. A false result
            // returns quietly, with no message.
            if (_explorer.ShowSafexpertExport())
            {
                var additionalData = new Dictionary<string, string> { { "Location", "Toolbar menu" } };
                _statisticsService.Record(Plugin.PluginGuid, 121, additionalData);
            }
            return;
        }

        var definition = new MessageBoxDefinition
        {
            FooterButtons = MessageBoxFooterButtons.Ok,
            Message = "SafetyEvaluation.ExchangeFileExport.Message"
        };
        _popupService.ShowMessageBox(definition);
    }

    public override string GetTitle(CultureInfo culture)
    {
        return _localization.GetText("SafetyEvaluation.ExchangeFileExport.MenuItemTitle");
    }
}
