using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// TST Plugin base type for CpD plugin
/// </summary>
public abstract class CpdPluginBase : TstPlugin
{
    /// <summary>
    /// Gets the entire version name.
    /// </summary>
    public static string VersionName => "2025.10";

    /// <summary>
    /// Gets the version number.
    /// </summary>
    public string VersionNumber { get; protected set; }
}
