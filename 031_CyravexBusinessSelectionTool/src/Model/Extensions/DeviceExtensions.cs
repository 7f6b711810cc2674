/*
 * Extension methods that edit and query the solution graph around a Device. The Add overloads
 * check their arguments, refuse nodes or associations that are already in the graph, and then add
 * nodes and edges or call graph.Plug. The read methods pair public wrappers with private cores
 * whose two flags, withOrderDelta and withOrderOnly, decide whether OrderDelta nodes and
 * order-only articles are kept. Most queries return lazy LINQ sequences, so the graph is read when
 * the caller enumerates them, not when the method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
	public static class DeviceExtensions
	{
		/// <summary>
		/// Forwards to the sequence overload, so a single article gets the same checks and Sorting
		/// numbering.
		/// </summary>
		public static void Add(this Device device, Article article, ISolutionGraph graph)
		{
			Add(device, article.Yield(), graph);
		}

		public static void Add(this Device device, IEnumerable<Article> articles, ISolutionGraph graph)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");
			if (articles == null)
				throw new ArgumentNullException("articles");

			if (!graph.Exists(device))
				throw new SolutionGraphException("device does not exist");

			// Uses the WithOrderOnly query, whose withOrderDelta defaults to true, so order-only
			// and OrderDelta children also count when finding the highest Sorting value.
			var unpluggedModules = device.GetArticlesUnpluggedWithOrderOnly<Article>(graph).ToList();

			// Next free Sorting value: the highest existing one plus 1, or 0 when the device has
			// no direct children; for example, existing values 0 and 3 give 4, and two new
			// unsorted articles get 4 and 5.
			int pos = unpluggedModules.Any() ? unpluggedModules.Max(otherArticle => Convert.ToInt32(otherArticle.GetProperty("Sorting"))) + 1 : 0;
			foreach (var article in articles)
			{
				// The check runs per article inside the loop, so articles handled before the
				// failing one stay added and plugged.
				if (graph.Exists(article))
					throw new SolutionGraphException("module exists");

				// Only an explicit -1 is renumbered; any other value is kept as given, even when
				// it matches an existing one.
				if (Convert.ToInt32(article.GetProperty("Sorting")) == -1) // when module sorting property is not set set it and increase
				{
					article.SetProperty("Sorting", pos, true);
					pos++;
				}

				graph.AddNode(article);
				graph.Plug(device, article);
			}
		}

		public static void Add(this Device device, IdentifiableAssociation association, ISolutionGraph graph)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");
			if (null == association)
				throw new ArgumentNullException("association");

			// The association is turned into a self-loop on the device; GetDeviceExtension finds a
			// device extension by exactly this shape.
			if (association.Source == null || (Device) association.Source != device)
				association.Source = device;
			if (association.Target == null || (Device) association.Target != device)
				association.Target = device;

			// The duplicate check runs after Source and Target are rewritten, so it tests the edge
			// that would actually be added.
			if (graph.ExistsIdentifiableAssociation(association))
				throw new SolutionGraphException("association exists");

			graph.AddEdge(association);
		}

		public static void Add(this Device device, OrderDelta orderDelta, ISolutionGraph graph)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");
			if (null == orderDelta)
				throw new ArgumentNullException("orderDelta");

			if (!graph.Exists(device))
				throw new SolutionGraphException("device does not exist");
			if (graph.Exists(orderDelta))
				throw new SolutionGraphException("orderDelta exists");

			graph.AddNode(orderDelta);

			// The device-to-delta edge is added only when one is not already there, so calling
			// this never produces a second parallel edge.
			if (!graph.ExistsEdge(device, orderDelta))
				graph.AddEdge(new IdentifiableAssociation {Source = device, Target = orderDelta});
		}

		public static void Add(this Device device, Rack rack, ISolutionGraph graph, int rackPositionInDevice)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");
			if (null == rack)
				throw new ArgumentNullException("rack");

			if (!graph.Exists(device))
				throw new SolutionGraphException("device does not exist");
			if (graph.Exists(rack))
				throw new SolutionGraphException("rack exists");

			graph.AddNode(rack);

			graph.Plug(device, rack, rackPositionInDevice);
		}

		/// <summary>
		/// Unlike the Add overloads, this checks neither nulls nor whether the device is in the
		/// graph; it creates the container, adds it as a node and links the device to it.
		/// </summary>
		public static ArticleContainer CreateArticleContainer(this Device device, ISolutionGraph solutionGraph, string containerType)
		{
			var container = SolutionFactory.CreateArticleContainer(containerType);

			solutionGraph.AddNode(container);
			solutionGraph.AddEdge(new IdentifiableAssociation {
				Source = device,
				Target = container
			});

			return container;
		}

		private static IEnumerable<T> GetArticlesAll<T>(this Device device, ISolutionGraph graph, bool withOrderDelta, bool withOrderOnly)
			where T : Article
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			// GetChildren is passed the negation of withOrderOnly; OrderDelta nodes are then
			// dropped unless withOrderDelta is set.
			var articles = graph.GetChildren<T>(device, !withOrderOnly);
			if (!withOrderDelta)
				articles = articles.Where(article => !(article is OrderDelta));
			return articles;
		}

		public static IEnumerable<T> GetArticlesAll<T>(this Device device, ISolutionGraph graph)
			where T : Article
		{
			return GetArticlesAll<T>(device, graph, false, false);
		}

		public static IEnumerable<Article> GetArticlesAll(this Device device, ISolutionGraph graph)
		{
			return device.GetArticlesAll<Article>(graph);
		}

		/// <summary>
		/// All articles of the device except its racks.
		/// </summary>
		public static IEnumerable<T> GetArticlesAllNonRacks<T>(this Device device, ISolutionGraph graph)
			where T : Article
		{
			return device.GetArticlesAll<T>(graph).Where(article => !(article is Rack));
		}

		public static IEnumerable<Article> GetArticlesAllPluggedInRacks(this Device device, ISolutionGraph graph)
		{
			return device.GetArticlesAllPluggedInRacks<Article>(graph);
		}

		public static IEnumerable<Article> GetArticlesAllWithOrderOnly(this Device device, ISolutionGraph graph, bool withOrderDelta = false)
		{
			return device.GetArticlesAllWithOrderOnly<Article>(graph, withOrderDelta);
		}

		public static IEnumerable<T> GetArticlesAllPluggedInRacks<T>(this Device device, ISolutionGraph graph)
			where T : Article
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			// Takes racks attached directly to the device and concatenates what each rack reports
			// as plugged; it neither sorts by slot nor removes duplicates, unlike
			// GetArticlesPluggedInRacks.
			return device.GetArticlesUnplugged<Rack>(graph)
				.SelectMany(rack => rack.GetArticlesPlugged<T>(graph));
		}

		public static IEnumerable<T> GetArticlesAllWithOrderOnly<T>(this Device device, ISolutionGraph graph, bool withOrderDelta = false)
			where T : Article
		{
			return GetArticlesAll<T>(device, graph, withOrderDelta, true);
		}

		private static IEnumerable<T> GetArticlesNonNetwork<T>(this Device device, ISolutionGraph graph, bool withOrderDelta, bool withOrderOnly)
			where T : Article
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			bool excludeOrderOnly = !withOrderOnly;
			// Breadth-first search over outgoing edges from the device, given a predicate matching
			// NetworkInterface nodes; results are narrowed to T, order-only articles are dropped
			// unless withOrderOnly is set, and repeats are removed.
			var children = graph.SearchBreathFirstOutgoing2(device, null, node => node is NetworkInterface).OfType<T>().Where(node=> !excludeOrderOnly || !SolutionGraphHelper.IsOrderOnly(node)).Distinct();
			if (!withOrderDelta)
				children = children.Where(article => !(article is OrderDelta));
			return children;
		}

		public static IEnumerable<Article> GetArticlesNonNetworkWithOrderOnly(this Device device, ISolutionGraph graph)
		{
			return device.GetArticlesNonNetworkWithOrderOnly<Article>(graph);
		}

		public static IEnumerable<Article> GetArticlesUnpluggedWithOrderOnly(this Device device, ISolutionGraph graph, bool withOrderDelta = true)
		{
			return device.GetArticlesUnpluggedWithOrderOnly<Article>(graph, withOrderDelta);
		}

		public static IEnumerable<T> GetArticlesNonNetworkWithOrderOnly<T>(this Device device, ISolutionGraph graph)
			where T : Article
		{
			return GetArticlesNonNetwork<T>(device, graph, false, true);
		}

		public static IEnumerable<T> GetArticlesNonNetwork<T>(this Device device, ISolutionGraph graph)
			where T : Article
		{
			return GetArticlesNonNetwork<T>(device, graph, false, false);
		}

		public static IEnumerable<T> GetArticlesPluggedAnywhere<T>(this Device device, ISolutionGraph graph)
			where T : Article
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			// Everything GetChildren returns minus the direct children, leaving articles reached
			// below the device that are not attached to it directly.
			return device.GetArticlesAll<T>(graph).Except(device.GetArticlesUnplugged<T>(graph));
		}

		/// <summary>
		/// Being an iterator, this runs its null checks only when enumeration starts, not when it
		/// is called.
		/// </summary>
		public static IEnumerable<T> GetArticlesPluggedInRacks<T>(this Device device, ISolutionGraph graph)
			where T : Article
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			var modules = new HashSet<T>();
			// Walks each directly attached rack's slots in ascending SlotPositionInRack, so
			// results follow slot order within each rack.
			foreach (var points in device.GetArticlesUnplugged<Rack>(graph)
				.Select(rack => rack.GetSlots(graph).OrderBy(slot => slot.SlotPositionInRack)))
			{
				foreach (var position in points)
				{
					var module = position.PluggedArticle(graph) as T;
					// Empty slots and articles not of type T are skipped, and the HashSet makes
					// sure an article that fills several slots is yielded only once.
					if (null != module && !modules.Contains(module))
					{
						modules.Add(module);
						yield return module;
					}
				}
			}
		}

		private static IEnumerable<T> GetArticlesUnplugged<T>(this Device device, ISolutionGraph graph, bool withOrderDelta, bool withOrderOnly)
			where T : Article
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			// Same flag handling as GetArticlesAll, but with GetDirectChildren, so only articles
			// attached straight to the device count as unplugged.
			var children = graph.GetDirectChildren<T>(device, !withOrderOnly);
			if (!withOrderDelta)
				children = children.Where(article => !(article is OrderDelta));
			return children;
		}

		public static IEnumerable<T> GetArticlesUnplugged<T>(this Device device, ISolutionGraph graph)
			where T : Article
		{
			return GetArticlesUnplugged<T>(device, graph, false, false);
		}

		public static IEnumerable<T> GetArticlesUnpluggedWithOrderOnly<T>(this Device device, ISolutionGraph graph, bool withOrderDelta = true)
			where T : Article
		{
			return GetArticlesUnplugged<T>(device, graph, withOrderDelta, true);
		}

		/// <summary>
		/// For each requested network type, finds the device's interfaces of that type and their
		/// networks, skips interfaces with no network, and collects the devices on those networks
		/// once each, leaving out the device itself; no null checks are done.
		/// </summary>
		public static IEnumerable<Device> GetConnectedDevices(this Device device, IEnumerable<string> viaNetworkTypes, ISolutionGraph solutionGraph)
		{
			return
				viaNetworkTypes.SelectMany(networkType => device.GetNetworkInterfaces(solutionGraph, networkType))
					.Select(ni => solutionGraph.GetNetwork(ni))
					.Where(nw => null != nw)
					.SelectMany(nw => solutionGraph.GetConnectedDevices(nw))
					.Distinct()
					.Except(new[] {device});
		}

		public static IdentifiableAssociation GetDeviceExtension(this Device device, ISolutionGraph graph)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			// Returns the first self-loop association on the device, or null when none exists.
			return
				graph.GetIdentifiableAssociations(
					e => (e.Source as Device) == device && (e.Target as Device) == device)
					.FirstOrDefault();
		}

		public static IEnumerable<LogicalConnection> GetLogicalConnections(this Device device, ISolutionGraph graph)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			return
				device.GetNetworkInterfaces(graph)
					.Select(networkInterface => graph.GetLogicalConnection(networkInterface))
					.Where(logConnection => null != logConnection);
		}

		/// <summary>
		/// Interfaces are collected from the articles found by the non-network search, and an
		/// interface shared by several articles appears once.
		/// </summary>
		public static IEnumerable<NetworkInterface> GetNetworkInterfaces(this Device device, ISolutionGraph solutionGraph)
		{
			return device.GetArticlesNonNetwork<Article>(solutionGraph)
				.SelectMany(module => module.GetNetworkInterfaces(solutionGraph))
				.Distinct();
		}

		public static IEnumerable<NetworkInterface> GetNetworkInterfaces(this Device device, ISolutionGraph solutionGraph, string networkType)
		{
			return device.GetNetworkInterfaces(solutionGraph)
				.Where(ni => ni.NetworkType == networkType);
		}

		public static IEnumerable<Network.Network> GetNetworks(this Device device, ISolutionGraph graph, IEnumerable<string> allowedNetworkTypes)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			// A null allowedNetworkTypes keeps every Network reached by the outgoing breadth-first
			// search; otherwise the network type must be in the list.
			return
				Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(graph, device, null).OfType<Network.Network>()
					.Where(
						network =>
							allowedNetworkTypes == null || allowedNetworkTypes.Contains(network.NetworkType));
		}

		public static IEnumerable<Network.Network> GetNetworks(this Device device, ISolutionGraph graph)
		{
			return device.GetNetworks(graph, null);
		}

		public static IEnumerable<PhysicalConnection> GetPhysicalConnections(this Device device, ISolutionGraph graph)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			// Includes order-only articles but not OrderDelta nodes, because withOrderDelta keeps
			// its default of false.
			return device.GetArticlesAllWithOrderOnly<Article>(graph).SelectMany(article => article.GetPhysicalConnections(graph));
		}

		/// <summary>
		/// Takes the graph first and is not an extension method; it returns every
		/// ITransmissionMedium reached by an outgoing breadth-first search from the device.
		/// </summary>
		public static IEnumerable<ITransmissionMedium> GetTransmissionMediums(ISolutionGraph graph, Device device)
		{
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == device)
				throw new ArgumentNullException("device");

			return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(graph, device, null).OfType<ITransmissionMedium>();
		}

		public static bool IsPluginDevice(this Device device)
		{
			// && binds tighter than ||, so the result is true when DeviceTypeId parses as a Guid,
			// or when the OriginalDeviceType property is a string that parses as one; a value that
			// is not a string becomes null through as and fails the parse.
			return Guid.TryParse(device.DeviceTypeId, out _)
			       || device["OriginalDeviceType"] != null && Guid.TryParse(device["OriginalDeviceType"] as string, out _);
		}
	}
}
