/*
 * XmlSerializer model holding the Mlfb strings inside the Wildcards element of a WildcardMlfbs
 * root.
 */
using System.Xml.Serialization;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.Model;

[XmlRoot(ElementName = "WildcardMlfbs")]
public class Wildcards
{
    [XmlArray("Wildcards")]
    [XmlArrayItem("Mlfb")]
    public List<string> Mlfbs
    {
        set;
        get;
    }
}
