/*
 * Finds the cable articles that can join one port or a pair of ports, and builds the Cable for a
 * chosen type and length. Candidate plugs come from each port's plug type group, or from the
 * port's current plug when its connector is blocked. The cable type groups of those plugs select
 * the cable articles, and preassembled cables whose plug type groups exactly match the ports can
 * be added. GetAllCables filters these by the Preassambled property and keys them by GetCableType.
 * GetCableFromSelection then picks from that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Collections;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Core
{
    public class CableSelectionHelper
    {
        private readonly IGroupService _groupService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;

        public CableSelectionHelper(IProductService productService, IGroupService groupService, ISolutionGraph solutionGraph)
        {
            _productService = productService;
            _groupService = groupService;
            _solutionGraph = solutionGraph;
        }

        /// <summary>
        /// Keeps articles whose Preassambled property equals the requested flag and that are in the
        /// Cable group. On a first call that finds none, it uses the opposite flag, so the caller
        /// can get the other assembly kind.
        /// </summary>
        public IDictionary<string, List<string>> GetAllCables(Port leftPort, Port rightPort, bool preassembled, bool isFirstTime = false)
        {
            var cableGroups = GetRelevantCableArticleGroups(leftPort, rightPort, preassembled);

            var cables = cableGroups.Where(cable => _productService.GetArticlePropertyValue(cable, "Preassambled").AsBool() == preassembled
                                                    && _productService.IsMemberOfArticleGroup(cable, "Cable"))
                                    .ToList();
            if (isFirstTime && !cables.Any())
            {
                cables = cableGroups.Where(cable => _productService.GetArticlePropertyValue(cable, "Preassambled").AsBool() != preassembled
                                                    && _productService.IsMemberOfArticleGroup(cable, "Cable")).ToList();
            }

            return GroupCables(cables);
        }

        /// <summary>
        /// An empty CableGroups group throws NetworkConfiguratorException, which stops every cable
        /// lookup.
        /// </summary>
        private IEnumerable<string> GetAllCableTypes()
        {
            var allCableGroups = _groupService.GetGroupMembers("CableGroups").ToList();

            if (!allCableGroups.Any())
            {
                throw new NetworkConfiguratorException("cable types were not defined in database.");
            }

            return allCableGroups;
        }

        /// <summary>
        /// Each step intersects the next description's words with the running result,
        /// case-insensitively. Word order and casing therefore follow the last description, and
        /// duplicates are dropped once a second description is intersected. Example: "Cable RED 2m"
        /// and "cable red 5m" give "cable red". No descriptions give an empty string.
        /// </summary>
        public static string GetCableDescriptionIntersections(IEnumerable<string> descriptions)
        {
            var eachSplittedDescription = descriptions.Select(description => description.Split(' ')).ToList();

            IEnumerable<string> commonDescriptionParts = new List<string>();
            for (var i = 0; i < eachSplittedDescription.Count; i++)
            {
                IEnumerable<string> currentDescriptionParts;
                if (i != 0)
                {
                    currentDescriptionParts = eachSplittedDescription[i].Intersect(commonDescriptionParts.ToArray(), StringComparer.OrdinalIgnoreCase);
                }
                else
                {
                    var descriptionParts = eachSplittedDescription[0];
                    currentDescriptionParts = descriptionParts;
                }

                commonDescriptionParts = currentDescriptionParts;
            }

            return string.Join(" ", commonDescriptionParts);
        }

        /// <summary>
        /// The existing cable is returned unchanged when its type, length and assembly kind already
        /// match the selection. Its length is read from the article for a preassembled cable and
        /// from Cable.Length otherwise.
        /// </summary>
        public Cable GetCableFromSelection(string selectedCableType, double length, bool preassemled, List<Port> ports, Cable cable, bool isCablePreassembled)
        {
            // Only the first two ports are used.
            var groupedCables = GetAllCables(ports[0], ports.Count > 1 ? ports[1] : null, preassemled);
            List<string> cableMlfbs = null;

            if (groupedCables.ContainsKey(selectedCableType))
            {
                cableMlfbs = groupedCables[selectedCableType];
            }
            else
            {
                // When the selected type is not offered, this takes the first group holding an
                // mlfb that fits the ports. A preassembled mlfb must be in every port's plug type
                // group; otherwise every port needs at least one possible plug.
                foreach (var mlfbs in groupedCables)
                {
                    foreach (var cableTypeMlfb in mlfbs.Value)
                    {
                        if (preassemled)
                        {
                            if (!ports.Select(port => port.PlugTypeGroup).All(group => _groupService.GetGroupNames(cableTypeMlfb).Contains(group)))
                            {
                                continue;
                            }
                        }
                        
                        if (preassemled || !ports.Any(port => !GetPossiblePlugs(cableTypeMlfb, port).Any()))
                        {
                            cableMlfbs = mlfbs.Value;
                            break;
                        }
                    }

                    if (cableMlfbs != null)
                    {
                        break;
                    }
                }
            }

            var cableLength = isCablePreassembled ? GetCableLength(cable.Mlfb) : cable.Length;

            if (GetCableType(cable.Mlfb) == selectedCableType && cableLength == length && isCablePreassembled == preassemled)
            {
                return cable;
            }

            // Prefers an mlfb whose Length equals the request, else the group's first one.
            var cableMlfb = GetPossibleCableMlfbFromList(cableMlfbs, length)!;

            var newCableLengths = GetCableLengths(GetCableType(cableMlfb), groupedCables).ToList();
            double lengthToUseForNewCable;
            // The request is kept when the type lists no lengths or one whose truncated value
            // equals it. Otherwise the last listed length is used. Example: lengths 2.0 and 5.0
            // with request 3 give 5.
            if (!newCableLengths.Any()
                || newCableLengths.Any(p => (int)p == length))
            {
                lengthToUseForNewCable = length;
            }
            else
            {
                lengthToUseForNewCable = (int)newCableLengths.Last();
            }

            return new Cable(cableMlfb, GetCableLength(preassemled, isCablePreassembled, lengthToUseForNewCable));
        }

        /// <summary>
        /// Returns 20 when switching from preassembled to non-preassembled, and the truncated
        /// length for other non-preassembled cables. Every preassembled cable gets 1. Example: both
        /// false with 7.8 gives 7.
        /// </summary>
        private int GetCableLength(bool preassemled, bool isCurrentCablePreassembled, double realLength)
        {
            if (!preassemled && preassemled != isCurrentCablePreassembled)
            {
                return 20;
            }

            if (!preassemled)
            {
                return (int)realLength;
            }

            return 1;
        }

        public double GetCableLength(string mlfb)
        {
            return _productService.GetArticlePropertyValue(mlfb, "Length").AsDouble();
        }

        /// <summary>
        /// Null Length values are skipped, and an unknown key gives an empty list.
        /// </summary>
        public IEnumerable<double> GetCableLengths(string cableKey, IDictionary<string, List<string>> groupedCables)
        {
            var result = new List<double>();
            var cableMlfbs = groupedCables.ContainsKey(cableKey) ? groupedCables[cableKey] : null;
            if (cableMlfbs != null)
            {
                foreach (var mlfb in cableMlfbs)
                {
                    var length = _productService.GetArticlePropertyValue(mlfb, "Length");
                    if (!length.IsNull)
                    {
                        result.Add(length.AsDouble());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Example: a 13-character mlfb keeps its first 10 characters; shorter ones are returned
        /// whole.
        /// </summary>
        public string GetCableType(string mlfb)
        {
            if (mlfb.Length >= 13)
            {
                return mlfb.Remove(10);
            }

            return mlfb;
        }

        /// <summary>
        /// The indexer throws when the port is not in the mapping. A null or empty mlfb gives a
        /// generic Connector instead of a Plug.
        /// </summary>
        public IConnector GetConnector(Dictionary<Port, string> portConnectorMapping, Port port)
        {
            var mlfb = portConnectorMapping[port];
            IConnector connector = string.IsNullOrEmpty(mlfb) ? new Connector("Plug") : new Plug(mlfb);
            return connector;
        }

        /// <summary>
        /// Returns null only for an empty list.
        /// </summary>
        private string? GetPossibleCableMlfbFromList(List<string> cableMlfbs, double length)
        {
            foreach (var mlfb in cableMlfbs)
            {
                var articleLength = _productService.GetArticlePropertyValue(mlfb, "Length");
                if (!articleLength.IsNull)
                {
                    if (articleLength.AsDouble() == length)
                    {
                        return mlfb;
                    }
                }
            }

            return cableMlfbs.FirstOrDefault();
        }

        public List<Plug> GetPossiblePlugs(string selectedCableMlfb, Port port)
        {
            var networkInterface = NetworkHelper.GetArticleForNetworkInterface(_solutionGraph, port.NetworkInterface);
            return PortManagerHelper.GetPossiblePlugs(_productService, _solutionGraph, _groupService, networkInterface, selectedCableMlfb, port, false).ToList();
        }

        /// <summary>
        /// A blocked port contributes only its current plug's mlfb, which is null when its
        /// connector is not a Plug. An unblocked port contributes the members shared by its plug
        /// type group and Plug. Results from the optional right port are merged with Union, which
        /// removes duplicates.
        /// </summary>
        private IEnumerable<string?> GetPossiblePlugMlfbs(Port leftPort, Port rightPort)
        {
            var mlfbs = new List<string?>();
            if (IsBlocked(leftPort))
            {
                mlfbs.Add((leftPort.Connector as Plug)?.Mlfb);
            }
            else
            {
                mlfbs.AddRange(_groupService.GetIntersectGroupMembers(leftPort.PlugTypeGroup, "Plug"));
            }

            if (rightPort != null && IsBlocked(rightPort))
            {
                mlfbs = mlfbs.Union(new[] {(rightPort.Connector as Plug)?.Mlfb}).ToList();
            }
            else if (rightPort != null)
            {
                mlfbs = mlfbs.Union(_groupService.GetIntersectGroupMembers(rightPort.PlugTypeGroup, "Plug")).ToList();
            }

            return mlfbs;
        }

        /// <summary>
        /// A port is blocked when its connector has more than one physical connection with a
        /// transmission medium.
        /// </summary>
        private bool IsBlocked(Port port)
        {
            if (port.Connector == null)
            {
                return false;
            }
            var count = NetworkHelper.GetPhysicalConnections(_solutionGraph, port.Connector).Count(conn => conn.TransmissionMedium != null);
            return count > 1;
        }

        /// <summary>
        /// For each plug, keeps only its groups that are cable types. The first plug with any such
        /// group seeds the list, and later plugs are merged by Union.
        /// </summary>
        private List<string> GetRelevantCableArticleGroups(Port leftPort, Port rightPort, bool preassembled)
        {
            var allPlugMlfbs = GetPossiblePlugMlfbs(leftPort, rightPort);
            var allCableTypeGroups = GetAllCableTypes().ToList();

            var isFirstGroup = false;
            var possiblePlugGroups = new List<string?>();
            var possibleCableGroups = new List<string>();
            foreach (var mlfb in allPlugMlfbs)
            {
                var currentPlugGroups = _groupService.GetGroupNames(mlfb).Where(allCableTypeGroups.Contains).ToList();
                if (currentPlugGroups.Any())
                {
                    possiblePlugGroups.Add(mlfb);
                    if (!isFirstGroup)
                    {
                        possibleCableGroups.AddRange(currentPlugGroups);
                        isFirstGroup = true;
                    }
                    else
                    {
                        possibleCableGroups = new List<string>(possibleCableGroups.Union(currentPlugGroups));
                    }
                }
            }

            return FillAllUsableCables(possibleCableGroups, preassembled, leftPort, rightPort).ToList();
        }

        /// <summary>
        /// An empty list throws ArgumentNullException just like null; this happens when no
        /// candidate plug lies in a cable type group. Deprecated editions are included. The lengths
        /// 20 and 1 are discarded, since only mlfbs are returned.
        /// </summary>
        private IEnumerable<string> FillAllUsableCables(IEnumerable<string> cableGroups, bool assembleCablesAllowed, Port leftPort, Port rightPort)
        {
            if (cableGroups == null || !cableGroups.Any())
            {
                throw new ArgumentNullException(nameof(cableGroups));
            }

            var cables = _productService.GetArticleGroupMembers(null, EditionsFilterMode.IncludeDeprecated, cableGroups.ToArray())
                                        .Where(mlfb => _groupService.GetGroupNames(mlfb).Contains("Cable"))
                                        .Select(mlfb => new Cable(mlfb, 20));

            if (!assembleCablesAllowed)
            {
                return cables.Select(p => p.Mlfb);
            }

            var exclusionMembers = GetExclusionGroupMembers(leftPort, rightPort);
            cables = cables.Union(exclusionMembers.Select(mlfb => new Cable(mlfb, 1)));

            return cables.Select(p => p.Mlfb);
        }

        /// <summary>
        /// Gets Cable-Mlfbs by the PlugTypeGroups on the left and right side of it.
        /// </summary>
        /// <param name="leftPort">PlugTypeGroup on the left side of the cable</param>
        /// <param name="rightPort">PlugTypeGroup on the right side of the cable</param>
        /// <returns>a list of Cable-Mlfbs</returns>
        public IEnumerable<string> GetExclusionGroupMembers(Port leftPort, Port rightPort)
        {
            // Without a right port the left group is used twice, and Distinct leaves one.
            var cableMlfbs = _groupService.GetGroupMembers("Cable");

            var plugTypeGroups = new List<string>
            {
                "Cable",
                leftPort.PlugTypeGroup,
                rightPort?.PlugTypeGroup ?? leftPort.PlugTypeGroup
            };
            plugTypeGroups = plugTypeGroups.Distinct().ToList();

            var possibleMlfbs = new List<string>();
            // Group names are matched on the PlugType prefix, case-insensitively, and the sorted
            // sets must be equal. Example: ports in PlugTypeA and PlugTypeB match a cable in
            // exactly those two, but not one also in PlugTypeC.
            foreach (var mlfb in cableMlfbs)
            {
                var groupsContainingPlugType = _groupService.GetGroupNames(mlfb).ToList().Where(group => group.ToUpper().StartsWith("PlugType".ToUpper())).ToList();
                var plugGroups = plugTypeGroups.Where(group => group.ToUpper().StartsWith("PlugType".ToUpper())).ToList();

                groupsContainingPlugType.Sort();
                plugGroups.Sort();

                if (groupsContainingPlugType.SequenceEqual(plugGroups))
                {
                    possibleMlfbs.Add(mlfb!);
                }
            }

            return possibleMlfbs;
        }
        
        /// <summary>
        /// Inside each key, mlfbs keep their input order.
        /// </summary>
        private IDictionary<string, List<string>> GroupCables(IEnumerable<string> allCables)
        {
            var groupedCables = new Dictionary<string, List<string>>();

            foreach (var cable in allCables)
            {
                var cableKey = GetCableType(cable);
                if (!groupedCables.ContainsKey(cableKey))
                {
                    groupedCables[cableKey] = cable.Yield().ToList();
                }
                else
                {
                    groupedCables[cableKey].Add(cable);
                }
            }

            return groupedCables;
        }

        public bool IsCablePreassembled(string mlfb)
        {
            return _productService.GetArticlePropertyValue(mlfb, "Preassambled").AsBool();
        }
    }
}
