using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Object describing the result of a report execution
/// </summary>
[PublicAPI]
public interface IReportResult
{
    /// <summary>
    /// The default name of the report when IReporting.Save is called
    /// </summary>
    string ContentName { get; }
    
    /// <summary>
    /// The actual content of the IReporting excution
    /// </summary>
    object Content { get; }
    
    /// <summary>
    /// Template which was passed from the report provider.
    /// </summary>
    public string TemplatePath { get; }
    
    /// <summary>
    /// Sources of the report
    /// </summary>
    public IEnumerable<IReadOnlyAccessor> Sources { get; }
}
