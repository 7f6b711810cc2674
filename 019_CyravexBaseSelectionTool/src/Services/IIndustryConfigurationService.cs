/*
 * Declares conversion between solution graphs and industry configuration XML. Two Deserialze
 * overloads read from a file path or from an existing element. DeserializePublic reads from a root
 * element and has no default for namespacePrefix, so callers must pass it. Every read also returns
 * caller attributes as name-value pairs through an out parameter, and Serialize writes a graph
 * back out as an element.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Services.Sustainability;
using Cyravex.Base.Locale;

namespace Cyravex.Base.SelectionTool.Services;

public interface IIndustryConfigurationService
{
    ISolutionGraph Deserialze(string file, out IEnumerable<KeyValuePair<string, string>> callerAttributes,
        string namespacePrefix = null,
        XNamespace ns = null);

    ISolutionGraph Deserialze(XElement element, out IEnumerable<KeyValuePair<string, string>> callerAttributes,
        string namespacePrefix = null, XNamespace ns = null);

    ISolutionGraph DeserializePublic(XElement rootElement, out IEnumerable<KeyValuePair<string, string>> callerAttributes, string namespacePrefix,
        XNamespace ns = null);

    /// <summary>
    /// xmlVersion defaults to IndustryConfigurationValues.DefaultXmlVersion, "1.0". checkStatus
    /// takes one of Failed, Succeeded or Complete.
    /// </summary>
    XElement Serialize(ISolutionGraph graph, IProductService productService, ILocaleAppComponent localAppComponent,
        IndustryConfigurationValues.CheckStates checkStatus,
        string configuratorName, string configuratorVersion,
        string xmlVersion = IndustryConfigurationValues.DefaultXmlVersion, string namespacePrefix = null,
        XNamespace ns = null);
}
