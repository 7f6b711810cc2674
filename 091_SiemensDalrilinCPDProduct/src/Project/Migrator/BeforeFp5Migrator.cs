/*
 * Brings IEC projects saved before version 2022.6 up to date in three steps. Migrate first
 * rewrites the current and operating class on fused feeders' protection devices, using the fuse
 * catalog. It then handles ET200SP stations used by CPD whose plugged load-feeder articles reach
 * more than one infeed. On those stations it keeps only the starters tied to the first infeed and
 * disconnects the rest. Last, it switches hybrid-started feeders to screw terminals and refreshes
 * their stored configuration hash. NeedsMigration runs the same multi-infeed check on the
 * read-only graph, so the user gets a warning message before any starter is disconnected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Ui;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public class BeforeFp5Migrator : IProjectMigrator
{
    private readonly IHybridStarterHelper m_HybridStarterHelper;
    private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
    private readonly ITextProvider m_TextProvider;

    public BeforeFp5Migrator(
        IHybridStarterHelper hybridStarterHelper,
        ICpdMainCircuitEnvironments mainCircuitEnvironments,
        ITextProvider textProvider)
    {
        m_HybridStarterHelper = hybridStarterHelper;
        m_MainCircuitEnvironments = mainCircuitEnvironments;
        m_TextProvider = textProvider;
    }

    /// <summary>
    /// Major 2022, minor 6; projects from any earlier version are migrated.
    /// </summary>
    public Version TstVersionAtFp5 { get; } = new(2022, 6);

    public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        var needsMigrate = false;
        string migrationMessage = null;
        if (sourceVersion < TstVersionAtFp5)
        {
            needsMigrate = true;
            // The message is only looked up when migration is needed; otherwise it stays null.
            migrationMessage = GetMigrationMessageIfRequired(graph);
        }

        return new VersionMigrationNeededResult
               {
                   NeedsMigration = needsMigrate,
                   MigrationMessage = migrationMessage
               };
    }

    public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        ArgumentValidator.AssertNotNull(() => graph);
        ArgumentValidator.AssertNotNull(() => objectsToUpdateVersionInfo);

        UpdateAllIecFeedersWithFuse(graph, objectsToUpdateVersionInfo);
        MigrateEt200SPs(graph, objectsToUpdateVersionInfo);
        MigrateHybridStartedFeeders(graph, objectsToUpdateVersionInfo);
    }

    private void UpdateAllIecFeedersWithFuse(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        // Only IEC feeders with fused protection are collected, and the list is materialized
        // before any device is written.
        var feederToUpdateFuseDetails = m_MainCircuitEnvironments.Iec.GetFeeders(graph).Where(feederIec => feederIec.ProtectionType == ProtectionType.Fused).ToList();

        foreach (var feeder in feederToUpdateFuseDetails)
        {
            var deviceWithFuse = feeder?.ControlDevicesGroup.GetDevices().Where(d => d.GetProperty(Constants.FeederRoleKey) == FeederRole.ShortCircuitProtection.ToString() || Constants.FeederRoleKey == TypeOfFuse.AllRangeFuse.ToString()).ToList();
            // A feeder with no matching devices is not changed. Its control devices group is still
            // queued for a version stamp below.
            if (deviceWithFuse is not null && deviceWithFuse.Any())
            {
                foreach (var device in deviceWithFuse)
                {
                    UpdateFuseDetails(feeder, device, graph);
                }
            }

            objectsToUpdateVersionInfo.Add(graph.GetWriter(feeder?.ControlDevicesGroup));
        }
    }

    /// <summary>
    /// Every matching device gets the same details, looked up by the order number of the feeder's
    /// fuse device, not of the device itself. A feeder whose fuse device has no order number leaves
    /// the device untouched.
    /// </summary>
    private void UpdateFuseDetails(ICpdFeeder feeder, IReadOnlyDevice device, IGraph graph)
    {
        if (((ICpdFeederDeviceProperties)feeder.FuseDevice)?.OrderNumber is null)
        {
            return;
        }

        var fuseDevice = graph.GetWriter(device);
        var correctFuseDetails = new IecFuseSelector(new DalrilinSqlCurveDataProvider()).GetFuseDetails(((ICpdFeederDeviceProperties)feeder.FuseDevice).OrderNumber);

        // If the catalog lookup finds nothing, null is passed for both properties. The current is
        // written as an invariant-culture number so it reads the same under any locale.
        fuseDevice.SetProperty(Constants.FuseCurrent, correctFuseDetails?.RatedCurrent?.AsDouble().ToString(CultureInfo.InvariantCulture));
        fuseDevice.SetProperty(Constants.FuseOperatingClass, correctFuseDetails?.OperatingClass.ToString());
    }

    private void MigrateEt200SPs(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        // Only ET200SP stations carrying the CPD usage marker are considered; this filter is
        // repeated in GetMigrationMessageIfRequired and must stay in step with it.
        var etStationList = graph.GetDevices().Where(d => d.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId).Where(d => d.GetProperty(Constants.UsedByCpdKey) is not null);

        foreach (var etStationDevice in etStationList)
        {
            var articlesWithLoadFeeders = GetArticlesWithLoadFeeders(etStationDevice);
            var infeedsUsedWithStation = GetInfeedsUsedWithStation(graph, articlesWithLoadFeeders);
            // A station whose starters all feed from one infeed, or from none, is left as it is.
            if (infeedsUsedWithStation.Count > 1)
            {
                DisconnectAllHybridStartersThatUseFurtherInfeeds(articlesWithLoadFeeders, infeedsUsedWithStation, graph, objectsToUpdateVersionInfo);
            }
        }
    }

    private void MigrateHybridStartedFeeders(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        var hybridStarterFeederList = m_MainCircuitEnvironments.Iec.GetFeeders(graph)
                                                               .Where(feeder => feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
                                                               .Where(f => f.GetProperty(Constants.VersionPropertyId) != CpdPluginBase.VersionName);

        foreach (var feeder in hybridStarterFeederList)
        {
            // The old hash includes the connection type, so it must be computed before
            // ConnectionType is overwritten on the next line.
            var oldHash = CalculateFP4_1HybridStarterFeederHash(feeder);
            var savedHash = feeder.GetProperty(Constants.FeederConfigHashKey);
            feeder.ConnectionType = ConnectionType.ScrewTerminal;
            if (FeederStatusHelpers.AreCurrentAndSavedHashEqual(oldHash, savedHash))
            {
                var hybridStarterArticleId = feeder.GetProperty(Constants.HybridStarterArticleId);
                var hybridStarter = hybridStarterArticleId is not null ? graph.GetArticle(hybridStarterArticleId) : null;
                var baseUnit = hybridStarter?.GetAccessories().FirstOrDefault(a => a.Is3RKMotorStarterBaseUnit())?.Mlfb;
                // The hash is refreshed only when the saved hash matched the old formula and the
                // base unit's fail-safe capability agrees with the feeder's HasFailSafeSupport
                // flag. Otherwise the saved hash is kept.
                if (baseUnit is not null && DeviceDataET200SPStarter.IsFailSafeBaseUnit(baseUnit) == feeder.HasFailSafeSupport)
                {
                    var hash = HashCalculatorForDeviceSelection.Calculate(feeder);
                    feeder.SetProperty(Constants.FeederConfigHashKey, hash.ToString(CultureInfo.InvariantCulture), graph);
                }
            }

            // Every hybrid feeder is saved and queued for a version stamp, whether or not its hash
            // was refreshed.
            m_MainCircuitEnvironments.Iec.SaveFeeder(feeder, graph);
            objectsToUpdateVersionInfo.Add(graph.GetWriter(feeder.ControlDevicesGroup));
        }
    }

    /// <summary>
    /// Walks racks, then slots, then plugged articles. Empty slots are dropped, and only articles
    /// linked to a load-feeder group are kept. The result is lazy and is enumerated again by each
    /// caller.
    /// </summary>
    private static IEnumerable<IReadOnlyArticle> GetArticlesWithLoadFeeders(IReadOnlyDevice stationDevice)
    {
        return stationDevice
               .GetArticles()
               .OfType<IReadOnlyRack>()
               .SelectMany(rack => rack.GetSlots())
               .SelectWhereNotNull(slot => slot.GetPluggedArticle())
               .Where(a => a.GetProperty(Constants.LoadFeederGroupIdKey) is not null);
    }

    private void DisconnectAllHybridStartersThatUseFurtherInfeeds(
        IEnumerable<IReadOnlyArticle> articlesWithLoadFeeders,
        IList<IReadOnlyExtensibleGroup> infeedsUsedWithStation,
        IGraph graph,
        ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        // The first infeed in the list is the one kept. Distinct preserves first-seen order, so it
        // belongs to the first article whose group resolves to an infeed.
        var infeedToUse = infeedsUsedWithStation[0];
        foreach (var article in articlesWithLoadFeeders)
        {
            var currentDeviceGroup = graph.GetGroup(article.GetProperty(Constants.LoadFeederGroupIdKey));
            // Articles whose group cannot be found or has no infeed ancestor also fail this test,
            // because null never equals the kept infeed's Id, so they are disconnected too.
            if (currentDeviceGroup?.GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>()?.Id == infeedToUse.Id)
            {
                continue;
            }

            // The link is removed even when the group or feeder is gone; the later checks only
            // skip cleaning the feeder side.
            graph.GetWriter(article).RemoveProperty(Constants.LoadFeederGroupIdKey);

            if (currentDeviceGroup is null)
            {
                continue;
            }

            // Only the first feeder in the group loses its hybrid properties and slot property.
            var feederModel = m_MainCircuitEnvironments.GetFeeders(currentDeviceGroup).FirstOrDefault();
            if (feederModel is null)
            {
                continue;
            }

            m_HybridStarterHelper.RemoveHybridPropertiesFromFeeder(feederModel, graph);
            feederModel.RemoveProperty(Constants.HybridStarterSlot, graph);
            objectsToUpdateVersionInfo.Add(currentDeviceGroup);
        }
    }

    private static List<IReadOnlyExtensibleGroup> GetInfeedsUsedWithStation(IReadOnlyGraph graph, IEnumerable<IReadOnlyArticle> articlesWithLoadFeeders)
    {
        // Article, group id, group, ancestor infeed: each step drops nulls. Distinct then
        // collapses articles that share an infeed, so the count is the number of different
        // infeeds.
        return articlesWithLoadFeeders.SelectWhereNotNull(a => a.GetProperty(Constants.LoadFeederGroupIdKey)).SelectWhereNotNull(p => graph.GetGroup(p))
                                      .SelectWhereNotNull(g => g?.GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>()).Distinct().ToList();
    }

    /// <summary>
    /// Returns the localized warning as soon as one station would be changed by MigrateEt200SPs;
    /// returns null when none would.
    /// </summary>
    private string GetMigrationMessageIfRequired(IReadOnlyGraph graph)
    {
        var etStationList = graph.GetDevices().Where(d => d.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId).Where(d => d.GetProperty(Constants.UsedByCpdKey) is not null);

        foreach (var etStationDevice in etStationList)
        {
            var articlesWithLoadFeeders = GetArticlesWithLoadFeeders(etStationDevice);
            var infeedsUsedWithStation = GetInfeedsUsedWithStation(graph, articlesWithLoadFeeders);
            if (infeedsUsedWithStation.Count > 1)
            {
                return m_TextProvider.GetText("HybridStarterDisconnectedFromFeederMigrationMessage");
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds the hybrid starter feeder hash from the older version. It starts at 397, and each
    /// step multiplies by 397 and XORs in one setting: for example, first 397 * 397 = 157609, then
    /// XOR the connection type value.
    /// </summary>
    private static int CalculateFP4_1HybridStarterFeederHash(IFeederIec feeder)
    {
        if (feeder is null)
        {
            return 0;
        }

        const int baseValue = 397;
        var result = baseValue;

        result = (result * baseValue) ^ ((ICpdFeeder)feeder).ConnectionType.ToInt();
        result = (result * baseValue) ^ HashCalculatorForDeviceSelection.Calculate(((ICpdFeeder)feeder).ControlSupplyVoltage);
        // Subtraction binds tighter than XOR, so the value XORed in is the coordination type's
        // integer minus one.
        result = (result * baseValue) ^ ((ICpdFeeder)feeder).CoordinationType.ToInt() - 1;
        result = (result * baseValue) ^ feeder.OverloadClass.ToInt();
        result = (result * baseValue) ^ ((ICpdFeeder)feeder).OverloadProtection.ToInt();
        result = (result * baseValue) ^ ((ICpdFeeder)feeder).ProtectionType.ToInt();
        result = (result * baseValue) ^ ((ICpdFeeder)feeder).StartType.ToInt();
        result = (result * baseValue) ^ HashCalculatorForDeviceSelection.Calculate(((ICpdFeeder)feeder).AirTemperatureInsideCabinet);

        var switchingTechnology = ((ICpdFeeder)feeder).SwitchingTechnology;
        // ClassicControls adds no step, so such a feeder's hash depends only on the eight fields
        // above.
        if (switchingTechnology != FeederSwitchingTechnology.ClassicControls)
        {
            result = (result * baseValue) ^ switchingTechnology.ToInt();
        }

        return result;
    }
}
