namespace Cyravex.Plugin;

/// <summary>
/// Provides disclaimers to the platform.
/// </summary>
public interface IDisclaimerProvider
{
    /// <summary>
    /// Gets the list of disclaimers.
    /// </summary>
    IEnumerable<PluginDisclaimerInfo> GetDisclaimers();
}
