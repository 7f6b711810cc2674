/*
 * Supplies fixed option lists and text-id maps; each property is expression-bodied, so every read
 * builds a new collection.
 */
using Desktop.Common.Infrastructure.Globalization.EnumTexts;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Commons.CommonUIPrinting.PortfolioSelection;

public static class AmbientConditionsConstants
{
    /// <summary>
    /// Five values from 1000 to 3000 in steps of 500; the extra-low-voltage list holds the same
    /// values, as does the frequency-converter list.
    /// </summary>
    public static IReadOnlyList<int> InstAltMotorList => [1000, 1500, 2000, 2500, 3000];

    public static IReadOnlyList<int> InstAltMotorListExtraLowVoltage => [1000, 1500, 2000, 2500, 3000];

    /// <summary>
    /// Sixteen values from 5 to 80 in steps of 5; the extra-low-voltage variant keeps only 25 to
    /// 70, which is ten values.
    /// </summary>
    public static IReadOnlyList<int> TempMotorList => [5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80];

    public static IReadOnlyList<int> TempMotorListExtraLowVoltage => [25, 30, 35, 40, 45, 50, 55, 60, 65, 70];

    public static IReadOnlyList<int> InstAltFreqConvList => [1000, 1500, 2000, 2500, 3000];

    public static IReadOnlyList<int> TempFreqConvList => [5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80];

    /// <summary>
    /// Maps both selections to the text ids returned by the GetTextId extension.
    /// </summary>
    public static IReadOnlyDictionary<CoolantTemperatureSelection, string> CoolantTemperatureSelectionList => new Dictionary<CoolantTemperatureSelection, string>()
    {
        { CoolantTemperatureSelection.Manually, CoolantTemperatureSelection.Manually.GetTextId() },
        { CoolantTemperatureSelection.CatalogValue, CoolantTemperatureSelection.CatalogValue.GetTextId() }
    };

    /// <summary>
    /// Entries here and in the dust list are text ids, not display text.
    /// </summary>
    public static IReadOnlyList<string> MinimalExplosionGasList => new List<string>
    {
        "ID_PortfolioSelection_MinimalExplosionGas_None",
        "ID_PortfolioSelection_MinimalExplosionGas_Exec",
        "ID_PortfolioSelection_MinimalExplosionGas_Exdb"
    };

    public static IReadOnlyList<string> MinimalExplosionDustList => new List<string>
    {
        "ID_PortfolioSelection_MinimalExplosionDust_None",
        "ID_PortfolioSelection_MinimalExplosionDust_Extc",
        "ID_PortfolioSelection_MinimalExplosionDust_Extb"
    };
}
