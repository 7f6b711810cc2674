using Cyravex.Rule;

namespace Cyravex.Business.ProductDefinition.Rules.Base;

/// <summary>
/// Base of the product definition rules: the rules engine calls <see cref="When" /> and <see cref="Then" />,
/// which check the fact locator and clear the previous results, then run the rule's own <see cref="When1" />
/// and <see cref="Then1" />.
/// </summary>
public abstract class BaseRule : Rule.Rule
{
    public override bool When()
    {
        return base.When() && When1();
    }

    public override void Then()
    {
        base.Then();
        Then1();
    }

    public abstract bool When1();

    public abstract void Then1();
}
