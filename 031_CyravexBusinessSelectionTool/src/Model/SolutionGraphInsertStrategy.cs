/*
 * Inserts copies of prototype subgraphs into a shared solution graph, choosing where they go from
 * the kind of object being inserted and the current selection state. GetTarget maps an object to a
 * target (slots, devices, a project, sketches or the solution). Insert takes the subgraphs plus
 * those targets and branches on the type of the first subgraph's root node. Articles are matched
 * to a device's slots in slot order, while sketch items, sketches and other identifiables are
 * cloned and attached under one node. Except in the sketch-item case, cloning and attaching happen
 * in lazy iterators, so the graph changes only as the caller enumerates Insert's result.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Sketches;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections;
using Cyravex.Graph.Algorithms;

namespace Cyravex.Business.SelectionTool.Model
{
    public class SolutionGraphInsertStrategy : IInsertStrategy
    {
        /// <summary>
        /// One factory per strategy, used both to clone prototype subgraphs and to create the empty
        /// graphs that receive extra article copies.
        /// </summary>
        private readonly SolutionGraphFactory _graphFactory;

        public SolutionGraphInsertStrategy(ISolutionGraph graph, IStateMachineClientBusiness stateMachine)
        {
            _graphFactory = new SolutionGraphFactory();
            Graph = graph;
            StateMachineClientBusiness = stateMachine;
        }
        protected ISolutionGraph Graph { get; }

        private IStateMachineClientBusiness StateMachineClientBusiness { get; }

        /// <summary>
        /// Hook run on each graph cloned for a node target, not for slot insertion. For a solution
        /// graph it rewrites the sort list of every project that is not an ExtensibleGroup; for any
        /// other graph type it does nothing.
        /// </summary>
        protected virtual void AdjustClonedGraph(Graph.IGraph graph)
        {
            var solutionGraph = graph as ISolutionGraph;

            if (solutionGraph == null)
            {
                return;
            }

            foreach (var project in solutionGraph.GetAllProjectsInGraph())
            {
                var extensibleGroup = project as ExtensibleGroup;

                if (extensibleGroup != null)
                {
                    continue;
                }

                RemapSorting(project, solutionGraph);
            }
        }

        public bool CanInsert(object obj)
        {
            var target = GetTarget(obj);

            return target != null;
        }

        /// <summary>
        /// Pairs article subgraphs with slots through one shared enumerator, so each article takes
        /// the next slot whose target is a Rack, Module or Accessory, and skipped slots are not
        /// revisited. Subgraphs whose root is not an Article are passed over without using a slot.
        /// Example: with articles A and B and slots s1 (rack target), s2 (other target) and s3
        /// (module target), A goes to s1 and B to s3.
        /// </summary>
        private IEnumerable<Graph.IGraph> CreateModuleSubGraphsAndAddToSolutionGraph(IEnumerable<Graph.IGraph> subGraphs, IEnumerable<Slot> slots)
        {
            var availableSlots = slots.ToList();

            using (var slotEnumerator = availableSlots.GetEnumerator())
            {
                foreach (var subGraph in subGraphs)
                {
                    var article = subGraph.RootNodes.FirstOrDefault() as Article;

                    if (null == article)
                    {
                        continue;
                    }

                    // Advanced once per article; a failed advance ends the outer loop below, so
                    // articles beyond the usable slots are not inserted.
                    var nextSlotExists = slotEnumerator.MoveNext();

                    while (nextSlotExists)
                    {
                        var slot = slotEnumerator.Current;

                        if (null == slot)
                        {
                            continue;
                        }

                        if (slot.Target is Rack || slot.Target is Module || slot.Target is Accessory)
                        {
                            // An article already plugged into the slot is removed before the clone
                            // is attached there.
                            RemoveAlreadyPluggedArticle(slot);

                            var clonedGraph = _graphFactory.CreateGraphFromPrototype(subGraph);

                            Graph.AddSubGraph(clonedGraph, slot);

                            yield return clonedGraph;

                            break;
                        }

                        nextSlotExists = slotEnumerator.MoveNext();
                    }

                    if (!nextSlotExists)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lazily clones each subgraph that has a root node, adjusts it and attaches it under the
        /// target. Nothing is added until the result is enumerated, and a null target yields
        /// nothing.
        /// </summary>
        private IEnumerable<Graph.IGraph> CreateSubGraphAndAddToSolutionGraph(IEnumerable<Graph.IGraph> subGraphs, Graph.INode target)
        {
            if (target == null)
            {
                yield break;
            }

            foreach (var subGraph in subGraphs)
            {
                var root = subGraph.RootNodes.FirstOrDefault();

                if (root == null)
                {
                    continue;
                }

                var clonedGraph = _graphFactory.CreateGraphFromPrototype(subGraph);

                AdjustClonedGraph(clonedGraph);

                Graph.AddSubGraph(_graphFactory, clonedGraph, target);

                yield return clonedGraph;
            }
        }

        /// <summary>
        /// Sort-list entries that parse as integers are treated as indexes into the graph's current
        /// node list and replaced by that node's Id; other entries are kept as they are. Example:
        /// with nodes [n0, n1, n2], the list ["2", "x"] becomes [n2.Id, "x"].
        /// </summary>
        private void RemapSorting(Project project, ISolutionGraph graph)
        {
            var nodeList = graph.Nodes.ToList();
            var sortList = ProjectHelper.GetSortList(project);
            var newList = sortList.Select(i =>
            {
                int index;

                var successfullyParsed = int.TryParse(i, out index);

                return successfullyParsed ? nodeList[index].Id : i;
            });

            ProjectHelper.SetSortList(project, newList, graph);
        }

        /// <summary>
        /// Returns null for null objects and for a Solution. Outside a SelectionState, devices and
        /// projects go to the solution, but only while waiting for input. Other types then fall
        /// through with a null state, and each helper below returns null for it, except Sketch,
        /// whose target does not depend on the state.
        /// </summary>
        public virtual object GetTarget(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (obj is Solution)
            {
                return null;
            }

            var currentState = StateMachineClientBusiness.GetCurrentState() as SelectionState;

            if (null == (currentState))
            {
                var businessWaitingForInputState = StateMachineClientBusiness.GetCurrentState() as BusinessWaitingForInputState;
                if (null == (businessWaitingForInputState))
                    return null;
                if (obj is Device || obj is Project)
                    return Graph.GetSolution();
            }

            if (obj is Project)
                return GetTargetForProject(currentState);

            if (obj is Device)
                return GetTargetAsDevice(currentState);

            if (obj is Module)
                return GetTargetAsModule(currentState);

            if (obj is Accessory)
                return GetTargetAsAccessory(currentState);

            if (obj is SketchItem)
                return GetTargetAsSketchItem(currentState);

            if (obj is Sketch)
                return GetTargetAsSketch();

            return null;
        }

        private static object GetTargetAsAccessory(SelectionState selectionState)
        {
            var accessorySelectedState = selectionState as SlotsSelectedState;

            if (null != (accessorySelectedState))
            {
                return accessorySelectedState.Slots;
            }

            var devicesSelectedState2 = selectionState as DevicesSelectedState;

            if (null != (devicesSelectedState2))
            {
                return devicesSelectedState2.Devices;
            }
            return null;
        }
        /// <summary>
        /// A new device goes into the project that is the parent of the selected device, or into
        /// the selected project.
        /// </summary>
        private object GetTargetAsDevice(SelectionState selectionState)
        {
            if (selectionState is DevicesSelectedState)
            {
                var devicesSelectedState = selectionState as DevicesSelectedState;
                return Graph.GetParent<Project>(devicesSelectedState.Device);
            }

            if (selectionState is ProjectsSelectedState)
            {
                return (selectionState as ProjectsSelectedState).Project;
            }
            return null;
        }


        private static object GetTargetAsModule(SelectionState selectionState)
        {
            var slotsSelectedState = selectionState as SlotsSelectedState;

            if (null != (slotsSelectedState))
            {
                return slotsSelectedState.Slots;
            }

            var devicesSelectedState2 = selectionState as DevicesSelectedState;

            if (null != (devicesSelectedState2))
            {
                return devicesSelectedState2.Devices;
            }
            return null;
        }

        private object GetTargetAsSketch()
        {
            return Graph.GetIdentifiables<SketchContainer>();
        }


        private static object GetTargetAsSketchItem(SelectionState selectionState)
        {
            var sketchItemsSelectedState = selectionState as SketchItemsSelectedState;

            if (null != (sketchItemsSelectedState))
                return sketchItemsSelectedState.SketchItems;

            var sketchesSelectedState = selectionState as SketchesSelectedState;

            if (null != (sketchesSelectedState))
                return sketchesSelectedState.Sketches;

            return null;
        }
        private static object GetTargetForProject(SelectionState selectionState)
        {
            var projectsSelectedState = selectionState as ProjectsSelectedState;

            if (null != (projectsSelectedState))
            {
                return projectsSelectedState.Project;
            }
            return null;
        }

        /// <summary>
        /// obj must be a sequence of prototype subgraphs. The root of the first subgraph decides
        /// the branch, and First throws when the sequence is empty.
        /// </summary>
        public IEnumerable<object> Insert(object obj, params object[] targets)
        {
            var subGraphs = obj as IEnumerable<Graph.IGraph>;

            if (subGraphs == null)
            {
                return Enumerable.Empty<object>();
            }

            var clonedSubGraphs = subGraphs.ToList();

            var parent = clonedSubGraphs.Select(g => g.RootNodes.FirstOrDefault()).First();

            var moduleParent = parent as Module;

            if (null != (moduleParent))
            {
                // Module slots drop nulls and are sorted by ascending SlotPositionInRack, so
                // articles are assigned in rack order.
                var slots = targets.OfType<IEnumerable<Slot>>().SelectMany(t => t).Where(x => x != null).OrderBy(s => s.SlotPositionInRack).ToArray();

                return InsertArticles(clonedSubGraphs, slots);
            }

            var accessoryParent = parent as Accessory;

            if (null != (accessoryParent))
            {
                // A target that is not a slot sequence becomes null inside SelectMany and throws
                // once enumerated. InsertArticles catches that while materialising the slots and
                // returns nothing.
                var slots = targets.SelectMany(t => t as IEnumerable<Slot>).OrderBy(s => s.SlotPositionInRack);

                return InsertArticles(clonedSubGraphs, slots);
            }

            var sketchParent = parent as SketchItem;

            if (null != (sketchParent))
            {
                var firstTarget = targets.SelectMany(t => t as IEnumerable<Identifiable>).FirstOrDefault();
                // A Sketch target is used directly; otherwise a container valid for the new item
                // is looked up, starting from the first target.
                Identifiable target = firstTarget is Sketch ? firstTarget : SketchItemPlacementHelper.FindValidContainer(Graph, firstTarget as SketchItem, sketchParent);

                // ToList forces insertion now, because the coordinates below must be adjusted on
                // the nodes that were actually added.
                var insertedClonedSubGraphs = CreateSubGraphAndAddToSolutionGraph(clonedSubGraphs, target).ToList();
                var newSketchItem = insertedClonedSubGraphs.SelectMany(g => g.RootNodes).OfType<SketchItem>().FirstOrDefault();

                var addedSketchItems = insertedClonedSubGraphs.Select(g => g.RootNodes).SelectMany(
                            nodes => nodes).OfType<SketchItem>();

                // Items are shifted so the first new item lands at (0, 0) and the others keep
                // their offsets from it. Example: items at (10, 20) and (15, 25) become (0, 0) and
                // (5, 5) before FitItem places each one in the target.
                double newOriginX = newSketchItem?.X ?? 0;
                double newOriginY = newSketchItem?.Y ?? 0;

                foreach (SketchItem item in addedSketchItems)
                {
                    item.X -= newOriginX;
                    item.Y -= newOriginY;
                    SketchItemPlacementHelper.FitItem(item, target, Graph);
                }

                return insertedClonedSubGraphs;
            }

            var sketchContainerParent = parent as Sketch;

            if (null != (sketchContainerParent))
            {
                var sketch = targets.SelectMany(t => t as IEnumerable<Graph.INode>).FirstOrDefault();

                return CreateSubGraphAndAddToSolutionGraph(clonedSubGraphs, sketch);
            }

            var identifiableTarget = parent as Identifiable;

            if (null != (identifiableTarget))
            {
                var node = targets.OfType<Graph.INode>().FirstOrDefault();

                if (null == (node))
                {
                    return Enumerable.Empty<object>();
                }
                // EquipmentLabel is removed from devices in the passed subgraphs before they serve
                // as prototypes, so the copies carry no label.
                foreach (var graph in clonedSubGraphs.SelectMany(s => s.Nodes.OfType<Device>()))
                {
                    graph.RemoveProperty("EquipmentLabel");
                }

                return CreateSubGraphAndAddToSolutionGraph(clonedSubGraphs, node);
            }

            return Enumerable.Empty<object>();
        }
        /// <summary>
        /// Validation and copying run eagerly here, while the slot assignment itself is lazy.
        /// Returns nothing when no subgraph root is an Article, when no slots are given, or when
        /// reading the slots throws. Throws InsertStrategyException when the first slot has no
        /// parent device.
        /// </summary>
        private IEnumerable<Graph.IGraph> InsertArticles(IEnumerable<Graph.IGraph> subGraphs, IEnumerable<Slot> targetSlots)
        {
            var clonedSubGraphs = subGraphs.ToList();
            var numberOfArticles = clonedSubGraphs.Select(g => g.RootNodes.FirstOrDefault()).OfType<Article>().Count();

            if (numberOfArticles == 0)
            {
                return Enumerable.Empty<Graph.IGraph>();
            }

            List<Slot> selectedSlots;
            try
            {
                selectedSlots = targetSlots.ToList();

                if (!selectedSlots.Any())
                {
                    return Enumerable.Empty<Graph.IGraph>();
                }
            }
            catch (System.Exception)
            {
                return Enumerable.Empty<Graph.IGraph>();
            }

            var device = Graph.GetParent<Device>(selectedSlots.First());

            if (null == (device))
            {
                throw new InsertStrategyException("no device for the slot found");
            }

            var firstSelectedSlot = selectedSlots.First();

            // A single article with several selected slots is copied so each slot gets one.
            // Example: one article and three slots add two copies, giving three subgraphs.
            if (numberOfArticles == 1 && selectedSlots.Count > 1)
            {
                var missingArticlesCount = selectedSlots.Count - numberOfArticles;

                for (int i=0; i< missingArticlesCount; ++i)
                {
                    var subgraph = _graphFactory.CreateGraph();

                    _graphFactory.CloneGraph(clonedSubGraphs.First(), subgraph);

                    clonedSubGraphs.Add(subgraph);
                }
            }
            // Candidate slots are all Slot edges leaving the device in breadth-first order, not
            // only the selected ones, so copies fill the slots from the first selected slot
            // through the last. If that slot is not among them, filling starts at the device's
            // first slot.
            var slots = BreathFirstSearch.OutgoingEdges((SolutionGraph)Graph, device).OfType<Slot>().ToList();

            var indexOfFirstSelectedSlot = slots.FindIndex(0, s => s == firstSelectedSlot);

            if (-1 == indexOfFirstSelectedSlot)
            {
                return CreateModuleSubGraphsAndAddToSolutionGraph(clonedSubGraphs, slots);
            }
            return CreateModuleSubGraphsAndAddToSolutionGraph(clonedSubGraphs, slots.GetViewBetween(indexOfFirstSelectedSlot, slots.Count - 1));
        }
        /// <summary>
        /// Slots whose source and target are the same node are left alone, so only a distinct
        /// target node is removed.
        /// </summary>
        private void RemoveAlreadyPluggedArticle(Slot slot)
        {
            if (slot.Source != slot.Target)
            {
                Graph.Remove(slot.Target);
            }
        }
    }
}
