/*
 * Abstract base for hardware-configuration import and export, with `Export` and `Import` left to
 * subclasses. `Initialize` must run before anything else, because every dependency field starts as
 * a `null!` placeholder and is only assigned there. It builds one `HwConfigCore` from most of the
 * dependencies and keeps a subset in protected fields for subclasses. The business-state
 * notification and the two can-execute checks simply forward to that core.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Platform.HwConfig.Export;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Microsoft.AspNetCore.Http;

namespace Cyravex.SelectionTool.Program.Solution
{
    public abstract class HwConfigBase : IHwConfig
    {
        /// <summary>
        /// Assigned only in `Initialize`; calling `OnBusinessStateChanged` or either can-execute
        /// method before that dereferences null and throws `NullReferenceException`.
        /// </summary>
        protected HwConfigCore HwConfigCore = null!;
        protected IDialogService DialogService = null!;
        protected ITextAppComponent TextAppComponent = null!;
        protected IProductService ProductService = null!;
        protected IMessenger Messenger = null!;
        protected ILocaleAppComponent LocaleAppComponent = null!;
        protected IHwConfigImportService HwConfigImportService = null!;
        protected IStateMachineClientApplication StateMachineClientApplication = null!;
        protected IHwConfigParseService HwConfigParseService = null!;
        protected IAppComponent AppComponent = null!;
        /// <summary>
        /// These protected fields are what subclasses see: they are copies of `Initialize`
        /// arguments, separate from the ones handed to `HwConfigCore`.
        /// </summary>
        protected ISolutionGraph SolutionGraph = null!;

        public abstract HwConfigExportResult Export(
            Identifiable identifiable);
        /// <summary>
        /// In `HwConfigCloud`, a non-empty `invalidMlfbsWithSubstitutes` is converted to object
        /// values and passed to `HwConfigImportHelper.ReplaceMlbs` before the import runs.
        /// </summary>
        public abstract HwConfigImportResult Import(
            IFormFile file,
            Dictionary<string, string> invalidMlfbsWithSubstitutes);

        /// <summary>
        /// Some parameters, such as `rulesEngine`, `statisticsService` and `changeTracking`, go
        /// only into `HwConfigCore`. Others, `hwConfigParseService` and `appComponent`, are only
        /// stored here and never reach the core.
        /// </summary>
        public void Initialize(ISolutionGraph graph, IProductService productService, Cyravex.Rule.IRulesEngine rulesEngine,
            IStateMachineClientBusiness stateMachineClientBusiness, ITextAppComponent textAppComponent, IDialogService dialogService,
            IStateMachineClientApplication stateMachineClientApplication, ILocaleAppComponent localeAppComponent,
            IStatisticsService statisticsService, IMessenger messenger, IChangeTrackingService changeTracking, ISolutionGraphAppComponent solutionGraphAppComponent,
            IRulesEngineFactory rulesEngineFactory, IHwConfigImportService hwConfigImportService,
            IAppAssemblyService appAssemblyService, IHwConfigExportService hwConfigExportService,
            IRuleViolationsInformationService ruleViolationsInformationService,
            IHwConfigParseService hwConfigParseService, IAppComponent appComponent)
        {
            // The core receives seventeen of the dependencies positionally, so their order must
            // match `HwConfigCore`'s constructor exactly.
            HwConfigCore = new HwConfigCore(graph, productService, rulesEngine, stateMachineClientBusiness, textAppComponent, dialogService,
                stateMachineClientApplication, localeAppComponent, statisticsService, messenger, changeTracking, solutionGraphAppComponent, rulesEngineFactory,
                hwConfigImportService, appAssemblyService, hwConfigExportService, ruleViolationsInformationService);
            // Storing after the core is built has no dependency on order; these assignments only
            // expose the same instances to subclasses.
            DialogService = dialogService;
            TextAppComponent = textAppComponent;
            ProductService = productService;
            Messenger = messenger;
            LocaleAppComponent = localeAppComponent;
            HwConfigImportService = hwConfigImportService;
            StateMachineClientApplication = stateMachineClientApplication;
            HwConfigParseService = hwConfigParseService;
            AppComponent = appComponent;
            SolutionGraph = graph;
        }

        public void OnBusinessStateChanged()
        {
            HwConfigCore.OnBusinessStateChanged();
        }

        /// <summary>
        /// Both can-execute checks leave the decision entirely to the core, so subclasses cannot
        /// change them.
        /// </summary>
        public bool OnHwConfigImportCanExecute()
        {
            return HwConfigCore.OnHwConfigImportCanExecute();
        }

        public bool OnHwConfigExportCanExecute(Identifiable identifiable)
        {
            return HwConfigCore.OnHwConfigExportCanExecute(identifiable);
        }
    }
}
