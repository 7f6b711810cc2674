/*
 * Marks the end of the automatic phase for Scalance XM400 devices. When passes only after the base
 * check and six other automatic rules each report done, and Then marks this rule as done.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto
{
  using Cyravex.SelectionTool.Business.Rules.Base;
  using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

  public class AllAutoRulesCompletedRule : BaseRule
  {
    public AllAutoRulesCompletedRule()
    {
      this.RuleType = "Auto";
    }

    public override void Then()
    {
      base.Then();
      this.MarkAsDone<AllAutoRulesCompletedRule>();
    }

    public override bool When()
    {
      if (!base.When())
      {
        return false;
      }

      // Each check returns at once, so the first unfinished rule ends the test, and the order of
      // checks never changes the result.
      if (!this.IsDone<ArticleInWrongDeviceTypeRule>())
      {
        return false;
      }

      if (!this.IsDone<NotExistsRackAutoRule>())
      {
        return false;
      }

      if (!this.IsDone<SetRackInfoAutoRule>())
      {
        return false;
      }
      
      if (!this.IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
      {
        return false;
      }

      if (!this.IsDone<FunctionExtenderAutoRule>())
      {
        return false;
      }

      if (!this.IsDone<PowerSupplyExtenderAutoRule>())
      {
        return false;
      }

      return true;
    }
  }
}
