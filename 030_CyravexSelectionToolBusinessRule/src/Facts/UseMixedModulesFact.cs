namespace Cyravex.SelectionTool.Business.Rules.Facts;

/// <summary>
/// Dieser Fact repräsentiert die Information, dass, mindestens zwei verschiedene Module verwendet werden.
/// </summary>
public class UseMixedModulesFact: IUseMixedModulesFact
{
    /// <summary>
    /// Ctor.
    /// </summary>
    public UseMixedModulesFact()
    {
    }
}
