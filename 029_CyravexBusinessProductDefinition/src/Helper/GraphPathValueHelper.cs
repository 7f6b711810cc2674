using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.XGraph;
using Cyravex.Business.Services;
using Cyravex.Logging;
using System.Globalization;
using Cyravex.Graph.GraphPathValues;

namespace Cyravex.Business.ProductDefinition.Helper
{
    /// <summary>
    /// Class for processing graph path values and path specific value strings.
    /// </summary>
    public class GraphPathValueHelper
    {
        #region Constants

        /// <summary>
        /// These keys name the properties written into and read back from a path's value set; their
        /// text must stay equal on both sides.
        /// </summary>
        private const string Active = nameof(Active);
        private const string Value = nameof(Value);
        private const string Selected = nameof(Selected);
        private const string Name = nameof(Name);
        private const string Count = nameof(Count);
        private const string Visible = nameof(Visible);

        #endregion

        #region Methods

        /// <summary>
        /// Gets a <see cref="InputElement"/> by its graph path from a <see cref="ConditionedActionProcessor"/>.
        /// </summary>
        /// <param name="graphPath">The graph path.</param>
        /// <param name="processor">The <see cref="ConditionedActionProcessor"/> containing the  all copied <see cref="InputElement"/>s of a processed product definition.</param>
        /// <returns>A <see cref="InputElement"/> based on the graph path.</returns>
        public static IGraphElement? GetByGraphPath(string graphPath, ConditionedActionProcessor processor)
        {
            // Only the first matching element is returned; a path that matches several elements
            // yields the first of them, and no match yields null.
            return GraphPathHelper<IXGraph, IXNode, IXEdge>.GetGraphElements(processor.ProductDefinitionGraph, graphPath, (ge, index)
                => processor.GetCopiedObject(ge as InputElement, true, index)).FirstOrDefault();
        }

