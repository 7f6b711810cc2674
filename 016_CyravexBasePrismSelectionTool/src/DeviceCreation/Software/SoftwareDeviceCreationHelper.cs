using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Base.Services;
using Cyravex.Graph;
using Cyravex.Graph.GraphPathValues;
using Cyravex.XGraph;
using Microsoft.Practices.Unity;
using System.Linq;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software
{
    /// <summary>
    /// This class contains all methodes which are needed to create and modify software device,
    /// like STEP 7, ProSave and more.
    /// You can add a new device by calling <see cref="AddNewSoftwareDevice"/>.
    /// The different configurations could added or changed by calling <see cref="AddToExistingSoftwareDevice"/>
    /// </summary>
    public static class SoftwareDeviceCreationHelper
    {
        /// <summary>
        /// This property has all knutes of the graph path and its values, if two or more are formed together.
        /// So for example <p>PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUJA</p> and
        /// <p>PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUNEIN</p> with the same assosication,
        /// must be toggled together, by changing the value of inner loop in the first value with "JA", must all graph path values
        /// be set to "NEIN".
        /// </summary>
        public static IEnumerable<KeyValuePair<KeyValuePair<string, IScalarTypeDictionary<string, object>>, KeyValuePair<string, IScalarTypeDictionary<string, object>>>> CompositeGraphPathValues
        {
            // Built anew on each enumeration, so every caller gets fresh pair instances and fresh
            // value dictionaries.
            get
            {
                // The key is the path looked for among the incoming values and the value is the
                // path removed from the stored ones; the key path is the one that gets kept.
                yield return new KeyValuePair<KeyValuePair<string, IScalarTypeDictionary<string, object>>, KeyValuePair<string, IScalarTypeDictionary<string, object>>>
                (
                    CreateGraphPathValueForListOptionValue(@"PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUJA"),//Search graph path value
                    CreateGraphPathValueForListOptionValue(@"PlantConfiguration.Software.STEP7V14.STEP7V14.STEP7F-CPUAuswahl.F-CPUNEIN")//Applying graph path value
                );
            }
        }

        /// <summary>
        /// This method uses the <paramref name="solutionGraph"/> to create a pageload configurable software device with default parameters. The new device
        /// will be added to the <paramref name="localProject"/> and returns a aggregated <see cref="KeyValuePair{T1,T2}"/>.
        /// </summary>
        /// <param name="solutionGraph">The current solution graph</param>
        /// <param name="localProject">The current selected project in project tree</param>
        /// <param name="deviceName">The name of the device</param>
        /// <param name="deviceType">The type of device, this param is nessesary for device amount calculator</param>
        /// <param name="graphPathValues">The graph path values which have to be set from the beginning on</param>
        /// <param name="exceptedGraphPathValues">The graph path values have to be exchanged from the configurable software device</param>
        /// <param name="productService">The article service </param>
        /// <param name="configurationWizardService">The service, with that calculations can be started and resulted</param>
        /// <returns>A (<see cref="Device"/>,<see cref="IEnumerable{IArticle}"/>) aggregation<see cref="KeyValuePair{T1,T2}"/> which holds the created device and all with it associated articles</returns>
        public static KeyValuePair<Device, IEnumerable<IArticle>> AddNewSoftwareDevice(ISolutionGraph solutionGraph,
            Project localProject, string deviceName, string deviceType,
            IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues,
            IEnumerable<KeyValuePair<KeyValuePair<string, IScalarTypeDictionary<string, object>>, KeyValuePair<string, IScalarTypeDictionary<string, object>>>> exceptedGraphPathValues,
            IProductService productService, IConfigurationWizardService configurationWizardService)
        {
            var device = SolutionFactory.CreateDevice(deviceName, deviceType);
            // The device is added before it is configured, so the selection extension looked up
            // later belongs to a device that is already in the graph.
            ProjectHelper.AddDevice(solutionGraph, localProject, new[] { device });
            var articlesResult = new List<IArticle>();
            // With no values to set, the device stays in the project with no wizard run and no
            // articles, and the returned article list is empty.
            if (graphPathValues.Any())
                articlesResult.AddRange(AddToExistingSoftwareDevice(solutionGraph, device, graphPathValues, exceptedGraphPathValues, productService, configurationWizardService));

            return new KeyValuePair<Device, IEnumerable<IArticle>>(device, articlesResult);
        }

        /// <summary>
        /// This method edit the <paramref name="device"/> with the given <paramref name="graphPathValues"/>.
        /// </summary>
        /// <param name="solutionGraph">The actual solution graph</param>
        /// <param name="device">The target pageload device which has to be edit </param>
        /// <param name="graphPathValues">The graph path values which have to be set</param>
        /// <param name="exceptedGraphPathValues">The graph path values, which can't be mixed togheter with the graphPathValues</param>
        /// <param name="productService">The article service </param>
        /// <param name="configurationWizardService">The service, with that calculations can be started and resulted</param>
        /// <returns>Returns all articles which are associated to the <paramref name="device"/>.</returns>
        public static IEnumerable<IArticle> AddToExistingSoftwareDevice(ISolutionGraph solutionGraph, Device device,
            IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues,
            IEnumerable<KeyValuePair<KeyValuePair<string, IScalarTypeDictionary<string, object>>,
                KeyValuePair<string, IScalarTypeDictionary<string, object>>>> exceptedGraphPathValues,
            IProductService productService, IConfigurationWizardService configurationWizardService)
        {
            // The stored values are read before the merge, so options set in earlier calls survive
            // unless an incoming value with the same path replaces them.
            var identifiable = solutionGraph.GetOrCreateSelectionExtension(device);
            var toggleGraphPathValue =
                InsertOrUpdateGraphPathValue(identifiable.GetGraphPathProperties().ToList(), graphPathValues, exceptedGraphPathValues);

            bool wizardHasError;
            // wizardHasError is set but never read here, so the graph is used and stored even when
            // the wizard reports an error.
            var deviceProductDefinitionGraph =
                configurationWizardService.GetProductDefinitionGraph(device, toggleGraphPathValue, out wizardHasError);
            var configuration = configurationWizardService.GetGraphPathValues(deviceProductDefinitionGraph);

            // The device keeps the values worked out by the wizard, which can hold more than the
            // merged input.
            identifiable.SetGraphPathProperties(configuration);

            var isIncompleteConfiguration =
                configurationWizardService.IsConfigurationIncomplete(deviceProductDefinitionGraph.Graph, device);

            // The flag is written on every call, so a setup that became complete clears an earlier
            // incomplete mark.
            device.SetProperty("ConfigurationIncomplete", isIncompleteConfiguration, true);

            // This is materialised once because the same list is used to create device articles
            // and is also returned to the caller.
            var articles = configurationWizardService.GetArticles(deviceProductDefinitionGraph.Graph).ToList();
            CreateArticlesForSoftwareDevice(productService, solutionGraph, device, articles);

            return articles;
        }

        private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>>
            ApplyCompositeGraphPathValues(IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValuesOriginal,
                IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValusList)
        {
            // The removals go to a copy while the query runs over the original list, so
            // enumerating and removing never touch the same list.
            var graphPathValuesSource = graphPathValuesOriginal.ToList();
            foreach (var keyValuePair in CompositeGraphPathValues)
            {
                var compositeGraphPathValueShouldSet = keyValuePair.Key;
                var searchGraphPathValue = keyValuePair.Value;

                // Only the path key is compared; the selected value in the dictionary is not
                // looked at.
                if (graphPathValusList
                    .Where(gpv => gpv.Key == compositeGraphPathValueShouldSet.Key)
                    .Any())
                {
                    graphPathValuesOriginal.
                        Where(gpv => gpv.Key == searchGraphPathValue.Key)
                        .ForEach(gpv => graphPathValuesSource.Remove(gpv));
                }
            }

            return graphPathValuesSource;
        }

        private static void CreateArticlesForSoftwareDevice(IProductService productService, ISolutionGraph solutionGraph, Device device,
            IEnumerable<IArticle> articles)
        {
            // Each article is created again from its Mlfb alone; nothing else of the wizard
            // article is carried over, and a repeated Mlfb gives a second article.
            foreach (var article in articles.Select(article => article.Mlfb))
            {
                var createArticle = SolutionFactory.CreateArticle(article);

                // The order flag is copied from the device when the article is made, so it does
                // not follow later changes to the device.
                createArticle.IsOrder = device.IsOrder;

                // The article must be in the graph before interfaces and ports are set on it.
                device.Add(createArticle, solutionGraph);

                //Set ports and network interfcaes to article
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(createArticle, solutionGraph,
                    productService);
            }
        }

        private static KeyValuePair<string, IScalarTypeDictionary<string, object>> CreateGraphPathValue(string id, string propertyName, object propertyValue)
        {
            var element = new GraphElement
            {
                Id = id
            };

            // The path points straight at one node by its id and does not depend on where that
            // node sits in the solution graph.
            var formedGraphPath =
            new GraphPathFactory<IXGraph, IXNode, IXEdge>()
                .CreateDirectNodeGraphPath(new GraphElementInstanceId(element));

            // Each pair carries exactly one property, so merging by key replaces the whole entry
            // and never combines properties.
            return new KeyValuePair<string, IScalarTypeDictionary<string, object>>(
                formedGraphPath,
                new ScalarTypeDictionary<string, object>()
                {
                    { propertyName, propertyValue }
                });
        }

        /// <summary>
        /// Creates a new <see cref="KeyValuePair{T1,T2}"/>, with the value name. The value name under that name is the knots name an the
        /// value will either true or false
        /// </summary>
        /// <param name="valueName">The value name, from <see cref="SoftwareConstants.IdMapping"/>, example: "STEP7F-CPUAuswahl.F-CPUJA"</param>
        /// <returns>The graph path value pair</returns>
        public static KeyValuePair<string, IScalarTypeDictionary<string, object>> CreateGraphPathValueForListOptionValue(string valueName)
        {
            // Throws KeyNotFoundException when the name is not in IdMapping. The property is
            // always "Selected" with the value true, so a list option is only ever switched on
            // here.
            return CreateGraphPathValue(SoftwareConstants.IdMapping[valueName], "Selected", true);
        }

        /// <summary>
        /// Creates a new <see cref="KeyValuePair{T1,T2}"/>, with the value name. The value name under that name is the knots name an the
        /// value will be the count
        /// </summary>
        /// <param name="valueName">The value name, from <see cref="SoftwareConstants.IdMapping"/> that has the type <see cref="System.Double"/></param>
        /// <param name="count">The count, which will be set as value</param>
        /// <returns>The graph path value pair</returns>
        public static KeyValuePair<string, IScalarTypeDictionary<string, object>> CreateGraphPathValueForNumberOption(string valueName, int count)
        {
            // The int count is boxed as int in the dictionary, even though the docs describe the
            // option as double.
            return CreateGraphPathValue(SoftwareConstants.IdMapping[valueName], "Value", count);
        }

        /// <summary>
        /// Creates a sub graph from the outgoing edges of <paramref name="newRootElement"/>
        /// </summary>
        /// <param name="solutionGraph">The solution graph which has to be converted to a sub graph</param>
        /// <param name="newRootElement">The new root element the subgraph needs</param>
        /// <returns>The new sub solution graph</returns>
        public static ISolutionGraph CreateSubGraph(ISolutionGraph solutionGraph, Identifiable newRootElement)
        {
            // The new root and its outgoing edges go into a fresh graph, and the given graph is
            // passed in only as the source.
            var result = SolutionFactory.CreateGraph();
            var graphFactory = new GraphFactory();

            graphFactory.CreateSubGraphFromOutgoingEdges(solutionGraph, result, newRootElement);
            return result;
        }

        private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> ExceptGraphPathValues(
            IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> sourceGraphPathValues,
            IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> changingGraphPathValues,
            IEnumerable<KeyValuePair<KeyValuePair<string, IScalarTypeDictionary<string, object>>,
                KeyValuePair<string, IScalarTypeDictionary<string, object>>>> exceptGraphPahtValuePairs)
        {
            // Same copy pattern as in the composite step: the query reads the incoming list and
            // removals hit the copy, so each removal is safe during enumeration.
            var changeGraphPathValuesResult = changingGraphPathValues.ToList();
            foreach (var keyValuePair in exceptGraphPahtValuePairs)
            {
                var noChangingGraphPathValue = keyValuePair.Key;
                var exceptGraphPathValueValue = keyValuePair.Value;

                // Pairs are checked one after another against the unchanged stored list, so their
                // order does not change the result.
                if (sourceGraphPathValues
                    .Where(gpv => gpv.Key == noChangingGraphPathValue.Key)
                        .Any())
                    changingGraphPathValues
                        .Where(gpv => gpv.Key == exceptGraphPathValueValue.Key)
                        .ForEach(gpv => changeGraphPathValuesResult.Remove(gpv));
            }
            return changeGraphPathValuesResult;
        }

        private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> InsertOrUpdateGraphPathValue(
            IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValueSources,
            IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues,
            IEnumerable<KeyValuePair<KeyValuePair<string, IScalarTypeDictionary<string, object>>,
                KeyValuePair<string, IScalarTypeDictionary<string, object>>>> exceptedGraphPathValues)
        {
            var graphPathValueSourcesList = graphPathValues.ToList();
            var graphPathValueSourceValue = graphPathValueSources.ToList();
            // Incoming values are first filtered against the stored ones: when a stored value
            // matches the first path of an exclusion pair, an incoming value with the second path
            // is dropped, so the stored choice stands.
            var exceptedGraphPathValue = ExceptGraphPathValues(graphPathValueSourceValue, graphPathValueSourcesList, exceptedGraphPathValues).ToList();
            // Then stored values are filtered against the remaining incoming ones: when an
            // incoming value matches the first path of a composite pair, the stored value with the
            // second path is dropped, so it cannot re-enter through the union below.
            var groupValues = ApplyCompositeGraphPathValues(graphPathValueSourceValue, exceptedGraphPathValue);

            var pairComparer = new LambdaComparer<KeyValuePair<string, IScalarTypeDictionary<string, object>>>(
                (pair1, pair2) => pair1.Key == pair2.Key);

            // The union keeps the incoming values first; a stored value is added only when no
            // incoming value has the same path key, so the incoming side wins on every duplicate
            // path. Comparison is by key alone, the value dictionaries are never compared.
            return exceptedGraphPathValue.Union(groupValues, pairComparer).ToList();
        }
    }
}
