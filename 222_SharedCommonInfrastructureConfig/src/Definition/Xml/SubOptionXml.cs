/*
 * Wrapper element whose repeated Option children are the nested options of an OptionXml.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml
{
    public class SubOptionXml
    {
        [XmlElement(ElementName = "Option")] 
        public List<OptionXml> Options { get; set; }
    }
}
