using System.Collections.Generic;
using System.Xml.Serialization;
namespace Desktop.DQ.UI.Backend.CreateMyConfig;

/// <summary>
/// An interface for creating CreateMyConfig Export data as Xml.
/// </summary>
public interface ICmcExport
{
    /// <summary>
    /// Creates Xml data for export.
    /// </summary>
    /// <param name="topoNames">Topology names to export by axis id. Passing the same names as <see cref="GetRelevantAxes"/> is recommended.</param>
    /// <param name="exportOrderNumbers">Determines whether the order numbers of the modules and/or the hub should be exported along with the module name.</param>
    public void ExportCmc(List<(string axisId, string topoName)> topoNames, bool exportOrderNumbers);

    /// <summary>
    /// Returns information about axes that need topology names, limited to names that actually need to be exported.
    /// </summary>
    public List<CmcAxisNameInfo> GetRelevantAxes();

    /// <summary>
    /// Returns whether module order numbers should be included.
    /// </summary>
    public bool GetIncludeOrderNumbers();

    /// <summary>
    /// Stores the given topology names so that they are available for later export.
    /// </summary>
    /// <param name="topoNames">The associations between axis IDs and topology names.</param>
    /// <param name="exportOrderNumbers">Whether order numbers should be exported along with the module name.</param>
    public void StoreTopoNames(IReadOnlyList<(string axisId, string topoName)> topoNames, bool exportOrderNumbers);
}
