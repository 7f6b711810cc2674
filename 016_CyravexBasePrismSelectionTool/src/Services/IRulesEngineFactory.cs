/*
 * Builds a rules engine over a solution graph. The graph is the only required argument; every
 * service after it is optional and defaults to null. Optional parameter defaults are compiled into
 * each call site. If defaults change or new parameters are added, callers pick up the change only
 * after they are recompiled.
 */
namespace Cyravex.Base.Prism.SelectionTool.Services
{
    using System.Collections.Generic;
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
    using Cyravex.Shared.FeatureFlag;
    using Cyravex.Text;

    /// <summary>
    /// A single factory method, so callers usually pass only the services they have by naming those
    /// arguments.
    /// </summary>
    public interface IRulesEngineFactory
    {
        /// <summary>
        /// The explicit public modifier is allowed on interface members since C# 8 and matches
        /// their default accessibility. Positional arguments must follow this order. Two parameters
        /// share the IInternalMainCircuitEnvironment type, so the compiler will not catch them
        /// being swapped; named arguments avoid that.
        /// </summary>
        public IRulesEngine Construct(ISolutionGraph solutionGraph,
                                      IProductService? productService = null,
                                      ILocaleAppComponent? localeAppComponent = null,
                                      ITextProvider<string>? textProvider = null,
                                      IChangeTrackingService? changeTrackingService = null,
                                      INonPersistentProductService? nonPersistentProductService = null,
                                      ISoftwareForHardwareUpdater? softwareForHardwareUpdater = null,
                                      IGroupService? groupService = null,
                                      List<IDc24VoltCalculator>? dc24VoltCalculators = null,
                                      ICalculationServiceLocator? calculationServiceLocator = null,
                                      ITransactionNotificationService? transactionNotificationService = null,
                                      IConfiguration? configuration = null,
                                      IEquipmentIdentifierService? equipmentIdentifierService = null,
                                      IInternalMainCircuitEnvironment? internalMainCircuitEnvironment = null,
                                      IInternalMainCircuitEnvironment? internalMainCircuitEnvironment2 = null,
                                      IMotionControlAccessorProvider? motionControlAccessorProvider = null,
                                      INetworkDevicePlacementService? networkDevicePlacementService = null,
                                      IFeatureService? featureService = null,
                                      IProductDefinitionGraphService? graphService = null,
                                      IRulesManager? rulesManager = null);
    }
}
