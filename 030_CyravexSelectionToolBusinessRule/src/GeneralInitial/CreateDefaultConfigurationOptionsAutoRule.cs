/*
 * Makes sure the solution has a configuration-option container, adds the base option, then adds
 * the default options into that container, each only when the helper finds it needed, and marks
 * the rule done.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
  public class CreateDefaultConfigurationOptionsAutoRule : BaseRule
  {
    public CreateDefaultConfigurationOptionsAutoRule()
    {
      RuleType = "Auto";
    }

    public override void Then()
    {
      base.Then();

      // Runs first because AddDefaultOptionsIfNeeded needs the container it returns.
      var container = ConfigurationOptionHelper.CreateNewContainerIfNeeded(SolutionGraph.GetSolution(), SolutionGraph);

      ConfigurationOptionHelper.AddBaseOptionIfNeeded(SolutionGraph, TextProvider);
      ConfigurationOptionHelper.AddDefaultOptionsIfNeeded(container, SolutionGraph, TextProvider);

      MarkAsDone<CreateDefaultConfigurationOptionsAutoRule>();
    }
  }
}
