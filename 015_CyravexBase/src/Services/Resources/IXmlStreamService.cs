using System.IO;
using System.Xml;

namespace Cyravex.Base.Services.Resources
{
    /// <summary>
    /// Gibt Xml Streams vom Anwendungspfad aus zurück.
    /// </summary>
    public interface IXmlStreamService
    {
        /// <summary>
        /// Gibt den Xml-Stream zurück.
        /// </summary>
        /// <param name="xmlFile">XML-Datei</param>
        /// <returns>XML-Stream</returns>
        Stream GetApplicationDataXml(string xmlFile);

        /// <summary>
        /// Gibt den XML-Stream anhand des aktuellen Landes zurück.
        /// </summary>
        /// <param name="xmlFile">XML-Datei</param>
        /// <param name="baseFolder">Datenverzeichnis</param>
        /// <returns>XML-Stream</returns>
        Stream GetXmlStream(string xmlFile, string baseFolder);
    }
}