        /// <summary>
        /// Creates the graph path of a graph element based on its type and position in the graph.<br />
        /// If the graph element is a value element (<see cref="OptionValue"/>) the graph path is the same as of the parent option element.<br />
        /// If no path could be built, null is returned.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="processor">The <see cref="ConditionedActionProcessor"/>.</param>
        /// <returns>The graph path.</returns>
        public static string? GetGraphPath(GraphElement element, ConditionedActionProcessor processor)
        {
            // Edges and other non-node elements have no direct node path, so null is returned for
            // them.
            if (element is not IXNode node)
                return null;

            var nodeToTemplateGroupElementMap = processor.GetCopiedElementToTemplateGroupElementIndexMap();
            return new GraphPathFactory<IXGraph, IXNode, IXEdge>()
                .CreateDirectNodeGraphPath(TemplateCopyLookup(node, nodeToTemplateGroupElementMap));
        }
        /// <summary>
        /// Returns a dictionary containing the graph paths and the corresponding option elements with its values of the specified graph, <paramref name="selectMode"/> indicates which elements should be returned.
        /// </summary>
        /// <param name="graph">The product definition graph holding all option elements.</param>
        /// <param name="selectMode">The <see cref="GraphPathValuesSelectMode"/>.</param>
        /// <returns>A dictionary containing graph paths as keys and the corresponding option elements with its values as values.</returns>
        public static IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(IProcessableGraph graph, GraphPathValuesSelectMode selectMode = GraphPathValuesSelectMode.UseUserValueAndDefaultValue)
        {
            // An empty map means no template copies exist, and each element is then addressed by
            // its own identity.
            var maps = graph.GetCopiedElementToTemplateGroupElementIndexMap();
            var pfactory = new GraphPathFactory<IXGraph, IXNode, IXEdge>();
            Dictionary<string, IScalarTypeDictionary<string, object>> gpvList = new Dictionary<string, IScalarTypeDictionary<string, object>>();
            // The cast gives null when the graph is not a ProductDefinitionGraph.
            var cgpvList = GetSelectedObjects(graph.Graph as ProductDefinitionGraph, selectMode);
            foreach (var gpv in cgpvList)
            {
                var t = gpv.Key.GetType();
                // Exact type comparison is used, so a subclass of these option types matches none
                // of the branches and is skipped.
                if (t == typeof(OptionBool) || t == typeof(OptionNumber) || t == typeof(OptionText) || t == typeof(OptionStubGraphic))
                {
                    var option = (Option)gpv.Key;
                    var path = pfactory.CreateDirectNodeGraphPath(TemplateCopyLookup(option, maps));

                    // Value is always written; Visible and Active are written only when they
                    // differ from their defaults, which keeps the set small.
                    var gpvContent = new ScalarTypeDictionary<string, object>
                    {
                        { Value, option.Value.ToString() }
                    };
                    if (option.Visible != option.DefaultVisible)
                        gpvContent.Add(Visible, option.Visible);
                    if (option.Active != option.DefaultActive)
                        gpvContent.Add(Active, option.Active);

                    gpvList.Add(path, gpvContent);
                }
                else if (t == typeof(OptionList) || t == typeof(ArticleOption) || t == typeof(GraphicOption))
                {
                    var option = (Option)gpv.Key;
                    var path = pfactory.CreateDirectNodeGraphPath(TemplateCopyLookup(option, maps));

                    var gpvContent = new ScalarTypeDictionary<string, object>();
                    if (option.Visible != option.DefaultVisible)
                        gpvContent.Add(Visible, option.Visible);
                    if (option.Active != option.DefaultActive)
                        gpvContent.Add(Active, option.Active);

                    // Each selected value gets its own entry under its own path, holding only
                    // Selected as invariant text, so reading it back does not depend on culture.
                    foreach (OptionValue optionValue in gpv.Value)
                    {
                        var valuePath = pfactory.CreateDirectNodeGraphPath(TemplateCopyLookup(optionValue, maps));

                        var valueContent = new ScalarTypeDictionary<string, object>
                        {
                            { Selected, optionValue.Selected.ToString(CultureInfo.InvariantCulture) }
                        };

                        // Add throws on a duplicate key, so two elements that resolve to the same
                        // path make the whole call fail.
                        gpvList.Add(valuePath, valueContent);
                    }

                    // The list entry is added even when it is empty, because the option was chosen
                    // for a visibility, activity or value change.
                    gpvList.Add(path, gpvContent);
                }
                else if (t == typeof(CountAssociation))
                {
                    var countAssociation = (CountAssociation)gpv.Key;
                    var containerPath = TemplateCopyLookup(countAssociation.Source, maps);
                    // Count associations are edges, so the path runs from the container up to the
                    // parent Group, using the Name value or the position when no id is available.
                    var path = pfactory.CreateEdgePathToParent<Group>(graph.Graph, countAssociation, containerPath, true, true, Name);

                    var gpvContent = new ScalarTypeDictionary<string, object>
                    {
                        { Count, countAssociation.Count.ToString() ?? ""}
                    };

                    gpvList.Add(path, gpvContent);
                }
            }
            return gpvList;
        }

