namespace Cyravex.SelectionTool.Business.Rules.Facts;

/// <summary>
/// Dieser Fact repräsentiert die Information, dass das Gerät einen Rack besitzt (Montageschrank)
/// </summary>
public class RackExistsFact: IRackExistsFact
{
    /// <summary>
    /// Ctor.
    /// </summary>
    public RackExistsFact()
    {
    }
}
