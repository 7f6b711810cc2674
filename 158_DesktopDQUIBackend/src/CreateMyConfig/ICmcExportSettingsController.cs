using Desktop.Common.UI.Backend.Controller;

namespace Desktop.DQ.UI.Backend.CreateMyConfig;

/// <summary>
/// Controller for creating update module names.
/// </summary>
public interface ICmcExportSettingsController : IController
{
    /// <summary>
    /// An event that is raised when the settings of the DQ CmC Export have changed.
    /// This affects things like axis names or even the general intent of whether
    /// to export hub data for example.
    /// </summary>
    event EventHandler ExportSettingsChanged;

    /// <summary>
    /// Sets the topology name of an axis.
    /// </summary>
    /// <param name="axisId">Drive Id.</param>
    /// <param name="topologyName">The name of topology.</param>
    void SetTopologyName(string axisId, string topologyName);

    /// <summary>
    /// Gets an updated collection of the relevant axes.
    /// </summary>
    /// <returns>Collection of updated relevant axes.</returns>
    List<CmcTopologyNameItem> GetTopologyNameItems();

    /// <summary>
    /// Resets the topology names.
    /// </summary>
    void ResetTopologyNames();

    /// <summary>
    /// Sets whether the module article numbers are to be exported.
    /// </summary>
    /// <param name="value">Whether the module article numbers are to be exported.</param>
    void SetIncludeModuleArticleNumbers(bool value);

    /// <summary>
    /// Determines whether the module article numbers are to be exported.
    /// </summary>
    /// <returns>Whether the module article numbers are to be exported.</returns>
    bool GetIncludeModuleArticleNumbers();

    /// <summary>
    /// Stores entered topology names for later use in the CMC export.
    /// </summary>
    void StoreTopologyNames();

    /// <summary>
    /// Exports topology data including module names in XML format to be used by the external tool
    /// CreateMyConfig.
    /// </summary>
    void ExportTopology();
}
