/*
 * Links hybrid motor starter articles plugged into ET 200SP station racks with CPD load feeders of
 * an IEC infeed. CreateIecFeedersAndLoadgroupsForHybridStarterArticles creates one feeder per
 * article and places it in a load group shared with feeders of other starters from the same
 * station load group. AdjustFeederAndLoadFromHybridStarter then sets switching settings from
 * product data, sizes the load, and runs SelectDevices to get the breaking capacity and
 * configuration hash. SetHybridStarterProperties writes cross-reference properties both ways,
 * which GetFeederFromHybridStarter, GetLoadGroup and GetFeedersFromStation later follow back and
 * RemoveHybridPropertiesFromFeeder partly clears.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
#pragma warning disable CS0618
using Cyravex.Shared;
using Cyravex.Shared.Units;


using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Logger;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CurveDataLib;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

/// <summary>
/// This class provides helper methods for working with hybrid starter within CPD's IEC environment.
/// </summary>
public class HybridStarterHelper : IHybridStarterHelper
{
    /// <summary>
    /// m_Services supplies the backend graph, name service and culture used by lookups and device
    /// selection; m_MainCircuitEnvironments enumerates feeders and builds the IEC save command.
    /// </summary>
    private readonly ICpdServiceContainer m_Services;
    private readonly ITextProvider m_TextProvider;
    private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
    private readonly ILoadDataProviderIec m_LoadDataProviderIec;

    /// <summary>
    /// The constructor.
    /// </summary>
    public HybridStarterHelper(ICpdServiceContainer services, ITextProvider textProvider, ICpdMainCircuitEnvironments mainCircuitEnvironments, ILoadDataProviderIec loadDataProviderIec)
    {
        m_Services = services;
        m_TextProvider = textProvider;
        m_MainCircuitEnvironments = mainCircuitEnvironments;
        m_LoadDataProviderIec = loadDataProviderIec;
    }

    /// <inheritdoc />
    public bool IsLoadGroupCompatibleWithInfeed(LoadGroupDataModel loadGroup, IReadOnlyGroup infeedGroup)
    {
        ArgumentValidator.AssertNotNull(() => loadGroup);
        ArgumentValidator.AssertNotNull(() => infeedGroup);

        // Returns false as soon as any plugged article points, through its load feeder group id,
        // to a group whose infeed ancestor has a different Id. Empty slots, articles without the
        // id, unknown groups and groups without an infeed ancestor are skipped, so a load group
        // with none of these counts as compatible.
        return !loadGroup.Slots
            .Select(s => s.GetPluggedArticle())
            .SelectWhereNotNull(a => a?.GetProperty(Constants.LoadFeederGroupIdKey))
            .SelectWhereNotNull(p => m_Services?.Backend.Graph.GetGroup(p))
            .SelectWhereNotNull(g => g?.GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>())
            .Any(g => g?.Id != infeedGroup.Id); // If a LoadFeeder group is found which relates to the Infeed, abort and do not add a station again to the infeed
    }

    /// <inheritdoc />
    public IReadOnlyList<IReadOnlyGroup> GetInfeedGroupsUsedWithStation(IReadOnlyDevice stationDevice)
    {
        ArgumentValidator.AssertNotNull(() => stationDevice);

        // Only the presence of the property is checked here, not its value; a station never marked
        // by SetHybridStarterProperties yields an empty list.
        var usedInCpd = stationDevice.GetProperty(Constants.UsedByCpdKey);
        if (usedInCpd == null)
        {
            return [];
        }

        // Walks every rack slot of the station and maps plugged articles to the infeed ancestors
        // of their load feeder groups; Distinct keeps each infeed once when several starters share
        // it.
        return stationDevice.GetArticles()
            .OfType<IReadOnlyRack>()
            .SelectMany(rack => rack.GetSlots())
            .SelectWhereNotNull(slot => slot.GetPluggedArticle())
            .SelectWhereNotNull(a => a?.GetProperty(Constants.LoadFeederGroupIdKey))
            .SelectWhereNotNull(p => m_Services?.Backend.Graph.GetGroup(p))
            .SelectWhereNotNull(g => g?.GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>())
            .Distinct()
            .ToList();
    }

    /// <inheritdoc />
    public virtual IReadOnlyList<LoadGroupDataModel> GetLoadGroupsFromStationDevice(IReadOnlyDevice device)
    {
        ArgumentValidator.AssertNotNull(() => device);

        // Racks are copied into CpdRack and CpdSlot snapshots holding only order numbers and
        // positions, the form DeviceDataET200SPStarter.GetLoadGroups takes as input.
        var racks = device.GetArticles().OfType<IReadOnlyRack>();

        var cpdRacks = new List<ICpdRack>();

        // Rack numbers are 1-based in enumeration order, so the first rack gets 1; the mapping
        // further down subtracts one again to find the real rack.
        var rackIndex = 0;
        foreach (var rack in racks)
        {
            ++rackIndex;

            var slots = rack.GetSlots();

            var cpdSlots = new List<ICpdSlot>();
            foreach (var slot in slots)
            {
                var a = slot.GetPluggedArticle();

                // Empty slots are kept, with null order numbers, so every slot position of the
                // rack is passed on.
                var cpdSlot = new CpdSlot
                {
                    ModuleMlfb = a?.Mlfb,
                    AccessorieMlfbs = a?.GetAccessories().Select(x => x.Mlfb).ToList(),
                    PositionNumber = slot.Position,
                    SlotName = slot.GetName(),
                };

                cpdSlots.Add(cpdSlot);
            }

            var cpdRack = new CpdRack
            {
                RackMlfb = rack.Mlfb,
                RackNumber = rackIndex,
                Slots = cpdSlots,
            };

            cpdRacks.Add(cpdRack);
        }

        var et200SpLoadGroups = DeviceDataET200SPStarter.GetLoadGroups(new CpdStation { Racks = cpdRacks });

        var list = new List<LoadGroupDataModel>(et200SpLoadGroups.Count);
        var groupNumber = 0;
        foreach (var cpdLoadGroup in et200SpLoadGroups)
        {
            ++groupNumber;

            // Maps the computed group back to the real rack: RackNumber 2 selects the rack at
            // index 1, matching the numbering above.
            var rack = racks.ElementAt(cpdLoadGroup.RackNumber - 1).GetSlots().ToArray();
            // The group's first and last slot positions bound an inclusive range; for positions 3
            // and 5 every real slot at 3, 4 or 5 joins the model. The group's Slots list must hold
            // at least one entry.
            var startSlotIndex = cpdLoadGroup.Slots[0].PositionNumber;
            var endSlotIndex = cpdLoadGroup.Slots[^1].PositionNumber;
            var slots = rack.Where(s => s.Position >= startSlotIndex && s.Position <= endSlotIndex).ToArray();
            var isExtensible = cpdLoadGroup.IsExtensible;
            // The extension slot is taken by indexing the real slot array with
            // ExtensionSlotNumber, and is only looked up when the group is extensible.
            var extensionSlot = cpdLoadGroup.IsExtensible ? rack[cpdLoadGroup.ExtensionSlotNumber] : null;
            // Group numbers count from 1 in the order the load groups are returned.
            list.Add(new LoadGroupDataModel(groupNumber, device, slots, extensionSlot, isExtensible));
        }

        return list;
    }

    /// <inheritdoc />
    public IEnumerable<IFeederGroup> CreateIecFeedersAndLoadgroupsForHybridStarterArticles(IEnumerable<IReadOnlyArticle> articles, IReadOnlyGroup infeedGroup, string source, IInfeedIecHelper infeedIecHelper, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => articles);
        ArgumentValidator.AssertNotNull(() => infeedGroup);
        ArgumentValidator.AssertNotNull(() => infeedIecHelper);
        ArgumentValidator.AssertNotNull(() => graph);

        var models = new List<LoadFeederIecModel>();

        // create iec models for all articles
        foreach (var hybridStarterArticle in articles)
        {
            // Each article gets its own feeder, already placed in a load group or left in the
            // infeed, before the grouping below.
            var model = CreateIecFeederForHybridStarterArticle(hybridStarterArticle, infeedGroup, source, infeedIecHelper, graph);
            models.Add(model);
        }

        // Feeders whose load feeder group sits directly under the infeed are keyed by that group,
        // all others by its parent; the comparer matches by Id so separate instances of the same
        // group merge.
        return models
            .GroupBy(ks => ks.Group.GetParent().IsInfeedGroup() ? ks.Group : ks.Group.GetParent(), PropertyComparer.Create<IReadOnlyGroup, string>(key => key.Id)) // all hybrid starters are in the same station and infeed group by default but in different camcos, so create separate ams
            .SelectMany(group =>
            {
                // A load group key produces one load group model standing for all its feeders; any
                // other key yields the feeder models themselves.
                if (group.Key.IsLoadGroupGroupType())
                {
                    return infeedIecHelper.GetLoadGroupModel(group.Key)
                                          .Yield();
                }

                return group.OfType<IFeederGroup>();
            })
            .ToArray();
    }

    /// <inheritdoc />
    public LoadFeederIecModel CreateIecFeederForHybridStarterArticle(IReadOnlyArticle hybridStarterArticle, IReadOnlyGroup infeedGroup, string source, IInfeedIecHelper infeedIecHelper, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => hybridStarterArticle);
        ArgumentValidator.AssertNotNull(() => infeedGroup);
        ArgumentValidator.AssertNotNull(() => infeedIecHelper);
        ArgumentValidator.AssertNotNull(() => graph);

        // 1. create a loadfeeder group
        CreateLoadFeederArgs args = new(infeedGroup, source, CpdElectricalLoadType.MotorDirectlySwitched);
        // Executing the create command adds a new directly switched motor feeder with its load to
        // the infeed; createIecModel is also the method's result.
        var createIecModel = infeedIecHelper.GetCreateLoadFeederInInfeedCommand(args).Execute(graph);
        var feeder = createIecModel.Feeder;
        var load = feeder.AssociatedLoad;

        // 3. put the hybrid start into it's correct infeed or LoadGroup
        // check if the associated loadgroup is already present
        var loadGroups = this.GetLoadGroupsFromStationDevice(hybridStarterArticle.GetDevice());
        // Finds the station load group, computed from the current rack layout, whose slots hold
        // this starter article; null when none does.
        var loadGroup = loadGroups.FirstOrDefault(x => x.Slots.Any(s => s.GetPluggedArticle()?.Id == hybridStarterArticle.Id));

        // Other hybrid starter feeders of this infeed whose starter article sits in the same
        // station load group; with loadGroup null the sequence is empty. The query is deferred, so
        // it is evaluated again at each use below.
        IEnumerable<ICpdFeeder> associatedFeeders = infeedGroup.GetChildrensOfType<LoadFeederExtensibleGroupTypeBase>()
                                                               .SelectMany(loadFeederGroup => m_MainCircuitEnvironments.GetFeeders(loadFeederGroup))
                                                               .Where(feeder => feeder.GetProperty(Constants.HybridStarterArticleId) != null && feeder.GetProperty(Constants.HybridStarterArticleId) != hybridStarterArticle.Id)
                                                               .Where(feeder => loadGroup != null && loadGroup.Slots.Any(s => s.GetPluggedArticle()?.Id == feeder.GetProperty(Constants.HybridStarterArticleId)));

        IExtensibleGroup? controlDevicesGroup = graph.GetWriter(feeder.ControlDevicesGroup);

        // 3.1 create the device
        var deviceName = m_TextProvider.GetText(nameof(CpdTextId.MotorStarterShortName));
        // Adds a hybrid starter device, named with the motor starter short text, to the feeder's
        // control devices group.
        controlDevicesGroup.CreateDevice(CpdDeviceTypes.HybridStarterNavigation, deviceName);

        // 3.2 move group
        var loadFeederGroup = associatedFeeders.Select(f => f.LoadFeederGroup.GetParent()).FirstOrDefault(new IEC().IsLoadGroupGroup);
        if (loadFeederGroup != null)
        {
            graph.Move(feeder.LoadFeederGroup, loadFeederGroup);
        }
        else if (associatedFeeders.Any())
        {
            // create new LoadGroup
            loadFeederGroup = CreateLoadgroupGroup(infeedGroup, graph);

            // determine position for new group (based on position of one of closest groupnumbers in system when multiple cpd's are opened (target/micro/nano))
            var feederGroups = associatedFeeders.Append(feeder).Select(f => f.LoadFeederGroup);
            // The navigation order is a ';'-separated list of group Ids stored on the infeed; a
            // missing property gives an empty list.
            var nav = infeedGroup.GetProperty(Constants.NavigationSortingKey)?.Split(';').ToList() ?? [];
            // The feeder group listed earliest anchors the new load group's place; an Id absent
            // from the list has index -1 and so sorts first. Example: order A;B;C with groups B
            // and C makes B the anchor, and the new group L takes its entry while C is removed,
            // giving A;L.
            var anchestor = feederGroups.OrderBy(g => nav.IndexOf(g.Id)).First();

            nav.Replace(anchestor.Id, loadFeederGroup.Id);
            foreach (var group in feederGroups.ExceptItem(anchestor))
            {
                nav.Remove(group.Id);
            }

            // The updated order is written back before the groups are moved.
            graph.GetWriter(infeedGroup).SetProperty(Constants.NavigationSortingKey, string.Join(';', nav));

            // move all groups to new loadgroup
            graph.Move(feeder.LoadFeederGroup, loadFeederGroup);
            // Every peer feeder group is moved as well, so all starters of the station load group
            // end up in the new load group.
            foreach (var associatedFeeder in associatedFeeders)
            {
                graph.Move(associatedFeeder.LoadFeederGroup, loadFeederGroup);
            }
        }

        // 5. Adjust ams with new hybrid reference article
        var infeedIec = infeedIecHelper.GetInfeedSettings(infeedGroup);
        // Runs after placement; the load is then saved to its device and the feeder saved through
        // the IEC save command, in that order.
        AdjustFeederAndLoadFromHybridStarter(feeder, infeedIec, hybridStarterArticle, graph);

        // 6. Save load
        var device = graph.GetDevice(load.DeviceId);
        this.m_LoadDataProviderIec.SaveElectricalLoad(device, load);

        // 7. save new LF
        m_MainCircuitEnvironments.Iec.GetSaveFeederCommand(feeder).Execute(graph);

        return createIecModel;
    }

    /// <inheritdoc />
    public LoadGroupDataModel? GetLoadGroup(ICpdFeeder feeder)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        // Only hybrid starter feeders
        if (feeder.SwitchingTechnology != FeederSwitchingTechnology.Hybrid)
        {
            // Only hybrid feeders are resolved; each missing link below also returns null rather
            // than throwing.
            return null;
        }

        // Find station device for this feeder
        var stationId = feeder.GetProperty(Constants.ET200SPStationIdKey);
        if (stationId == null)
        {
            return null;
        }

        var hybridArticleId = feeder.GetProperty(Constants.HybridStarterArticleId);
        if (hybridArticleId == null)
        {
            return null;
        }

        // Load groups are recomputed from the station's rack layout on each call, then the one
        // holding the article Id stored on the feeder is returned.
        var stationDevice = m_Services?.Backend.Graph.GetDevice(stationId);
        if (stationDevice == null)
        {
            return null;
        }

        // Get all load groups from station
        var loadGroups = GetLoadGroupsFromStationDevice(stationDevice);

        // Find load group that contains the hybrid starter's slot by comparing pluggedArticleId
        return loadGroups.FirstOrDefault(loadGroup => loadGroup.Slots.Any(slot => slot.GetPluggedArticle()?.Id == hybridArticleId));
    }

    /// <inheritdoc />
    public ICpdFeeder? GetFeederFromHybridStarter(IReadOnlyArticle hybridStarterArticle)
    {
        ArgumentValidator.AssertNotNull(() => hybridStarterArticle);

        // Get LoadFeeder group ID
        var loadFeederGroupId = hybridStarterArticle.GetProperty(Constants.LoadFeederGroupIdKey);
        // The article carries the load feeder group Id written by SetHybridStarterProperties;
        // without it, or without a matching group, no feeder is returned.
        if (loadFeederGroupId == null)
        {
            return null;
        }

        var loadFeederGroup = m_Services?.Backend.Graph.GetGroup(loadFeederGroupId);
        if (loadFeederGroup == null)
        {
            return null;
        }

        // Within that group the feeder whose stored article Id equals this article's Id is picked,
        // using ordinal string equality.
        return m_MainCircuitEnvironments.GetFeeders(loadFeederGroup)
                                        .FirstOrDefault(feeder => feeder.GetProperty(Constants.HybridStarterArticleId) == hybridStarterArticle.Id);
    }

    /// <inheritdoc />
    public void AdjustFeederAndLoadFromHybridStarter(IFeederIec feeder, IInfeedIec infeed, IReadOnlyArticle hybridStarterArticle, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => hybridStarterArticle);
        ArgumentValidator.AssertNotNull(() => graph);

        // 1. Set settings for hybrid starter feeders
        feeder.SwitchingTechnology = FeederSwitchingTechnology.Hybrid;
        // Direct is the default start type and stays unless the product data lookup below
        // succeeds.
        feeder.StartType = StartType.Direct;
        feeder.OverloadProtection = CpdOverloadProtection.SimocodePro;
        feeder.CoordinationType = CpdCoordinationType.CoordType2;
        feeder.ConnectionType = ConnectionType.ScrewTerminal;

        // 2. Handle reversing starter variants
        ProductDesignationStarter productDesignationStarter = ProductDesignationStarter.DirectStarter;
        // The ref value keeps DirectStarter when the lookup fails; a reverse starter designation
        // switches the feeder to reversing.
        if (BaseDeviceData.GetNamedEnumFromPmd<ProductDesignationStarter>(PmdProductGroup.PmdET200SPStarter, hybridStarterArticle.Mlfb, PmdName.ProductDesignation, ref productDesignationStarter))
        {
            feeder.StartType = productDesignationStarter == ProductDesignationStarter.ReverseStarter ? StartType.Reversing : StartType.Direct;
        }

        // 2.1 Retrieve overload tripping current range
        var overloadRangeLower = BaseDeviceData.GetNamedDoubleFromPmd(PmdProductGroup.PmdET200SPStarter, hybridStarterArticle.Mlfb, PmdName.OverloadCurrentMin);
        var overloadRangeUpper = BaseDeviceData.GetNamedDoubleFromPmd(PmdProductGroup.PmdET200SPStarter, hybridStarterArticle.Mlfb, PmdName.OverloadCurrentMax);

        // The initial current setting is the midpoint of the overload range rounded to two
        // decimals, e.g. 0.9 and 3.0 give 1.95; it feeds both the load current and the default
        // power.
        var currentSetting = Math.Round((overloadRangeLower + overloadRangeUpper) / 2, 2);

        // Keeps the range and coordination type as the initial configuration; its short circuit
        // rating is filled in later only when a device matches. Fail-safe support follows only
        // when the safety integrity level text equals SIL 3 exactly.
        feeder.InitialFeederConfiguration = new InitialFeederConfiguration
        {
            OverloadRangeLower = overloadRangeLower,
            OverloadRangeUpper = overloadRangeUpper,
            CoordinationType = CpdCoordinationType.CoordType2,
        };

        // 2.2 FailSafe support
        feeder.HasFailSafeSupport = BaseDeviceData.GetNamedStringFromPmd(PmdProductGroup.PmdET200SPStarter, hybridStarterArticle.Mlfb, PmdName.SafetyIntegrityLevel) == "SIL 3";

        // 3. settings for the load
        ElectricalLoadIecModel loadIecModel = (feeder.AssociatedLoad as ElectricalLoadIecModel)!;

        // 3.1 Set Current
        loadIecModel.Current = currentSetting.As(Unit.Ampere);

        // 3.2 Adjust the power of the load based on the associated station device (hybrid starter)
        var defaultPower = IecConstants.GetDefaultPower(infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt), currentSetting, loadIecModel.MotorEfficiencyClass);

        // 3.3 Set Power
        defaultPower = Math.Clamp(defaultPower, 0, 5500);
        // The default power computed from voltage, current and efficiency class is limited to the
        // range 0 to 5500 before being stored in watts.
        loadIecModel.Power = defaultPower.As(Unit.Watt);

        // 4. Hash Calculation
        var result = SelectDevices(feeder, infeed, out var filterLog)
                     .FirstOrDefault(x => string.Equals(hybridStarterArticle.Mlfb, Mlfb.Format(x.Mlfb.ToString()), StringComparison.OrdinalIgnoreCase));

        // SelectDevices sees the settings just written (hybrid, direct or reversing, type 2
        // coordination), so its guard passes. A match needs the filtered order number, once
        // formatted, to equal the article's, ignoring case; with no match the hash is set to
        // invalid and no breaking capacity is written.
        if (result == null)
        {
            // No device available for this configuration
            feeder.SetProperty(Constants.FeederConfigHashKey, "invalid", graph);
        }
        else
        {
            // 4.1 Set Breaking Capacity
            feeder.LoadFeederShortCircuitCurrentRating = (result.BreakingCapacity * 1000).As(Unit.Ampere);
            // The feeder rating gets BreakingCapacity times 1000 as amperes, e.g. 50 becomes 50000
            // A, while the initial configuration keeps the unscaled value.
            feeder.InitialFeederConfiguration.LoadFeederShortCircuitCurrentRating = result.BreakingCapacity;

            // 4.2 Save the hash calculated for this configuration
            IExtensibleGroup controlDevicesGroup = graph.GetWriter(feeder.ControlDevicesGroup);
            // Hashes describe the configuration as it stands now, so every setting above must
            // already be in place.
            HashCalculatorForDeviceSelection.SaveConfigurationHashes(feeder, infeed, controlDevicesGroup);
        }

        // 5. Set hybrid starter properties
        SetHybridStarterProperties(feeder, hybridStarterArticle, graph);
    }

    /// <inheritdoc />
    public virtual void SetHybridStarterProperties(ICpdFeeder feeder, IReadOnlyArticle hybridStarterArticle, IGraph graph)
    {
        if (feeder == null)
            throw new ArgumentNullException(nameof(feeder));
        if (hybridStarterArticle == null)
            throw new ArgumentNullException(nameof(hybridStarterArticle));
        if (graph == null)
            throw new ArgumentNullException(nameof(graph));

        // Writers are needed because both the article and its station device are modified.
        var hybridArticle = graph.GetWriter(hybridStarterArticle);
        var stationDevice = hybridArticle.GetDevice();

        // Marks the station with the true string, which GetEt200SpDevicesUsedByCpd tests and
        // GetInfeedGroupsUsedWithStation requires to be present.
        stationDevice.SetProperty(Constants.UsedByCpdKey, bool.TrueString);

        // Back-reference read by GetFeederFromHybridStarter, GetInfeedGroupsUsedWithStation and
        // IsLoadGroupCompatibleWithInfeed.
        hybridArticle.SetProperty(Constants.LoadFeederGroupIdKey, feeder.LoadFeederGroup.Id);

        // Only the first 3RK motor starter base unit accessory is used; it receives the starter
        // article Id.
        var motorStarterBaseUnit = hybridArticle.GetAccessories().FirstOrDefault(x => x.Is3RKMotorStarterBaseUnit());
        if (motorStarterBaseUnit != null)
        {
            graph.GetWriter((IReadOnlyArticle)motorStarterBaseUnit)?.SetProperty(Constants.HybridStarterArticleId, hybridArticle.Id);
        }

        var relevant = motorStarterBaseUnit != null ? new List<IReadOnlyArticle>() { motorStarterBaseUnit } : new List<IReadOnlyArticle>();
        var motorStarterFan = hybridArticle.GetAccessories().FirstOrDefault(x => x.IsMotorStarterFan());
        if (motorStarterFan != null)
        {
            relevant.Add(motorStarterFan);
        }

        // Comma-separated orderNumber:count pairs sorted by order number, e.g. base unit X and fan
        // Y give X:1,Y:1; with neither present the string is empty.
        var requiredAccessories = string.Join(",", relevant.OrderBy(x => x.Mlfb).GroupBy(x => x.Mlfb).Select(x => $"{x.Key}:{x.Count()}"));

        hybridArticle.SetProperty(Constants.RequiredAccessories, requiredAccessories);

        var slotOnDevice = hybridArticle.GetSlotOnDevice(stationDevice);
        feeder.SetProperty(Constants.ET200SPStationIdKey, stationDevice.Id, graph);
        feeder.SetProperty(Constants.HybridStarterArticleId, hybridArticle.Id, graph);
        feeder.SetProperty(Constants.HybridStarterInitialMlfb, hybridArticle.Mlfb, graph);
        feeder.SetProperty(Constants.HybridStarterBaseUnitInitialMlfb, motorStarterBaseUnit?.Mlfb, graph);
        // The slot position is written with invariant culture so the stored number does not depend
        // on locale.
        feeder.SetProperty(Constants.HybridStarterSlot, slotOnDevice.Position.ToString(CultureInfo.InvariantCulture), graph);

        // The starter text follows the start type and falls back to the short motor starter text
        // for any other value.
        var starterType = feeder.StartType switch
        {
            StartType.Direct => m_TextProvider.GetText(nameof(CpdTextId.DirectMotorStarter)),
            StartType.Reversing => m_TextProvider.GetText(nameof(CpdTextId.ReversingMotorStarter)),
            _ => m_TextProvider.GetText(nameof(CpdTextId.MotorStarterShortName)),
        };
        var slotText = m_TextProvider.GetText(nameof(CpdTextId.Slot));
        // Display name format: station name/starter text (slot text slot name).
        var name = $"{stationDevice.GetName()}/{starterType} ({slotText} {slotOnDevice.GetName()})";
        feeder.SetProperty(Constants.HybridStarterName, name, graph);

        // set ambient temperature to panel temperature
        var panelTemperature = stationDevice.GetPropertyInfo("TemperatureMax")!.Value;
        // The cabinet air temperature comes from the station's TemperatureMax property, which the
        // null-forgiving access requires to exist.
        feeder.AirTemperatureInsideCabinet = panelTemperature;
    }

    /// <inheritdoc />
    public void RemoveHybridPropertiesFromFeeder(ICpdFeeder feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        var hybridArticleId = feeder.GetProperty(Constants.HybridStarterArticleId);

        // The article link is cleared only when the feeder holds a non-empty article Id and the
        // graph still has that article.
        if (!string.IsNullOrEmpty(hybridArticleId))
        {
            graph.GetArticle(hybridArticleId)?.RemoveProperty(Constants.LoadFeederGroupIdKey);
        }

        // The station id and slot properties on the feeder, and the station's used-by-CPD mark,
        // are left in place.
        feeder.RemoveProperty(Constants.HybridStarterArticleId, graph);
        feeder.RemoveProperty(Constants.HybridStarterInitialMlfb, graph);
        feeder.RemoveProperty(Constants.HybridStarterBaseUnitInitialMlfb, graph);
        feeder.RemoveProperty(Constants.HybridStarterName, graph);
    }

    /// <summary>
    /// Selects devices based on the configuration and requirements of the given feeder and infeed, and returns a list of filter results.
    /// </summary>
    /// <param name="feeder">The feeder used for device selection.</param>
    /// <param name="infeed">The infeed used for device selection.</param>
    /// <param name="filterLog">The filter log for device selection.</param>
    public IReadOnlyList<BaseET200SPStarterFilterResult> SelectDevices(IFeederIec feeder, IInfeedIec infeed, out DeviceFilterLog filterLog)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);

        // Only hybrid direct or reversing feeders with type 2 coordination are filtered; anything
        // else returns no results and an empty log for the ET 200SP starter product group.
        if (feeder.SwitchingTechnology != FeederSwitchingTechnology.Hybrid
            || !feeder.StartType.IsOneOf(StartType.Direct, StartType.Reversing)
            || feeder.CoordinationType != CpdCoordinationType.CoordType2)
        {
            filterLog = new(PmdProductGroup.PmdET200SPStarter);
            return [];
        }

        var IecLoad = feeder.AssociatedLoad;

        // Extract Load Current related settings
        var ratedCurrent = IecLoad.Current.GetDouble(Unit.Ampere);
        // In periodic mode the application current and on-time percentage come from the periodic
        // configuration; otherwise rated current and 100 percent are used.
        var currentInRunningApp = IecLoad.OperatingMode == MotorOperatingMode.Periodic ? IecLoad.PeriodicOperationConfiguration.ApplicationMotorCurrent : ratedCurrent;
        var onTimePercentage = IecLoad.OperatingMode == MotorOperatingMode.Periodic ? IecLoad.PeriodicOperationConfiguration.OnTimePercentage : 100.0;

        // Only the 1-pole result of CalculateIksAtInfeed is passed on; the 3-pole input below is
        // the infeed IkMax converted to kiloamperes.
        var ikMax1Pole = 0d;
        var ikMax3Pole = 0d;
        IkIec.CalculateIksAtInfeed(
                    infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt),
                    ((ICpdInfeed)infeed).IkMax.GetInt(Unit.Ampere),
                    ref ikMax1Pole,
                    ref ikMax3Pole,
                    out _,
                    out _);

        // Several inputs are fixed: three poles, IEC standard, horizontal mounting. Startup time
        // and switching cycles are read from the periodic configuration whatever the operating
        // mode.
        var inputArgs = new HybridStarterFilterInputArgs
        {
            CurrentInRunningApp = currentInRunningApp, // Current In Running App
            RmsMotorCurrent = LoadGroupHelper.GetRmsMotorCurrent(IecLoad),
            MaxThermalCurrent = LoadGroupHelper.GetMaxThermalCurrent(IecLoad), // Thermal Current Upper Limit in MicroCab Standard Calculation
            ElectricalPower = IecLoad.Power.GetDouble(Unit.Watt),
            FailSafe = feeder.HasFailSafeSupport, // Fail Safe Support
            InstallationAltitude = ((ICpdInfeed)infeed).MaximumInstallationAltitude.GetInt(Unit.Meter),
            MotorOnPerCycleInPercent = onTimePercentage,
            OperatingMode = IecLoad.OperatingMode,
            MotorStartingFactor = LoadGroupHelper.GetStartingCurrentFactor(IecLoad),
            MotorStartupTime = IecLoad.PeriodicOperationConfiguration.StartupTime,
            RatedCurrent = ratedCurrent,
            Poles = Poles.Three,
            Ikmax3Pole = ((ICpdInfeed)infeed).IkMax.GetDouble(Unit.KiloAmpere),
            Ikmax1Pole = ikMax1Pole,
            Standard = NetStandard.IEC,
            StartType = feeder.StartType,
            SwitchCyclesPerHour = IecLoad.PeriodicOperationConfiguration.SwitchingCyclesPerHour,
            TemperatureInsidePanel = ((ICpdFeeder)feeder).AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade),
            TrippingClass = feeder.OverloadClass,
            Voltage = new IecNetVoltage(infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt)),
            CableLength = IecLoad.GetCompleteCableLength().GetInt(Unit.Meter),
            MountingPosition = MountingPosition.Horizontal,
        };

        // Filtering uses the backend services and current culture; results of other types are
        // dropped by OfType.
        var devicesWithLogs = new IecET200SPStarterFilter { Services = m_Services.Backend }
                              .SelectDevice(inputArgs, m_Services.Backend.CultureProvider.GetCurrentCulture(), out filterLog);

        return devicesWithLogs.OfType<BaseET200SPStarterFilterResult>().ToList();
    }

    /// <inheritdoc />
    public IEnumerable<IReadOnlyDevice> GetEt200SpDevicesUsedByCpd(IEnumerable<IProjectTreeItem> items)
    {
        // Combines directly selected devices with ET 200SP devices nested in selected groups and
        // keeps those whose used-by-CPD property is the true string; no Distinct is applied, so a
        // device reached both ways appears twice.
        return items.OfType<IProjectTreeDevice>()
                    .Select(d => d.Device)
                    .Concat(items.OfType<IProjectTreeGroup>()
                                 .Select(d => d.Group)
                                 .SelectMany(group => group.GetAllNestedDevices(Constants.ET200SPDeviceTypeId)))
                    .Where(item => item.GetProperty(Constants.UsedByCpdKey).IsTrueString());
    }

    /// <inheritdoc />
    public IEnumerable<IReadOnlyDevice> GetEt200SpDevicesUsedByCpd(IReadOnlyGroup group)
    {
        // Same used-by-CPD test, applied to every ET 200SP device nested under the group.
        return group.GetAllNestedDevices(Constants.ET200SPDeviceTypeId)
                    .Where(item => item.GetProperty(Constants.UsedByCpdKey).IsTrueString());
    }

    /// <inheritdoc />
    public IReadOnlyExtensibleGroup CreateLoadgroupGroup(IReadOnlyGroup infeedGroup, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        var infeed = graph.GetWriter(infeedGroup);
        var groupName = m_Services.Backend.NameService.CreateName(infeed, "ET200Selection_LoadGroup");
        // Names come from the name service with the given base texts; the result is a load group
        // under the infeed holding one child of the load group CB configuration type.
        var loadGroup = infeed.CreateGroup(groupName, CpdGroupTypes.LoadGroup);

        var loadGroupWriter = graph.GetWriter(loadGroup);
        var createdGroupName = m_Services.Backend.NameService.CreateName(loadGroupWriter, "LoadGroupCb");
        loadGroupWriter.CreateGroup(createdGroupName, CpdGroupTypes.LoadGroupCbConfig);

        // Returns the load group itself, not its configuration child.
        return loadGroup;
    }

    /// <inheritdoc />
    public IEnumerable<ICpdFeeder> GetFeedersFromStation(string stationId)
    {
        // Get all feeders with this station ID
        return m_MainCircuitEnvironments.GetFeeders(m_Services.Backend.Graph)
                                        .Where(f => f.SwitchingTechnology == FeederSwitchingTechnology.Hybrid && f.GetProperty(Constants.ET200SPStationIdKey) == stationId);
    }
}
