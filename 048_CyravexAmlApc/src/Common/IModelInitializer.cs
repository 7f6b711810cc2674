namespace Cyravex.Aml.Apc.Common;

/// <summary>
/// IModelInitializer provides API to the project tree from a decoded AutomationML file.
/// </summary>
public interface IModelInitializer
{
    /// <summary>
    /// Returns null when no project tree could be built.
    /// </summary>
    IAutomationProjectTree? GetAutomationProject();
}

public enum ApcVersion
{
    V100,
    V110,
    V120,
    V130,
    V140,
    /// <summary>The model that a TIA Portal V18 project is exported in (APC 1.3).</summary>
    TiaPortalV18 = V130,
    /// <summary>The model that a TIA Portal V19 project and later are exported in (APC 1.4).</summary>
    TiaPortalV19 = V140,
    /// <summary>
    /// Kept at the largest value so it sorts after every known version.
    /// </summary>
    Unknown = int.MaxValue
}
