/*
 * Applies the shared electronic-module-without-base-unit check to ET200_SP_HA, limited to
 * ET200SPModule group members and deferred until all auto rules are done.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public class ElectronicModuleWithoutBaseUnitRule : Base.ElectronicModuleWithoutBaseUnitRuleBase
{
	public ElectronicModuleWithoutBaseUnitRule() : base("ET200_SP_HA")
	{ }

	protected override bool IsRelevant(Cyravex.Business.SelectionTool.Model.Module module)
	{
		return ProductService.IsMemberOfArticleGroup(module.Mlfb, "ET200SPModule");
	}
	protected override bool IsFulfillingAdditionalWhenConditions()
	{
		return this.IsDone<Auto.AllAutoRulesCompletedRule>();
	}
}
