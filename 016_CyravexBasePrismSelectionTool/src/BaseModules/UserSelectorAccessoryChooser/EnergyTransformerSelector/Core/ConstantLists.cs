/*
 * Fixed choice lists for the energy transformer selector. The enable and secondary-current entries
 * are text identifiers. The cable diameters are numbers formatted with the invariant culture, so
 * the decimal separator is always a point.
 */
using System.Globalization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core;

#nullable enable

internal struct ConstantLists
{
    public static readonly string[] EnergyTransformerEnableValues =
    {
        "EnergyTransformerSelector.EnergyTransformerEnable.Yes",
        "EnergyTransformerSelector.EnergyTransformerEnable.No"
    };

    public static readonly string[] SecondaryCurrentValues =
    {
        "EnergyTransformerSelector.SecondaryCurrent.1",
        "EnergyTransformerSelector.SecondaryCurrent.5",
        "EnergyTransformerSelector.SecondaryCurrent.NoMatter"
    };

    /// <summary>
    /// Formatting gives "0.5", "0.75", "1", "1.5" and "2.5". The 1.0 entry becomes "1", not "1.0".
    /// </summary>
    public static readonly string[] SecondaryCableDiameterValues =
    {
        (0.5).ToString(CultureInfo.InvariantCulture),
        (0.75).ToString(CultureInfo.InvariantCulture),
        (1.0).ToString(CultureInfo.InvariantCulture),
        (1.5).ToString(CultureInfo.InvariantCulture),
        (2.5).ToString(CultureInfo.InvariantCulture)
    };
}
