/*
 * Shared base for network configurator plugins. Subclasses supply the components, their view
 * models, a colour key and layout values. The base turns the colour key into an HTML colour string
 * and maps X, Y and Z to layout lookups by suffix. It implements selection as functions that
 * return a new Selection without modifying the given one. It also removes components from the
 * solution graph by ID through a remove command, and accepts every add, change and remove as
 * relevant.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins
{
    public abstract class NetworkPluginBase : INetworkConfiguratorPlugin
    {
        public abstract NetworkComponentViewModel CreateViewModel(GraphElement component);
        protected abstract string GetColorInternal(GraphElement element);
        public abstract IEnumerable<GraphElement> GetComponents();
        protected abstract double GetLayoutProperty(GraphElement component, string postfix);

        public Selection AddToSelection(Selection current, IEnumerable<string> toAdd)
        {
            // Concat followed by Distinct stops already-selected IDs from repeating; for example,
            // {a,b} plus {b,c} gives {a,b,c}. The inactive set is carried over unchanged.
            var selected = current.Selected.Concat(toAdd).Distinct();
            return new Selection(selected, current.Inactive);
        }

        public Selection ClearSelection(Selection current)
        {
            // The current selection is ignored, and the result is always the empty selection,
            // including its inactive IDs.
            return Selection.Empty;
        }
        public string GetColor(GraphElement element)
        {
            var color = ColorHelper.GetColor(this.GetColorInternal(element));
            if (color.HasValue)
            {
                // ToHtml writes no alpha channel, so any transparency in the source colour is
                // lost.
                return ColorTranslator.ToHtml(color.Value);
            }
            // The default for string is null, so callers get null when the helper yields no colour
            // for the key.
            return default;
        }

        protected string GetNetworkTypeColor(string networkType)
        {
            // Maps a network type name to an ARGB hex string. Ethernet and Profinet share one
            // value, and the two 24 V types share another. Any unlisted name gets a value whose
            // alpha byte is 00, which is fully transparent.
            switch (networkType)
            {
                case "Ethernet":
                    return "#FF05D737";
                case "Profinet":
                    return "#FF05D737";
                case "AsInterface":
                    return "#FFFDBE00";
                case "Profibus":
                    return "#FFFF00FF";
                case "Dc24Volt":
                case "Dc24VoltRedundancy":
                    return "#FFFF0000";
                case "Wireless":
                    return "#FF00FFFF";
                default:
                    return "#00FFFFFF";
            }
        }

        /// <summary>
        /// Layout values are looked up by suffix, and the subclass decides how "X", "Y" and "Z" map
        /// to stored values.
        /// </summary>
        public double GetX(GraphElement component)
        {
            return GetLayoutProperty(component, "X");
        }

        public double GetY(GraphElement component)
        {
            return GetLayoutProperty(component, "Y");
        }

        public double GetZ(GraphElement component)
        {
            return GetLayoutProperty(component, "Z");
        }

        /// <summary>
        /// All three relevance checks return true, so no add, change or remove is filtered out at
        /// this level.
        /// </summary>
        public bool IsRelevantAdd(GraphElement businessObject) => true;
        
        public bool IsRelevantChange(GraphElement businessObject, string propertyName) => true;

        public bool IsRelevantRemove(GraphElement businessObject) => true;

        protected bool RemoveComponents(ISolutionGraph graph, PlacementLocations placementLocation, params string[] businessIds)
        {
            // Throws ArgumentNullException for a null graph before any lookup.
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));
            // Identifiables and identifiable associations that match the IDs are gathered into one
            // materialised list.
            var identifiables = graph.GetIdentifiables<IIdentifiable<string>>(businessIds)
                .Concat(graph.GetIdentifiableAssociations<IIdentifiable<string>>(businessIds)).ToList();

            // Returns false without running a command when nothing in the graph matches the IDs.
            if (!identifiables.Any()) return false;

            // The list is split by type into the command's collections. An object matching none of
            // these types is found but not passed on.
            var command = new RemoveNetworkComponentsCommand
            {
                Devices = identifiables.OfType<Device>(),
                Networks = identifiables.OfType<Network>(),
                NetworkInterfaces = identifiables.OfType<NetworkInterface>(),
                TransmissionMediums = identifiables.OfType<ITransmissionMedium>(),
                Ports = identifiables.OfType<Port>(),
                PlacementLocation = placementLocation,
            };
            // Executed directly with a null parameter, and the method reports true once the
            // command has run.
            command.Execute(null);
            return true;
        }

        public Selection RemoveFromSelection(Selection current, IEnumerable<string> toRemove )
        {
            // Reuses the argument if it is already a list; otherwise it is materialised once, so
            // both Except calls read the same items.
            var removeList = toRemove as IList<string> ?? toRemove.ToList();
            // Removed IDs leave both sets. For example, selected {a,b} and inactive {c}, minus
            // {b,c}, leaves selected {a} and inactive empty.
            var selected = current.Selected.Except(removeList).Distinct();
            var inactive = current.Inactive.Except(removeList);
            return new Selection(selected, inactive);
        }

        public virtual Selection Select(Selection current, string toSelect)
        {
            // Selects a single item by default: the result holds only the new ID and clears the
            // inactive set. Subclasses may override this to combine the new ID with the current
            // selection.
            return new Selection(EnumerableExtensions.Yield(toSelect), Enumerable.Empty<string>());
        }
    }
}
