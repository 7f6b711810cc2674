/*
 * Supplies the CPU assistant's rule engine with its enforcers, investigators, rectifiers and
 * rules. Each set is a lazy iterator that builds fresh objects every time it is enumerated. Rules
 * depend on the solution graph: one WrapperFactory combines the graph with the injected services,
 * and every rule is wrapped in a RuleAdapter that uses it. Rectifiers each declare a MessageId and
 * change the attached device when asked to correct it.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Enforcers;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Investigators;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rectifiers;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2;

public class RuleFactory : IRuleFactory
{
    /// <summary>
    /// These four services are held only to be passed on, either to the memory card rectifiers or
    /// to the WrapperFactory and SolutionAdapter built in Rules.
    /// </summary>
    private readonly IProductService _productService;
    private readonly IMotionControlService _motionControlHelper;
    private readonly ICalculationServiceLocator _calculationServiceLocator;
    private readonly IDeviceFactoryService _deviceFactoryService;

    public RuleFactory(IProductService productService, IMotionControlService motionControlHelper, ICalculationServiceLocator calculationServiceLocator, IDeviceFactoryService deviceFactoryService)
    {
        _productService = productService;
        _motionControlHelper = motionControlHelper;
        _calculationServiceLocator = calculationServiceLocator;
        _deviceFactoryService = deviceFactoryService;
    }

    /// <summary>
    /// Because of yield return new, enumerating twice gives two sets of distinct instances.
    /// </summary>
    public IEnumerable<IEnforcer> Enforcers()
    {
        yield return new NoExtendedTechnologyInStandardDeviceEnforcer();
        yield return new CpuRequiresKinPlusSoftwareEnforcer();
        yield return new AddSimaticMotionInterpreterBasicEnforcer();
    }

    public IEnumerable<IInvestigator> Investigators()
    {
        yield return new NoStandardMemoryCardWithKinPlusInvestigator();
        yield return new NoKinPlusMemoryCardWithoutKinPlusTechnologyInvestigator();
        yield return new NoSafeKinematicDlInvestigator();
        yield return new SafeKinematicsDlInvestigator();
        yield return new HasMoreMotionInterpretersThanKinematicsInvestigator();
        yield return new IsCpuMotionInterpreterCapableInvestigator();
    }

    /// <summary>
    /// There are no catalog filter investigators, so this sequence is always empty.
    /// </summary>
    public IEnumerable<IInvestigatorCatalogFilter> CatalogFilterInvestigators()
    {
        yield break;
    }

    /// <summary>
    /// Only the two memory card rectifiers need the product service, which they use to look up
    /// replacement articles. The safe kinematics rectifiers take no arguments.
    /// </summary>
    public IEnumerable<IRectifier> Rectifiers()
    {
        yield return new PlugKinPlusMemoryCardRectifier(_productService);
        yield return new PlugStandardMemoryCardRectifier(_productService);
        yield return new AddSafeKinematicsDlRectifier();
        yield return new SetSafeKinematicsRectifier();
    }

    public IEnumerable<IRule> Rules(ISolutionGraph graph)
    {
        // The factory and the SolutionAdapter inside it are created once per enumeration of this
        // sequence and shared by every rule yielded during it.
        var factory = new WrapperFactory(graph, _productService, _motionControlHelper, new SelectionTool.Business.Rules.RulesPrototype.General.SolutionAdapter(graph, _productService, _calculationServiceLocator, _deviceFactoryService), _deviceFactoryService);
        yield return new RuleAdapter(factory, new CpuPluggedRule());
        yield return new RuleAdapter(factory, new CpuIsKinematicMoreThan4DCapableRule());
        yield return new RuleAdapter(factory, new KinPlusSoftwareConfiguredRule());
        yield return new RuleAdapter(factory, new HasMotionInterpreterBasicSoftwareAsAccessoryRule());
        yield return new RuleAdapter(factory, new CpuHasKinPlusMemoryCardRule());
        yield return new RuleAdapter(factory, new CpuHasStandardMemoryCardRule());
        yield return new RuleAdapter(factory, new CpuSafeKinematicsRule());
        yield return new RuleAdapter(factory, new HasMotionInterpretersRule());
        yield return new RuleAdapter(factory, new HasKinematicsRule());
        // The extended technology rules come last and reuse the same factory.
        foreach (var rule in ExtendedTechnologyInStandardDeviceRules(factory))
        {
            yield return rule;
        }
    }

    /// <summary>
    /// Yields the extended motion control rule, followed by one configured-object rule per extended
    /// technology type.
    /// </summary>
    private static IEnumerable<IRule> ExtendedTechnologyInStandardDeviceRules(WrapperFactory factory)
    {
        yield return new RuleAdapter(factory, new ExtendedMotionControlEnabledRule());
        // Each entry in ExtendedMcTechnologyTypes adds one rule, so a new type there needs no
        // change here.
        foreach (var mcTechnologyType in MotionControlTechnologyTypes.ExtendedMcTechnologyTypes)
        {
            yield return new RuleAdapter(factory, new ExtendedTechnologyObjectConfiguredRule(mcTechnologyType));
        }
    }
}
