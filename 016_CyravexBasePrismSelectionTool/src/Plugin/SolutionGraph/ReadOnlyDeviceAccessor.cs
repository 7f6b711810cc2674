/*
 * Presents one selection-tool device to plugins as a read-only device. Simple values come from the
 * wrapped Device's keys and timestamps. Related objects (articles, article containers, networks,
 * network interfaces, group, order deltas) are found by querying the solution graph and wrapping
 * each hit in a new read-only accessor. Results are lazy LINQ sequences, so each enumeration
 * queries the graph again and builds new wrappers. Two accessors are equal when their devices are
 * equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using IReadOnlyDevice=Cyravex.Plugin.IReadOnlyDevice;
using PropertyInfo=Cyravex.Plugin.DeviceCreation.PropertyInfo;
using DeviceType = Cyravex.Plugin.DeviceType;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
	internal class ReadOnlyDeviceAccessor : ReadOnlyAccessorBase, IReadOnlyDeviceImplementation, IReadOnlyDevice
	{
		/// <summary>
		/// Kept here for GetPropertyInfo, which needs the device factory service and the graph to
		/// build a modifier.
		/// </summary>
		private readonly IGraphAccessorServices _graphServices;
		protected readonly PropertyContainer Properties;
		private readonly ArticleAccessorFactory _articleAccessorFactory;
		/// <summary>
		/// Created on the first GetPropertyInfo call and reused afterwards; it stays null until
		/// then.
		/// </summary>
		private Business.SelectionTool.Services.IDeviceModifier _deviceModifier;

		/// <summary>
		/// The base constructor receives both arguments before the null checks below run.
		/// </summary>
		public ReadOnlyDeviceAccessor(IGraphAccessorServices graphServices, Cyravex.Business.SelectionTool.Model.Device device)
			: base(graphServices, device)
		{
			Validate.NotNull(graphServices, nameof(graphServices));
			Validate.NotNull(device, nameof(device));

			_graphServices = graphServices;
			Device = device;
			// Single property reads and the full property list both go through this container
			// built from the device.
			Properties = new PropertyContainer( device );
			_articleAccessorFactory = new ArticleAccessorFactory( graphServices );
		}

		public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
		{
			return Properties.GetAllProperties();
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			// Reference check first as a shortcut; obj is typed object, so == compares references
			// here.
			if (this == obj)
				return true;

			if (obj is not ReadOnlyDeviceAccessor accessor)
				return false;

			// Equality delegates to the devices, matching GetHashCode, so two wrappers built
			// separately for the same device compare equal.
			return Equals(Device, accessor.Device);
		}

		public override int GetHashCode()
		{
			return Device.GetHashCode();
		}

		public DateTime CreationTime => Device.CreationTime;
		public Cyravex.Business.SelectionTool.Model.Device Device { get; }
		/// <summary>
		/// Builds a new DeviceType value from the device's type id on every read.
		/// </summary>
		public DeviceType DeviceType => new DeviceType( Device.DeviceTypeId );

		/// <summary>
		/// Both this and ItemNotes return null when the key's value is not a string.
		/// </summary>
		public string EditorName => Device["Editor"] as string;
		public string ItemNotes => Device["ItemNotes"] as string;
		public DateTime LastWriteTime => Device.LastWriteTime;
		/// <summary>
		/// True unless the device's NotOrderable key reads as true.
		/// </summary>
		public bool IsOrderable => !Device.GetKeyValueAsBool("NotOrderable");

		public IEnumerable<IReadOnlyArticle> GetArticles()
		{
			// Unlike GetAllArticles, this passes true; both map through the read-only article
			// accessor.
			return Device.GetArticlesUnpluggedWithOrderOnly<Model.Article>(GraphServices.SolutionGraph, true).Select(_articleAccessorFactory.GetReadOnlyArticleAccessor);
		}

		public IEnumerable<IReadOnlyArticle> GetAllArticles()
		{
			return Device.GetArticlesAllWithOrderOnly<Model.Article>(GraphServices.SolutionGraph, false).Select(_articleAccessorFactory.GetReadOnlyArticleAccessor);
		}

		public IEnumerable<IReadOnlyArticleContainer> GetConnectedArticleContainers()
		{
			// Keeps only incoming Connection edges whose source is an article container and wraps
			// that source; other edge kinds and other sources are skipped.
			return GraphServices.SolutionGraph.GetIncomingEdges( Device ).OfType<Business.SelectionTool.Model.Connection>().Where(connection => connection.Source is Model.ArticleContainer).Select(c => new ReadOnlyArticleContainerAccessor(GraphServices, c.Source as Model.ArticleContainer));
		}
		
		public IEnumerable<IReadOnlyNetwork> GetConnectedNetworks(bool directlyConnectedOnly = false)
		{
			return NetworkConnectionHelper.GetConnectedNetworks(Device, directlyConnectedOnly, GraphServices);
		}

		public IEnumerable<IReadOnlyArticleContainer> GetContainers()
		{
			return GraphServices.SolutionGraph.GetDirectChildren<Business.SelectionTool.Model.ArticleContainer>(Device).Select(c => new ReadOnlyArticleContainerAccessor(GraphServices, c));
		}

		public IReadOnlyGroup GetGroup()
		{
			var project = GraphServices.SolutionGraph.GetParent<Model.Project>(Device);
			// Null when the graph gives the device no Project parent.
			return project == null ? null : GroupAccessorFactory.ReadOnly(GraphServices, project);
		}

		public IEnumerable<IReadOnlyNetworkInterface> GetNetworkInterfaces()
		{
			// Uses the same article set as GetAllArticles, then flattens each article's network
			// interfaces into one sequence.
			return Device.GetArticlesAllWithOrderOnly<Model.Article>(GraphServices.SolutionGraph, false)
				.SelectMany(a => a.GetNetworkInterfaces(GraphServices.SolutionGraph))
				.Select(ni => new ReadOnlyNetworkInterfaceAccessor(GraphServices, ni));
		}

		public IEnumerable<IReadOnlyOrderDelta> GetOrderDeltas()
		{
			// Same query and flag as GetArticles, with OrderDelta as the element type.
			return Device.GetArticlesUnpluggedWithOrderOnly<OrderDelta>(GraphServices.SolutionGraph, true).Select(orderDelta => new ReadOnlyOrderDeltaAccessor(orderDelta));
		}


		public PropertyInfo GetPropertyInfo( string propertyInfoId )
		{
			_deviceModifier ??= _graphServices.DeviceFactoryService.GetDeviceModifier( _graphServices.SolutionGraph, Device );
			// The as cast yields null when the modifier returns something other than a
			// PropertyInfo.
			return _deviceModifier.GetProperty( propertyInfoId ) as PropertyInfo;
		}

		public string GetProperty( string key )
		{
			return Properties.GetProperty( key );
		}
	}
}
