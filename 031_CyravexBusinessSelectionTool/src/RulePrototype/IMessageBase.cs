namespace Cyravex.Business.SelectionTool.RulePrototype;

/// <summary>
/// Common base of all messages that investigators make from rule results (rule messages as
/// <see cref="IMessage"/>, catalog item messages as <see cref="ICatalogItemMessage"/>).
/// </summary>
public interface IMessageBase
{
}
