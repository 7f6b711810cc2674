/*
 * Base result contract: a result exposes its associated business object.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype.Results
{
    public interface IResult
    {
        IBusinessObject AssociatedObject { get; }
    }
}
