/*
 * Loads IPC product definition graphs from a capd file through the delivery deserializer and
 * answers queries against them: MLFB strings, option lists, validity, texts, prices, current
 * consumption and network interfaces. Family and type graphs are cached per key, and the same
 * instance is handed to every caller, so selections made on it by PreSelectIpcOptions or
 * UpdateIpcMlfbByOption stay visible to later callers. Most public methods first pass the graph
 * through IsIpcTypeStructure, which requires product-type level unless told otherwise. Option
 * selection is always followed by ProcessorValueHelper.ProcessConditionedActions before MLFBs or
 * prices are read. UpdateNetworkInterfaces brings a solution article's interfaces and ports in
 * line with those derived from a type graph configured for the article's MLFB.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.Settings;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Graphics;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;
using Cyravex.XGraph;
using Article = Cyravex.Business.SelectionTool.Model.Article;
using ArticleDefinition = Cyravex.Business.ProductDefinition.Model.Article.Article;
using ArticleExtensions = Cyravex.Business.SelectionTool.Model.Extensions.ArticleExtensions;
using DeviceExtensions = Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;
using IpcNetworkInterface = Cyravex.Business.ProductDefinition.Model.Structure.NetworkInterface;
using NetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;
using ProductDefinitionGraph = Cyravex.Business.ProductDefinition.Model.ProductDefinitionGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services
{
    /// <summary>
    /// Implements IIpcService. The shared state is the graph cache, the app settings resolved once
    /// in the constructor, and the change set graph and product service, which are resolved lazily
    /// from the service locator.
    /// </summary>
    public class IpcService : IIpcService
    {
        /// <summary>
        /// Prefix for the names generated by GetPortName for ports whose name parses as a GUID,
        /// giving P1, P2 and so on.
        /// </summary>
        private const string PortBaseName = "P";

        private readonly IAppAssemblyService _appAssemblyService;
        private readonly IAppSettingsExtension _appSettingsExtension;
        private readonly IDeliveryXmlSerializer _deliveryXmlSerializer;
        private readonly IProductDefinitionGraphService _graphService;
        private readonly INormalizedTextService _normalizedTextService;
        /// <summary>
        /// Keyed by capd path and IPC type name; family graphs use an empty string as the type.
        /// Nothing in this class removes entries, so a graph loaded once is reused for the lifetime
        /// of the service.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, IXGraph> _productDefinitionGraphCache = new Dictionary<Tuple<string, string>, IXGraph>();
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextProvider<string> _textProvider;
        private IChangeSetGraph _changeSetGraph;
        private IProductService _productService;

        public IpcService(
            ITextProvider<string> textProvider,
            ISolutionGraph solutionGraph,
            INormalizedTextService normalizedTextService,
            IAppAssemblyService appAssemblyService,
            IDeliveryXmlSerializer deliveryXmlSerializer,
            IProductDefinitionGraphService graphService)
        {
            _graphService = graphService;
            _textProvider = textProvider;
            _solutionGraph = solutionGraph;
            _normalizedTextService = normalizedTextService;

            _appAssemblyService = appAssemblyService;
            _deliveryXmlSerializer = deliveryXmlSerializer;

            // Resolved once here. If it is null, AdjustCapdFilePath cannot supply a default path,
            // and every load without an explicit path then fails in CheckCapdFile.
            _appSettingsExtension = GetIpcAppSettings();
        }

        /// <summary>
        /// The result is stored only when it is non-null, so a failed or empty lookup is retried on
        /// the next access rather than cached.
        /// </summary>
        private IChangeSetGraph ChangeSetGraph => _changeSetGraph ?? (_changeSetGraph = GetChangeSetGraph());

        /// <summary>
        /// Resolved on first use and then kept. Unlike the other locator lookups in this class, it
        /// has no exception handling around it, so a resolution failure surfaces from whichever
        /// call first runs conditioned actions.
        /// </summary>
        private IProductService ProductService => _productService ?? (_productService = ServiceLocator.Current.GetInstance<IProductService>());

        /// <summary>
        /// Only a null or empty path is replaced: the configured capd path is combined with the
        /// assembly directory. Any other path, including a relative one, is returned unchanged, and
        /// with no settings an empty input stays empty.
        /// </summary>
        private string AdjustCapdFilePath(string path)
        {
            if (string.IsNullOrEmpty(path) && null != _appSettingsExtension)
            {
                path = Path.Combine(_appAssemblyService.AssemblyDirectory, _appSettingsExtension.IpcCapdFilePath);
            }
            return path;
        }

        /// <summary>
        /// All three of name, network type and virtual flag must match. A change in any one of them
        /// makes UpdateNetworkInterfaces remove the old interface and create a new one instead of
        /// updating its ports.
        /// </summary>
        private bool AreNetworkInterfacesEqual(NetworkInterface ni1, NetworkInterfaceProperties ni2)
        {
            return ni1.Name == ni2.NameInGrafic && ni1.NetworkType == ni2.NetworkType && ni1.IsVirtual == ni2.VirtualInterface;
        }

        /// <summary>
        /// Reports a bad path by throwing instead of returning false: ArgumentNullException for a
        /// null or empty path, FileNotFoundException when no file exists there.
        /// </summary>
        private bool CheckCapdFile(string capdFilePath)
        {
            if (string.IsNullOrEmpty(capdFilePath))
            {
                throw new ArgumentNullException(nameof(capdFilePath));
            }

            if (!File.Exists(capdFilePath))
            {
                throw new FileNotFoundException(null, capdFilePath);
            }

            return true;
        }


        /// <summary>
        /// Walks ChangeSet to Prices root to SinglePrice and picks the first single price whose
        /// target id equals the object's id. Returns null when the change set has no Prices root or
        /// no price targets the object.
        /// </summary>
        private static SinglePrice GetChangedSinglePrice(IChangeSetGraph graph, IBusinessObject businessObject)
        {
            ArgumentNullException.ThrowIfNull(graph);
            var prices = GetChangeSetRoots<Prices>(graph).FirstOrDefault();
            if (null == prices)
            {
                return null;
            }
            return graph.GetNodesFromOutgoingEdges<SinglePrice>(prices).FirstOrDefault(item => item.TargetBusinessObjectId == businessObject.Id);
        }

        /// <summary>
        /// A null graph yields null, as does a graph without a ChangeSet root; with several roots
        /// the first is used.
        /// </summary>
        private static ChangeSet GetChangeSet(IChangeSetGraph graph)
        {
            return graph?.GetRootNodesOfType<ChangeSet>()
                         .FirstOrDefault();
        }

        /// <summary>
        /// Any exception from the locator is swallowed, so callers only ever see null for an
        /// unavailable change set graph.
        /// </summary>
        private IChangeSetGraph GetChangeSetGraph()
        {
            try
            {
                return ServiceLocator.Current.TryGetInstance<IChangeSetGraph>();
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Returns the change set's outgoing neighbours of type T, or an empty list when the graph
        /// has no change set. A null graph throws rather than returning empty.
        /// </summary>
        private static IEnumerable<T> GetChangeSetRoots<T>(IChangeSetGraph graph)
            where T : ChangeSetRoot
        {
            ArgumentNullException.ThrowIfNull(graph);
            var changeSet = GetChangeSet(graph);
            if (null == changeSet)
            {
                return new List<T>();
            }
            return graph.GetNodesFromOutgoingEdges(changeSet)
                        .OfType<T>();
        }


        /// <summary>
        /// Turns an option value's key/value data into consumption data. Options without a
        /// "VoltageType" key return null, and the public overload filters these out. Each of the
        /// four keys is optional on its own: a missing key gives a null value in the matching unit
        /// (volts, string, milliamperes), and a present value is converted through ToString. The
        /// key strings must match the stored keys exactly, or the value silently comes out null.
        /// </summary>
        private CurrentConsumptionData GetCurrentConsumptionData(OptionListValue option)
        {
            if (!((KeyValueContainer<string, object>)option).ContainsKey("VoltageType"))
            {
                return null;
            }

            var voltageUnit = Unit.Volt;
            ValueWithUnit voltage = ((KeyValueContainer<string, object>)option).TryGetValue("Voltage", out var voltageValue) == true
                                        ? ValueWithUnit.Create(voltageValue.ToString(), voltageUnit, null)
                                        : ValueWithUnit.CreateNull(voltageUnit);
            var voltageTypeUnit = Unit.String;
            ValueWithUnit voltageType = ((KeyValueContainer<string, object>)option).TryGetValue("VoltageType", out var voltageTypeValue) == true
                                            ? ValueWithUnit.Create(voltageTypeValue.ToString(), voltageTypeUnit, null)
                                            : ValueWithUnit.CreateNull(voltageTypeUnit);
            var currentConsumptionUnit = Unit.MilliAmpere;
            ValueWithUnit currentConsumption = ((KeyValueContainer<string, object>)option).TryGetValue("CurrentConsumtion", out var currentConsumptionValue) == true
                                                   ? ValueWithUnit.Create(currentConsumptionValue.ToString(), currentConsumptionUnit, null)
                                                   : ValueWithUnit.CreateNull(currentConsumptionUnit);
            var currentConsumptionMaxUnit = Unit.MilliAmpere;
            ValueWithUnit currentConsumptionMax = ((KeyValueContainer<string, object>)option).TryGetValue("CurrentConsumptionMax", out var currentConsumptionMaxValue) == true
                                                      ? ValueWithUnit.Create(currentConsumptionMaxValue.ToString(), currentConsumptionMaxUnit, null)
                                                      : ValueWithUnit.CreateNull(currentConsumptionMaxUnit);

            return new CurrentConsumptionData
                   {
                       Voltage = voltage,
                       VoltageType = voltageType,
                       CurrentConsumption = currentConsumption,
                       CurrentConsumptionMax = currentConsumptionMax
                   };
        }

        /// <summary>
        /// Exceptions are swallowed to null. This is called from the constructor and again on every
        /// name or option list text request in GetLocaleText.
        /// </summary>
        private IAppSettingsExtension GetIpcAppSettings()
        {
            try
            {
                return ServiceLocator.Current.TryGetInstance<IAppSettingsExtension>();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a multi-line summary: the current MLFB, then one line per configurable component
        /// with the long name of its selected value, then the product type description if that is
        /// not blank. For example, MLFB "M" with components whose values read "A" and "B" and
        /// description "D" gives "M", "A", "B", "D" on four lines. A value with no text adds an
        /// empty line.
        /// </summary>
        private string GetIpcConfigurationSummaryAsString(IProductDefinitionGraph graph)
        {
            string mlfb = IpcHelper.GetCurrentIpcConfigurationAsMlfb(_graphService, graph);
            IEnumerable<Group> configurableIpcComponents = IpcHelper.GetConfigurableIpcComponents(graph);
            foreach (Group configurableIpcComponent in configurableIpcComponents)
            {
                OptionList optionList = _graphService.GetFirstVisibleOptionListForGroup(graph, configurableIpcComponent);
                // The "is var" pattern always matches, so the condition is only the null test.
                // When nothing is selected the first value is shown instead, and First throws if
                // the option list has no values at all.
                if (graph.GetOptionListValuesFromOption(optionList).FirstOrDefault(olv => olv.Selected) is var selectedListValue
                    && null == selectedListValue)
                {
                    selectedListValue = graph.GetOptionListValuesFromOption(optionList).First();
                }
                mlfb += Environment.NewLine + GetText(graph, selectedListValue, TextTypes.LongName, "Text");
            }
            var ipcProperties = GetText(graph, IpcHelper.GetIpcProperties(graph), TextTypes.ProductTypeDescription, "Text");
            // The separator is added only when there is a description, so the summary never ends
            // with a trailing newline.
            var suffix = string.IsNullOrWhiteSpace(ipcProperties) ? string.Empty : Environment.NewLine;
            return mlfb + suffix + ipcProperties;
        }

        /// <summary>
        /// Overwrites single characters of the MLFB at the indices the helper reports for this
        /// option value. For example, "ABCDE" with (2, 'X') becomes "ABXDE". An index at or beyond
        /// the string's length makes Substring throw.
        /// </summary>
        private static string GetIpcMlfbWithSelectedPlainOption(IXGraph ipcTypeStructure, OptionListValue optionListValue, string currentMlfb)
        {
            foreach (var (index, currentCharacter) in IpcHelper.CharactersAtIndexSetByConfigurableIpcOption(ipcTypeStructure as IProductDefinitionGraph, optionListValue))
            {
                currentMlfb = currentMlfb.Substring(0, index) + currentCharacter + currentMlfb.Substring(index + 1);
            }
            return currentMlfb;
        }

        /// <summary>
        /// LastIndexOf returns -1 when "-Z" is absent, which is below 18, so the marker is
        /// appended. A "-Z" found at index 18 or later is reused, so several Z options collect
        /// after one marker, each added as a space and its suffix. A "-Z" earlier than index 18
        /// does not count.
        /// </summary>
        private string GetIpcMlfbWithSelectedZOption(OptionListValue optionListValue, string currentMlfb)
        {
            if (currentMlfb.LastIndexOf("-Z", StringComparison.Ordinal) < 18)
            {
                currentMlfb += "-Z";
            }
            return currentMlfb + " " + IpcZOptionsHelper.GetSuffixForListValue(optionListValue);
        }

        /// <summary>
        /// Non-GUID names are kept as they are. Each GUID name advances the caller's counter, so
        /// names [GUID, "X1", GUID] become P1, X1, P2. The counter is passed by ref so numbering
        /// carries across the caller's loop.
        /// </summary>
        private string GetPortName(NetworkPort port, ref int portNameCounter)
        {
            if (!Guid.TryParse(port.Name, out _))
            {
                return port.Name;
            }

            ++portNameCounter;
            return $"{PortBaseName}{portNameCounter}";
        }

        /// <summary>
        /// Non-product-definition graphs have no selected type and give null.
        /// </summary>
        private Group GetSelectedProductType(IXGraph graph)
        {
            return graph is IProductDefinitionGraph pdGraph ? pdGraph.GetSelectedProductType() : null;
        }

        /// <summary>
        /// The text id is built from "Ipc." plus the selected product type name, or "Ipc." alone
        /// when no type is selected, together with the object and the text type name. An empty
        /// result, a result equal to the id, or a result equal to "Ipt." plus the id are all
        /// returned as null.
        /// </summary>
        private string GetText(IXGraph graph, IGraphElement businessObject, TextTypes textType, string fallbackProperty)
        {
            if (null == businessObject)
            {
                return null;
            }

            Group productType = GetSelectedProductType(graph);
            string productTypeName = "Ipc." + (null != productType ? productType.Name : string.Empty);
            var toId = _normalizedTextService.GetCatTextId(productTypeName, businessObject, textType.ToString());
            var text = _textProvider.GetText(toId);
            if (string.IsNullOrEmpty(text) || text == toId || text == ("Ipt." + toId))
            {
                return null;
            }
            return text;
        }

        /// <summary>
        /// A non-optional preconfigured IPC returns its name without any lookup. An optional one
        /// builds an id with no text type, appends the name, and returns the provider's result
        /// without the empty or echo checks of the other overload.
        /// </summary>
        private string GetText(IXGraph graph, PreConfiguredIpc preConfiguredIpc)
        {
            if (null == preConfiguredIpc)
            {
                return null;
            }

            if (!preConfiguredIpc.IsOptional)
            {
                return preConfiguredIpc.Name;
            }

            Group productType = GetSelectedProductType(graph);
            string productTypeName = "Ipc." + (null != productType ? productType.Name : string.Empty);
            var toId = _normalizedTextService.GetCatTextId(productTypeName, preConfiguredIpc, null);
            toId += preConfiguredIpc.Name;
            return _textProvider.GetText(toId);
        }

        /// <summary>
        /// Uses the cached type graph, so the MLFB selection and conditioned actions applied here
        /// change the shared instance. If loading returns null, PreSelectIpcOptions returns false
        /// and null is passed back.
        /// </summary>
        private IXGraph GetTypeGraphConfiguredForMlfb(string deviceTypeId, string mlfb)
        {
            IXGraph graph = GetIpcTypeStructure(deviceTypeId, null, true);
            PreSelectIpcOptions(graph, mlfb, true);
            return graph;
        }

        /// <summary>
        /// Non-product-definition input gives null. A null level accepts any level. Otherwise a
        /// graph at a different level, such as a family graph passed where a type graph is
        /// expected, throws ArgumentException rather than returning null.
        /// </summary>
        private IProductDefinitionGraph IsIpcTypeStructure(IXGraph structure, ProductLevels? productLevel = ProductLevels.ProductType)
        {
            if (!(structure is IProductDefinitionGraph pdGraph))
            {
                return null;
            }
            if (productLevel is null)
            {
                return pdGraph;
            }
            if (pdGraph.ProductLevel != productLevel)
            {
                throw new ArgumentException($"structure has no product level like '{productLevel}'");
            }
            return pdGraph;
        }

        /// <summary>
        /// Reconciles ports by plug type group, using counts only; existing port names are never
        /// compared or renamed. For example, with 2 existing ports in group R and new properties of
        /// 3 in R and 1 in S, the third R port and the S port are added and nothing is removed.
        /// With only 1 R in the new list, the existing R port at position 1 is removed instead.
        /// Groups absent from the new list have a count of 0, so all their ports are removed.
        /// </summary>
        private void UpdateNetworkPorts(ISolutionGraph solutionGraph, NetworkInterface existingNetworkInterface, List<PortProperties> newPortsProperties)
        {
            List<Port> existingPorts = NetworkHelper.GetPorts(solutionGraph, existingNetworkInterface).ToList();

            List<IGrouping<string, PortProperties>> newPortsByPlugType = newPortsProperties.GroupBy(port => port.PlugTypeGroup).ToList();
            // Grouped once before any ports are added, so the removal loop below works on the
            // ports that existed on entry.
            List<IGrouping<string, Port>> existingPortsByPlugType = existingPorts.GroupBy(port => port.PlugTypeGroup).ToList();

            foreach (var newGroup in newPortsByPlugType)
            {
                var existingGroup = existingPortsByPlugType.FirstOrDefault(group => group.Key == newGroup.Key);
                int existingCount = existingGroup?.Count() ?? 0;

                for (int i = existingCount; i < newGroup.Count(); i++)
                {
                    PortProperties newPortProperties = newGroup.ElementAt(i);
                    Port newPort = SolutionFactory.CreatePort(newPortProperties.NetworkPortName, existingNetworkInterface, newPortProperties.PlugTypeGroup, newPortProperties.NetworkPortSort);
                    NetworkHelper.AddPorts(solutionGraph, existingNetworkInterface, new List<Port> { newPort });
                }
            }

            foreach (var existingGroup in existingPortsByPlugType)
            {
                var newGroup = newPortsByPlugType.FirstOrDefault(group => group.Key == existingGroup.Key);
                int newCount = newGroup?.Count() ?? 0;

                var portsToRemove = existingGroup.ToList();

                for (int i = newCount; i < portsToRemove.Count; i++)
                {
                    NetworkHelper.DisconnectAndRemovePort(solutionGraph, portsToRemove[i], existingNetworkInterface);
                }
            }
        }

        /// <summary>
        /// Accepts a graph of any product level. A non-product-definition graph gives null, and an
        /// ipc that is not a Group throws ArgumentNullException.
        /// </summary>
        public string GetBaseMlfb(IXGraph ipcBusinessStructure, IBusinessObject ipc)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcBusinessStructure, null);
            if (null == graph)
            {
                return null;
            }
            Group ipcGroup = ipc as Group;
            ArgumentNullException.ThrowIfNull(ipcGroup, nameof(ipc));
            return IpcHelper.GetBaseMlfb(graph, ipcGroup);
        }

        /// <summary>
        /// Configures the type graph for the MLFB, then collects data from every selected option
        /// value that carries a voltage type. Empty input or a failed load gives an empty
        /// collection, but a missing capd file still throws from the path check.
        /// </summary>
        public IReadOnlyCollection<CurrentConsumptionData> GetCurrentConsumptionData(string mlfb, string deviceType)
        {
            if (string.IsNullOrEmpty(mlfb) || string.IsNullOrEmpty(deviceType))
            {
                return Array.Empty<CurrentConsumptionData>();
            }

            var graph = GetTypeGraphConfiguredForMlfb(deviceType, mlfb);
            if (graph is null)
            {
                return Array.Empty<CurrentConsumptionData>();
            }
            return graph.Nodes.OfType<OptionListValue>()
                        .Where(option => option.Selected)
                        .Select(GetCurrentConsumptionData)
                        .Where(data => data is not null)
                        .ToList();
        }

        /// <summary>
        /// Reads the factor for the price group's name from the solution's "PriceDiscounts"
        /// dictionary and converts it to double. No solution, no dictionary, no entry or any
        /// exception, including a failed conversion, gives 1.0. An argument that is not a
        /// PriceGroup throws before the try block.
        /// </summary>
        public double GetDiscountFactor(IBusinessObject priceGroup)
        {
            PriceGroup priceGroupAsProductDefPriceGroup = priceGroup as PriceGroup;
            ArgumentNullException.ThrowIfNull(priceGroupAsProductDefPriceGroup, nameof(priceGroup));

            try
            {
                var solution = ServiceLocator.Current.GetInstance<ISolutionGraph>().GetSolution();
                if (null == solution)
                {
                    return 1.0;
                }

                if (solution.GetProperty("PriceDiscounts") is not ScalarTypeDictionary<string, object> priceDiscounts)
                {
                    return 1.0;
                }

                if (!priceDiscounts.TryGetValue(priceGroupAsProductDefPriceGroup.Name, out var priceGroupValue))
                {
                    return 1.0;
                }

                return Convert.ToDouble(priceGroupValue);
            }
            catch (Exception)
            {
                return 1.0;
            }
        }

        /// <summary>
        /// Only type-level graphs are accepted; the basic equipment string comes straight from
        /// IpcHelper.
        /// </summary>
        public string GetFixIpcContent(IXGraph ipcTypeStructure)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);
            if (null == graph)
            {
                return null;
            }

            return IpcHelper.GetBasicEquipment(graph);
        }

        /// <summary>
        /// The cache key is built from the path as passed, before AdjustCapdFilePath, so a null
        /// path and the same default path given explicitly occupy separate entries. Deserialization
        /// sits outside any try block, so its exceptions reach the caller.
        /// </summary>
        public IXGraph GetIpcFamilyStructure(string capdFilePath = null, bool useCache = true)
        {
            var graphKey = new Tuple<string, string>(capdFilePath, string.Empty);
            if (useCache && _productDefinitionGraphCache.ContainsKey(graphKey))
            {
                return _productDefinitionGraphCache.GetKeyValue(graphKey);
            }

            capdFilePath = AdjustCapdFilePath(capdFilePath);
            if (!CheckCapdFile(capdFilePath))
            {
                return null;
            }

            IProductDefinitionGraph graph = _deliveryXmlSerializer.Deserialize(capdFilePath, "Ipc", ProductLevels.ProductFamily);
            if (null == graph)
            {
                return null;
            }

            // Conditioned actions run before caching, so the cached family graph is already
            // processed.
            ProcessorValueHelper.ProcessConditionedActions(graph, ProductService);

            if (useCache)
            {
                _productDefinitionGraphCache.Add(graphKey, graph);
            }

            return graph;
        }

        /// <summary>
        /// Returns the first graphic of a type-level graph, or null when there is none.
        /// </summary>
        public IBusinessObject GetIpcGraphic(IXGraph ipcTypeStructure)
        {
            var graph = IsIpcTypeStructure(ipcTypeStructure);

            if (null == graph)
            {
                return null;
            }

            return graph.GetGraphics().FirstOrDefault();
        }

        /// <summary>
        /// Failures while computing the MLFB are logged as a warning and returned as null, which
        /// UpdateIpcMlfbByOption passes on.
        /// </summary>
        public string GetIpcMasterMlfb(IXGraph ipcTypeStructure)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);
            if (null == graph)
            {
                return null;
            }
            try
            {
                return IpcHelper.GetCurrentIpcConfigurationAsMlfb(_graphService, graph);
            }
            catch (Exception e)
            {
                GLog.Warning(this, new Exception("Could not found the master ipc mlfb", e));
                return null;
            }
        }

        /// <summary>
        /// Accepts a product definition graph of any level and throws ArgumentException otherwise.
        /// Option lists defined at product-type level are added in Sorting order; internal lists
        /// and lists with no values are skipped.
        /// </summary>
        public IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> GetIpcOptions(IXGraph ipcGraph)
        {
            if (!(ipcGraph is IProductDefinitionGraph graph))
            {
                throw new ArgumentException("ipcStructure");
            }

            var result = new Dictionary<IBusinessObject, IEnumerable<IBusinessObject>>();

            foreach (var option in ((IEnumerable<IXNode>)graph.Nodes).OfType<OptionList>()
                                                                         .Where(ol => ol.DefinedIn == ProductLevels.ProductType)
                                                                         .OrderBy(option => option.Sorting))
            {
                if (option.Internal)
                {
                    continue;
                }

                List<OptionListValue> optionListValues = graph.GetOptionListValuesFromOption(option).ToList();
                if (!optionListValues.Any())
                {
                    continue;
                }

                result.Add(option, optionListValues);
            }

            return result;
        }

        /// <summary>
        /// The path is adjusted before the key is built, so the default path and the same path
        /// given explicitly share one entry. The path check sits outside the try block, so a
        /// missing file throws, while deserialization or conditioned-action failures are logged and
        /// return null.
        /// </summary>
        public IXGraph GetIpcTypeStructure(string ipcType, string capdFilePath = null, bool useCache = true)
        {
            if (string.IsNullOrEmpty(ipcType))
            {
                throw new ArgumentNullException(nameof(ipcType));
            }

            capdFilePath = AdjustCapdFilePath(capdFilePath);
            if (!CheckCapdFile(capdFilePath))
            {
                return null;
            }

            var graphKey = new Tuple<string, string>(capdFilePath, ipcType);
            if (useCache && _productDefinitionGraphCache.ContainsKey(graphKey))
            {
                return _productDefinitionGraphCache.GetKeyValue(graphKey);
            }
            try
            {
                IProductDefinitionGraph graph = _deliveryXmlSerializer.Deserialize(capdFilePath, ipcType, ProductLevels.ProductType);
                if (null == graph)
                {
                    return null;
                }
                ProcessorValueHelper.ProcessConditionedActions(graph, ProductService);
                if (useCache)
                {
                    // TryAdd leaves an entry that already exists under this key in place instead
                    // of throwing.
                    _productDefinitionGraphCache.TryAdd(graphKey, graph);
                }

                return graph;
            }
            #pragma warning disable ERP022 // Unobserved exception in a generic exception handler
            catch (Exception ex)
            {
                // The message embeds the current stack trace, and the caught exception travels
                // along as the inner exception.
                GLog.Error(this, new Exception("Error loading IPC type '" + ipcType + "'. StackTrace: " + Environment.StackTrace, ex));
                return null;
            }
            #pragma warning restore ERP022 // Unobserved exception in a generic exception handler
        }

        /// <summary>
        /// A non-product-definition graph gives null, while a graph at a level other than product
        /// type throws from IsIpcTypeStructure.
        /// </summary>
        public IBusinessObject GetIpcType(IXGraph ipcTypeStructure)
        {
            return IsIpcTypeStructure(ipcTypeStructure)
                ?.GetSelectedProductType();
        }

        /// <summary>
        /// The graph kind is not checked; every Group flagged as a product type is returned, copied
        /// into a list.
        /// </summary>
        public IEnumerable<IBusinessObject> GetIpcTypes(IXGraph ipcFamilyStructure)
        {
            ArgumentNullException.ThrowIfNull(ipcFamilyStructure);

            return ipcFamilyStructure.Nodes.OfType<Group>()
                                     .Where(item => item.ProductType)
                                     .ToList();
        }

        /// <summary>
        /// Dispatches on the object's runtime type, and the first matching case wins, so the order
        /// of the cases matters. A Group yields text only for ShortName; other text types for a
        /// Group give null. A null object matches no type pattern and falls through to the default
        /// branch.
        /// </summary>
        public string GetLocaleText(IXGraph ipcGraph, IBusinessObject businessObject, TextTypes textType)
        {
            string localeText = null;
            switch (businessObject)
            {
                case IArticle _:
                case IpcNetworkInterface _:
                    // A business object that is not an IXNode becomes null through the "as" cast,
                    // and GetText then returns null.
                    localeText = GetText(ipcGraph, (IGraphElement)(businessObject as IXNode), textType, "Text");
                    break;
                case OptionListValue _:
                    localeText = GetText(ipcGraph, (IGraphElement)businessObject, textType, "Value");
                    break;
                case Option _:
                    localeText = GetText(ipcGraph, (IGraphElement)businessObject, textType, "Text");
                    break;
                case ArticleGroup _:
                    localeText = GetText(ipcGraph, (IGraphElement)businessObject, textType, "Description");
                    break;
                case PreConfiguredIpc _:
                    localeText = GetText(ipcGraph, businessObject as PreConfiguredIpc);
                    break;
                case Group _ when textType is TextTypes.ShortName:
                    localeText = GetText(ipcGraph, (IGraphElement)businessObject, textType, "Text");
                    break;
                case Group _:
                    break;
                default:
                    {
                        // Used for null and any type not listed above. It requires a product
                        // definition graph, and text types other than the three handled give null.
                        if (!(ipcGraph is IProductDefinitionGraph pdGraph))
                        {
                            throw new ArgumentException("ipcStructure");
                        }
                        switch (textType)
                        {
                            case TextTypes.OptionListText:
                                Group selectedProductType = pdGraph.GetSelectedProductType();
                                if (null != selectedProductType)
                                {
                                    // Short name of the selected type, then a newline, then the
                                    // MLFB and components summary. A missing short name leaves the
                                    // first line empty.
                                    localeText = GetText(pdGraph, (IGraphElement)selectedProductType, TextTypes.ShortName, "Text") + Environment.NewLine + GetIpcConfigurationSummaryAsString(pdGraph);
                                }
                                break;
                            case TextTypes.Description:
                                localeText = GetText(pdGraph, (IGraphElement)GetIpcType(pdGraph), textType, "Description");
                                break;
                            case TextTypes.ProductTypeDescription:
                                localeText = GetText(pdGraph, (IGraphElement)IpcHelper.GetIpcProperties(pdGraph), textType, "Text");
                                break;
                        }
                        break;
                    }
            }
            return localeText;
        }


        /// <summary>
        /// A null or empty id throws. An Eisbt2Code id is looked up directly. For Name and
        /// OptionListText, the id is treated as an order number: the first family model matching it
        /// as a prefix is loaded, its cached type graph is preselected from the id, and the default
        /// branch of the other overload builds the text.
        /// </summary>
        public string GetLocaleText(string textId, TextTypes textType)
        {
            if (string.IsNullOrEmpty(textId))
            {
                throw new ArgumentNullException(nameof(textId));
            }

            switch (textType)
            {
                case TextTypes.Eisbt2Code:
                    return _textProvider.GetText(textId);
                // The product service asks for an IPC article's name (TextTypes.Name) by its order number: that is
                // the option list text of the model the number configures.
                case TextTypes.Name:
                case TextTypes.OptionListText:
                    // Resolved again on every call instead of using the instance held since
                    // construction.
                    IAppSettingsExtension settings = GetIpcAppSettings();
                    if (null == settings)
                    {
                        return null;
                    }

                    Group modelProductType = IpcBatchSearch.GetIpcModelsMatchingSearchPrefix(GetIpcFamilyStructure(settings.IpcCapdFilePath) as IProductDefinitionGraph, textId).FirstOrDefault();
                    if (null == modelProductType)
                    {
                        return null;
                    }

                    IXGraph structure = GetIpcTypeStructure(modelProductType.Name, settings.IpcCapdFilePath);
                    if (structure is null)
                    {
                        return null;
                    }

                    // Passing false skips the conditioned actions; the selection is still made on
                    // the cached graph.
                    PreSelectIpcOptions(structure, textId, false);
                    return GetLocaleText(structure, null, TextTypes.OptionListText);
            }

            // Any text type other than the handled cases throws.
            throw new Exception("This text case was not specified");
        }

        /// <summary>
        /// Plain lookup with no check of the provider's result.
        /// </summary>
        public string GetLocaleText(string textId)
        {
            return _textProvider.GetText(textId);
        }

        /// <summary>
        /// Returns -1 for a non-product-definition graph and 99 for any list in the Z options
        /// group. Otherwise it returns the smallest MLFB index the component's group changes, and
        /// Min throws if the helper reports none. An argument that is not an OptionList, or one
        /// without a group, throws.
        /// </summary>
        public int GetMlfbPosition(IXGraph ipcTypeStructure, IBusinessObject ipcComponent)
        {
            // The "is var" pattern always matches, so only the null check decides.
            if (!(IsIpcTypeStructure(ipcTypeStructure) is var graph)
                || null == graph)
            {
                return -1;
            }
            OptionList optionList = ipcComponent as OptionList;
            ArgumentNullException.ThrowIfNull(optionList, nameof(ipcComponent));
            Group group = graph.GetGroup(optionList);
            if (null == group)
            {
                throw new Exception("OptionList has no group.");
            }

            if (IpcZOptionsHelper.IsZOptionsGroup(group))
            {
                return 99;
            }
            return IpcHelper.GetMlfbDigitsChangedByConfigurableIpcComponent(_graphService, graph, group)
                            .Min();
        }

        /// <summary>
        /// A non-product-definition graph, or one with no selected type, gives false; otherwise the
        /// result is the negation of IpcHelper.IsUserConfigurable for the selected type.
        /// </summary>
        public bool IsConfigurableOnlyByStockVariants(IXGraph ipcTypeStructure)
        {
            if (!(IsIpcTypeStructure(ipcTypeStructure) is var graph)
                || null == graph)
            {
                return false;
            }
            Group ipcType = graph.GetSelectedProductType();
            if (null == ipcType)
            {
                return false;
            }
            return !IpcHelper.IsUserConfigurable(graph, ipcType);
        }

        /// <summary>
        /// The graph is only validated here; the result is the entry for this option value in the
        /// map produced by the single-argument IsValid. A non-OptionListValue argument throws.
        /// </summary>
        public IEnumerable<IBusinessObject> IsValid(IXGraph ipcTypeStructure, IBusinessObject ipcOption, IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> activeInvalidOptions)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);
            if (null == graph)
            {
                return null;
            }
            OptionListValue optionListValue = ipcOption as OptionListValue;
            ArgumentNullException.ThrowIfNull(optionListValue, nameof(ipcOption));
            return activeInvalidOptions.GetKeyValue(optionListValue);
        }

        /// <summary>
        /// Maps each option value that makes the MLFB invalid to its visible information options.
        /// Values whose information options are all hidden are left out, and a missing graph or no
        /// invalid values gives an empty dictionary.
        /// </summary>
        public IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> IsValid(IXGraph ipcTypeStructure)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);
            if (graph == null)
            {
                return new Dictionary<IBusinessObject, IEnumerable<IBusinessObject>>();
            }
            var infoOptions = IpcHelper.GetInvalidMlfbListValueToInfoOption(graph, graph.GetSelectedProductType());
            if (!infoOptions.Any())
            {
                return new Dictionary<IBusinessObject, IEnumerable<IBusinessObject>>();
            }

            var dictionary = new Dictionary<IBusinessObject, IEnumerable<IBusinessObject>>();
            foreach (var infoOption in infoOptions)
            {
                List<InformationOption> infoOptionsList = infoOption.Value.Where(item => item.Visible)
                                                                    .ToList();
                if (infoOptionsList.Any())
                {
                    dictionary.Add(infoOption.Key, infoOptionsList);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// An empty MLFB falls back to the base MLFB of the selected type. With updateIpcStructure
        /// set, conditioned actions run after the selection; the return value is still the
        /// selection result.
        /// </summary>
        public bool PreSelectIpcOptions(IXGraph ipcTypeStructure, string mlfb, bool updateIpcStructure)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);
            if (null == graph)
            {
                return false;
            }
            Group ipcType = graph.GetSelectedProductType();
            if (string.IsNullOrEmpty(mlfb))
            {
                mlfb = GetBaseMlfb(graph, ipcType);
            }
            bool selectOptions = IpcQueriesSubString.SelectListValuesForMlfbConfiguration(_graphService, graph, ipcType, mlfb);
            if (!updateIpcStructure)
            {
                return selectOptions;
            }
            ProcessorValueHelper.ProcessConditionedActions(graph, ProductService);
            return selectOptions;
        }

        /// <summary>
        /// Both arguments must have the expected types or ArgumentNullException is thrown. The
        /// graph is changed in place, and the MLFB of the resulting configuration is returned, or
        /// null if it cannot be computed.
        /// </summary>
        public string UpdateIpcMlfbByOption(IXGraph ipcTypeStructure, IBusinessObject ipcOption, IBusinessObject optionGroup)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);
            if (graph == null)
            {
                return null;
            }
            OptionListValue ipcOptionAsListValue = ipcOption as OptionListValue;
            ArgumentNullException.ThrowIfNull(ipcOptionAsListValue, nameof(ipcOption));
            OptionList optionAsOptionList = optionGroup as OptionList;
            ArgumentNullException.ThrowIfNull(optionAsOptionList, nameof(optionGroup));
            // A Z option acts as a toggle: a selected one is deselected. Plain values are always
            // selected, replacing the previous choice in their list. It is set as the user's choice, as the order
            // number search sets it, so the rules' reset to user values below keeps it.
            bool select = !IpcZOptionsHelper.IsZOption(ipcOptionAsListValue) || !ipcOptionAsListValue.Selected;
            ProcessorValueHelper.SetOptionValue(graph, optionAsOptionList, select, ipcOptionAsListValue, 0, true);
            ProcessorValueHelper.ProcessConditionedActions(graph, ProductService);
            return GetIpcMasterMlfb(ipcTypeStructure);
        }

        /// <summary>
        /// The article's parent must be a device, otherwise ArgumentException is thrown. Existing
        /// interfaces are captured before any change, so interfaces created by the first loop are
        /// not revisited by the second. Target interfaces and their ports come from the device type
        /// graph configured for the article's MLFB.
        /// </summary>
        public void UpdateNetworkInterfaces(ISolutionGraph solutionGraph, Article article)
        {
            Device device = solutionGraph.GetDevice(article);
            if (device == null)
            {
                throw new ArgumentException("Parent from Article is not Device");
            }

            List<NetworkInterface> existingNetworkInterfaces = article.GetNetworkInterfaces(solutionGraph).ToList();
            List<NetworkInterfaceProperties> newNetworkInterfacesProperties = GetNetworkInterfacesProperties(device.DeviceTypeId, article.Mlfb, solutionGraph, article).ToList();

            foreach (var networkInterfaceProperties in newNetworkInterfacesProperties)
            {
                var existingNetworkInterface = existingNetworkInterfaces.FirstOrDefault(ni => AreNetworkInterfacesEqual(ni, networkInterfaceProperties));

                if (null == existingNetworkInterface)
                {
                    var newNetworkInterface = SolutionFactory.CreateNetworkInterface(networkInterfaceProperties.NameInGrafic, networkInterfaceProperties.NetworkType, networkInterfaceProperties.Sort,
                        networkInterfaceProperties.VirtualInterface ?? false);
                    // Select is lazy, so the ports are created only when AddPorts enumerates them,
                    // after the interface has been added to the article.
                    var newPorts = networkInterfaceProperties.Ports.Select(portProperties => SolutionFactory.CreatePort(portProperties.NetworkPortName, newNetworkInterface, portProperties.PlugTypeGroup, portProperties.NetworkPortSort));
                    article.Add(newNetworkInterface, solutionGraph);
                    NetworkHelper.AddPorts(solutionGraph, newNetworkInterface, newPorts);
                }
                else
                {
                    UpdateNetworkPorts(solutionGraph, existingNetworkInterface, networkInterfaceProperties.Ports);
                }
            }

            foreach (var existingNetworkInterface in existingNetworkInterfaces)
            {
                // Existing interfaces with no matching target are disconnected and removed;
                // matching ones go through port reconciliation once more.
                var matchingNewNetworkInterfacesProperties = newNetworkInterfacesProperties.FirstOrDefault(newNetworkInterfaceInfo => AreNetworkInterfacesEqual(existingNetworkInterface, newNetworkInterfaceInfo));

                if (null == matchingNewNetworkInterfacesProperties)
                {
                    NetworkHelper.DisconnectAndRemoveNetworkInterface(solutionGraph, existingNetworkInterface);
                }
                else
                {
                    UpdateNetworkPorts(solutionGraph, existingNetworkInterface, matchingNewNetworkInterfacesProperties.Ports);
                }
            }
        }

        /// <summary>
        /// Walks the active interfaces of the type graph configured for the MLFB. An interface is
        /// included when a selected option value points to it or when IpcProperties point to it.
        /// Indices start at 1 and count only included interfaces, so with three active interfaces
        /// of which the second qualifies neither way, the others get 1 and 2. Ports are filled in
        /// only when both the solution graph and the article are given; otherwise each port list
        /// stays empty.
        /// </summary>
        public IEnumerable<NetworkInterfaceProperties> GetNetworkInterfacesProperties(string deviceTypeId, string mlfb, ISolutionGraph solutionGraph = null, Article article = null)
        {
            var ipcNetworkInterfaces = new List<NetworkInterfaceProperties>();

            var graph = GetTypeGraphConfiguredForMlfb(deviceTypeId, mlfb);
            if (null == graph)
            {
                return Enumerable.Empty<NetworkInterfaceProperties>();
            }

            int networkInterfaceIndex = 1;
            foreach (IpcNetworkInterface networkInterface in ((IEnumerable<IXNode>)graph.Nodes).OfType<IpcNetworkInterface>()
                                                                                                   .Where(ni => ni.Active))
            {
                var isSelectable = graph.GetNodesFromIncomingEdges<OptionListValue>(networkInterface)
                                        .Any(olv => olv.Selected);

                bool isPrefixed = graph.GetNodesFromIncomingEdges<IpcProperties>(networkInterface)
                                       .Any();

                if (isSelectable || isPrefixed)
                {
                    bool customLegNeeded = true;
                    var customLegLength = 125;
                    // Profibus interfaces get a leg length of 32 with no custom leg, and every
                    // other type gets 125 with a custom leg.
                    if (networkInterface.NetworkType == "Profibus")
                    {
                        customLegNeeded = false;
                        customLegLength = 32;
                    }

                    string name = networkInterface.Name;
                    var networkInterfaceProperties = new NetworkInterfaceProperties(networkInterfaceIndex, networkInterface.NetworkType, true, customLegNeeded, customLegLength, 1, name, false);
                    networkInterfaceIndex++;

                    if (null != solutionGraph && null != article)
                    {
                        var ports = graph.GetNodesFromOutgoingEdges<NetworkPort>(networkInterface)
                                         .Where(ni => ni.Active);

                        // Reset for each interface, so generated names restart at P1 on every
                        // interface.
                        int portNameCounter = 0;
                        foreach (NetworkPort port in ports)
                        {
                            string portName = GetPortName(port, ref portNameCounter);
                            // The port name is passed both as the first name argument and as the
                            // last argument, with both numeric values left at 0.
                            networkInterfaceProperties.Ports.Add(new PortProperties(0, 0, portName, port.PlugTypeGroup, portName));
                        }
                    }

                    ipcNetworkInterfaces.Add(networkInterfaceProperties);
                }
            }

            return ipcNetworkInterfaces;
        }

        /// <summary>
        /// Builds the MLFB string the selection would give, starting from the current
        /// configuration's MLFB. A Z option appends its suffix, while a plain value overwrites the
        /// characters it controls. This method does not call SetOptionValue.
        /// </summary>
        public string GetIpcMlfbWithSelectedListOptionValue(IXGraph ipcTypeStructure, IBusinessObject ipcOptionListValue)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);

            if (graph == null)
            {
                return null;
            }

            OptionListValue optionListValueAsListValue = ipcOptionListValue as OptionListValue;
            ArgumentNullException.ThrowIfNull(optionListValueAsListValue, nameof(ipcOptionListValue));

            var currentMlfb = IpcHelper.GetCurrentIpcConfigurationAsMlfb(_graphService, graph);

            currentMlfb = IpcZOptionsHelper.IsZOption(optionListValueAsListValue)
                              ? GetIpcMlfbWithSelectedZOption(optionListValueAsListValue, currentMlfb)
                              : GetIpcMlfbWithSelectedPlainOption(ipcTypeStructure, optionListValueAsListValue, currentMlfb);

            return currentMlfb;
        }

        /// <summary>
        /// Converts the change set's single price from cents, so 12345 becomes 123.45. Null is
        /// returned when there is no change set graph, no Prices root or no price for the object.
        /// </summary>
        public double? GetNettoEditLPrice(IBusinessObject businessObject)
        {
            ArgumentNullException.ThrowIfNull(businessObject);
            if (ChangeSetGraph is null)
            {
                return null;
            }
            var singlePrice = GetChangedSinglePrice(ChangeSetGraph, businessObject);
            if (null == singlePrice)
            {
                return null;
            }
            return Convert.ToDouble(singlePrice.PriceCents) / 100D;
        }

        /// <summary>
        /// Prices are stored in cents and returned divided by 100, so 9990 becomes 99.9. Groups,
        /// option values and article definitions use their own L price. A null object gives the
        /// IPC's total L price. A Device reads "EditSumPrice" from its first order-only Module
        /// article and gives -1.0 when there is no such article or property. Any other type, or no
        /// price, gives 0.0.
        /// </summary>
        public double GetLPrice(IXGraph ipcTypeStructure, IBusinessObject businessObject)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);
            if (graph == null)
            {
                return 0.0;
            }

            Price priceForElement = null;
            switch (businessObject)
            {
                case Group _:
                    priceForElement = PriceHelper.GetPriceForElement(graph, (DeliveryElement)businessObject, PriceType.L);
                    break;
                case OptionListValue _:
                    priceForElement = PriceHelper.GetPriceForElement(graph, (DeliveryElement)businessObject, PriceType.L);
                    break;
                case Device _:
                    var devArt = ((Device)businessObject).GetArticlesAllWithOrderOnly<Module>(_solutionGraph, false)
                                                         .FirstOrDefault();

                    if (null == devArt)
                    {
                        return -1.0;
                    }
                    object value = devArt.GetProperty("EditSumPrice");

                    if (value is null)
                    {
                        return -1.0;
                    }
                    return Convert.ToDouble(value);
                case ArticleDefinition _:
                    priceForElement = PriceHelper.GetPriceForElement(graph, (DeliveryElement)businessObject, PriceType.L);
                    break;
                case null:
                    priceForElement = IpcHelper.GetTotalPriceForIpc(graph, PriceType.L);
                    break;
            }

            if (priceForElement == null)
            {
                return 0.0;
            }

            return priceForElement.CurrentPriceCents / 100D;
        }

        /// <summary>
        /// True only for a DeliveryElement that has an L price in a type-level graph.
        /// </summary>
        public bool HasLPrice(IXGraph ipcTypeStructure, IBusinessObject businessObject)
        {
            IProductDefinitionGraph graph = IsIpcTypeStructure(ipcTypeStructure);
            if (graph == null)
            {
                return false;
            }

            if (!(businessObject is DeliveryElement ipcElement))
            {
                return false;
            }

            return PriceHelper.GetPriceForElement(graph, ipcElement, PriceType.L) != null;
        }

        /// <summary>
        /// Requires the concrete ProductDefinitionGraph class and throws ArgumentException
        /// otherwise. It returns -1 when the MLFB can be applied to the selected type, otherwise
        /// the position in the MLFB where the search failed.
        /// </summary>
        public int GetFirstInvalidMlfbIndexForMlfb(IXGraph ipcTypeStructure, string mlfb)
        {
            ProductDefinitionGraph ipcTypeStructureAsIpcGraph = ipcTypeStructure as ProductDefinitionGraph;

            if (ipcTypeStructureAsIpcGraph == null)
            {
                throw new ArgumentException("Must be called with a ProductDefinitionGraph instance");
            }

            Group deviceTypeId = ipcTypeStructureAsIpcGraph.GetSelectedProductType();

            if (IpcQueries.SelectListValuesForMlfbConfiguration(_graphService, ipcTypeStructureAsIpcGraph, deviceTypeId, mlfb, out var searchFailure))
            {
                return -1;
            }

            return searchFailure.FailurePositionInMlfb;
        }
    }
}
