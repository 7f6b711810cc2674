using System.Globalization;
using System.Xml.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

/// <summary>
/// Device data given as activation counts, for wear-type components.
/// </summary>
public class DeviceType3Parameters
{
    /// <summary>
    /// B10 and B10d are read under different keys, so the database must use exactly these
    /// spellings.
    /// </summary>
    public DeviceType3Parameters(XElement element, CultureInfo culture)
    {
        B10 = VdmaParameterParser.ParseDouble(element, "B10", culture);
        B10D = VdmaParameterParser.ParseDouble(element, "B10d", culture);
        Rdf = VdmaParameterParser.ParseDouble(element, "RDF", culture);
        TmT1 = VdmaParameterParser.ParseDouble(element, "TM_T1", culture);
    }

    public DeviceType3Parameters()
    {
        // Necessary for JSON deserialization.
    }

    /// <summary>
    /// Number which describes the quantity of activations after which 10% of the brakes lost functionality.
    /// </summary>
    public double B10 { get; set; }

    /// <summary>
    /// Number which describes the number of activations after which 10% of the brakes are dangerously failed.
    /// </summary>
    public double B10D { get; set; }

    /// <summary>
    /// Reaction distance factor.
    /// </summary>
    public double Rdf { get; set; }

    /// <summary>
    /// Time interval for the proof test.
    /// </summary>
    public double TmT1 { get; set; }
}