        /// <summary>
        /// Gets graph path relevant elements either for all elements, only for elements with user selection or only for active elements containing user selections.
        /// For collection elements (e.g. option lists) the selected <see cref="OptionValue"/>s are returned as value of the pair.
        /// <br />
        /// Elements to return are:
        /// <list type="bullet">
        /// <item>
        /// <term>OptionValue</term>
        /// <description>see <see cref="OptionValue.UserSelected"/>.</description>
        /// </item>
        /// <item>
        /// <term>OptionText</term>
        /// <description>see <see cref="OptionText.UserValue"/></description>
        /// </item>
        /// <item>
        /// <term>OptionStubGraphic</term>
        /// <description>see <see cref="OptionStubGraphic.UserValue"/></description>
        /// </item>
        /// <item>
        /// <term>OptionBool</term>
        /// <description>see <see cref="OptionBool.UserValue"/></description>
        /// </item>
        /// <item>
        /// <term>OptionNumber</term>
        /// <description>see <see cref="OptionNumber.UserValue"/></description>
        /// </item>
        /// <item>
        /// <term>OptionList</term>
        /// <description>see <see cref="OptionList.Selected"/></description>
        /// </item>
        /// <item>
        /// <term>CountAssociations</term>
        /// <description>see <see cref="CountAssociation.Count"/></description>
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="selectMode">Indicates which <see cref="GraphPathValuesSelectMode"/> elements should be selected.</param>
        /// <returns>An ICollection of selected values.</returns>
        public static IEnumerable<KeyValuePair<GraphElement, IEnumerable<GraphElement>>> GetSelectedObjects(
            IProductDefinitionGraph graph, GraphPathValuesSelectMode selectMode = GraphPathValuesSelectMode.UseUserValueAndDefaultValue)
        {
            // Bool and number options carry no child values, so the pair's value is null; callers
            // must not enumerate it for these kinds.
            var selectedObjects = graph.GetInputElements<OptionBool>().Where(o => HasUserSelection(o, selectMode)).Select(option => new KeyValuePair<GraphElement, IEnumerable<GraphElement>>(option, null)).ToList();
            var optionNumbers = graph.GetInputElements<OptionNumber>().Where(o => HasUserSelection(o, selectMode));
            selectedObjects.AddRange(optionNumbers.Select(option => new KeyValuePair<GraphElement, IEnumerable<GraphElement>>(option, null)));
            // In ActiveSelections mode any stored user value counts; otherwise a non-empty user
            // text counts even when it equals the default.
            var optionTexts = selectMode == GraphPathValuesSelectMode.UseHasUserValue
                                  ? graph.GetInputElements<OptionText>().Where(o => o.HasUserValue)
                                  : graph.GetInputElements<OptionText>().Where(o => !string.IsNullOrEmpty(o.UserValue));
            selectedObjects.AddRange(optionTexts.Select(option => new KeyValuePair<GraphElement, IEnumerable<GraphElement>>(option, null)));
            var optionStubGraphics = selectMode == GraphPathValuesSelectMode.UseHasUserValue
                ? graph.GetInputElements<OptionStubGraphic>().Where(o => o.HasUserValue)
                : graph.GetInputElements<OptionStubGraphic>().Where(o => !string.IsNullOrEmpty(o.UserValue));
            selectedObjects.AddRange(optionStubGraphics.Select(option => new KeyValuePair<GraphElement, IEnumerable<GraphElement>>(option, null)));
            var options = new List<Option>();
            options.AddRange(graph.GetInputElements<OptionList>());
            options.AddRange(graph.GetInputElements<ArticleOption>());
            options.AddRange(graph.GetInputElements<GraphicOption>());
            foreach (var option in options)
            {
                // A list option is kept if its visibility or activity changed, even with no
                // selected values, so that change can be replayed.
                var hasVisibleActiveChange = option.Visible != option.DefaultVisible || option.Active != option.DefaultActive;
                // Only non-default composition edges are followed, so values reached through a
                // default association are never recorded.
                var l = graph.GetOutgoingEdges(option, AggregationType.Composition).OfType<DefaultAssociation>().Where(edge => !edge.IsDefault).Select(edge => edge.Target).OfType<OptionValue>().ToList().Where(HasUserSelection).ToList();
                if (hasVisibleActiveChange || l.Any())
                    selectedObjects.Add(new KeyValuePair<GraphElement, IEnumerable<GraphElement>>(option, l));
            }
            // Only counts above zero are recorded; a zero count is treated as no selection.
            var identifiableAssociations = graph.GetIdentifiableAssociations<CountAssociation>().Where(a => a.Count > 0);
            selectedObjects.AddRange(identifiableAssociations.Select(identifiableAssociation => new KeyValuePair<GraphElement, IEnumerable<GraphElement>>(identifiableAssociation, null)));
            return selectedObjects;
        }

        /// <summary>
        /// Determines whether the <paramref name="optionValue"/> has a user selection.
        /// </summary>
        /// <param name="optionValue">The option value.</param>
        /// <returns>
        ///   <see langword="true"/> if the <paramref name="optionValue"/> is selected; otherwise, <see langword="false"/>.
        /// </returns>
        private static bool HasUserSelection(OptionValue optionValue)
        {
            return optionValue.UserSelected;
        }

        /// <summary>
        /// Determines whether this <see cref="OptionNumber"/> has a user selection by checking the specified <paramref name="selectMode"/>.
        /// </summary>
        /// <param name="o">The <see cref="OptionNumber"/>.</param>
        /// <param name="selectMode">The <see cref="GraphPathValuesSelectMode"/>.</param>
        /// <returns>
        ///   <see langword="true"/> if the given <see cref="OptionNumber"/> has a user selection; otherwise, <see langword="false"/>.
        /// </returns>
        private static bool HasUserSelection(OptionNumber o, GraphPathValuesSelectMode selectMode)
        {
            if (selectMode == GraphPathValuesSelectMode.UseHasUserValue)
                return o.HasUserValue;
            // A number equal to its default is not recorded. For example, user value "5" with
            // default 5.0 is skipped, while "5.5" is kept. A text that is not an invariant-culture
            // number throws here.
            return !string.IsNullOrEmpty(o.UserValue) && !Equals(o.DefaultValue, ParseDouble(o.UserValue));
        }

