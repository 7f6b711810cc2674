/*
 * Gathers the operations that tie IEC feeders and load groups to hybrid starter articles and
 * ET200SP station devices in the graph. It builds feeders and load groups from starter articles
 * and copies starter properties onto a feeder or strips them off. It also looks up feeders, load
 * groups and infeed groups from a station or station id, checks load group and infeed
 * compatibility, and selects candidate starters for a feeder.
 */
using System.Collections.Generic;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

public interface IHybridStarterHelper
{
	void AdjustFeederAndLoadFromHybridStarter(IFeederIec feeder, IInfeedIec infeed, IReadOnlyArticle hybridStarterArticle, IGraph graph);

	LoadFeederIecModel CreateIecFeederForHybridStarterArticle(IReadOnlyArticle hybridStarterArticle, IReadOnlyGroup infeedGroup, string source, IInfeedIecHelper infeedIecHelper, IGraph graph);

	IReadOnlyExtensibleGroup CreateLoadgroupGroup(IReadOnlyGroup infeedGroup, IGraph graph);

	IEnumerable<IReadOnlyDevice> GetEt200SpDevicesUsedByCpd(IEnumerable<IProjectTreeItem> items);

	IEnumerable<IReadOnlyDevice> GetEt200SpDevicesUsedByCpd(IReadOnlyGroup group);

	ICpdFeeder GetFeederFromHybridStarter(IReadOnlyArticle hybridStarterArticle);

	IReadOnlyList<IReadOnlyGroup> GetInfeedGroupsUsedWithStation(IReadOnlyDevice stationDevice);

	LoadGroupDataModel GetLoadGroup(ICpdFeeder feeder);

	IReadOnlyList<LoadGroupDataModel> GetLoadGroupsFromStationDevice(IReadOnlyDevice device);

	bool IsLoadGroupCompatibleWithInfeed(LoadGroupDataModel loadGroup, IReadOnlyGroup infeedGroup);

	void RemoveHybridPropertiesFromFeeder(ICpdFeeder feeder, IGraph graph);

	IReadOnlyList<BaseET200SPStarterFilterResult> SelectDevices(IFeederIec feeder, IInfeedIec infeed, out DeviceFilterLog filterLog);

	void SetHybridStarterProperties(ICpdFeeder feeder, IReadOnlyArticle hybridStarterArticle, IGraph graph);

	IEnumerable<ICpdFeeder> GetFeedersFromStation(string stationId);

	/// <summary>
	/// Plural counterpart of CreateIecFeederForHybridStarterArticle, yielding feeder groups rather
	/// than LoadFeederIecModel values.
	/// </summary>
	IEnumerable<IFeederGroup> CreateIecFeedersAndLoadgroupsForHybridStarterArticles(IEnumerable<IReadOnlyArticle> articles, IReadOnlyGroup infeedGroup, string source, IInfeedIecHelper infeedIecHelper, IGraph graph);
}
