namespace Cyravex.Base.Services;

/// <summary>
/// A conformity rule: a calculation result shown as a rule violation, through its wrapper texts.
/// </summary>
public interface IConformityRule : IRuleWrapper
{
}
