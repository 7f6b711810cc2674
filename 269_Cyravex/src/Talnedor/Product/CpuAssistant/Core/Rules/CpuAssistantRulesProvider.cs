/*
 * Supplies the CPU assistant's rule groups: motion control auto rules for devices whose type
 * supports motion control, a safety reset rule for devices with failsafe active, and a final group
 * of checks that applies to every object. The product service and calculator factory passed in are
 * handed to the rules that need them. The helper and the motion control service are built here.
 * GetRulesGroups yields the three groups lazily in a fixed order, and each private method yields
 * its rules in the order listed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.Auto;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralInitial;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules;

public class CpuAssistantRulesProvider : BaseRulesProvider
{
    private readonly IProductService _productService;
    private readonly ICpuLoadCalculatorFactory _calculatorFactory;
    /// <summary>
    /// Built with its default analyzer rather than injected, so the device predicates below cannot
    /// be replaced from outside.
    /// </summary>
    private readonly CpuAssistantHelper _helper;
    private readonly MotionControlService _motionHelper;

    public CpuAssistantRulesProvider(IProductService productService, ICpuLoadCalculatorFactory calculatorFactory,
        IMotionControlAccessorProvider accessorProvider)
    {
        _productService = productService;
        _calculatorFactory = calculatorFactory;
        _helper = new CpuAssistantHelper();
       _motionHelper = new MotionControlService(accessorProvider);
    }

    public override IEnumerable<IRulesGroup> GetRulesGroups()
    {
        // This group is selected by device type, not by motion being enabled, and unlike the other
        // two it is given no name string.
        yield return CreateRulesGroup<Device>(device => _helper.SupportMotionControl(device), MotionControlRules(), null);
        // Only devices whose Failsafe property is truthy get the safe kinematics runtime reset.
        yield return CreateRulesGroup<Device>(device => _helper.IsFailsafeActive(device), GeneralInitialSafetyRules(), "Cyravex.SelectionTool.Business.Rules.GeneralInitial");
        // The predicate accepts any object, and the final rules are materialized into a list once
        // per call of GetRulesGroups.
        yield return CreateRulesGroup<object>(o => true, GeneralFinalRules().ToList(), "Cyravex.SelectionTool.Business.Rules.GeneralFinal");
    }

    private IEnumerable<IRule> GeneralFinalRules()
    {
        // Rules that need load figures share the injected calculator factory, and rules that
        // inspect motion configuration share the one motion control service.
        yield return new CpuDisabledViaMotionPropertiesRule(_calculatorFactory);
        yield return new CpuMaxMotionUsageExceededRule(_calculatorFactory);
        yield return new MinAxisNumberForKinematicCarrierAndShuttlesUsageRule(_motionHelper);
        yield return new SuperTraksNotAvailableRule();
        yield return new SuperTraksExceededRule();
        yield return new MultiCarrierSegmentsNotAvailableRule();
        yield return new MultiCarrierSegmentsExceededRule();
        yield return new MultiCarrierSystemsNotAvailableRule();
        yield return new MultiCarrierSystemsExceededRule();
        yield return new CpuDisabledViaFailsafePropertiesRule(_calculatorFactory);
        yield return new PartiallyMotionControlAndFailsafeRule();
        yield return new CpuDisabledViaMotionAndFailsafePropertiesRule(_calculatorFactory);
        yield return new MotionControlUserDefinedKinematicsNotForTfCpuRule(_motionHelper);
        yield return new MotionControlSafeKinematicsOnlyForTfCpuRule();
        yield return new MotionFeaturesOnlyForTCpuRule(_motionHelper);
        yield return new CpuMinimumMotionCycleExceededRule(_calculatorFactory);
    }

    private IEnumerable<IRule> MotionControlRules()
    {
        // AllAutoRulesCompletedRule is yielded after the three auto rules, so it comes last in
        // this group's list.
        yield return new InitMotionControlPropertiesAutoRule(_productService);
        yield return new RoundMotionCycleAutoRule(_productService);
        yield return new InitSafetyPropertiesAutoRule(_productService);
        yield return new AllAutoRulesCompletedRule();
    }

    private IEnumerable<IRule> GeneralInitialSafetyRules()
    {
        yield return new ResetSafeKinematicsRuntimeAutoRule(_calculatorFactory);
    }
}
