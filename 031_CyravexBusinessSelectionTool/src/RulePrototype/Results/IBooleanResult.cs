/*
 * Result kind that extends IResult with a boolean IsTrue flag.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype.Results
{
    public interface IBooleanResult : IResult
    {
        bool IsTrue { get; }
    }
}
