using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of an identifiable for reporting.
/// </summary>
[PublicAPI]
public interface IReportingIdentifiable : IReadOnlyAccessor
{
    /// <summary>
    /// Gets the accessor for the current identifiable.
    /// </summary>
    object GetAccessor();
}
