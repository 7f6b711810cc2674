using Microsoft.Practices.Prism.Commands;
using Cyravex.Business.Rules;
// ReSharper disable UnusedParameter.Local

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Command to remove rule violations.
/// </summary>
internal class DeleteRuleConstraintViolationCommand : BaseCommand
{
    /// <summary>
    /// Set once in the constructor; Execute calls Delete on it without a null check, so a null rule
    /// fails at execution.
    /// </summary>
    private readonly IDeletableRule _deletableRule;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteRuleConstraintViolationCommand"/> class.
    /// </summary>
    /// <param name="deletableRule">The rule whose constraint violation is deleted.</param>
    public DeleteRuleConstraintViolationCommand(IDeletableRule deletableRule)
    {
        _deletableRule = deletableRule;
    }

    /// <summary>
    /// Executes the action.
    /// </summary>
    /// <param name="parameter">The parameter (not used).</param>
    public override void Execute(object parameter)
    {
        // The command parameter plays no part; which violation is deleted depends only on the rule
        // given to the constructor.
        _deletableRule.Delete();
    }
}
