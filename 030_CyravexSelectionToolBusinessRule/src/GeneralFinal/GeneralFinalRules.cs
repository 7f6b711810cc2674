/*
 * Four rules for a rule engine, each with a When phase that detects cases and a Then phase that
 * acts on them; most pass their findings through WhenResults and read them back with
 * GetWhenResultObjects. FailsafeApplicationRule warns about devices with failsafe switched on.
 * FieldPgStep7ConnectionAutoRule keeps a graph-path flag on STEP7V18 devices in step with whether
 * they are connected to a FieldPgM5 device, and rebuilds their articles to match.
 * ForcedRollbackRule reports an error stored on the solution, but only after
 * PluginTransactionNotificationListenerAutoRule is done. HiddenArticleAndDeviceTypeRule warns
 * about articles and device types that the edition settings hide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.ValueObjects;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Graph.GraphPathValues;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.ServiceLocation;
using Cyravex.XGraph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.Rules;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    /// <summary>
    /// Warning rule that raises one violation for each device found to have failsafe active.
    /// </summary>
    public class FailsafeApplicationRule : BaseRule, IAcknowledgeableRule
    {
        private const string TypeOptionName = "SoftwareControllerConfigurator.MainPage.Type";
        private const string Failsafe = "Failsafe";

        public FailsafeApplicationRule()
        {
            RuleType = "Warning";
        }

        public override void Then()
        {
            base.Then();

            // Add ConstraintViolations for all devices with active failsafe
            foreach (var device in GetWhenResultObjects<Device>())
            {
                // The device name goes in InvolvedObjects, and the device is the violation's
                // target.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] {device.Name}
                });
            }

            // Marked done only after every device has been reported, so that rules waiting on this
            // one see the full set.
            MarkAsDone<FailsafeApplicationRule>();
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // Scans every device in the solution graph, not only selected ones; each device that
            // matches becomes one constraint for Then.
            foreach (var device in SolutionGraph.GetIdentifiables<Device>().Where(IsFailsafeActive))
            {
                WhenResults.Add(new RuleConstraint(device, this));
            }

            return true;
        }
        
        /// <summary>
        /// A device counts as failsafe if its Failsafe property is truthy, or if its type user
        /// selection is non-empty and contains "Failsafe". Contains is ordinal and case-sensitive,
        /// so "Failsafe CPU" matches but "failsafe CPU" does not.
        /// </summary>
        private bool IsFailsafeActive(Device device)
        {
            if (null == device) return false;

            var typeUserSelection = device
                .GetUserSelections(_ => [])
                .FirstOrDefault(item => item.Key == TypeOptionName);

            return device.GetProperty(Failsafe).IsTruthy() || (!string.IsNullOrEmpty(typeUserSelection.Value) &&
                   typeUserSelection.Value.Contains(Failsafe));
        }
    }

    public class FieldPgStep7ConnectionAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Node id that CreateGraphPathValue and HasFlag use to locate the flag's graph-path entry.
        /// </summary>
        private const string ExistsConnectionToFieldPgId = "Ord3K99d7UjyPWwS";
        
        /// <summary>
        /// The key removed from the selection association when the flag is cleared; it embeds the
        /// same id as ExistsConnectionToFieldPgId.
        /// </summary>
        private const string PropertyName ="GraphPath{G{Id=Ord3K99d7UjyPWwS}}";

        /// <summary>
        /// Sets the flag by storing "Selected" = true under the flag's path, then reconfigures the
        /// device.
        /// </summary>
        private void AddCheapPackageFlag(ISolutionGraph deviceGraph, Device device)
        {
            var newGraphPathValue = CreateGraphPathValue(ExistsConnectionToFieldPgId, "Selected", true);

            UpdateGraphPathValuesAndArticles(newGraphPathValue, deviceGraph, device);
        }

        /// <summary>
        /// Drops any existing entry whose key equals the new key, then appends the new pair. For
        /// example, [A, B] with a new B' becomes [A, B']. The result is lazy and is only evaluated
        /// when the configuration service enumerates it.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> AddOrReplaceValue(
            KeyValuePair<string, IScalarTypeDictionary<string, object>> newGraphPathValue,
            List<KeyValuePair<string, IScalarTypeDictionary<string, object>>> existingGraphPathValues)
        {
            return existingGraphPathValues.Where(gpv => gpv.Key != newGraphPathValue.Key)
                .Concat(newGraphPathValue.Yield());
        }

        /// <summary>
        /// Builds a key/value pair: the key is a direct node graph path to an element that carries
        /// only the given id, and the value is a one-entry dictionary mapping propertyName to
        /// propertyValue.
        /// </summary>
        private static KeyValuePair<string, IScalarTypeDictionary<string, object>> CreateGraphPathValue(string id,
            string propertyName, object propertyValue)
        {
            var graphElement = new GraphElement();
            graphElement.Id = id;
            var path = new GraphPathFactory<IXGraph, IXNode, IXEdge>().CreateDirectNodeGraphPath(
                new GraphElementInstanceId(graphElement));

            var graphPathValue = new ScalarTypeDictionary<string, object>
            {
                {propertyName, propertyValue}
            };

            return new KeyValuePair<string, IScalarTypeDictionary<string, object>>(path, graphPathValue);
        }

        /// <summary>
        /// True if the device has an "AutomationSoftware" connection to or from a device of type
        /// FieldPgM5. Outgoing connections are checked first; incoming ones are only consulted when
        /// no outgoing connection matches.
        /// </summary>
        private bool ExistsConnectionToFieldPg(Device step7V14Device)
        {
            var outgoingConnections = ConnectionHelper
                .GetDirectOutgoingConnections(SolutionGraph, step7V14Device,
                    conn => conn.ConnectionType == "AutomationSoftware");
            var incommingConnections = ConnectionHelper
                .GetDirectIncomingConnections(SolutionGraph, step7V14Device,
                    conn => conn.ConnectionType == "AutomationSoftware");


            if (!outgoingConnections.Any(conn => conn.Target is Device && (conn.Target as Device)?.DeviceTypeId == "FieldPgM5"))
                return incommingConnections.Any(conn => conn.Source is Device && (conn.Source as Device)?.DeviceTypeId == "FieldPgM5");
            return true;
        }

        /// <summary>
        /// Returns a three-state answer: null when no flag entry can be read, true when the stored
        /// "Value" is the string "True", and false otherwise. The value is compared through `as
        /// string`, so a value stored as a non-string gives false.
        /// </summary>
        private static bool? HasFlag(ISolutionGraph deviceGraph, Device device)
        {
            var graphPathValues = IdentifiableAssociationHelper.GetOrCreateSelectionExtension(deviceGraph, device)
                .GetGraphPathProperties()
                .ToList();

            // A cheap substring pre-check on the keys; the regex below then requires the whole
            // word Id followed directly by "=" and the id.
            if (!graphPathValues.Any(gpv => gpv.Key.Contains(ExistsConnectionToFieldPgId)))
                return null;
            var pattern = new Regex(@"\bId\b=" + ExistsConnectionToFieldPgId);
            var element = graphPathValues.FirstOrDefault(k => pattern.IsMatch(k.Key));

            // Takes the part of the matched text after its last ':'; if that part is empty, the
            // flag is treated as unknown.
            if (string.IsNullOrEmpty(pattern.Match(element.Key).Value.Split(':').Last()))
                return null;

            if (!element.Value.TryGetValue("Value", out var graphPathValue))
                return null;

            return graphPathValue as string == bool.TrueString;
        }

        /// <summary>
        /// Records one constraint when the flag disagrees with the actual connection state, and
        /// none otherwise.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device) return;

            var hasFlag = HasFlag(deviceGraph, device);


            var hasConnectionToFieldPg = ExistsConnectionToFieldPg(device);

            // Add when connected and the flag is missing or false; remove when not connected and
            // the flag is missing or true. The two need opposite connection states, so at most one
            // is true. For example, connected with a true flag gives neither, and no constraint is
            // recorded; not connected with no flag gives remove.
            var addCheapPackageFlag = hasConnectionToFieldPg && (!hasFlag.HasValue || !hasFlag.Value);
            var removeCheapPackageFlag = !hasConnectionToFieldPg && (!hasFlag.HasValue || hasFlag.Value);

            if (addCheapPackageFlag || removeCheapPackageFlag)
            {
                // The array order (graph, device, add, remove) must match the indices that Then
                // reads.
                WhenResults.Add(new RuleConstraint(new object[]
                        {deviceGraph, device, addCheapPackageFlag, removeCheapPackageFlag},
                    this));
            }
        }

        /// <summary>
        /// Only the key of this pair matters, because RemoveValue filters by key; the false value
        /// is never applied.
        /// </summary>
        private void RemoveCheapPackageFlag(ISolutionGraph deviceGraph, Device device)
        {
            var newGraphPathValue = CreateGraphPathValue(ExistsConnectionToFieldPgId, "Selected", false);

            RemoveGraphPathValuesAndArticles(newGraphPathValue, deviceGraph, device);
        }

        /// <summary>
        /// Rebuilds the product definition from the remaining graph-path values, deletes the flag
        /// property from the association, and then refreshes the articles. Unlike the update path,
        /// it does not write the remaining values back to the association.
        /// </summary>
        private void RemoveGraphPathValuesAndArticles(
            KeyValuePair<string, IScalarTypeDictionary<string, object>> newGraphPathValue,
            ISolutionGraph deviceGraph, Device device
        )
        {
            var association = IdentifiableAssociationHelper.GetOrCreateSelectionExtension(deviceGraph, device);
            var graphPathValues = association
                .GetGraphPathProperties()
                .ToList();

            var graphPathValuesToBeApplied = RemoveValue(newGraphPathValue, graphPathValues);

            var configurationWizardService =
                ServiceLocator.Current.GetInstance<IGraphPathValueConfigurationWizardService>();

            var productDefinitionGraph = configurationWizardService.GetProductDefinitionGraphWithGraphPathValues(device, graphPathValuesToBeApplied, out _);

            association.RemoveProperty(PropertyName);

            UpdateArticles(device, configurationWizardService, productDefinitionGraph);
        }

        /// <summary>
        /// Keeps every existing entry whose key differs from the given one; the result is lazy,
        /// like AddOrReplaceValue.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> RemoveValue(
            KeyValuePair<string, IScalarTypeDictionary<string, object>> newGraphPathValue,
            List<KeyValuePair<string, IScalarTypeDictionary<string, object>>> existingGraphPathValues)
        {
            return existingGraphPathValues
                .Where(gpv => gpv.Key != newGraphPathValue.Key);
        }

        /// <summary>
        /// Applies each recorded constraint. An array of the wrong length throws RuleException, and
        /// a missing graph or device throws ArgumentNullException, which stops the rest of the
        /// loop.
        /// </summary>
        public override void Then()
        {
            foreach (var constraint in GetWhenResultObjects<object[]>())
            {
                if (constraint.Length != 4)
                    throw new RuleException(this, "Unexpected array contents");

                var deviceGraph = constraint[0] as ISolutionGraph;
                var device = constraint[1] as Device;

                if (device == null || deviceGraph == null)
                    throw new ArgumentNullException("Invalid arguments in WhenResultArray");

                // These casts rely on the bool values that OnDeviceSelected stored at indices 2
                // and 3.
                var addCheapPackageFlag = (bool)constraint[2];
                var removeCheapPackageFlag = (bool)constraint[3];

                if (addCheapPackageFlag)
                {
                    AddCheapPackageFlag(deviceGraph, device);
                    IdentifiableAssociationHelper.GetOrCreateSelectionExtension(deviceGraph, device);
                }
                else if (removeCheapPackageFlag)
                {
                    RemoveCheapPackageFlag(deviceGraph, device);
                }

                // Runs for every constraint, after any flag change, so that the device's changed
                // subgraph is written back into the solution graph.
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }

            MarkAsDone<FieldPgStep7ConnectionAutoRule>();
        }

        /// <summary>
        /// Takes the article numbers (Mlfb), in the order GetOrderedArticles gives them for the
        /// configured product definition, and hands them to UpdateArticlesHelper to update the
        /// device's articles.
        /// </summary>
        private void UpdateArticles(Device device,
            IGraphPathValueConfigurationWizardService configurationWizardService,
            IXGraph productDefinitionGraph)
        {
            var mlfbs = configurationWizardService.GetOrderedArticles(productDefinitionGraph).Select(art => art.Mlfb);
            UpdateArticlesHelper.UpdateArticles(SolutionGraph, ProductService, device, mlfbs);
        }


        /// <summary>
        /// Merges the new value into the association's current graph-path values and builds a
        /// product definition from the merged set. It then stores back the values read from that
        /// graph rather than the merged input, so the stored values come from the processed graph,
        /// and finally refreshes the articles.
        /// </summary>
        private void UpdateGraphPathValuesAndArticles(KeyValuePair<string, IScalarTypeDictionary<string, object>> newGraphPathValue, ISolutionGraph deviceGraph, Device device)
        {
            var association = IdentifiableAssociationHelper.GetOrCreateSelectionExtension(deviceGraph, device);
            var graphPathValues = association
                .GetGraphPathProperties()
                .ToList();

            var graphPathValuesToBeApplied = AddOrReplaceValue(newGraphPathValue, graphPathValues);

            var configurationWizardService =
                ServiceLocator.Current.GetInstance<IGraphPathValueConfigurationWizardService>();

            var productDefinitionGraph = configurationWizardService.GetProductDefinitionGraphWithGraphPathValues(device, graphPathValuesToBeApplied, out _);

            var selectedGraphPathValues =
                configurationWizardService.GetGraphPathValuesFromGraphWithNewProcessor(productDefinitionGraph);

            association.SetGraphPathProperties(selectedGraphPathValues);

            UpdateArticles(device, configurationWizardService, productDefinitionGraph);
        }

        /// <summary>
        /// Limits device iteration to the device type "STEP7V18".
        /// </summary>
        public override bool When() =>
            base.When() && IterateDevices(d => d.DeviceTypeId == "STEP7V18");
    }


    /// <summary>
    /// Error rule driven by properties that other code places on the solution object; the keys are
    /// public so that they can be referenced elsewhere.
    /// </summary>
    public class ForcedRollbackRule : BaseRule
    {
        public static string PropertyKey = "ForcedRollback";
        public static string SourceIdPropertyKey = "ForcedRollbackSourceId";
        public static string MessagePropertyKey = "ForcedRollbackMessage";
        public static string DetailsPropertyKey = "ForcedRollbackDetails";
        public static string ResolutionPropertyKey = "ForcedRollbackResolution";

        public ForcedRollbackRule()
        {
            RuleType = "Error";
        }

        public override void Then()
        {
            // ShouldRollback is true when the ForcedRollback property is absent, so a violation is
            // only added when that property is set.
            if (ShouldRollback()) return;
            var solution = SolutionGraph.GetSolution();

            // Each value is read with `as string`, so a missing property or one that is not a
            // string ends up as null in the violation.
            var sourceId = solution.GetProperty(SourceIdPropertyKey) as string;
            var message = solution.GetProperty(MessagePropertyKey) as string;
            var details = solution.GetProperty(DetailsPropertyKey) as string;
            var resolution = solution.GetProperty(ResolutionPropertyKey) as string;

            // The message, details and resolution go into InvolvedObjects in that order.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = ResolveSourceObject(sourceId),
                InvolvedObjects = new object[]
                {
                    message,
                    details,
                    resolution
                },
                Rule = this
            });
        }

        private bool ShouldRollback()
        {
            var solution = SolutionGraph.GetSolution();

            return solution.GetProperty(PropertyKey) == null;
        }

        /// <summary>
        /// Falls back to the solution itself when the source id is blank or whitespace, or when no
        /// identifiable has that id, so the violation always has a target.
        /// </summary>
        private object ResolveSourceObject(string sourceId)
        {
            if (string.IsNullOrEmpty(sourceId) || string.IsNullOrWhiteSpace(sourceId))
                return SolutionGraph.GetSolution();
            var sourceObject = SolutionGraph.GetIdentifiable<Identifiable>(sourceId);
            return sourceObject ?? SolutionGraph.GetSolution();
        }

        public override bool When()
        {
            if (!base.When()) return false;
            // Waits until PluginTransactionNotificationListenerAutoRule has been marked done
            // before this rule can fire.
            if (!IsDone<PluginTransactionNotificationListenerAutoRule>()) return false;
            return true;
        }
    }


    /// <summary>
    /// Warning rule that checks articles and device types against the hidden lists of the editions
    /// service; it adds violations during When and inserts a passed fact in Then.
    /// </summary>
    public class HiddenArticleAndDeviceTypeRule : PureBaseDeviceRule
    {
        private readonly IEditionsService _editionsService;

        public HiddenArticleAndDeviceTypeRule(IEditionsService editionsService)
        {
            RuleType = "Warning";
            _editionsService = editionsService;
        }

        /// <summary>
        /// Does nothing unless some edition is enabled. A device can produce several violations:
        /// one for each hidden article, plus one if its device type is hidden.
        /// </summary>
        private void CheckDeviceAndArticle(IEnumerable<ISolutionGraph> solutionGraphs)
        {
            if (!_editionsService.IsSomeEditionEnable)
                return;

            // A null collection is treated as empty; ToList takes a snapshot before the loop runs.
            foreach (var graph in solutionGraphs == null ? [] : solutionGraphs.ToList())
            {
                var device = GetDevice(graph);

                if (null == device) continue;

                foreach (var article in device
                             .GetArticlesAllWithOrderOnly<Article>(graph)
                             .Where(article => !IsModuleAllowed(article)))
                {
                    // The Mlfb is passed both wrapped in a TextId and as plain text.
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] {new TextId(article.Mlfb), article.Mlfb}
                    });
                }

                if (!IsDevicetypeAllowed(device))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] {device.Name, device.DeviceTypeId}
                    });
                }
            }
        }

        /// <summary>
        /// The hidden device types are fetched from the editions service on every call, once per
        /// device.
        /// </summary>
        private bool IsDevicetypeAllowed(Device device)
        {
            var deviceTypes = _editionsService.GetHiddenDeviceTypes();

            return !deviceTypes.Contains(device.DeviceTypeId);
        }

        /// <summary>
        /// The hidden Mlfbs are fetched again for every article checked.
        /// </summary>
        private bool IsModuleAllowed(Article article)
        {
            var mlfbs = _editionsService.GetHiddenMlfbs();

            return !mlfbs.Contains(article.Mlfb);
        }

        public override void Then()
        {
            base.Then();

            // Inserts a RulePassedFact for this rule into the fact locator, whether or not any
            // violations were added.
            FactLocator.Insert(new RulePassedFact<HiddenArticleAndDeviceTypeRule>(), this);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // Only the first when-result object of this type is used; without one, the rule passes
            // and no checks are made.
            var solutionGraphs = GetWhenResultObjects<IEnumerable<ISolutionGraph>>().FirstOrDefault();

            if (solutionGraphs == null) return true;

            CheckDeviceAndArticle(solutionGraphs);

            return true;
        }
    }
}
