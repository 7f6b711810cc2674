// The solution graph's app component: the change-tracking transactions (one undo step each), the rule engine run over
// a command's facts and the hand-over of its results, and the hardware-configuration import and export (IHwConfig).
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Rules;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Rule;
using Cyravex.SelectionTool.Platform.HwConfig.Export;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Cyravex.State;
using Cyravex.Transaction;
using Microsoft.AspNetCore.Http;

namespace Cyravex.SelectionTool.Program.Solution;

/// <summary>
/// Runs the business commands' transactions on the solution graph, fires the rules of the shared engine for their facts
/// and passes the results to the violation receiver. The hardware-configuration jobs go to <see cref="IHwConfig"/>.
/// </summary>
public class SolutionGraphAppComponent : ISolutionGraphAppComponent, IHwConfigService
{
    private readonly ISolutionGraph _graph;
    private readonly IRulesEngine _rulesEngine;
    private readonly IRulesEngineFactory _rulesEngineFactory;
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IViolationReceiver _violationReceiver;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly TransactionHandler _transactionHandler;
    private readonly IHwConfig _hwConfig;
    private bool _globalsAdded;

    public SolutionGraphAppComponent(ISolutionGraph graph, IRulesEngine rulesEngine, IViolationReceiver violationReceiver,
        IChangeTrackingService changeTracking, IUndoRedoService undoRedoService, IHwConfig hwConfig, IProductService productService,
        IStateMachineClientBusiness stateMachineClientBusiness, ITextAppComponent textAppComponent, IDialogService dialogService,
        IStateMachineClientApplication stateMachineClientApplication, ILocaleAppComponent localeAppComponent,
        IStatisticsService statisticsService, IMessenger messenger, IRulesEngineFactory rulesEngineFactory,
        IHwConfigImportService hwConfigImportService, IAppAssemblyService appAssemblyService, IHwConfigExportService hwConfigExportService,
        IRuleViolationsInformationService ruleViolationsInformationService, IHwConfigParseService hwConfigParseService,
        IAppComponent appComponent)
    {
        _graph = graph;
        _rulesEngine = rulesEngine;
        _rulesEngineFactory = rulesEngineFactory;
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _violationReceiver = violationReceiver;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _hwConfig = hwConfig;
        // The violation state before each transaction travels with its undo step.
        _transactionHandler = new TransactionHandler(undoRedoService, changeTracking.Manager, graph, violationReceiver as IStateSerializable);
        hwConfig.Initialize(graph, productService, rulesEngine, stateMachineClientBusiness, textAppComponent, dialogService,
            stateMachineClientApplication, localeAppComponent, statisticsService, messenger, changeTracking, this, rulesEngineFactory,
            hwConfigImportService, appAssemblyService, hwConfigExportService, ruleViolationsInformationService, hwConfigParseService,
            appComponent);

        // A change of the business state (selection, new solution) forgets the device picked for an export.
        stateMachineClientBusiness.Subscribe<IState>(_ => hwConfig.OnBusinessStateChanged());

        Init();
    }

    public void Init()
    {
        // The shared engine gets the services its rules read as globals once, the same set the factory gives an engine
        // of its own (a factory engine built with an empty rules manager holds no rules).
        if (!_globalsAdded)
        {
            var configured = _rulesEngineFactory.Construct(_graph, _productService, _localeAppComponent, rulesManager: new RulesManager());
            foreach (var global in configured.Globals.Where(global => global != null))
            {
                _rulesEngine.AddGlobal(global);
            }

            _globalsAdded = true;
        }

        _rulesEngine.RetractAll();
        _transactionHandler.Clear();
    }

    public void OpenTransaction(string transactionContext)
    {
        _transactionHandler.Begin(transactionContext);
    }

    public void CloseTransaction()
    {
        _transactionHandler.Commit();
        _transactionHandler.OnTransactionCompleted();
    }

    public void CloseTransaction(TransactionContext context)
    {
        _transactionHandler.Commit(context);
        _transactionHandler.OnTransactionCompleted();
    }

    public void RollbackTransaction()
    {
        _transactionHandler.Rollback();
    }

    public bool TryFireAllRules(params object[] facts)
    {
        try
        {
            // The engine evaluates the command's facts only; those of an earlier command are retracted first.
            _rulesEngine.RetractAll();
            _rulesEngine.Assert(facts ?? Array.Empty<object>());
            _rulesEngine.FireAllRules();
            return true;
        }
        catch (Exception exception)
        {
            GLog.Error(this, exception);
            return false;
        }
    }

    public void SendRuleConstraintViolations(bool unhandleErrors, params IIdentifiable<string>[] facts)
    {
        var violations = _rulesEngine.ConstraintViolations.ToList();
        if (unhandleErrors)
        {
            // Imports and replacements report their errors without the popup a user's own change opens.
            foreach (var violation in violations)
            {
                violation.UnHandled = true;
            }
        }

        _violationReceiver.UpdateRuleConstraintViolations(facts ?? Array.Empty<IIdentifiable<string>>(), violations, _rulesEngine.Conformities.ToList());
    }

    public void ResetToClearedBusinessState()
    {
        IIdentifiable<string>[] facts = _graph.GetAllProjectsInGraph().Cast<Identifiable>().Concat(_graph.GetDevices()).ToArray();
        if (!TryFireAllRules(facts.Cast<object>().ToArray()))
        {
            GLog.Error("FireAllRules failed");
        }

        SendRuleConstraintViolations(false, facts);
        _stateMachineClientBusiness.ClearSelection();
    }

    public bool OnHwConfigImportCanExecute()
    {
        return _hwConfig.OnHwConfigImportCanExecute();
    }

    public HwConfigImportResult OnHwConfigImportExecute(IFormFile file, Dictionary<string, string> invalidMlfbsWithSubstitues)
    {
        return _hwConfig.Import(file, invalidMlfbsWithSubstitues);
    }

    public bool OnHwConfigExportCanExecute(Identifiable identifiable)
    {
        return _hwConfig.OnHwConfigExportCanExecute(identifiable);
    }

    public HwConfigExportResult Export(Identifiable identifiable)
    {
        return _hwConfig.Export(identifiable);
    }

    public void Dispose()
    {
        // The engine is shared; the component takes its facts back out of it.
        _rulesEngine.RetractAll();
        GC.SuppressFinalize(this);
    }
}
