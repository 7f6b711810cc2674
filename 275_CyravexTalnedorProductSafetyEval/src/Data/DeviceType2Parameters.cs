using System.Globalization;
using System.Xml.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

/// <summary>
/// Device data given as time- and rate-based reliability values.
/// </summary>
public class DeviceType2Parameters
{
    /// <summary>
    /// Every field is parsed with the given culture; parsing behavior for missing entries is left
    /// to the parser.
    /// </summary>
    public DeviceType2Parameters(XElement element, CultureInfo culture)
    {
        Mttf = VdmaParameterParser.ParseDouble(element, "MTTF", culture);
        Mttfd = VdmaParameterParser.ParseDouble(element, "MTTF_d", culture);
        LambdaD = VdmaParameterParser.ParseDouble(element, "LambdaD", culture);
        Mtbf = VdmaParameterParser.ParseDouble(element, "MTBF", culture);
        Rdf = VdmaParameterParser.ParseDouble(element, "RDF", culture);
        TmT1 = VdmaParameterParser.ParseDouble(element, "TM_T1", culture);
    }

    public DeviceType2Parameters()
    {
        // Necessary for JSON deserialization.
    }

    /// <summary>
    /// Failure rate for the dangerous failure.
    /// </summary>
    public double LambdaD { get; set; }

    /// <summary>
    /// Average operation time between two consecutive failures.
    /// </summary>
    public double Mtbf { get; set; }

    /// <summary>
    /// Time to the occurrence of the first failure.
    /// </summary>
    public double Mttf { get; set; }

    /// <summary>
    /// Time to the occurrence of the first dangerous failure.
    /// </summary>
    public double Mttfd { get; set; }

    /// <summary>
    /// Reaction distance factor.
    /// </summary>
    public double Rdf { get; set; }

    /// <summary>
    /// Time interval for the proof test.
    /// </summary>
    public double TmT1 { get; set; }
}
