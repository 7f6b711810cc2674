/*
 * Keeps a package option flag on devices of two software device types in step with whether the
 * device has an outgoing "AutomationSoftware" connection. When chooses the devices.
 * OnDeviceSelected compares that connection with the flag stored in the device's graph path values
 * and queues a four-item array only when the two disagree. Then unpacks each array, writes the
 * flag as true or false, and rebuilds the device subgraph. Writing the flag merges the new value
 * into the stored graph path values, lets the configuration wizard service derive the full value
 * set and the ordered articles from the product definition graph, and stores both on the device.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph.GraphPathValues;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.XGraph;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    /// <summary>
    /// Check if device has a connection to WinCC Runtime IPC.
    /// If so, set the right package option.
    /// </summary>
    public class OrderWinCcRuntimeAsIpcPackageAutoRule : BaseDeviceAutoRule
    {
        #region AddCheapPackageFlag

        /// <summary>
        /// Writes the option value true under the option path chosen for the device's type.
        /// </summary>
        private void AddCheapPackageFlag(ISolutionGraph deviceGraph, Device device)
        {
            var graphPathFlag = CreateGraphPathValue(OptionIdForDeviceType(device.DeviceTypeId), "Value", true);
            UpdateGraphPathValuesAndArticles(graphPathFlag, deviceGraph, device);
        }

        #endregion

        #region AddOrReplaceValue

        /// <summary>
        /// Adds the new GraphPathValue to the list of existing ones. If an entry with the same Key has been present the new entry will replace the old one.
        /// </summary>
        /// <param name="newGraphPathValue">The new graphPathValue</param>
        /// <param name="existingGraphPathValues">The List of GraphPathValues that already have been defined for the relevant graph</param>
        private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> AddOrReplaceValue(KeyValuePair<string, IScalarTypeDictionary<string, object>> newGraphPathValue,
            List<KeyValuePair<string, IScalarTypeDictionary<string, object>>> existingGraphPathValues)
        {
            // The result is lazy. It keeps every existing entry whose key differs from the new key
            // and appends the new entry last. Example: keys A, B, C plus a new B give A, C, new B.
            return existingGraphPathValues.Where(gpv => gpv.Key != newGraphPathValue.Key)
                .Concat(newGraphPathValue.Yield());
        }

        #endregion

        #region CreateGraphPathValue

        /// <summary>
        /// The key is a direct node path to a graph element carrying the given id. The value is a
        /// dictionary with exactly one property.
        /// </summary>
        private KeyValuePair<string, IScalarTypeDictionary<string, object>> CreateGraphPathValue(string id, string propertyName, object propertyValue)
        {
            var graphElement = new Graph.GraphElement {Id = id};
            
            var path = new GraphPathFactory<IXGraph, IXNode, IXEdge>().CreateDirectNodeGraphPath(new GraphElementInstanceId(graphElement));
            var value = new ScalarTypeDictionary<string, object>
                       {
                           {propertyName, propertyValue}
                       };

            return new KeyValuePair<string, IScalarTypeDictionary<string, object>>(path, value);
        }

        #endregion

        #region HasCheapPackagesFlag

        private bool HasCheapPackagesFlag(ISolutionGraph deviceGraph, Device device)
        {
            var allExistingGraphPathValues = IdentifiableAssociationHelper.GetGraphPathProperties(IdentifiableAssociationHelper.GetOrCreateSelectionExtension(deviceGraph, device)).ToList();
            // A substring test runs first. If no key contains the option path, the flag counts as
            // not set and the regex is never built.
            if (!allExistingGraphPathValues.Any(gpv => gpv.Key.Contains(OptionIdForDeviceType(device.DeviceTypeId))))
            {
                return false;
            }

            // The pattern needs a whole-word "Id" followed by "=" and the option path text. Only
            // the first key that matches is used.
            var regexPattern = @"\bId\b=" + OptionIdForDeviceType(device.DeviceTypeId);
            var re = new Regex(regexPattern);
            var graphPathValues = allExistingGraphPathValues.FirstOrDefault(kv => { return re.IsMatch(kv.Key); });

            // FirstOrDefault gives a default pair when nothing matches, and that pair counts as
            // not set.
            if (graphPathValues.Key == null)
            {
                return false;
            }

            // Takes the text after the last colon of the matched part. An empty result counts as
            // no flag.
            var id = re.Match(graphPathValues.Key).Value.Split(':').Last();
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            // The flag is read from the entry's "Value" property. A missing property counts as not
            // set.
            if (!graphPathValues.Value.TryGetValue("Value", out object newValue))
            {
                return false;
            }

            // Only a stored string equal to bool.TrueString counts as set. Null or any other value
            // gives false.
            return newValue as string == bool.TrueString;
        }

        #endregion

        #region HasIpcWinCcRuntimeConnection

        /// <summary>
        /// Returns if the given device has a software connection to a WinCC Runtime IPC
        /// </summary>
        /// <param name="swDevice">The <see cref="Device"/> to check for a WinCC connection</param>
        private bool HasIpcWinCcRuntimeConnection(Device swDevice)
        {
            // Connections are read from the rule's SolutionGraph, not from the subgraph passed to
            // OnDeviceSelected. Any single matching outgoing connection is enough.
            return SolutionGraph.GetDirectOutgoingConnections(swDevice)
                .Any(conn => conn.ConnectionType == "AutomationSoftware");
        }

        #endregion

        #region OnDeviceSelected

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var flaggedAsIpc = HasCheapPackagesFlag(deviceGraph, device);
            var connectedToIpc = HasIpcWinCcRuntimeConnection(device);
            // Cases: connected and not flagged queues an add; not connected and flagged queues a
            // remove. When the two agree, nothing is queued and Then never sees the device.
            var addCheapPackageFlag = connectedToIpc && !flaggedAsIpc;
            var removeCheapPackageFlag = !connectedToIpc && flaggedAsIpc;

            // Then reads this array back by index in the order graph, device, add, remove.
            if (addCheapPackageFlag || removeCheapPackageFlag)
                WhenResults.Add(new RuleConstraint(new object[] {deviceGraph, device, addCheapPackageFlag, removeCheapPackageFlag}, this));
        }

        #endregion

        #region OptionIdForDeviceType

        /// <summary>
        /// Returns the id of the package option for the given device type.
        /// </summary>
        /// <param name="deviceTypeId">id of the device</param>
        private static string OptionIdForDeviceType(string deviceTypeId)
        {
            // Each of the two matched type ids has its own option path. Any other id falls back to
            // the default path.
            switch (deviceTypeId)
            {
                case "WinCCV13":
                    return "GraphPath{G{Id=HDBJTrazArbhpo9B}}";
                case "WinCCV18":
                    return "GraphPath{G{Id=Ud8QsNjpJrQ4KhdL}}";
                default:
                    return "GraphPath{G{Id=NLGQG45HGWPlkCOo}}";
            }
        }

        #endregion

        #region RemoveCheapPackageFlag

        private void RemoveCheapPackageFlag(ISolutionGraph deviceGraph, Device device)
        {
            // Writes the value false rather than removing the entry. AddOrReplaceValue keeps one
            // entry per key, so the false value replaces the earlier true one.
            var graphPathFlag = CreateGraphPathValue(OptionIdForDeviceType(device.DeviceTypeId), "Value", false);
            UpdateGraphPathValuesAndArticles(graphPathFlag, deviceGraph, device);
        }

        #endregion

        #region Then

        public override void Then()
        {
            foreach (var item in GetWhenResultObjects<object[]>())
            {
                // Each queued item must be the four-element array from OnDeviceSelected. Any other
                // length throws a RuleException, and the items after it are not processed.
                if (item.Length != 4)
                {
                    throw new RuleException(this, "Unexpected array contents");
                }

                var deviceGraph = item[0] as ISolutionGraph;
                var device = item[1] as Device;
                if (device == null || deviceGraph == null)
                {
                    throw new System.ArgumentNullException("Invalid arguments in WhenResultArray");
                }

                // The flags are read as nullable bools, so a missing or non-bool element counts as
                // false. Add is checked first, although OnDeviceSelected never queues both flags
                // as true.
                var addCheapPackageFlag = item[2] as bool?;
                var removeCheapPackageFlag = item[3] as bool?;

                if (addCheapPackageFlag ?? false)
                {
                    AddCheapPackageFlag(deviceGraph, device);
                    IdentifiableAssociationHelper.GetOrCreateSelectionExtension(deviceGraph, device);
                } else if (removeCheapPackageFlag ?? false)
                {
                    RemoveCheapPackageFlag(deviceGraph, device);
                }

                // Rebuilds the subgraph against the rule's SolutionGraph after each item is
                // processed.
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }
            // The rule is marked done after the loop, even when no items were queued.
            MarkAsDone<OrderWinCcRuntimeAsIpcPackageAutoRule>();
        }

        #endregion

        #region updateArticles

        private void UpdateArticles(Device device, IGraphPathValueConfigurationWizardService configurationWizardService, IXGraph productDefinitionGraph)
        {
            // Only the Mlfb of each ordered article in the processed product definition graph is
            // passed on to the article update.
            var articleMlfbs = configurationWizardService.GetOrderedArticles(productDefinitionGraph).Select(art => art.Mlfb);
            UpdateArticlesHelper.UpdateArticles(SolutionGraph, ProductService, device, articleMlfbs);
        }

        #endregion

        #region UpdateGraphPathValuesAndArticles

        /// <summary>
        /// The order of steps matters. The merged values build the product definition graph, the
        /// values read back from that graph replace the stored ones, and the articles come from
        /// that same graph.
        /// </summary>
        private void UpdateGraphPathValuesAndArticles(KeyValuePair<string, IScalarTypeDictionary<string, object>> newGraphPathValue, ISolutionGraph deviceGraph, Device device)
        {
            var identifiable = IdentifiableAssociationHelper.GetOrCreateSelectionExtension(deviceGraph, device);
            var allExistingGraphPathValues = IdentifiableAssociationHelper.GetGraphPathProperties(identifiable).ToList();
            var updatedValues = AddOrReplaceValue(newGraphPathValue, allExistingGraphPathValues);
            var graphPathValuesService = ServiceLocator.Current.GetInstance<IGraphPathValueConfigurationWizardService>();
            var productDefinitionGraph = graphPathValuesService.GetProductDefinitionGraphWithGraphPathValues(device, updatedValues, out _);
            var newGraphPathValues = graphPathValuesService.GetGraphPathValuesFromGraphWithNewProcessor(productDefinitionGraph);
            IdentifiableAssociationHelper.SetGraphPathProperties(identifiable, newGraphPathValues);
            UpdateArticles(device, graphPathValuesService, productDefinitionGraph);
        }

        #endregion

        #region When

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Only devices with these two type ids are iterated. The same ids choose the option
            // path in OptionIdForDeviceType.
            return IterateDevices(d => d.DeviceTypeId == "WinCCV13" || d.DeviceTypeId == "WinCCV18");
        }

        #endregion
    }
}
