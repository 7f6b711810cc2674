namespace Cyravex.Business.SelectionTool.RulePrototype.Results
{
    /// <summary>
    /// Base of the rule results: keeps the business object the result refers to.
    /// </summary>
    public abstract class BaseResult : IResult
    {
        protected BaseResult(IBusinessObject associatedObject)
        {
            AssociatedObject = associatedObject;
        }

        public IBusinessObject AssociatedObject { get; }
    }
}
