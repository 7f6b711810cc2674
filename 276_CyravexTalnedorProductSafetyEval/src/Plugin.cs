/*
 * Builds the safety evaluation feature's object graph once in OnConfigured and keeps the shared
 * pieces in fields: the VDMA collection, localization, explorer, report printer, view-model
 * factory and module adapter. The Get* methods then give those same instances to the host as
 * catalog entries, menu items, a disclaimer, the program module and an article data provider, so
 * they dereference fields that only OnConfigured assigns. RepairSolutionGraph creates a violation
 * updater that the next OnProjectedLoaded registers on the loaded explorer root, runs once and
 * then drops. GetText asks the plugin's localization first and falls back to the base lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.OldVersionMigration;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.OtherDevice;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Providers;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin
{
  public class Plugin : TstPlugin
  {
    /// <summary>
    /// Created with the plugin rather than in OnConfigured, so GetArticleDataProviders can return
    /// the same instance at any time; OnConfigured fills in its VdmaCollection later.
    /// </summary>
    private readonly ArticleDataProvider _articleDataProvider = new ArticleDataProvider();
    /// <summary>
    /// Static, so the identity is available without a plugin instance; Id returns this same value.
    /// </summary>
    public static Guid PluginGuid { get; } = new Guid("6E276CD9-7EF7-4D17-A65A-15CF6747B381");


    public override Guid Id => PluginGuid;

    /// <summary>
    /// Catalog position of the first VDMA entry; each further VDMA takes the next integer, so three
    /// VDMAs get 20, 21 and 22.
    /// </summary>
    private const int BasePosition = 20;

    private SafetyEvaluationExplorer _explorer;

    private ViewModelFactory _factory;

    private ILocalization _localization;

    private IReportPrinter _reportPrinter;

    private SafetyModuleAdapter _safetyModule;

    private VdmaCollection _vdmaCollection;

    private IVdmaLoader _vdmaLoader;

    private IBackendServiceContainer _backendServices;
    private IPlatformServiceContainer _platformServices;
    /// <summary>
    /// Only RepairSolutionGraph sets this, and OnProjectedLoaded uses it and clears it; it stays
    /// null when no repair happened.
    /// </summary>
    private IAutoChangesViolationUpdater _migrationAutoViolationsUpdater;

    /// <summary>
    /// The feature service is not consulted; the only registration is a singleton IPersistence.
    /// </summary>
    public override void Configure(IServiceCollection services, IFeatureService featureService)
    {
      services.AddSingleton<IPersistence, Persistence>();
    }

    /// <summary>
    /// As an iterator this runs only when the host enumerates it, so it reads the VDMA collection
    /// as it is at that moment: first the fixed safety evaluation entry, then one entry per VDMA.
    /// </summary>
    public override IEnumerable<PluginCatalogEntry> GetCatalogEntries()
    {
      yield return new SafetyEvaluationCatalogEntry(_platformServices.NavigationService, _localization, _safetyModule);

      int position = BasePosition;
      foreach (IVdma vdma in _vdmaCollection)
      {
        // Each VDMA gets its own new selector and model, built again on every enumeration.
        var vdmaSelector = new VdmaCatalogSelector(_localization, vdma, _backendServices.Resolver, _backendServices.NameService, _platformServices.NavigationService, _platformServices.PopupService,
          _backendServices.CultureProvider);
        var vdmaModel = new VdmaCatalogModel(_localization, vdma, _vdmaCollection, _backendServices.TranslatorFactory, _backendServices.FileExchange);
        yield return new VdmaCatalogEntry(vdmaModel, _platformServices.PopupService, position, vdmaSelector);
        ++position;
      }
    }

    public override IEnumerable<DisclaimerInfo> GetDisclaimers()
    {
      string disclaimerText = _localization.GetText("SafetyEvaluation.Disclaimer.Text");
      string disclaimerTitle = _localization.GetText("SafetyEvaluation.Disclaimer.Text.Title");
      // Uses the same text keys that SafetyMainModule shows in its acceptance prompt, so the
      // listed disclaimer matches the one the user is asked to accept.
      yield return new DisclaimerInfo(disclaimerTitle, disclaimerText, null, DisclaimerInfoType.License, int.MaxValue);
    }

    public override IEnumerable<Cyravex.Plugin.MenuItem> GetMainMenuImportItems()
    {
      // The import item gets the same loader and collection instances that OnConfigured wired
      // together.
      yield return new VdmaImportMenuItem(_backendServices.FileExchange, _platformServices.PopupService, _vdmaLoader, _localization, _vdmaCollection);
      yield return new SafetyEvaluationImportMenuItem(_localization, _explorer, _platformServices.NavigationService, _safetyModule, _backendServices.Statistics);
    }

    public override IEnumerable<Cyravex.Plugin.MenuItem> GetMainMenuExportItems()
    {
      yield return new SafetyEvaluationExportMenuItem(_localization, _explorer, _platformServices.PopupService, _backendServices.Statistics);
    }

    public override IEnumerable<PluginModule> GetProgramModules()
    {
      // The same adapter that OnConfigured registered with the explorer.
      yield return _safetyModule;
    }

    /// <summary>
    /// Order matters: the collection and localization come first because most later objects take
    /// them, the explorer must exist before the dialog services, printer and factory that receive
    /// it, and the module adapter comes last because it needs the factory and explorer.
    /// </summary>
    public override void OnConfigured(IResolver resolver, IBackendServiceContainer backendServices, IPlatformServiceContainer platformServices)
    {
      _platformServices = platformServices;
      _backendServices = backendServices;
      _vdmaLoader = new VdmaLoader();
      _vdmaCollection = new VdmaCollection(_vdmaLoader, _backendServices.FileExchange);
      // The article provider was created before this collection existed, so it gets it here.
      _articleDataProvider.VdmaCollection = _vdmaCollection;

      _localization = new Localization(_backendServices.TranslatorFactory, new ApplicationTextAdapter(resolver), backendServices.CultureProvider);

      SafetyAreaWizard safetyAreaWizard = new SafetyAreaWizard(_platformServices.PopupService);
      SafetyValuesService safetyValuesService = new SafetyValuesService(_vdmaCollection, backendServices.Graph);
      SafetyFunctionWizard safetyFunctionWizard = new SafetyFunctionWizard(_platformServices.PopupService, _backendServices.TranslatorFactory, safetyValuesService, _backendServices.CultureProvider);
      PluginSaver pluginSaver = new PluginSaver();
      ViolationsUpdater violationsUpdater = new ViolationsUpdater(_backendServices.StatusCalculationService);
      // Receives the same PluginSaver instance that is passed to the explorer below.
      var autoChangesViolationUpdater = new AutoChangesViolationUpdater(_backendServices.StatusCalculationService, pluginSaver);
      _explorer = new SafetyEvaluationExplorer(_backendServices.ChangeTracker, _backendServices.TransactionNotification, _backendServices.FileExchange, _backendServices.StorageContainer, _vdmaCollection,
        safetyAreaWizard, safetyFunctionWizard, pluginSaver, violationsUpdater, _platformServices.PopupService, _backendServices.TranslatorFactory, null, backendServices.Graph, autoChangesViolationUpdater);

      var selectionProvider = new SelectionProvider();

      var safetyValuesDialogService = new SafetyValuesDialogService(_explorer.VdmaCollection, _localization, _platformServices.PopupService, _backendServices.CultureProvider,
        _backendServices.TranslatorFactory, backendServices.Graph, safetyValuesService);

      var useCaseSelectionDialogService = new UseCaseSelectionDialogService(_localization, _backendServices.TranslatorFactory, _backendServices.FileExchange, _platformServices.PopupService);

      _reportPrinter = new ReportPrinter(_explorer, selectionProvider, _backendServices.TranslatorFactory, _backendServices.ApplicationSettings, _backendServices.CultureProvider, _platformServices.MessageViewer,
        backendServices.Reporting, backendServices.Graph, _localization);

      var failsafeAdapter = new FailsafeAdapter(resolver, backendServices.Graph);
      _factory = new ViewModelFactory(_backendServices.ChangeTracker, _explorer, _reportPrinter, selectionProvider, _localization, safetyValuesDialogService, failsafeAdapter,
        _backendServices.TranslatorFactory, useCaseSelectionDialogService, _platformServices.PopupService, _backendServices.Statistics, _backendServices.CultureProvider,
        _platformServices.MessageViewer, backendServices.Graph );

      _safetyModule = new SafetyModuleAdapter(new SafetyModule(_localization, _factory, _explorer, _platformServices.PopupService, _platformServices.NavigationService), backendServices);

      // The explorer and the module need each other, so the module is attached after both are
      // built.
      _explorer.RegisterModule(_safetyModule);


      var otherDevicePlugin = new OtherDevicePlugin(safetyValuesDialogService, _backendServices.CultureProvider, _backendServices.TranslatorFactory, _vdmaCollection);

      // The other-device plugin shares the safety values dialog service and the VDMA collection
      // with the rest of this graph.
      OtherDeviceAdapter.Register(resolver, backendServices, otherDevicePlugin);
    }

    /// <summary>
    /// Returns early if OnConfigured has not run; Root is read only after Load so the updater sees
    /// the loaded project, and clearing the field means each repair triggers exactly one update.
    /// </summary>
    public override void OnProjectedLoaded()
    {
      if (_explorer == null)
        return;
      _explorer.Load();
      _migrationAutoViolationsUpdater?.Register(_explorer.Root);
      _migrationAutoViolationsUpdater?.Update();
      _migrationAutoViolationsUpdater = null;
    }

    public override void RepairSolutionGraph(IGraph graph, Version sourceVersion, Version appVersion)
    {
      // A new updater with its own PluginSaver, kept in the field so that OnProjectedLoaded can
      // register and run it after loading.
      _migrationAutoViolationsUpdater = new AutoChangesViolationUpdater(_backendServices.StatusCalculationService, new PluginSaver());
      SafetyValuesMigrationHelper.RepairSolutionGraph(graph, sourceVersion, _vdmaCollection, _backendServices.TranslatorFactory.ForLocalGraph(graph), _migrationAutoViolationsUpdater, _safetyModule);
      // Runs after the migration helper with the same updater; skipped when the explorer was never
      // created.
      _explorer?.Repair(graph, _vdmaCollection, _migrationAutoViolationsUpdater, _safetyModule);
    }

    /// <summary>
    /// A localized result equal to textId counts as not found and falls back to the base lookup;
    /// for example, an untranslated "X" comes back as "X" and goes to base.GetText. Before
    /// OnConfigured, result stays textId, so the base lookup always answers.
    /// </summary>
    public override string GetText(string textId, CultureInfo culture)
    {
      var result = textId;
      if (_localization != null)
        result = _localization.GetTextForSafetyEvaluation(textId);
      return result == textId ? base.GetText(textId, culture) : result;
    }

    public override IEnumerable<PluginArticleDataProvider> GetArticleDataProviders()
    {
      yield return _articleDataProvider;
    }
  }
}
