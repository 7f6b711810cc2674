/*
 * Reads and writes DriveCliQ connections, each held as a central article container under the DQ
 * master device. Reading turns every container's stored properties, endpoint links and DQ articles
 * into a DriveCliqConnection. Writing always replaces the whole set: AddConnection,
 * UpdateConnection and DeleteConnection load all connections, change the set in memory and pass it
 * to SaveConnections. SaveConnections drops predefined connections and runs one SizerCommand. In
 * that command, containers are reused by matching Id or created, and previous containers left out
 * of the set lose their DQ articles and are removed from the master. A bundled cable is never
 * stored as an article; it is kept as DQBasicBundledCable* properties and rebuilt from them on
 * reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.DQ.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;

namespace Desktop.DQ.PlugIn.Types;

/// <summary>
/// Adapter which provides functions for connection management between DQ devices.
/// </summary>
public sealed class ConnectionAdapter
{
	private readonly IReadOnlyDevice _dqMaster;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConnectionAdapter"/> class.
	/// </summary>
	/// <param name="dqMaster">The DQ master.</param>
	public ConnectionAdapter(IReadOnlyDevice dqMaster)
	{
		_dqMaster = dqMaster;
	}

	/// <summary>
	/// Gets all DQ connections.
	/// </summary>
	/// <returns>The collection of connections.</returns>
	public IEnumerable<DriveCliqConnection> GetConnections()
	{
		// GetConnections is an iterator, so the master's containers are read only when the result
		// is enumerated, and read again on each enumeration.
		var centralContainers = _dqMaster.GetCentralContainersOfDQConnections().ToArray();
		foreach (var centralContainer in centralContainers)
		{
			var connection = RestoreConnection(centralContainer);
			if (connection != null)
			{
				yield return connection;
			}
		}
	}

	/// <summary>
	/// Stores the given connections.
	/// </summary>
	/// <param name="connections">The connections to be stored.</param>
	public void SaveConnections(IEnumerable<DriveCliqConnection>? connections)
	{
		if (connections == null)
		{
			return;
		}

		// Predefined connections get no container. A previous container whose Id matched one of
		// them is not reused, so the private SaveConnections treats it as outdated.
		var nonPredefinedConnections = connections.Where(x => !x.IsPredefined).ToArray();
		// ToArray fixes the filtered list before the command delegate runs.
		SizerCommand.CreateAndExecute("ID_Command_SaveDriveCliqConnection", graph => SaveConnections(nonPredefinedConnections, graph));
	}

	/// <summary>
	/// Adds a single connection.
	/// </summary>
	/// <param name="connection">The connection to be added.</param>
	public void AddConnection(DriveCliqConnection? connection)
	{
		if (connection == null)
		{
			return;
		}

		// The set uses the connection type's default equality, so adding one that is already equal
		// to a member leaves the set unchanged; the full set is saved either way.
		var connections = GetConnections().ToHashSet();
		_ = connections.Add(connection);
		SaveConnections(connections);
	}

	/// <summary>
	/// Updates the connection with the same ID.
	/// </summary>
	/// <param name="connectionId">The connection ID to search for.</param>
	/// <param name="newValue">The new connection.</param>
	public void UpdateConnection(string? connectionId, DriveCliqConnection? newValue)
	{
		if (string.IsNullOrEmpty(connectionId) || newValue == null)
		{
			return;
		}

		var connections = GetConnections().ToHashSet();
		// The new value is added and saved only if at least one connection had that Id, so an
		// unknown Id changes nothing. newValue keeps its own Id, which becomes the container Id
		// used on the next save.
		if (connections.RemoveWhere(x => x.Id == connectionId) > 0)
		{
			_ = connections.Add(newValue);
			SaveConnections(connections);
		}
	}

	/// <summary>
	/// Deletes a single connection.
	/// </summary>
	/// <param name="connectionId">The ID of the connection to delete.</param>
	public void DeleteConnection(string? connectionId)
	{
		if (string.IsNullOrEmpty(connectionId))
		{
			return;
		}

		var connections = GetConnections().ToHashSet();
		// An unknown Id leaves the stored connections untouched and runs no command.
		if (connections.RemoveWhere(x => x.Id == connectionId) > 0)
		{
			SaveConnections(connections);
		}
	}

	/// <summary>
	/// Deletes all connections.
	/// </summary>
	public void DeleteAllConnections()
	{
		// An empty list makes every existing container outdated, so all of them are removed.
		SaveConnections([]);
	}

	private void SaveConnections(IEnumerable<DriveCliqConnection> connections, IGraph graph)
	{
		// Without a writer for the master, nothing is stored or removed.
		var dqMasterWritable = graph.GetWriter(_dqMaster);
		if (dqMasterWritable == null)
		{
			return;
		}

		// The snapshot is taken before any container is created, so containers created in the loop
		// are never in it and are never treated as outdated.
		var prevCentralContainers = dqMasterWritable.GetCentralContainersOfDQConnections().ToArray();
		var actualCentralContainers = new List<IArticleContainer>();
		foreach (var connection in connections)
		{
			// Example: previous containers A and B with connections A and C gives A reused, a new
			// container for C, and B removed afterwards.
			var centralContainer = prevCentralContainers.FirstOrDefault(x => x.Id == connection.Id) ?? dqMasterWritable.CreateCentralContainerForDQConnection();
			StoreConnection(connection, centralContainer, graph);
			actualCentralContainers.Add(centralContainer);
		}

		RemoveOutdatedConnections(dqMasterWritable, prevCentralContainers, actualCentralContainers, graph);
	}

	private static void RemoveOutdatedConnections(IDevice dqMaster, IEnumerable<IArticleContainer> prevCentralContainers, IEnumerable<IArticleContainer> actualCentralContainers, IGraph graph)
	{
		// Containers used again in the loop stay in the actual list and are excluded here.
		var outdated = prevCentralContainers.Except(actualCentralContainers).ToArray();
		foreach (var obj in outdated)
		{
			// Each outdated container's DQ articles are removed before the containers themselves
			// are removed from the master.
			obj.RemoveDQArticles(true, graph);
		}

		dqMaster.Remove(outdated);
	}

	private static void StoreConnection(DriveCliqConnection connection, IArticleContainer centralContainer, IGraph graph)
	{
		var connectionProperties = CreateConnectionProperties(connection);
		StoreConnectionProperties(centralContainer, connectionProperties);

		// Existing DQ articles are cleared first, so saving the same connection again rebuilds its
		// articles instead of adding to them.
		centralContainer.RemoveDQArticles(true, graph);
		var wrapper = new DriveCliqLogicalConnectionWrapper(centralContainer);
		wrapper.ConnectEndpoints(graph, connectionProperties.ModuleEndContainerId, connectionProperties.ModuleEndPort, connectionProperties.MotorEndContainerId, connectionProperties.MotorEndPort);

		// If no writable article container resolves, properties and endpoints are kept but no
		// non-bundled articles are stored.
		if (centralContainer.ResolveDQArticleContainerAsWritable(graph) is not { } relevant)
		{
			return;
		}

		// ToArray forces the lazy StoreArticles to run even when its result is not used
		// afterwards.
		var serializedArticles = StoreArticles(relevant, connection.Articles).ToArray();
		// When the articles live in a container other than the central one, the wrapper links them
		// to the connection explicitly.
		if (relevant.Id != centralContainer.Id)
		{
			wrapper.ConnectExternalDQArticles(graph, serializedArticles);
		}
	}

	private static DriveCliqConnection? RestoreConnection(IReadOnlyArticleContainer centralContainer)
	{
		var connectionProperties = RestoreConnectionProperties(centralContainer);
		var cableConnectorsConfig = new CableConnectorsConfiguration
		{
			CableConfigurationOption = connectionProperties.CableConfigurationOption,
			CabinetWallCrossingConnector = connectionProperties.CabinetWallCrossingConnector,
			FirstExtensionConnector = connectionProperties.FirstExtensionConnector,
			SecondExtensionConnector = connectionProperties.SecondExtensionConnector
		};
		var articles = RestoreArticles(centralContainer, connectionProperties).ToList();
		return new DriveCliqConnection
		{
			Id = centralContainer.Id,
			ModuleEndDevice = new DriveCliqEndpoint(connectionProperties.ModuleEndContainerId),
			ModuleEndPort = connectionProperties.ModuleEndPort.ToPort(),
			MotorEndDevice = new DriveCliqEndpoint(connectionProperties.MotorEndContainerId),
			MotorEndPort = connectionProperties.MotorEndPort.ToPort(),
			CableConnectorsConfiguration = cableConnectorsConfig,
			Comment = connectionProperties.Comment,
			Articles = articles,
			IsGenerated = connectionProperties.IsGenerated,
			CreationTime = connectionProperties.CreationTime
		};
	}

	private static DriveCliqConnectionProperties CreateConnectionProperties(DriveCliqConnection connection)
	{
		// Only the first bundled article is kept. Its order number, configurator length and
		// provider endpoint become container properties, and StoreArticles skips it.
		var bundledArticle = connection.Articles.FirstOrDefault(x => x.IsBundled);

		return new DriveCliqConnectionProperties
		{
			CreationTime = connection.CreationTime,
			IsGenerated = connection.IsGenerated,
			Comment = connection.Comment,
			ModuleEndContainerId = connection.ModuleEndDevice?.Id,
			ModuleEndPort = connection.ModuleEndPort.ToString(),
			MotorEndContainerId = connection.MotorEndDevice?.Id,
			MotorEndPort = connection.MotorEndPort.ToString(),
			CableConfigurationOption = connection.CableConnectorsConfiguration.CableConfigurationOption,
			CabinetWallCrossingConnector = connection.CableConnectorsConfiguration.CabinetWallCrossingConnector,
			FirstExtensionConnector = connection.CableConnectorsConfiguration.FirstExtensionConnector,
			SecondExtensionConnector = connection.CableConnectorsConfiguration.SecondExtensionConnector,
			BasicBundledCableOrderNumber = bundledArticle?.OrderNumber,
			BasicBundledCableLength = bundledArticle?.ConfiguratorLength,
			BasicBundledCableProviderEndpointId = bundledArticle?.ProviderEndpointId
		};
	}

	private static void StoreConnectionProperties(IPropertyContainer container, DriveCliqConnectionProperties properties)
	{
		container.Serialize(nameof(properties.SubType), properties.SubType);
		container.StoreOrDeleteString(nameof(properties.Name), properties.Name);
		container.StoreDateTime(nameof(properties.CreationTime), properties.CreationTime);
		container.StoreBool(nameof(properties.IsGenerated), properties.IsGenerated);
		container.StoreEnum("DQConfigurationOption", properties.CableConfigurationOption);
		container.StoreOrDeleteNullableEnum("DQCabinetWallCrossingConnector", properties.CabinetWallCrossingConnector);
		container.StoreOrDeleteNullableEnum("DQFirstExtensionConnector", properties.FirstExtensionConnector);
		container.StoreOrDeleteNullableEnum("DQSecondExtensionConnector", properties.SecondExtensionConnector);
		container.StoreOrDeleteString("DQBasicBundledCableOrderNumber", properties.BasicBundledCableOrderNumber);
		container.StoreOrDeleteNullableSZDouble("DQBasicBundledCableLength", properties.BasicBundledCableLength);
		container.StoreOrDeleteString("DQBasicBundledCableProviderEndpointId", properties.BasicBundledCableProviderEndpointId);
		container.StoreOrDeleteString("DQComment", properties.Comment);
	}

	private static DriveCliqConnectionProperties RestoreConnectionProperties(IReadOnlyArticleContainer container)
	{
		// Endpoints and ports are read from the wrapper's logical links rather than from stored
		// properties. A missing cable configuration option falls back to the enum's default value.
		var wrapper = new DriveCliqLogicalConnectionWrapper(container);
		return new DriveCliqConnectionProperties
		{
			SubType = container.Deserialize(nameof(DriveCliqConnectionProperties.SubType)),
			Name = container.RestoreString(nameof(DriveCliqConnectionProperties.Name)),
			CreationTime = container.RestoreDateTime(nameof(DriveCliqConnectionProperties.CreationTime)).Value,
			IsGenerated = container.RestoreBool(nameof(DriveCliqConnectionProperties.IsGenerated)).Value,
			CableConfigurationOption = container.RestoreEnum<CableConfigurationOptions>("DQConfigurationOption").GetValueOrDefault(),
			CabinetWallCrossingConnector = container.RestoreEnum<DriveCliqAccessoryType>("DQCabinetWallCrossingConnector"),
			FirstExtensionConnector = container.RestoreEnum<DriveCliqExtensionConnectorType>("DQFirstExtensionConnector"),
			SecondExtensionConnector = container.RestoreEnum<DriveCliqExtensionConnectorType>("DQSecondExtensionConnector"),
			BasicBundledCableOrderNumber = container.RestoreString("DQBasicBundledCableOrderNumber"),
			BasicBundledCableLength = container.RestoreSZDouble("DQBasicBundledCableLength"),
			BasicBundledCableProviderEndpointId = container.RestoreString("DQBasicBundledCableProviderEndpointId"),
			Comment = container.RestoreString("DQComment"),
			ModuleEndContainerId = wrapper.ModuleEnd?.Id,
			ModuleEndPort = wrapper.ModuleEndPort,
			MotorEndContainerId = wrapper.MotorEnd?.Id,
			MotorEndPort = wrapper.MotorEndPort
		};
	}

	private static IEnumerable<IReadOnlyArticle> StoreArticles(IArticleContainer container, IEnumerable<DriveCliqConnectionArticle> articles)
	{
		// As an iterator, nothing is stored until the result is enumerated.
		foreach (var article in articles.Where(x => !x.IsBundled))
		{
			// Each non-bundled article is stored as one AdditionalProduct with quantity 1, and its
			// length and type go onto the stored article as properties.
			var serializedArticle = container.StoreOneArticleInArticleContainer(new ArticleWithQuantity(article.OrderNumber, ArticleType.AdditionalProduct, 1));
			var properties = new DriveCliqConnectionArticleProperties
			{
				Length = article.ConfiguratorLength,
				Type = article.Type
			};
			StoreArticleProperties(serializedArticle, properties);
			yield return serializedArticle;
		}
	}

	private static IEnumerable<DriveCliqConnectionArticle> RestoreArticles(IReadOnlyArticleContainer centralContainer, DriveCliqConnectionProperties connectionProperties)
	{
		// The bundled cable is yielded first, using the central container's Id as its Id, but only
		// if an order number was stored.
		if (!string.IsNullOrEmpty(connectionProperties.BasicBundledCableOrderNumber))
		{
			var bundledArticle = new DriveCliqConnectionArticle(centralContainer.Id, connectionProperties.BasicBundledCableOrderNumber!, ArticleAtConnectionType.BasicDriveCliQCable, true, connectionProperties.BasicBundledCableProviderEndpointId, connectionProperties.BasicBundledCableLength, Speed.None);
			yield return bundledArticle;
		}

		// Only articles that are not bundled come from here, each using its DQ article's Id.
		var dqArticles = centralContainer.GetDQArticles(true).ToArray();
		foreach (var dqArticle in dqArticles)
		{
			var dqArticleWithQuantity = dqArticle.ConstructOneArticle();
			// DQ articles that construct no article are skipped.
			if (dqArticleWithQuantity is not { } article)
			{
				continue;
			}

			var articleProperties = RestoreArticleProperties(dqArticle);
			// Restored DQ articles are never bundled and carry no provider endpoint, matching what
			// StoreArticles writes.
			var driveCliqArticle = new DriveCliqConnectionArticle(dqArticle.Id, article.OrderNumber, articleProperties.Type, false, null, articleProperties.Length, Speed.None);
			yield return driveCliqArticle;
		}
	}

	private static void StoreArticleProperties(IPropertyContainer container, DriveCliqConnectionArticleProperties properties)
	{
		container.StoreEnum("ArticleAtConnectionType", properties.Type);
		container.StoreOrDeleteNullableSZDouble("DQLength", properties.Length);
	}

	private static DriveCliqConnectionArticleProperties RestoreArticleProperties(IReadOnlyPropertyContainer article)
	{
		// A missing stored type falls back to BasicDriveCliQCable, and the length is taken as
		// RestoreSZDouble returns it.
		return new DriveCliqConnectionArticleProperties
		{
			Type = article.RestoreEnum<ArticleAtConnectionType>("ArticleAtConnectionType") ?? ArticleAtConnectionType.BasicDriveCliQCable,
			Length = article.RestoreSZDouble("DQLength")
		};
	}
}
