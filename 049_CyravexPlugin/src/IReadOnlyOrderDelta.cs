using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Object describing a change for an article order
/// </summary>
[PublicAPI]
public interface IReadOnlyOrderDelta
{
    /// <summary>
    /// The MLFB of the article 
    /// </summary>
    string Mlfb { get; }
    
    /// <summary>
    /// The amount of articles that should be added or removed from the article order
    /// </summary>
    int Amount { get; }
}
