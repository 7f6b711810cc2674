/*
 * Parses graph path strings into a sequence of edge, node and graph-element terms and resolves
 * them against a graph. GetGraphElements splits the path with SplitToTerms and parses each term
 * through ParseElement and the regex helpers. It then applies the terms left to right: each term
 * filters candidate node and edge lists and leaves new candidates for the next term, and the last
 * term's matches are returned. GetGraphPathProperties finds the element properties whose names
 * hold such paths. All members are static and the constructor is private.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Cyravex.Annotations;
using Cyravex.XGraph;

namespace Cyravex.Graph.GraphPathValues
{
    public class GraphPathHelper<TGraph, TNode, TEdge>
        where TGraph : IGraph<TGraph, TNode, TEdge>
        where TNode : INode
        where TEdge : IEdge<TNode>
    {
        private GraphPathHelper()
        {
        }

        /// <summary>
        /// Strips the "GraphPath{" wrapper so only the terms remain. For example,
        /// "GraphPath{N{Type=A}}" becomes "N{Type=A}}" once the prefix is removed, and then
        /// "N{Type=A}" once a brace is dropped. Strings without the prefix pass through unchanged.
        /// </summary>
        private static string ExtractGraphPathTerms(string graphPath)
        {
            if (!graphPath.StartsWith("GraphPath{"))
                return graphPath;

            var pathValue = graphPath.Substring("GraphPath{".Length);

            // Only a trailing "}}" contains the wrapper's own closing brace, so exactly one brace
            // is removed and the last term keeps its own.
            if (pathValue.EndsWith("}}"))
                return pathValue.Substring(0, pathValue.Length - "}".Length);

            return pathValue;
        }

        /// <summary>
        /// Keeps edges whose runtime type name equals Type and whose target's runtime type name
        /// equals TargetType. A null or empty criterion accepts every edge for that check.
        /// </summary>
        private static IEnumerable<TEdge> GetEdges([NotNull] EdgePathElement edgePathElement, [NotNull] IEnumerable<TEdge> edges)
        {
            if (edgePathElement == null)
                throw new ArgumentNullException("edgePathElement");

            Func<string, bool> typeFilter = _ => true;
            if (!string.IsNullOrEmpty(edgePathElement.Type))
            {
                typeFilter = t => t == edgePathElement.Type;
            }

            Func<TEdge, string, bool> targetTypeFilter = (n, s) => true;
            if (!string.IsNullOrEmpty(edgePathElement.TargetType))
            {
                // When a target type is required, an edge without a target never matches.
                targetTypeFilter = (e, s) =>
                                   {
                                       if (e.Target == null)
                                           return false;

                                       return e.Target.GetType().Name == edgePathElement.TargetType;
                                   };
            }

            return edges.Where(e => typeFilter(e.GetType().Name) && targetTypeFilter(e, edgePathElement.TargetType));
        }

        /// <summary>
        /// Applies the path's terms in order. filteredEdges and nodes carry what the previous term
        /// left for the next one, and result holds the matches of the latest term, which is what
        /// gets returned. A node or graph-element term with no match ends the lookup with an empty
        /// sequence, and an empty path also yields an empty sequence.
        /// </summary>
        public static IEnumerable<IGraphElement> GetGraphElements([NotNull] TGraph graph, [NotNull] string graphPath,
                                                                  [NotNull] Func<IGraphElement, int, IGraphElement> templateCopyLookupFunc)
        {
            List<string> graphPathElements = SplitToTerms(graphPath).ToList();

            var filteredEdges = new List<TEdge>();
            var nodes = graph.Nodes.ToList();

            IEnumerable<IGraphElement> result = Enumerable.Empty<IGraphElement>();
            var previousResult = new List<TNode>();
            foreach (string graphPathTerm in graphPathElements)
            {
                var pathElement = ParseElement(graphPathTerm);

                switch (pathElement.PathElementType)
                {
                    case PathElement.PathElementTypes.Edge:

                        var edgePathElement = (EdgePathElement)pathElement;

                        // An empty candidate list, whether at the start or left empty by an
                        // earlier term, widens this term's search to every edge in the graph.
                        if (!filteredEdges.Any())
                        {
                            filteredEdges = new List<TEdge>(graph.Edges);
                        }

                        var newFilteredEdges = GetEdges(edgePathElement, filteredEdges).ToList();

                        // The next term's candidate edges become all edges of the matched edges'
                        // source nodes, without duplicates. Each source is read as an IXNode to
                        // reach its edges.
                        filteredEdges = new List<TEdge>(newFilteredEdges.SelectMany(e => (e.Source as IXNode).Edges.Select(a => (TEdge)a)).Distinct());

                        if (result.Any())
                        {   //If there have been any results so far
                            // Only edges whose source is an earlier result node, or the source of
                            // an earlier result edge, are kept.
                            var sources = result.Select(r => r is TEdge ? (object)((TEdge)r).Source : r).ToList();
                            newFilteredEdges = newFilteredEdges.Where(e => sources.Any(s => e.Source.Equals(s))).ToList();
                            result = newFilteredEdges.Cast<IGraphElement>();
                        }
                        else
                        {
                            // With no earlier result, the candidate nodes shrink to the graph
                            // nodes that are, by reference, sources of the matched edges.
                            nodes = graph.Nodes.Where(n => newFilteredEdges.Any(e => ReferenceEquals(e.Source, n))).ToList();
                            result = newFilteredEdges.Cast<IGraphElement>();
                        }
                        break;

                    case PathElement.PathElementTypes.Node:

                        // Filters the current candidate nodes, which start out as all graph nodes.
                        var filteredNodes = GetNodes((NodePathElement)pathElement, nodes).ToList();

                        if (filteredNodes.Count == 0)
                            return Enumerable.Empty<IGraphElement>();

                        var targetNodes = filteredNodes.SelectMany(n => (n as IXNode).Edges).Select(e => e.Target).ToList();  //Targets of all edges of this selection
                        // Candidates are replaced, not narrowed. The next term sees only the
                        // targets of the matched nodes' edges and the edges of those targets, so
                        // each node term steps one hop along the graph.
                        nodes.Clear(); //Forget nodes
                        filteredEdges.Clear(); //Also forget edges since they may be usesd for one condition but are not part of the result
                        foreach (IXNode targetNode in targetNodes)
                        {
                            nodes.Add((TNode)targetNode); //Memorize target nodes
                            foreach (IXEdge edge in targetNode.Edges)   //Maybe some of these edges are usesd for next filter conditions
                            {
                                var nodeEdge = (TEdge)edge;
                                // The Contains check keeps an edge shared by several targets from
                                // being listed twice.
                                if (!filteredEdges.Contains(nodeEdge))
                                    filteredEdges.Add(nodeEdge);
                            }
                        }

                        result = filteredNodes.Cast<IGraphElement>();
                        previousResult = new List<TNode>(previousResult.Union(filteredNodes));
                        break;

                    case PathElement.PathElementTypes.GraphElement:

                        var graphElementPathElement = ((GraphElementPathElement)pathElement);

                        // The id is looked up among the current candidate nodes and every graph
                        // edge. This term leaves both candidate lists unchanged for the next term.
                        var elementsFiltered = nodes.Cast<IGraphElement>().Concat(graph.Edges.Cast<IGraphElement>());

                        var graphElement = elementsFiltered.FirstOrDefault(elm => elm.Id == graphElementPathElement.Id);

                        if (graphElement == null)
                            return Enumerable.Empty<IGraphElement>();

                        if (graphElementPathElement.TemplateInstanceIndex.HasValue)
                        {
                            // A template instance index replaces the found element with whatever
                            // the caller's lookup returns for that copy.
                            graphElement = templateCopyLookupFunc(graphElement, graphElementPathElement.TemplateInstanceIndex.GetValueOrDefault());
                        }

                        result = new List<IGraphElement> { graphElement };
                        break;

                    default:

                        throw new NotImplementedException("PathElementType");
                }
            }
            return result;
        }

        /// <summary>
        /// Yields the element's public instance properties, read through GetProperties, whose names
        /// start with the graph path prefix.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> GetGraphPathProperties([NotNull] IGraphElement element)
        {
            foreach (var property in element.GetProperties(true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy))
            {
                if (property.Key.StartsWith("GraphPath{"))
                    yield return property;
            }
        }

        /// <summary>
        /// Keeps nodes whose runtime type name equals Type. When both Property and PropertyValue
        /// are given, a node must also have a property whose ToString text equals PropertyValue.
        /// Missing criteria accept every node.
        /// </summary>
        private static IEnumerable<TNode> GetNodes([NotNull] NodePathElement nodePathElement, [NotNull] IEnumerable<TNode> nodes)
        {
            Func<string, bool> typeFilter = _ => true;
            if (!string.IsNullOrEmpty(nodePathElement.Type))
            {
                typeFilter = t => t == nodePathElement.Type;
            }

            Func<INode, string, bool> propertyValueFilter = (n, s) => true;
            if (!string.IsNullOrEmpty(nodePathElement.Property) && !string.IsNullOrEmpty(nodePathElement.PropertyValue))
            {
                propertyValueFilter = (n, s) =>
                                      {
                                          if (string.IsNullOrEmpty(s))
                                              return true;

                                          object nodePropertyValue = n.GetProperty(nodePathElement.Property);

                                          string nodePropertyValueString = nodePropertyValue.ToString();

                                          return s == nodePropertyValueString;
                                      };
            }

            return nodes.Where(n => typeFilter(n.GetType().Name) && propertyValueFilter(n, nodePathElement.PropertyValue));
        }

        /// <summary>
        /// Chooses the pattern for one parameter by the term's shape. Edge terms end a value at a
        /// space, brace or quote, so several parameters can share one term; the other patterns end
        /// only at a brace or quote. When a term holds Index, every other parameter must be
        /// followed by " Index". So in G{Id='abc' Index='2'} the Id pattern captures abc and the
        /// Index pattern captures 2.
        /// </summary>
        private static Regex GetRegexForPathValue(string graphPathValue, string parameter)
        {
            Regex regex;
            if (graphPathValue.StartsWith("E{"))
            {
                regex = new Regex(parameter + @"='?([^}' ]*)'?");
            }
            else if (graphPathValue.Contains("Index") && parameter == "Index")
            {
                regex = new Regex(@"Index='?([^}}']*)'?");
            }
            else if (graphPathValue.Contains("Index"))
            {
                regex = new Regex(parameter + @"='?([^}']*)'? Index");
            }
            else
            {
                regex = new Regex(parameter + @"='?([^}']*)'?");
            }
            return regex;
        }

        /// <summary>
        /// Returns the first capture group of the chosen pattern, which is the parameter's value
        /// without its optional quotes, or null when the pattern finds no match.
        /// </summary>
        private static string GetValueOfPathElement(string graphPathValue, string parameter)
        {
            Regex regex = GetRegexForPathValue(graphPathValue, parameter);

            string val = null;

            Match match = regex.Match(graphPathValue);
            if (match.Success)
            {
                val = match.Groups.OfType<Group>().Skip(1).First().Value;
            }

            return val;
        }

        private static PathElement ParseEdgeElement(string element)
        {
            return new EdgePathElement
                   {
                       Type = GetValueOfPathElement(element, "Type"),
                       TargetType = GetValueOfPathElement(element, "TargetType")
                   };
        }
        /// <summary>
        /// Dispatches on the term's first letter: E for edge, N for node, G for graph element. Any
        /// other letter throws NotImplementedException, and a null or empty term throws
        /// ArgumentNullException.
        /// </summary>
        private static PathElement ParseElement(string element)
        {
            if (string.IsNullOrEmpty(element))
                throw new ArgumentNullException("element");

            PathElement pathElement;

            switch (element[0])
            {
                case 'E':
                    pathElement = ParseEdgeElement(element);
                    break;

                case 'N':
                    pathElement = ParseNodeElement(element);
                    break;

                case 'G':
                    pathElement = ParseGraphElement(element);
                    break;

                default:
                    throw new NotImplementedException(string.Format("element={0}", element));
            }
            return pathElement;
        }

        private static PathElement ParseGraphElement(string element)
        {
            var pathElement = new GraphElementPathElement
                              {
                                  Id = GetValueOfPathElement(element, "Id")
                              };

            // An absent Index leaves TemplateInstanceIndex null. A present Index must parse as an
            // int, otherwise int.Parse throws.
            string indexString = GetValueOfPathElement(element, "Index");
            if (!string.IsNullOrEmpty(indexString))
            {
                pathElement.TemplateInstanceIndex = int.Parse(indexString);
            }

            return pathElement;
        }

        /// <summary>
        /// PropertyValue has one single quote trimmed from each end, matching the quoted form that
        /// NodeTerm writes.
        /// </summary>
        private static PathElement ParseNodeElement(string element)
        {
            var pe = new NodePathElement
                     {
                         Type = GetValueOfPathElement(element, "Type"),
                         Property = GetValueOfPathElement(element, "Property"),
                         PropertyValue = TrimSingleQuotationMarks(GetValueOfPathElement(element, "PropertyValue"))
                     };

            return pe;
        }

        /// <summary>
        /// A parsed edge term: Type is compared with the edge's runtime type name and TargetType
        /// with its target's.
        /// </summary>
        [DebuggerDisplay(
            "PathElementType={PathElementType}, Type={Type}, TargetType={TargetType}")]
        private class EdgePathElement : PathElement
        {
            public EdgePathElement()
            {
                PathElementType = PathElementTypes.Edge;
            }

            public string TargetType { get; set; }
        }

        /// <summary>
        /// A parsed graph element term: an element id plus an optional template instance index,
        /// which is null when the term has none.
        /// </summary>
        [DebuggerDisplay("PathElementType={PathElementType}, Id={Id}")]
        private class GraphElementPathElement : PathElement
        {
            public GraphElementPathElement()
            {
                PathElementType = PathElementTypes.GraphElement;
                TemplateInstanceIndex = null;
            }

            public string Id { get; set; }

            public int? TemplateInstanceIndex { get; set; }
        }

        /// <summary>
        /// A parsed node term: Property names the node property whose text must equal
        /// PropertyValue.
        /// </summary>
        [DebuggerDisplay(
            "PathElementType={PathElementType}, Type={Type}, Property={Property}, PropertyValue={PropertyValue}")]
        private class NodePathElement : PathElement
        {
            public NodePathElement()
            {
                PathElementType = PathElementTypes.Node;
            }

            public string Property { get; set; }

            public string PropertyValue { get; set; }
        }

        /// <summary>
        /// Base for parsed terms. PathElementType is set only by each subclass constructor and
        /// drives the switch in GetGraphElements.
        /// </summary>
        [DebuggerDisplay("PathElementType={PathElementType}, Type={Type}")]
        private class PathElement
        {
            public enum PathElementTypes
            {
                Edge,
                Node,
                GraphElement,
            }

            public PathElementTypes PathElementType { get; protected set; }
            public string Type { get; set; }
        }

        /// <summary>
        /// Lazily cuts the unwrapped path into terms, each ending at a closing brace, so
        /// "N{Type=A}E{Type=B}" yields "N{Type=A}" and then "E{Type=B}". Text after the last brace
        /// is dropped, and a value containing a brace would split its term.
        /// </summary>
        private static IEnumerable<string> SplitToTerms(string graphPath)
        {
            string extractedTerms = ExtractGraphPathTerms(graphPath);

            var term = new StringBuilder();
            foreach (char c in extractedTerms)
            {
                term.Append(c);
                if ('}' == c)
                {
                    yield return term.ToString();
                    term.Clear();
                }
            }
        }

        /// <summary>
        /// Removes at most one leading and one trailing single quote. Null or empty input is
        /// returned as is.
        /// </summary>
        private static string TrimSingleQuotationMarks(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;

            string trimmed = str;
            if (trimmed.StartsWith("'"))
                trimmed = str.Substring(1);

            if (trimmed.EndsWith("'"))
                trimmed = trimmed.Substring(0, trimmed.Length - 1);

            return trimmed;
        }
    }
}
