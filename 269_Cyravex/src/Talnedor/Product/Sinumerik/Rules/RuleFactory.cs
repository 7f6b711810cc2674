/*
 * Supplies the rule engine with its investigators, rectifiers, enforcers and per-graph rules for
 * three controller families. The constructor builds one data provider per family through a
 * SinumerikDataProviderFactory, and these providers are shared by every rule adapter created
 * later. Each method is an iterator, so every enumeration creates fresh instances. Rules() creates
 * one WrapperFactory for the given graph, and every adapter from that enumeration shares it. Each
 * rule is paired with the adapter and provider of its family. The catalog filter investigator list
 * is empty.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Enforcers;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Investigators;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Rectifiers;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

public class RuleFactory : IRuleFactory
{
    /// <summary>
    /// Kept for the rectifier and the wrapper factory, which both take the product service
    /// directly.
    /// </summary>
    private readonly IProductService _productService;
    private readonly ISinumerikOneDataProvider _sinumerikOneDataProvider;
    private readonly ISinumerik828DDataProvider _sinumerik828DDataProvider;
    private readonly ISinumerik808DataProvider _sinumerik808DataProvider;
    
    public RuleFactory(IProductService productService, IMotionControlAccessorProvider motionControlAccessorProvider)
    {
        _productService = productService;

        // The factory receives a freshly created LocalizationService; it is used only to build the
        // three providers and is not kept.
        var sinumerikDataProviderFactory = new SinumerikDataProviderFactory(productService, motionControlAccessorProvider, new LocalizationService());
        _sinumerikOneDataProvider = sinumerikDataProviderFactory.CreateSinumerikOneDataProvider();
        _sinumerik828DDataProvider = sinumerikDataProviderFactory.CreateSinumerik828DDataProvider();
        _sinumerik808DataProvider = sinumerikDataProviderFactory.CreateSinumerik808DataProvider();
    }

    /// <summary>
    /// Yielded lazily, so consumers that enumerate twice get two separate sets of investigator
    /// objects.
    /// </summary>
    public IEnumerable<IInvestigator> Investigators()
    {
        yield return new MaximumExceededInvestigator();
        yield return new BasicScopeExceededInvestigator();
        yield return new PrerequisitesNotFulfilledInvestigator();
        yield return new IntegratedSafetyAxisInvestigator();
        yield return new PriceReductionByMultiAxesInvestigator();
        yield return new PriceReductionBySafetyIntegratedMultiAxesPackageInvestigator();
    }
    
    public IEnumerable<IInvestigatorCatalogFilter> CatalogFilterInvestigators()
    {
        // Produces an empty sequence, so no catalog filtering is contributed.
        yield break;
    }

    /// <summary>
    /// The two price-reduction rectifiers come out in the opposite order from their investigators:
    /// the safety-integrated package rectifier precedes the multi-axes one.
    /// </summary>
    public IEnumerable<IRectifier> Rectifiers()
    {
        yield return new BasicScopeExceededRectifier();
        // This is the only rectifier given a constructor dependency, the product service.
        yield return new PrerequisitesNotFulfilledRectifier(_productService);
        yield return new IntegratedSafetyAxisRectifier();
        yield return new PriceReductionBySafetyIntegratedMultiAxesPackageRectifier();
        yield return new PriceReductionByMultiAxesRectifier();
    }

    public IEnumerable<IEnforcer> Enforcers()
    {
        yield return new DefaultAccessoryEnforcer();
        yield return new ValidSoftwareEnforcer();
    }

    /// <summary>
    /// A new WrapperFactory is bound to the passed graph on each call. Rule objects are created per
    /// yield, so a rule type used for both One and 828D exists as two independent instances.
    /// </summary>
    public IEnumerable<IRule> Rules(ISolutionGraph graph)
    {
        var wrapperFactory = new WrapperFactory(graph, _productService);
        
        // Sinumerik One
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new MaximumForModeGroupsExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new BasicScopeForModeGroupsExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new MaximumForMachiningChannelsExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new BasicScopeForMachiningChannelsExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new MaximumForAllAxesAndSpindlesExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new BasicScopeForNcAxesAndSpindlesExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new PrerequisitesNotFulfilledRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new DefaultAccessoriesOneRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new ValidSoftwareRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new MotionControlCreditsExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new CncRamExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new PlcRamExceededRule(), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new PriceReductionByMultiAxesRule(), _sinumerikOneDataProvider);
        // This rule receives the Sinumerik One provider directly as well as through its adapter.
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new IntegratedSafetyAxisRule(_sinumerikOneDataProvider), _sinumerikOneDataProvider);
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new PriceReductionBySafetyIntegratedMultipleAxesPackageRule(), _sinumerikOneDataProvider);
        // The Sinumerik One set carries both MaximumForAllAxesAndSpindlesExceededRule and
        // MaximumForNcAxesSpindlesExceededRule.
        yield return new SinumerikOneRuleAdapter(wrapperFactory, new MaximumForNcAxesSpindlesExceededRule(), _sinumerikOneDataProvider);

        // Sinumerik 828D
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new MaximumForModeGroupsExceededRule(), _sinumerik828DDataProvider);
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new BasicScopeForModeGroupsExceededRule(), _sinumerik828DDataProvider);
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new MaximumForMachiningChannelsExceededRule(), _sinumerik828DDataProvider);
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new BasicScopeForMachiningChannelsExceededRule(), _sinumerik828DDataProvider);
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new MaximumForNcAxesSpindlesExceededRule(), _sinumerik828DDataProvider);
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new BasicScopeForNcAxesAndSpindlesExceededRule(), _sinumerik828DDataProvider);
        // Handling-channel limit rules appear in the 828D set alone; the One set has no
        // counterpart.
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new MaximumForHandlingChannelsExceededRule(), _sinumerik828DDataProvider);
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new BasicScopeForHandlingChannelsExceededRule(), _sinumerik828DDataProvider);
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new PrerequisitesNotFulfilledRule(), _sinumerik828DDataProvider);
        // The 828D set has no valid-software, credits, RAM or price-reduction rules, and the 808D
        // Advanced set that follows consists of one axes-maximum rule.
        yield return new Sinumerik828DRuleAdapter(wrapperFactory, new DefaultAccessories828DRule(), _sinumerik828DDataProvider);
        
        // Sinumerik 808dAdvanced
        yield return new Sinumerik808DAdvancedRuleAdapter(wrapperFactory, new MaximumForAxesExceededRule(), _sinumerik808DataProvider);
    }   
}
