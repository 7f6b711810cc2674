/*
 * XML record whose root element is UpdateDatas with no namespace, holding an XML file name and an
 * update folder as child elements.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Siemens.Update.ValueObjects
{
	[XmlRoot(ElementName="UpdateDatas", Namespace="")]
	[DebuggerDisplay("XmlFileName={XmlFileName}, UpdateFolder={UpdateFolder}")]
	public class LocalUpdateData {
		[XmlElement(ElementName="XmlFileName")]
		public string XmlFileName { get; set; }
		[XmlElement(ElementName="UpdateFolder")]
		public string UpdateFolder { get; set; }
	}
}
