using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Shared.Units;
using System.Linq.Expressions;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary>
/// UL counterpart of the IEC model. Cross sections keep the UL type instead of a mm² double, and no
/// short-circuit currents are included.
/// </summary>
public class CableDimensioningUlStatisticsModel
{
    /// <summary>
    /// The cross section inside the switch.
    /// </summary>
    [JsonPropertyName("CrossSecIn")]
    public UlCrossSection CrossSectionInside { get; set; }

    /// <summary>
    /// The cross section of the inside star-delta.
    /// </summary>
    [JsonPropertyName("CrossSecStar")]
    public UlCrossSection CrossSectionInsideStarDelta { get; set; }

    /// <summary>
    /// The cross section outside the switch.
    /// </summary>
    [JsonPropertyName("CrossSecOut")]
    public UlCrossSection CrossSectionOutside { get; set; }

    /// <summary>
    /// The inside calculation status.
    /// </summary>
    [JsonPropertyName("StatusIn")]
    public CalculationStatus InsideCalculationStatus { get; set; }

    /// <summary>
    /// The outside calculation status.
    /// </summary>
    [JsonPropertyName("StatusOut")]
    public CalculationStatus OutsideCalculationStatus { get; set; }

    /// <summary>
    /// Constructor of <seealso cref="CableDimensioningUlStatisticsModel"/>.
    /// </summary>
    /// <param name="result"> A result from cable dimensioning. </param>
    public CableDimensioningUlStatisticsModel(CableDimensioningSavingResultUl result)
    {
        // Throws on a null result; the caller catches this and records the event without the
        // Result key.
        ArgumentValidator.AssertNotNull(() => result);

        CrossSectionInside = result.CrossSectionInside;
        CrossSectionInsideStarDelta = result.CrossSectionInsideStarDelta;
        CrossSectionOutside = result.CrossSectionOutside;
        InsideCalculationStatus = result.InsideCalculationStatus;
        OutsideCalculationStatus = result.OutsideCalculationStatus;
    }
}
