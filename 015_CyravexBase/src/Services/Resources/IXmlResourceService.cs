/*
 * Declares lookups that turn file names and base folders into paths, a Stream or an XmlReader.
 */
using System.IO;
using System.Xml;

namespace Cyravex.Base.Services.Resources
{
    public interface IXmlResourceService
    {
        string GetApplicationDataXmlPath(string xmlFile, bool pathWithPattern = false);
        string GetDataLocation();
        Stream GetEmbeddedResourceAsStream(string file, string baseFolder);
        string GetLocation(string xmlFile, string baseFolder);
        string GetPathOfProductDefinitionGraph(string deviceFamilyName);
        /// <summary>
        /// cacheXml defaults to true, so callers that omit it pass true.
        /// </summary>
        XmlReader GetXmlReader(string xmlFile, string baseFolder, bool cacheXml = true);
    }
}
