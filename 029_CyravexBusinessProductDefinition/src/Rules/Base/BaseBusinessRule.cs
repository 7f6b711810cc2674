namespace Cyravex.Business.ProductDefinition.Rules.Base;

/// <summary>
/// Base of the product definition rules that check the edited objects and report constraint violations
/// (the auto rules that repair the graph derive from <see cref="BaseRule" /> directly).
/// </summary>
public abstract class BaseBusinessRule : BaseRule
{
}