        /// <summary>
        /// Determines whether this <see cref="OptionBool"/> has a user selection by checking the specified <paramref name="selectMode"/>.
        /// </summary>
        /// <param name="o">The <see cref="OptionBool"/>.</param>
        /// <param name="selectMode">The <see cref="GraphPathValuesSelectMode"/>.</param>
        /// <returns>
        ///   <see langword="true"/> if the given <see cref="OptionBool"/> has a user selection; otherwise, <see langword="false"/>.
        /// </returns>
        private static bool HasUserSelection(OptionBool o, GraphPathValuesSelectMode selectMode)
        {
            if (selectMode == GraphPathValuesSelectMode.UseHasUserValue)
                return o.HasUserValue;
            if (string.IsNullOrEmpty(o.UserValue))
                return false;
            // Choosing "no value" counts as a selection only when the default has a value;
            // otherwise it already matches the default.
            if (o.UserValue == NullableBoolValues.Null.ToString() && o.DefaultValue.HasValue)
                return true;
            // Any other text must be a bool literal; bool.Parse throws for anything else.
            return o.UserValue != NullableBoolValues.Null.ToString() && !Equals(bool.Parse(o.UserValue), o.DefaultValue);
        }

        /// <summary>
        /// Parses the double value from string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The double value from parsed from given <paramref name="value"/>. If <paramref name="value"/> is <see langword="null"/> 0.0 is returned.</returns>
        private static double ParseDouble(string value)
        {
            // Invariant culture matches the invariant text written for stored values, so "1.5"
            // parses the same on every machine.
            return !string.IsNullOrEmpty(value) ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0.0;
        }

        /// <summary>
        /// Applies each path's value set to the single element it resolves to. Entries with a null
        /// value set are skipped. Returns true if any path was ambiguous or unresolved; those
        /// entries are skipped while the rest are still applied.
        /// </summary>
        public static bool SetProductDefinitionGraphValues(IProductDefinitionGraph graph, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string,object>>> graphPathValues, ConditionedActionProcessor processor)
        {
            // Missing input returns false, so false alone does not show that values were applied.
            if (graph == null || graphPathValues == null)
                return false;

            var errorOccured = false;

            foreach (var gpvPair in graphPathValues.Where(gpv=>gpv.Value!= null))
            {
                var graphElements = GraphPathHelper<IXGraph, IXNode, IXEdge>.GetGraphElements(graph, gpvPair.Key, (ge, index) 
                    => processor?.GetCopiedObject(ge as InputElement, true, index)).ToList();
                // An ambiguous path is skipped rather than applied to several elements at once.
                if (graphElements.Count > 1)
                {
                    GLog.Warning(nameof(GraphPathValueHelper), $"Found more than one element for GraphPathValue \"{gpvPair.Key}\". The GraphPathValue was ignored.", graph);
                    errorOccured = true;
                    continue;
                }
                var graphElement = graphElements.FirstOrDefault();
                // An unresolved path is not logged, only counted as an error.
                if (graphElement == null)
                {
                    errorOccured = true;
                    continue;
                }
                foreach (var gpValue in gpvPair.Value)
                {
                    ProcessorValueHelper.SetBusinessObjectValue(graph, graphElement, gpValue.Key, gpValue.Value, true);
                }
            }

            return errorOccured;
        }

        private static GraphElementInstanceId TemplateCopyLookup(IXNode copiedNode,
            Dictionary<IXNode, GraphElementInstanceId> instanceToTemplateGroupElementMap)
        {
            // An empty map means the graph holds no copies, so the node's own identity is used.
            if (instanceToTemplateGroupElementMap.Any() == false)
                return new GraphElementInstanceId(copiedNode);

            // The cast throws when a non-InputElement node is looked up in a non-empty map.
            return instanceToTemplateGroupElementMap.TryGetValue((InputElement)copiedNode, out var value)
                ? value
                : new GraphElementInstanceId(copiedNode);
        }

        #endregion
    }
}
