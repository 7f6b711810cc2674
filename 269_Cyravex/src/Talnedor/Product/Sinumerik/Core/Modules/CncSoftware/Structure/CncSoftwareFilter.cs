/*
 * Describes one CNC software filter entry read with System.Text.Json attributes. Order numbers are
 * held as strings, limits and base amounts as integers, and prices as decimals. The JSON key
 * Variants maps onto FilterVariants.
 */
using System.Text.Json.Serialization;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;

/// <summary>
/// Every string property starts as an empty string and FilterVariants as an empty array. A
/// deserialized instance whose JSON omits those keys therefore holds no nulls in them, though an
/// explicit JSON null would still be assigned.
/// </summary>
internal class CncSoftwareFilter {
    public string Mlfb { get; set; } = string.Empty;
    public string AdditionalAxis { get; set; } = string.Empty;
    public string AdditionalPosAxis { get; set; } = string.Empty;
    public string AdditionalChannel { get; set; } = string.Empty;
    public string AdditionalHandlingChannel { get; set; } = string.Empty;
    public string AdditionalBAG { get; set; } = string.Empty;
    public string SafetyIntegratedAxisSpindleSoftwareMlfb { get; set; } = string.Empty;
    public string SafetyIntegratedMultiAxisPackageSoftwareMlfb { get; set; } = string.Empty;
    public string AdditionalInterpolationAxisAndSpindleMlfb { get; set; } = string.Empty;
    public string MultiAxisPackageSoftwareMlfb { get; set; } = string.Empty;

    public CncSoftwareFilter() {
        FilterVariants = Array.Empty<Model.Variant>();
    }

    [JsonPropertyName("Variants")]
    public Model.Variant[] FilterVariants { get; set; }

    public bool MultiplesAllowed { get; set; }
    public int SoftwareType { get; set; }

    /// <summary>
    /// The Max and Base integers, like the flags and prices below, keep their default of zero or
    /// false when the data lacks them.
    /// </summary>
    public int MaxAxes { get; set; }
    public int MaxMachiningChannels { get; set; }
    public int MaxModeGroups { get; set; }
    public int MaxHandlingChannels { get; set; }

    public int SoftwareAxesBasis { get; set; }
    public int BaseModeGroups { get; set; }
    public int BaseMachiningChannels { get; set; }
    public int BaseHandlingChannels { get; set; }

    public decimal SafetyIntegratedAxisSpindleSoftwarePrice { get; set; }
    public decimal SafetyIntegratedMultiAxisPackageSoftwarePrice { get; set; }
    public decimal AdditionalPosAxisPrice { get; set; }
    public decimal AdditionalBAGPrice { get; set; }
    public decimal AdditionalChannelPrice { get; set; }
    public decimal AdditionalInterpolationAxisAndSpindlePrice { get; set; }
    public decimal MultiAxisPackageSoftwarePrice { get; set; }
}
