namespace Cyravex.Business.Rules
{
    /// <summary>
    /// Marker for a rule whose violation the user may acknowledge; callers tell such rules apart by type.
    /// </summary>
    public interface IAcknowledgeableRule
    {
    }
}
