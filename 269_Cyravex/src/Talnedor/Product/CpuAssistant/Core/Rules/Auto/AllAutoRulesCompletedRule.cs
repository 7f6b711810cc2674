using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.Auto;

/// <summary>
/// This rule is an auto rule which checks if all other auto rules have been done.
/// If so then this rule marks itself as done.
/// </summary>
public class AllAutoRulesCompletedRule : BaseRule
{
	public AllAutoRulesCompletedRule()
	{
		RuleType = "Auto";
	}

	/// <inheritdoc/>
	public override void Then()
	{
		base.Then();
		MarkAsDone<AllAutoRulesCompletedRule>();
	}

	/// <inheritdoc/>
	public override bool When()
	{
		if (!base.When())
			return false;

		// Each prerequisite auto rule must have marked itself done before this rule fires and
		// marks itself done.
		if (!IsDone<InitMotionControlPropertiesAutoRule>())
			return false;
        
		if (!IsDone<RoundMotionCycleAutoRule>())
			return false;
		
		if (!IsDone<InitSafetyPropertiesAutoRule>())
			return false;
        
		return true;
	}
}
