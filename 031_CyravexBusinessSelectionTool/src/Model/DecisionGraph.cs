/*
 * Builds and queries a decision graph whose roots are device families or catalog items, with
 * selection groups, categories and options linked beneath them by parent-to-child edges. Each
 * two-argument Add inserts the child node and then calls Plug, which adds the edge only when both
 * ends are already in the graph, so parents must be added first. Read methods walk outgoing edges,
 * the node list or a breadth-first incoming search, then pass the result through every catalog
 * feature filter obtained from the feature service. A separate list of filtered catalog items is
 * kept apart from the graph and can only be read after a non-empty Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Business.SelectionTool.Model.DecisionGraphFilters;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Business.SelectionTool.Model
{
    public class DecisionGraph : Graph.Graph, IDecisionGraph
    {
        /// <summary>
        /// Handed to the filter factory on every filtered read, so the filters applied are whatever
        /// that factory returns at call time.
        /// </summary>
        private readonly IFeatureService _featureService;
        /// <summary>
        /// Used only by the Create methods; Clone makes its own factory instead.
        /// </summary>
        private readonly DecisionGraphFactory _serializationFactory = new DecisionGraphFactory();
        /// <summary>
        /// Set only by the sequence overload of Add, and only when that sequence is non-empty.
        /// </summary>
        private IEnumerable<CatalogItem> _filteredCatalogItems;
        private bool _filteredItemsLoaded;

        public DecisionGraph(IFeatureService featureService)
        {
            _featureService = featureService;
        }

        /// <summary>
        /// Stays false after an empty Add, and once true it is never reset by this class.
        /// </summary>
        public bool HasFilteredItem => _filteredItemsLoaded;

        /// <summary>
        /// Adds a root with no edges; GetDeviceFamily uses SingleOrDefault, so a second
        /// DeviceFamily node makes that lookup throw.
        /// </summary>
        public void Add(DeviceFamily deviceFamily)
        {
            AddNode(deviceFamily);
        }

        public void Add(CatalogItem deviceFamilyLayer)
        {
            AddNode(deviceFamilyLayer);
        }

        public void Add(IEnumerable<CatalogItem> filteredItems)
        {
            // Materializes the input once so the emptiness check and later reads do not enumerate
            // a lazy sequence twice; a caller's IList is kept by reference, not copied.
            var enumerable = filteredItems as IList<CatalogItem> ?? filteredItems.ToList();
            // An empty input leaves any earlier list and the loaded flag exactly as they were.
            if (!enumerable.Any()) return;
            _filteredCatalogItems = enumerable;
            _filteredItemsLoaded = true;
        }

        /// <summary>
        /// The child is added before Plug because Plug requires both nodes to exist; if the parent
        /// is missing, Plug throws after the group was already added, leaving it unattached.
        /// </summary>
        public void Add(DeviceFamily deviceFamily, SelectionGroup group)
        {
            AddNode(group);

            Plug(deviceFamily, group);
        }

        public void Add(CatalogItem deviceFamilyLayer, SelectionGroup group)
        {
            AddNode(group);

            Plug(deviceFamilyLayer, group);
        }

        public void Add(SelectionGroup group, SelectionCategory category)
        {
            AddNode(category);

            Plug(group, category);
        }

        public void Add(SelectionCategory category, SelectionOption option)
        {
            AddNode(option);

            Plug(category, option);
        }

        public override object Clone()
        {
            var serializationFactory = new DecisionGraphFactory();
            var clone = serializationFactory.CreateGraph();
            // The copy is made by the factory's CloneGraph into a graph the factory creates, so
            // what is carried over depends on that factory.
            serializationFactory.CloneGraph(this, clone);
            return clone;
        }

        public BooleanOption CreateBooleanOption()
        {
            // The node comes from the factory keyed by its Type value and is not added to this
            // graph; the as cast yields null if the factory returns a different type.
            return _serializationFactory.CreateNode(new KeyValuePair<string, object>("Type", "BooleanOption")) as BooleanOption;
        }

        public SearchOption CreateSearchOption()
        {
            return _serializationFactory.CreateNode(new KeyValuePair<string, object>("Type", "SearchOption")) as SearchOption;
        }

        public SelectionCategory CreateSelectionCategory()
        {
            return _serializationFactory.CreateNode(new KeyValuePair<string, object>("Type", "SelectionCategory")) as SelectionCategory;
        }

        public SelectionGroup CreateSelectionGroup()
        {
            return _serializationFactory.CreateNode(new KeyValuePair<string, object>("Type", "SelectionGroup")) as SelectionGroup;
        }

        public SpinnerOption CreateSpinnerOption()
        {
            return _serializationFactory.CreateNode(new KeyValuePair<string, object>("Type", "SpinnerOption")) as SpinnerOption;
        }
        
        private IEnumerable<SelectionCategory> FilterCategories(IEnumerable<SelectionCategory> allCategories)
        {
            // Aggregate feeds each filter the output of the one before, so filters A then B give
            // B(A(all)); with no filters the input comes back unchanged.
            return DecisionGraphFilterFactory.GetCatalogFeatureFilters(_featureService).Aggregate(allCategories, (current, filter) => filter.GetFilteredCategories(current));
        }

        private IEnumerable<SelectionGroup> FilterGroups(IEnumerable<SelectionGroup> allGroups)
        {
            return DecisionGraphFilterFactory.GetCatalogFeatureFilters(_featureService).Aggregate(allGroups, (current, filter) => filter.GetFilteredGroups(current));
        }
        private IEnumerable<SelectionOption> FilterOptions(IEnumerable<SelectionOption> allOptions)
        {
            return DecisionGraphFilterFactory.GetCatalogFeatureFilters(_featureService).Aggregate(allOptions, (current, filter) => filter.GetFilteredOptions(current));
        }

        public DeviceFamily GetDeviceFamily()
        {
            // Returns null when no DeviceFamily node exists.
            return Nodes.SingleOrDefault(n => n is DeviceFamily) as DeviceFamily;
        }

        public CatalogItem GetDeviceFamilyLayer()
        {
            return Nodes.SingleOrDefault(n => n is CatalogItem) as CatalogItem;
        }

        public IEnumerable<CatalogItem> GetFilteredCatalogItems()
        {
            if (!_filteredItemsLoaded)
            {
                // Thrown until Add has received a non-empty sequence.
                throw new Exception("No items have been added to the IDecisionGraph. First, use the method 'Add'");
            }
            return _filteredCatalogItems;
        }

        public SelectionOption GetSearchOption(DeviceFamily deviceFamily)
        {
            if (null == deviceFamily)
            {
                throw new ArgumentNullException(nameof(deviceFamily));
            }

            // Descends group, then category, then option, taking the first match of this type id
            // at each level; a missing level returns null. Because each level goes through the
            // feature filters, a filtered-out node stops the descent.
            var searchSelectionGroup = GetSelectionGroups(deviceFamily).FirstOrDefault(n => n.SelectionTypeId == "ASS.SA.5");

            if (null == searchSelectionGroup)
            {
                return null;
            }

            var searchSelectionCategory = GetSelectionCategories(searchSelectionGroup).FirstOrDefault(n => n.SelectionTypeId == "ASS.SA.5");

            return null != searchSelectionCategory ? GetSelectionOptions(searchSelectionCategory).FirstOrDefault(n => n.SelectionTypeId == "ASS.SA.5") : null;
        }

        public SelectionOption GetSearchOption(CatalogItem deviceFamilyLayer)
        {
            if (null == deviceFamilyLayer)
            {
                throw new ArgumentNullException(nameof(deviceFamilyLayer));
            }

            // Same descent as the DeviceFamily overload, starting from a catalog item root.
            var searchSelectionGroup = GetSelectionGroups(deviceFamilyLayer).FirstOrDefault(n => n.SelectionTypeId == "ASS.SA.5");

            if (null == searchSelectionGroup)
            {
                return null;
            }

            var searchSelectionCategory = GetSelectionCategories(searchSelectionGroup).FirstOrDefault(n => n.SelectionTypeId == "ASS.SA.5");

            return null != searchSelectionCategory ? GetSelectionOptions(searchSelectionCategory).FirstOrDefault(n => n.SelectionTypeId == "ASS.SA.5") : null;
        }

        public IEnumerable<SelectionCategory> GetSelectionCategories()
        {
            // Covers every category in the graph regardless of which group it sits under.
            IEnumerable<SelectionCategory> selectionCategory = Nodes.OfType<SelectionCategory>();
            return FilterCategories(selectionCategory);
        }

        public IEnumerable<SelectionCategory> GetSelectionCategories(SelectionGroup group)
        {
            if (null == group)
            {
                throw new ArgumentNullException(nameof(group));
            }

            // Unlike the OfType calls used for groups, this maps every outgoing node, giving null
            // for any child that is not a SelectionCategory.
            IEnumerable<SelectionCategory> selectionCategory = GetNodesFromOutgoingEdges(group).Select(selectedNode => selectedNode as SelectionCategory);
            return FilterCategories(selectionCategory);
        }

        public SelectionCategory GetSelectionCategory(SelectionNode identifiable)
        {
            // Searches nodes reached through incoming edges from the given node and keeps the
            // first category that survives the filters, or null if none does.
            var category = Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(this, identifiable, null).OfType<SelectionCategory>();
            return FilterCategories(category).FirstOrDefault();
        }

        public SelectionGroup GetSelectionGroup(SelectionNode identifiable)
        {
            // Same search as GetSelectionCategory, keeping the first SelectionGroup that the
            // filters let through.
            IEnumerable<SelectionGroup> selectionGroup = Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(this, identifiable, null).OfType<SelectionGroup>();
            return FilterGroups(selectionGroup).FirstOrDefault();
        }

        public IEnumerable<SelectionGroup> GetSelectionGroups(DeviceFamily deviceFamily)
        {
            if (null == deviceFamily)
            {
                throw new ArgumentNullException(nameof(deviceFamily));
            }

            IEnumerable<SelectionGroup> selectionGroup = GetNodesFromOutgoingEdges(deviceFamily).OfType<SelectionGroup>();
            return FilterGroups(selectionGroup);
        }

        public IEnumerable<SelectionGroup> GetSelectionGroups(CatalogItem deviceFamilyLayer)
        {
            if (null == deviceFamilyLayer)
            {
                throw new ArgumentNullException(nameof(deviceFamilyLayer));
            }

            IEnumerable<SelectionGroup> selectionGroup = GetNodesFromOutgoingEdges(deviceFamilyLayer).OfType<SelectionGroup>();
            return FilterGroups(selectionGroup);
        }

        public IEnumerable<SelectionGroup> GetSelectionGroups(Func<SelectionGroup, bool> predicate)
        {
            if (null == predicate)
            {
                throw new ArgumentNullException(nameof(predicate));
            }

            // The Type string is checked before the cast, so the predicate only sees nodes whose
            // Type is SelectionGroup; such a node that is not a SelectionGroup instance makes the
            // cast throw when enumerated.
            var selectionGroups =
                Nodes.Where(n => n.Type == "SelectionGroup" && predicate((SelectionGroup)n)).Cast<SelectionGroup>();
            return FilterGroups(selectionGroups);
        }

        public IEnumerable<SelectionOption> GetSelectionOptions(SelectionCategory category)
        {
            if (null == category)
            {
                throw new ArgumentNullException(nameof(category));
            }

            // Maps every outgoing node as in GetSelectionCategories, so a child that is not a
            // SelectionOption becomes null.
            IEnumerable<SelectionOption> selectionOption = GetNodesFromOutgoingEdges(category).Select(selectedNode => selectedNode as SelectionOption);
            return FilterOptions(selectionOption);
        }

        public IEnumerable<SelectionOption> GetSelectionOptions()
        {
            // Covers every option in the graph, including options plugged directly under a device
            // family.
            var selectionOption = Nodes.OfType<SelectionOption>();
            return FilterOptions(selectionOption);
        }

        public void Plug(DeviceFamily deviceFamily, SelectionGroup group)
        {
            // Null arguments are rejected before membership is checked, so a null gives
            // ArgumentNullException rather than the general Exception.
            if (null == deviceFamily)
            {
                throw new ArgumentNullException(nameof(deviceFamily));
            }

            if (null == group)
            {
                throw new ArgumentNullException(nameof(group));
            }

            if (!ExistsNode(deviceFamily))
            {
                throw new Exception("deviceFamily !Exists");
            }

            if (!ExistsNode(group))
            {
                throw new Exception("group !Exists");
            }

            // The edge runs from parent to group, which is the direction the outgoing-edge lookups
            // follow.
            AddEdge(SolutionFactory.CreateIdentifiableAssociation(deviceFamily, group));
        }

        public void Plug(CatalogItem deviceFamilyLayer, SelectionGroup group)
        {
            if (null == deviceFamilyLayer)
            {
                throw new ArgumentNullException(nameof(deviceFamilyLayer));
            }

            if (null == group)
            {
                throw new ArgumentNullException(nameof(group));
            }

            if (!ExistsNode(deviceFamilyLayer))
            {
                throw new Exception("deviceFamilyLayer !Exists");
            }

            if (!ExistsNode(group))
            {
                throw new Exception("group !Exists");
            }

            AddEdge(SolutionFactory.CreateIdentifiableAssociation(deviceFamilyLayer, group));
        }

        /// <summary>
        /// Same checks as the root overloads, but missing nodes raise an Exception with no message.
        /// </summary>
        public void Plug(SelectionGroup group, SelectionCategory category)
        {
            if (null == category)
            {
                throw new ArgumentNullException(nameof(category));
            }

            if (null == group)
            {
                throw new ArgumentNullException(nameof(group));
            }

            if (!ExistsNode(group))
            {
                throw new Exception();
            }
            if (!ExistsNode(category))
            {
                throw new Exception();
            }

            AddEdge(SolutionFactory.CreateIdentifiableAssociation(group, category));
        }

        /// <summary>
        /// Both nodes must already be in the graph; the edge runs category to option.
        /// </summary>
        public void Plug(SelectionCategory category, SelectionOption option)
        {
            if (null == category)
            {
                throw new ArgumentNullException(nameof(category));
            }

            if (null == option)
            {
                throw new ArgumentNullException(nameof(option));
            }

            if (!ExistsNode(category))
            {
                throw new Exception();
            }
            if (!ExistsNode(option))
            {
                throw new Exception();
            }

            AddEdge(SolutionFactory.CreateIdentifiableAssociation(category, option));
        }

        /// <summary>
        /// Links an option straight under a device family, skipping group and category, so
        /// GetSearchOption, which only descends group then category then option, never finds such
        /// an option.
        /// </summary>
        public void Plug(DeviceFamily deviceFamily, SelectionOption option)
        {
            if (null == deviceFamily)
            {
                throw new ArgumentNullException(nameof(deviceFamily));
            }

            if (null == option)
            {
                throw new ArgumentNullException(nameof(option));
            }

            if (!ExistsNode(deviceFamily))
            {
                throw new Exception();
            }
            if (!ExistsNode(option))
            {
                throw new Exception();
            }

            AddEdge(SolutionFactory.CreateIdentifiableAssociation(deviceFamily, option));
        }

        public INode GetOptionBySelectionTypeId(string settingKey)
        {
            // Returns the first node of any type whose SelectionTypeId property equals the key by
            // the stored value's Equals; results skip the feature filters, and a null key matches
            // nothing, giving null.
            return Nodes.FirstOrDefault(n => n.GetProperty("SelectionTypeId") != null && n.GetProperty("SelectionTypeId").Equals(settingKey));
        }
    }
}
