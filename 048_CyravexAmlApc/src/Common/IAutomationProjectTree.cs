namespace Cyravex.Aml.Apc.Common;

/// <summary>
/// The root of a model tree as the model initializer hands it out; an AutomationProject for a
/// project file.
/// </summary>
public interface IAutomationProjectTree
{
}
