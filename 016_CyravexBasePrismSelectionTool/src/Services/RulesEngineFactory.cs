/*
 * Builds a new rules engine for a solution graph. The graph and a fixed set of services are
 * registered as globals. Each service comes from the matching argument when it is given; otherwise
 * it is resolved from the service locator, except the feature service, which falls back to
 * FeatureFlags.Service. A rules manager then adds its rules to the engine. If no manager is
 * passed, a new one is created and loaded from the same configuration and product service used for
 * the globals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.Rules;
using Cyravex.Business.Configuration;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.ComponentModel;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class RulesEngineFactory : IRulesEngineFactory
{
    /// <inheritdoc cref="IRulesEngineFactory.Construct"/>
    public IRulesEngine Construct(ISolutionGraph                          solutionGraph,
                                  IProductService?                        productService                  = null,
                                  ILocaleAppComponent?                    localeAppComponent              = null,
                                  ITextProvider<string>?                  textProvider                    = null,
                                  IChangeTrackingService?                 changeTrackingService           = null,
                                  INonPersistentProductService?           nonPersistentProductService     = null,
                                  ISoftwareForHardwareUpdater?            softwareForHardwareUpdater      = null,
                                  IGroupService?                          groupService                    = null,
                                  List<IDc24VoltCalculator>?              dc24VoltCalculators             = null,
                                  ICalculationServiceLocator?             calculationServiceLocator       = null,
                                  ITransactionNotificationService?        transactionNotificationService  = null,
                                  IConfiguration?                         configuration                   = null,
                                  IEquipmentIdentifierService?            equipmentIdentifierService      = null,
                                  IInternalMainCircuitEnvironment?        internalMainCircuitEnvironment  = null,
                                  IInternalMainCircuitEnvironment?        internalMainCircuitEnvironment2 = null,
                                  IMotionControlAccessorProvider?         motionControlAccessorProvider   = null,
                                  INetworkDevicePlacementService?         networkDevicePlacementService   = null,
                                  IFeatureService?                        featureService = null,
                                  IProductDefinitionGraphService?         graphService   = null,
                                  IRulesManager?                                  rulesManager                    = null)
    {
        // The graph is the one argument with no fallback, so a null graph throws
        // ArgumentNullException before any service is resolved.
        ArgumentNullException.ThrowIfNull(solutionGraph);

        // Assigned back with ??= because the same product service is needed twice: once as a
        // global and once for the RulesLoader.
        productService ??= ServiceLocator.Current.GetInstance<IProductService>();

        // Every call creates a separate engine, so globals and rules are never shared between
        // engines built here.
        var rulesEngine = new RulesEngine();

        rulesEngine.AddGlobal(solutionGraph);
        rulesEngine.AddGlobal(networkDevicePlacementService ?? ServiceLocator.Current.GetInstance<INetworkDevicePlacementService>());
        rulesEngine.AddGlobal(productService);
        rulesEngine.AddGlobal(localeAppComponent ?? ServiceLocator.Current.GetInstance<ILocaleAppComponent>());
        rulesEngine.AddGlobal(textProvider ?? ServiceLocator.Current.GetInstance<ITextProvider<string>>());
        rulesEngine.AddGlobal(changeTrackingService ?? ServiceLocator.Current.GetInstance<IChangeTrackingService>());
        rulesEngine.AddGlobal(nonPersistentProductService ?? ServiceLocator.Current.GetInstance<INonPersistentProductService>());
        rulesEngine.AddGlobal(softwareForHardwareUpdater ?? ServiceLocator.Current.GetInstance<ISoftwareForHardwareUpdater>());
        rulesEngine.AddGlobal(groupService ?? ServiceLocator.Current.GetInstance<IGroupService>());
        // Without passed calculators, the repository's calculators are copied into a new List by
        // ToList, so the global is a List, matching the parameter type.
        rulesEngine.AddGlobal(dc24VoltCalculators ?? ServiceLocator.Current.GetInstance<IDc24VoltCalculatorRepository>().GetCalculators().ToList());
        rulesEngine.AddGlobal(calculationServiceLocator ?? ServiceLocator.Current.GetInstance<ICalculationServiceLocator>());
        rulesEngine.AddGlobal(transactionNotificationService ?? ServiceLocator.Current.GetInstance<ITransactionNotificationService>());
        // Unlike the neighboring lines, ??= keeps the resolved configuration in the parameter, so
        // the loader below gets this same instance.
        rulesEngine.AddGlobal(configuration ??= ServiceLocator.Current.GetInstance<IConfiguration>());
        rulesEngine.AddGlobal(equipmentIdentifierService ?? ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());
        // Both environment globals use the same interface; when both arguments are null, each is
        // filled by its own GetInstance call.
        rulesEngine.AddGlobal(internalMainCircuitEnvironment ?? ServiceLocator.Current.GetInstance<IInternalMainCircuitEnvironment>());
        rulesEngine.AddGlobal(internalMainCircuitEnvironment2 ?? ServiceLocator.Current.GetInstance<IInternalMainCircuitEnvironment>());
        rulesEngine.AddGlobal(motionControlAccessorProvider ?? ServiceLocator.Current.GetInstance<IMotionControlAccessorProvider>());
        // The feature fallback comes from the static FeatureFlags.Service, not from the service
        // locator.
        rulesEngine.AddGlobal(featureService ?? FeatureFlags.Service);
        rulesEngine.AddGlobal(graphService ?? ServiceLocator.Current.GetInstance<IProductDefinitionGraphService>());

        // A manager that is passed in is used as it is, and no RulesLoader is added to it; only a
        // newly created manager gets one.
        if (rulesManager is null)
        {
            rulesManager = new RulesManager();
            // The loader receives the same configuration instance resolved for the globals
            // above.
            rulesManager.Add(new RulesLoader(configuration, productService));
        }
        // Rules are added only after every global is registered.
        rulesManager.AddToRulesEngine(rulesEngine);

        return rulesEngine;
    }
}
