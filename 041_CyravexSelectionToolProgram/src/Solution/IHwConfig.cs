/*
 * Contract for hardware configuration export and import used by the selection tool. Export turns
 * an identifiable into an export result, and Import reads an uploaded ASP.NET Core form file
 * together with a string-to-string map named after invalid order numbers and their substitutes.
 * Collaborators are supplied through Initialize rather than a constructor. OnBusinessStateChanged
 * is a notification hook, and the two can-execute members gate the commands: export per
 * identifiable, import without arguments.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Platform.HwConfig.Export;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Microsoft.AspNetCore.Http;
using Cyravex.Base.Prism.SelectionTool.AppComponent;

namespace Cyravex.SelectionTool.Program.Solution;

public interface IHwConfig
{
    HwConfigExportResult Export(Identifiable identifiable);
    /// <summary>
    /// The map has the same shape as the old-to-new order number relations used when repairing
    /// imported XML.
    /// </summary>
    HwConfigImportResult Import(IFormFile file, Dictionary<string, string> invalidMlfbsWithSubstitutes);
    /// <summary>
    /// Takes nineteen services, covering the graph, rules, state machines, dialogs, texts,
    /// statistics, messaging and the dedicated import, export and parse services.
    /// </summary>
    void Initialize(ISolutionGraph graph, IProductService productService, IRulesEngine rulesEngine, IStateMachineClientBusiness stateMachineClientBusiness, ITextAppComponent textAppComponent, IDialogService dialogService, IStateMachineClientApplication stateMachineClientApplication, ILocaleAppComponent localeAppComponent, IStatisticsService statisticsService, IMessenger messenger, IChangeTrackingService changeTracking, ISolutionGraphAppComponent solutionGraphAppComponent, IRulesEngineFactory rulesEngineFactory, IHwConfigImportService hwConfigImportService, IAppAssemblyService appAssemblyService, IHwConfigExportService hwConfigExportService, IRuleViolationsInformationService ruleViolationsInformationService, IHwConfigParseService hwConfigParseService, IAppComponent appComponent);
    void OnBusinessStateChanged();
    bool OnHwConfigImportCanExecute();
    bool OnHwConfigExportCanExecute(Identifiable identifiable);
}
