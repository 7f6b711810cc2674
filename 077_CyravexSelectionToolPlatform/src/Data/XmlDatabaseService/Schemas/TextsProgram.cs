// Missing from the first commit: TextsProgram_<language>.xml, the texts of the program by id (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/TextsProgram")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/TextsProgram", IsNullable = false)]
    public class TextsProgram
    {
        [XmlElement("TextsProgram")]
        public TextsProgramTextsProgram[] TextsProgram1 { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/TextsProgram")]
    public class TextsProgramTextsProgram
    {
        [XmlAttribute]
        public string TextID { get; set; }

        [XmlAttribute]
        public string TextValue { get; set; }
    }
}
