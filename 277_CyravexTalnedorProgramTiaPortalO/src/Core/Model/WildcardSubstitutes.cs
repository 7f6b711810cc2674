/*
 * XML model mapping a WildcardSubstitutes document to objects, where each Substitute pairs one
 * Wildcard string with its list of replacement strings.
 */
using System.Xml.Serialization;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.Model;

[XmlRoot("WildcardSubstitutes")]
public class WildcardSubstitutes
{
    public WildcardSubstitutes()
    {
        // Starting with an empty list keeps Mlfbs non-null when the Substitutes element is absent.
        Mlfbs = [];
    }
    [XmlArray("Substitutes")]
    [XmlArrayItem("Substitute")]
    public List<Substitute> Mlfbs { get; set; }
}

[XmlType("Substitute")]
public class Substitute
{
    /// <summary>
    /// The wildcard to be substituted.
    /// </summary>
    [XmlElement("Wildcard")] public string Wildcard { get; set; }

    [XmlArray("WildcardSubstitutes")]
    [XmlArrayItem("WildcardSubstitute")]
    public List<string> Substitutes { get; set; }
}
