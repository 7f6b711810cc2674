using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.DalrilinAct.Auto;

/// <summary>
/// Regel, wird nach den notwendigen Regeln ausgeführt, die erfolgreich ausgeführt wurden.
/// </summary>
public class AllAutoRulesCompletedRule : BaseRule
{
  /// <inheritdoc />
  public AllAutoRulesCompletedRule()
  {
    RuleType = "Auto";
  }

  /// <inheritdoc />
  public override void Then()
  {
    base.Then();
    MarkAsDone<AllAutoRulesCompletedRule>();
  }

  /// <inheritdoc />
  public override bool When()
  {
    if (!base.When())
    {
      return false;
    }

    // Runs only after both the option-stripping rule and the network interface rule have marked
    // themselves done.
    if (!IsDone<RemoveMlfbZOptionAutoRule>())
    {
      return false;
    }

    if (!IsDone<NetworkInterfacesAndPortsAutoRule>())
    {
      return false;
    }

    return true;
  }
}
