using System.Globalization;
using System.Xml.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

/// <summary>
/// Device data given directly as PL, SIL claim limit, PFHd and proof-test interval.
/// </summary>
public class DeviceType1Parameters
{
    public DeviceType1Parameters()
    { }

    /// <summary>
    /// Values are read from child parameters by name; numbers use the supplied culture, so the
    /// decimal separator must match the database.
    /// </summary>
    public DeviceType1Parameters(XElement element, CultureInfo culture)
    {
        PL = VdmaParameterParser.ParseEnum<PerformanceLevel>(element, "PL");
        SilCl = VdmaParameterParser.ParseEnum<SafetyIntegrityLevel>(element, "SILCL");
        TmT1 = VdmaParameterParser.ParseDouble(element, "TM_T1", culture);
        // PFHd is wrapped in its own type and serialized through a dedicated converter.
        Pfhd = new Pfhd(VdmaParameterParser.ParseDouble(element, "PFH_d", culture));
    }

    /// <summary>
    /// Probability of failure on demand in case of dangerous failure.
    /// </summary>
    [JsonConverter(typeof(JsonPfhdConverter))]
    public Pfhd Pfhd { get; set; }

    /// <summary>
    /// Performance level.
    /// </summary>
    public PerformanceLevel PL { get; set; }

    /// <summary>
    /// Safety integrity level claim limit.
    /// </summary>
    public SafetyIntegrityLevel SilCl { get; set; }

    /// <summary>
    /// Time interval for the proof test.
    /// </summary>
    public double TmT1 { get; set; }
}
