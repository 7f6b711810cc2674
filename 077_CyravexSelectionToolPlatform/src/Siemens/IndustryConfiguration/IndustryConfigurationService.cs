// Missing from the first commit: the industry configuration (the XML that the mall and the sizer exchange with the
// program) read into a solution and written from one (267 registers it for IIndustryConfigurationService; 269 calls it).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration
{
    /// <summary>
    /// Reads through <see cref="IndustryConfigurationDeserializer"/> and writes through
    /// <see cref="IndustryConfigurationSerializer"/>; the caller attributes are those of the document's caller element.
    /// </summary>
    public class IndustryConfigurationService : IIndustryConfigurationService
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IProductService _productService;
        private readonly IConfiguration _configuration;

        public IndustryConfigurationService(IDeviceFactoryService deviceFactoryService, IProductService productService, IConfiguration configuration)
        {
            _deviceFactoryService = deviceFactoryService;
            _productService = productService;
            _configuration = configuration;
        }

        public ISolutionGraph Deserialze(string file, out IEnumerable<KeyValuePair<string, string>> callerAttributes, string namespacePrefix = null,
            XNamespace ns = null)
        {
            return Deserialze(XElement.Load(file), out callerAttributes, namespacePrefix, ns);
        }

        public ISolutionGraph Deserialze(XElement element, out IEnumerable<KeyValuePair<string, string>> callerAttributes, string namespacePrefix = null,
            XNamespace ns = null)
        {
            var deserializer = new IndustryConfigurationDeserializer(_deviceFactoryService, _productService, _configuration);
            deserializer.Deserialize(element, ns);
            callerAttributes = deserializer.Caller?.GetAttributes().ToList() ?? new List<KeyValuePair<string, string>>();
            return deserializer.Graph;
        }

        /// <summary>
        /// A solution built from the public part alone (the summary of the configuration), without its saveData.
        /// </summary>
        public ISolutionGraph DeserializePublic(XElement rootElement, out IEnumerable<KeyValuePair<string, string>> callerAttributes, string namespacePrefix,
            XNamespace ns = null)
        {
            var deserializer = new IndustryConfigurationDeserializer(_deviceFactoryService, _productService, _configuration);
            deserializer.Deserialize(rootElement, ns, onlyPublic: true);
            var callerElement = rootElement.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == CallerElement.Xml.Elements.Caller);
            callerAttributes = callerElement == null
                ? new List<KeyValuePair<string, string>>()
                : ((CallerElement)callerElement).GetAttributes().ToList();
            return deserializer.Graph;
        }

        public XElement Serialize(ISolutionGraph graph, IProductService productService, ILocaleAppComponent localAppComponent,
            IndustryConfigurationValues.CheckStates checkStatus, string configuratorName, string configuratorVersion,
            string xmlVersion = IndustryConfigurationValues.DefaultXmlVersion, string namespacePrefix = null, XNamespace ns = null)
        {
            var serializer = new IndustryConfigurationSerializer();
            serializer.Serialize(graph, productService, localAppComponent, checkStatus, configuratorName, configuratorVersion, xmlVersion,
                namespacePrefix, ns);
            return serializer.RootElement;
        }
    }
}
