using Siemens.Dalrilin.CPD.Common;
using Cyravex.Shared.Units;
using System.Linq.Expressions;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CPD.Product.Statistics.Models;

/// <summary>
/// Flattened IEC cable dimensioning result for statistics. Quantities are converted to plain
/// doubles in fixed units so the serialized values can be compared across events.
/// </summary>
public class CableDimensioningIecStatisticsModel
{
    /// <summary>
    /// The cross section inside the switch in mm².
    /// </summary>
    [JsonPropertyName("CrossSecIn")]
    public double CrossSectionInside { get; set; }

    /// <summary>
    /// The cross section of the inside star-delta in mm².
    /// </summary>
    [JsonPropertyName("CrossSecStar")]
    public double CrossSectionInsideStarDelta { get; set; }

    /// <summary>
    /// The cross section outside the switch in mm².
    /// </summary>
    [JsonPropertyName("CrossSecOut")]
    public double CrossSectionOutside { get; set; }

    /// <summary>
    /// The minimal prospective shortcircuit current.
    /// </summary>
    [JsonPropertyName("IkMin")]
    public double IkMin { get; set; }

    /// <summary>
    /// The maximal prospective shortcircuit current.
    /// </summary>
    [JsonPropertyName("IkMax")]
    public double IkMax { get; set; }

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
    /// Constructor of <seealso cref="CableDimensioningIecStatisticsModel"/>.
    /// </summary>
    /// <param name="result"> A result from cable dimensioning. </param>
    public CableDimensioningIecStatisticsModel(CableDimensioningSavingResult result)
    {
        // Throws on a null result; in the Calculate methods this is caught and logged, and the
        // event is sent without the Result key.
        ArgumentValidator.AssertNotNull(() => result);

        CrossSectionInside = result.CrossSectionInside.GetDouble(Unit.SquareMilliMeter);
        CrossSectionInsideStarDelta = result.CrossSectionInsideStarDelta.GetDouble(Unit.SquareMilliMeter);
        CrossSectionOutside = result.CrossSectionOutside.GetDouble(Unit.SquareMilliMeter);
        // Short-circuit currents are stored in amperes, e.g. 10 kA becomes 10000.
        IkMin = result.Ikmin.GetDouble(Unit.Ampere);
        IkMax = result.Ikmax.GetDouble(Unit.Ampere);
        InsideCalculationStatus = result.InsideCalculationStatus;
        OutsideCalculationStatus = result.OutsideCalculationStatus;
    }
}
