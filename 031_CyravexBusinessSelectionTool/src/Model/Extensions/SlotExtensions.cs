/*
 * Helpers that read and rewire the Slot edges of a solution graph. A slot is an edge whose Source
 * is the owning rack, module or article, and whose Target is the plugged item. An empty slot
 * points back at its own Source, so Target == Source means "nothing plugged" throughout. Plug,
 * RePlug and Unplug change only Target, and Add also puts a new article node into the graph. The
 * query helpers walk the graph from the plugged target, or step to neighbouring slots by
 * SlotPositionInRack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    public static class SlotExtensions
    {
        /// <summary>
        ///     Adds an <see cref="Article" /> to the <see cref="Slot" />. The <see cref="Slot" /> must be part of the
        ///     <paramref name="graph" />. The given articles must not be part of the
        ///     <see cref="ISolutionGraph" />.
        ///     The <see cref="Slot" /> and <see cref="Article" /> will become conntected via an
        ///     <see cref="IdentifiableAssociation" />.
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="article"></param>
        /// <param name="graph"></param>
        /// <exception cref="SolutionGraphException">
        ///     Thrown if the <see cref="Solution" /> does not exist or the <see cref="Article" />
        ///     exists in the <see cref="ISolutionGraph" />.
        /// </exception>
        /// <exception cref="ArgumentNullException">Thrown if any paramter <see cref="null" />.</exception>
        public static void Add(this Slot slot, Article article, ISolutionGraph graph)
        {
            // Any null argument throws an ArgumentNullException that names no parameter.
            AssertNotNull(slot, graph, article);

            if (!graph.Exists(slot))
                throw new SolutionGraphException("slot does not exist");

            if (graph.Exists(article))
                throw new SolutionGraphException("module exists");

            // The article becomes a node first, then the slot is pointed at it and made visible;
            // the slot edge itself carries the connection.
            graph.AddNode(article);
            slot.Target = article;
            slot.Visible = true;
        }

        public static IEnumerable<Article> GetArticlesAll(this Slot slot, ISolutionGraph graph, bool excludeOrderOnly = false, bool ignoreNetworkArticles = false)
        {
            AssertNotNull(slot, graph);
            // An empty slot has nothing plugged, so there is nothing to search.
            if (slot.Source == slot.Target)
            {
                return new List<Article>();
            }


            //IEdge elements
            Func<IEdge, bool> accessorySubsetFilter = edge => true;
            if (ignoreNetworkArticles)
            {
                // With this filter the search does not follow edges that lead into a
                // NetworkInterface, so articles reached only through network interfaces are left
                // out.
                accessorySubsetFilter = edge => !(edge.Target is NetworkInterface);
            }


            //Node elements
            return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(graph, slot.Target, accessorySubsetFilter)
                        .Concat(new[] {slot.Target})
                        .Distinct()
                        .OfType<Article>()
                        .Where(node => node.Type != "OrderDelta" &&
                                       node.Type != "Rack" &&
                                       (!excludeOrderOnly || !SolutionGraphHelper.IsOrderOnly(node)));
        }

        public static IEnumerable<Article> GetArticlesAll(this Slot slot, ISolutionGraph graph, Func<Article, bool> filter)
        {
            AssertNotNull(slot, graph);
            // A null filter accepts every article.
            if (filter == null)
                filter = article => true;

            // This uses the default search, so order-only and network articles are kept. The
            // filtered list is made concrete with ToList.
            return GetArticlesAll(slot, graph).Where(item => filter(item)).ToList();
        }

        public static Article PluggedArticle(this Slot slot, ISolutionGraph graph)
        {
            return PluggedItem<Article>(slot, graph);
        }

        public static Module PluggedModule(this Slot slot, ISolutionGraph graph)
        {
            return PluggedItem<Module>(slot, graph);
        }

        /// <summary>
        /// Gives null for an empty slot or an order-only target. Otherwise it casts Target to T, so
        /// a target of another type also gives null.
        /// </summary>
        private static T PluggedItem<T>(this Slot slot, ISolutionGraph graph) where T : Identifiable
        {
            AssertNotNull(slot, graph);

            if (slot.Source == slot.Target)
                return null;

            if (SolutionGraphHelper.IsOrderOnly(slot.Target))
                return null;

            return slot.Target as T;
        }

        public static Article ParentArticle(this Slot slot, ISolutionGraph graph)
        {
            AssertNotNull(slot, graph);
            // The graph is used only in the null check. The result is the slot's Source, or null
            // if that Source is not an Article.
            return slot.Source as Article;
        }

        public static Slot GetPredecessorSlot(this Slot slot, ISolutionGraph graph, bool throwException = true)
        {
            AssertNotNull(slot, graph);

            var parentRack = slot.Source as Rack;

            // If the slot does not belong to a rack, throwException decides whether the method
            // returns null or throws.
            if (null == parentRack)
            {
                if (!throwException)
                    return null;

                throw new Exception("No Rack found");
            }

            // The first position has no predecessor. For example, position 0 gives -1, which is
            // below 0, so null is returned; position 3 asks the rack for slot 2.
            if (0 > slot.SlotPositionInRack - 1)
                return null;

            return parentRack.GetSlot(slot.SlotPositionInRack - 1, graph);
        }

        public static Rack GetRack(this Slot slot, ISolutionGraph graph)
        {
            // Only a slot whose Source is a Rack gives a result; any other parent gives null.
            return slot.ParentArticle(graph) as Rack;
        }

        public static Slot GetSuccessorSlot(this Slot slot, ISolutionGraph graph)
        {
            AssertNotNull(slot, graph);

            var parentRack = slot.Source as Rack;
            // In a rack, the rack looks up the next position.
            if (parentRack != null)
                return parentRack.GetSlot(slot.SlotPositionInRack + 1, graph);

            var containedModule = slot.Source as Module;
            // In a module, the next slot is the outgoing slot whose position is one higher; if
            // there is none, null is returned.
            if (containedModule != null)
                return containedModule.GetSlotsOutgoing(graph).FirstOrDefault(item => item.SlotPositionInRack == slot.SlotPositionInRack + 1);

            // Any Source other than a Rack or a Module throws, including a plain Article.
            throw new Exception("unknown source type of slot found");
        }

        public static bool HasModule(this Slot slot, ISolutionGraph graph)
        {
            AssertNotNull(slot, graph);
            // Only the Type string of Target is compared. On an empty slot, Target is the Source,
            // so the Source's Type is tested.
            return "Module" == slot.Target.Type;
        }

        public static bool HasModuleOrAccessory(this Slot slot, ISolutionGraph graph)
        {
            AssertNotNull(slot, graph);
            return slot.HasModule(graph) || "Accessory" == slot.Target.Type;
        }

        public static bool IgnoreAutoRuleArticlesFilter(Article article)
        {
            if (null == article)
            {
                return false;
            }

            // A null article is rejected, and any other article passes unless its
            // CreatedByAutoRule property prints as "True". A missing property gives null, which
            // differs from "True", so that article passes.
            return article.GetProperty("CreatedByAutoRule")?.ToString() != bool.TrueString;
        }

        /// <summary>
        ///     Plugs an <see cref="Identifiable" /> into an empty <see cref="Slot" />.
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="identifiable"></param>
        /// <param name="graph"></param>
        /// <exception cref="ArgumentNullException">Thrown, if a parameter is <see cref="null" />.</exception>
        /// <exception cref="SolutionGraphException">
        ///     Thrown if the <see cref="Slot" /> does not exist or is not empty or the
        ///     <see cref="Identifiable" /> does not exist.
        /// </exception>
        public static void Plug(this Slot slot, Identifiable identifiable, ISolutionGraph graph)
        {
            AssertNotNull(slot, identifiable, graph);

            if (!graph.Exists(slot))
                throw new SolutionGraphException("slot does not exist");

            if (!graph.Exists(identifiable))
                throw new SolutionGraphException("article does not exists");

            // Target is overwritten with the identifiable, replacing whatever the slot held
            // before.
            slot.Target = identifiable;
        }

        public static void RePlug(this Slot slot, Identifiable identifiable, ISolutionGraph graph)
        {
            AssertNotNull(slot, identifiable, graph);

            if (!graph.Exists(slot))
                throw new SolutionGraphException("slot does not exist");

            // The receiving slot must be empty; an occupied slot throws before anything changes.
            if (slot.Target != slot.Source)
                throw new SolutionGraphException("slot not empty");

            if (!graph.Exists(identifiable))
                throw new SolutionGraphException(identifiable.Type + " does not exist");

            // This finds the first other slot in the graph that currently holds an item with the
            // same Id and empties it, which moves the identifiable rather than copying it. If no
            // slot holds it, Unplug gets null and does nothing.
            Unplug(graph.GetIdentifiableAssociations<Slot>().FirstOrDefault(s => s.Target != s.Source && s.Target.Id == identifiable.Id));
            Plug(slot, identifiable, graph);
        }

        public static void Unplug(this Slot slot)
        {
            if (slot != null)
            {
                // Emptying means pointing Target back at Source, the shape that the emptiness
                // checks above look for. A null slot is ignored.
                slot.Target = slot.Source;
            }
        }

        private static void AssertNotNull(params object[] toAssert)
        {
            if (toAssert.Any(obj => obj == null))
                throw new ArgumentNullException();
        }
    }
}
