/*
 * Holds two fixed lists of string keys, two for line module types and three for regulation modes,
 * built once in the constructor and exposed read-only.
 */
namespace Desktop.Axis.UI.Backend.PortfolioModels;

using System.Collections.Generic;

public class InstallationPossibleValues
{
    public IReadOnlyList<string> LineModuleTypes { get; }
    public IReadOnlyList<string> RegulationModes { get; }

    public InstallationPossibleValues()
    {
        LineModuleTypes = ["ID_PortfolioSelection_Use_ALM", "ID_PortfolioSelection_Use_SML"];
        RegulationModes = ["ID_PortfolioSelection_Regulaton_Actvie", "ID_PortfolioSelection_Regulation_Smart", "ID_PortfolioSelection_Regulation_Max"];
    }
}
