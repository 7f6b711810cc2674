/*
 * Wraps an integer friction value read from the Value attribute of an XML element.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport
{
    [Serializable]
    public class FrictionInBreak
    {
        [XmlAttribute("Value")]
        public int Value { get; set; }
    }
}
