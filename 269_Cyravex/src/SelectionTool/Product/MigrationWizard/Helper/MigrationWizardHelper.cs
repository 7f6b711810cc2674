/*
 * Builds the rules engine that the migration wizard runs and reads shared objects back out of it.
 * GetRulesEngine registers the passed services, culture and InfoManager as engine globals,
 * together with calculators, configuration and an identifier service resolved through
 * ServiceLocator. It also asserts a MigratedSolutionGraphFact before returning. GetInfoManager is
 * an extension that searches those globals for the InfoManager again.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Helper;

public static class MigrationWizardHelper
{
  public static void CleanProperties()
  {

  }

  public static InfoManager GetInfoManager(this RulesEngine migrationEngine)
  {
    // A null engine fails here with ArgumentNullException before its globals are read.
    ArgumentNullException.ThrowIfNull(migrationEngine, nameof(migrationEngine));

    // Takes the first global that is an InfoManager, so if several were added, only the earliest
    // is found.
    object infoManager = migrationEngine.Globals.FirstOrDefault(global => global is InfoManager);
    if (infoManager == null)
    {
      // No InfoManager among the globals is treated as a wizard error, not returned as null.
      throw new MigrationWizardException("info manager is null");
    }

    // The cast cannot yield null here, because the found object already passed the InfoManager
    // type test.
    return infoManager as InfoManager;
  }

  /// <summary>
  /// Static, settable delegate shared by every caller in the process; it stays null until some code
  /// assigns it.
  /// </summary>
  public static Func<object, string> GetNextLocalizedMigrationAreaName { get; set; }

  public static RulesEngine GetRulesEngine(IProductService         productService,
                                           ISolutionGraph          solutionGraph,
                                           ILocaleAppComponent     localeAppComponent,
                                           ICalculationServiceLocator calculationServiceLocator,
                                           ITextAppComponent       textAppComponent,
                                           InfoManager             infoManager,
                                           IProductApplicationService productApplicationService, 
                                           IDeviceFactoryService deviceFactoryService)
  {
    RulesEngine migrationEngine = new();
    migrationEngine.AddGlobal(productService);
    migrationEngine.AddGlobal(solutionGraph);
    migrationEngine.AddGlobal(infoManager);
    migrationEngine.AddGlobal(calculationServiceLocator);
    migrationEngine.AddGlobal(textAppComponent);
    // Registers the culture value read at build time, not the locale component, so rules keep this
    // culture even if the current culture changes later.
    migrationEngine.AddGlobal(localeAppComponent.CurrentCulture);
    migrationEngine.AddGlobal(productApplicationService);
    migrationEngine.AddGlobal(deviceFactoryService);

    // A fresh MigratedSolutionGraphFact is the engine's starting fact.
    migrationEngine.Assert(new MigratedSolutionGraphFact());
    // Resolved through the global ServiceLocator, so ServiceLocator.Current must be set before
    // this runs. ToList fixes the calculator set once for the engine's lifetime.
    migrationEngine.AddGlobal(ServiceLocator.Current.GetInstance<IDc24VoltCalculatorRepository>().GetCalculators().ToList());
    migrationEngine.AddGlobal(ServiceLocator.Current.GetInstance<IConfiguration>());
    migrationEngine.AddGlobal(ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());
    
    return migrationEngine;
  }
}
