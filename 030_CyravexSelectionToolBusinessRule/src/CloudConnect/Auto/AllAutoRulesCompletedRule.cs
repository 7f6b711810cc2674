namespace Cyravex.SelectionTool.Business.Rules.CloudConnect.Auto;

using Business.Rules.Base;

/// <summary>
/// Checks for all CloudConnect auto rules were completed.
/// </summary>
public class AllAutoRulesCompletedRule : BaseRule
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AllAutoRulesCompletedRule" /> class.
    /// </summary>
    public AllAutoRulesCompletedRule()
    {
        RuleType = Rule.RuleTypes.Auto;
    }

    /// <summary>
    /// Raise the error.
    /// </summary>
    public override void Then()
    {
        base.Then();

        MarkAsDone<AllAutoRulesCompletedRule>();
    }

    /// <summary>
    /// Condition for the rule.
    /// </summary>
    /// <returns><c>True</c> if the rule was triggered, otherwise <c>false</c>.</returns>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The only precondition is that the network interface rule has finished.
        if (!IsDone<CreateCloudConnectDc24VoltNetworkInterfaceAutoRule>())
        {
            return false;
        }

        return true;
    }
}
