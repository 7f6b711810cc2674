/*
 * Turns graph and storage changes on rotary motor and drive system devices into notification ids.
 * CheckGraphChanges runs nine handlers in a row, each writing into one result set shared through a
 * ref parameter. Each handler pairs a fixed set of property names, or article changes, with the
 * ids to raise. Most handlers go through HandleChanges, which asks GraphChangeSetHelper about both
 * device type ids and passes the union to AddNotifications from ChangeSetObserver.
 * CheckStorageChanges checks only the two validation storage keys and can yield id 30008.
 */
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Desktop.Common.Infrastructure.Commons;

namespace Desktop.Motor.PlugIn.Types.Observer;

/// <inheritdoc cref="IMotorChangeSetObserver" />
internal class MotorChangeSetObserver : ChangeSetObserver, IMotorChangeSetObserver
{
    #region Public Members

    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        // One set is passed by ref to all nine handlers, so each handler adds to what the earlier
        // ones found rather than replacing it.
        var notifications = new HashSet<OccurredNotifications>();
        HandleSelectedBaseTypeChanges(changeSet, ref notifications);
        HandleArticleChanges(changeSet, ref notifications);
        HandleNameChanges(changeSet, ref notifications);
        HandleDriveSystemBrakingResistorChanges(changeSet, ref notifications);
        HandleFilterSettingsChanges(changeSet, ref notifications);
        HandleDimensioningSpecificationsChanges(changeSet, ref notifications);
        HandleBaseTypeListSortingCriteriaChanges(changeSet, ref notifications);
        HandleLoadFactorsForSimpleSelectionChanges(changeSet, ref notifications);
        HandleOptimalGearRatioOnlyChanges(changeSet, ref notifications);
        return notifications;
    }

    /// <summary>
    /// Pairs 30000 and 30009 with changes to the base type order number, its two data ids or the
    /// motor connection, on either a motor or a drive system.
    /// </summary>
    private void HandleSelectedBaseTypeChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        var motorChangeProperties = new HashSet<string>
                                    {
                                        "OrdNmb_Basetype", // Both Motor and DriveSystem.
                                        "DataIdOrderNumberBaseType", // Both Motor and DriveSystem.
                                        "DataIdShortOptionsBaseType", // Both Motor and DriveSystem.
                                        "MotorConnection",
                                    };

        var notifications = new HashSet<int>
                            {
                                30000, // BaseTypeSelected
                                30009 // PowerSupplyConfigurationSelected (set in CpmFromMotor already)
                            };
        // HandleChanges queries both device types with these names and adds both ids.
        HandleChanges(changeSet, motorChangeProperties, notifications, ref changeNotifications);

        // Repeats the same two helper queries and passes id 30000 alone through the overload of
        // AddNotifications that takes a single id.
        var notificationsToAdd = new HashSet<string>();
        notificationsToAdd.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_motorDeviceTypeId, motorChangeProperties, changeSet.DeviceChanges));
        notificationsToAdd.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_driveSystemDeviceTypeId, motorChangeProperties, changeSet.DeviceChanges));
        AddNotifications(changeNotifications, notificationsToAdd, 30000);
    }

    /// <summary>
    /// This handler works from article changes rather than property changes. It gathers the helper
    /// results for articles changed at either device type and for articles created or removed in
    /// containers under them.
    /// </summary>
    private void HandleArticleChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        var notificationsToAdd = new HashSet<string>();
        notificationsToAdd.UnionWith(GraphChangeSetHelper.WereArticlesChangedAtDevice(_motorDeviceTypeId, changeSet.ArticleChanges));
        notificationsToAdd.UnionWith(GraphChangeSetHelper.WereArticlesChangedAtDevice(_driveSystemDeviceTypeId, changeSet.ArticleChanges));
        notificationsToAdd.UnionWith(GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(_motorDeviceTypeId, changeSet));
        notificationsToAdd.UnionWith(GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(_driveSystemDeviceTypeId, changeSet));
        // Article changes are paired with 30004, 30009 and 30011. This covers both in-place
        // changes and articles created or removed in a container.
        var notifications = new HashSet<int>
                            {
                                30004, // Device altered => Calc networks
                                30009, // PowerSupplyConfigurationSelected => PollingNothing and maybe sometime no longer in analysis too.
                                30011
                            };
        AddNotifications(changeNotifications, notificationsToAdd, notifications);
    }

    /// <summary>
    /// Detect changes at properties <see cref="RotaryMotorProp.Name"/> of a <see cref="IGraphNode"/>.
    /// </summary>
    /// <param name="changeSet">The change set.</param>
    /// <param name="changeNotifications">List of occurred notifications.</param>
    private void HandleNameChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        // Only the plain "Name" property is watched, for both device types. It raises 30011, which
        // article changes also raise.
        var motorChangeProperties = new HashSet<string>
                                    {
                                        "Name", // Both Motor and DriveSystem (used for naming the drive system)
                                    };

        var notifications = new HashSet<int>
                            {
                                30011
                            };
        HandleChanges(changeSet, motorChangeProperties, notifications, ref changeNotifications);
    }

    private void HandleDriveSystemBrakingResistorChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        // A change to the custom braking resistor solution raises 30004 and 30009, the same ids
        // article changes raise apart from 30011.
        var motorChangeProperties = new HashSet<string>
                                    {
                                        "DriveSystemBrakingResistorCustomSolution",
                                    };

        var notifications = new HashSet<int>
                            {
                                30004, // Device altered => Calc networks
                                30009 // PowerSupplyConfigurationSelected => PollingNothing and maybe sometime no longer in analysis too.
                            };
        HandleChanges(changeSet, motorChangeProperties, notifications, ref changeNotifications);
    }

    private void HandleFilterSettingsChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        // A change to any of the three filter criteria id properties raises 30001 alone.
        var filterSettings = new HashSet<string>
                             {
                                 "SelectFilterCriteriaId",
                                 "RangeFilterCriteriaId",
                                 "PureTextFilterCriteriaId",
                             };

        var notifications = new HashSet<int>
                            {
                                30001,
                            };
        HandleChanges(changeSet, filterSettings, notifications, ref changeNotifications);
    }

    private void HandleDimensioningSpecificationsChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        // Dimensioning inputs, including the crane and hoist settings and the linear-only ones,
        // all map to 30002 and 30009. Adding a property name here is enough for its changes to
        // raise both ids.
        var scriptInputProperties = new HashSet<string>
                                    {
                                        "TemperatureClass",
                                        "DaisyChainSupply",
                                        "PulseFrequency",
                                        "InverterMounting",
                                        "SpeedRange",
                                        "BrakeRequiredFlag",
                                        "DynamicBrakeCheck",
                                        "CoolingMethods",
                                        "RequiredMountingPosition",
                                        "RequiredOutputSide",
                                        "RequiredGearboxType",
                                        "RequiredMonorail",
                                        "DailyOperatingTime",
                                        "RequiredOperatingFrequencyOverride",
                                        "ReluctanceOptimizedFor",
                                        "RequiredEnergyEfficiency",
                                        "WindingsSelection", // For the linear motor technology synchronous server
                                        "PoleSpeedFrequencySelection",
                                        "RequiredServiceFactorOverride",
                                        //Crane & Hoist switches & sliders
                                        "MotorSolution",
                                        "InertiaClasses",
                                        "RatedSpeeds",
                                        "RequiredOperatingFrequency",
                                        "RequiredServiceFactor",
                                        "InertiaRatioLimit",
                                        "GearLubricant",
                                        "GearBoxRating",
                                        //hiden property for linear driven system 
                                        "MaxTraversingDistance",
                                        "CoolingMethodLinear",
                                        "PrecisionCoolerNeeded", // Linear pro_31505
                                        "SecondarySectionConfiguration", // Linear 1st assumption pro_30492
                                        "HeatSinkProfilesNeeded", // Linear pro_30506
                                        "AirGap", // Linear
                                        "AssumedMotorCableLength", // Linear
                                    };

        var notifications = new HashSet<int>
                            {
                                30002,
                                30009 // PowerSupplyConfigurationSelected => PollingNothing and maybe sometime no longer in analysis too.
                            };
        HandleChanges(changeSet, scriptInputProperties, notifications, ref changeNotifications);
    }

    private void HandleBaseTypeListSortingCriteriaChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        // A change to the sorting criteria of the base type list raises 30003 alone.
        var baseTypeListSortingCriteriaChangeProperties = new HashSet<string>
                                    {
                                        "BaseTypeListSortingCriteria",
                                    };

        var notifications = new HashSet<int>
                            {
                                30003
                            };
        HandleChanges(changeSet, baseTypeListSortingCriteriaChangeProperties, notifications, ref changeNotifications);
    }

    private void HandleLoadFactorsForSimpleSelectionChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        // The four simple selection load factors and the overload-changeable flag raise 30005 and
        // 30009.
        var loadFactorsChangeProperties = new HashSet<string>
                                          {
                                              //load factor changes
                                              "SimpleSelection_BaseloadSpeedFactor",
                                              "SimpleSelection_BaseloadTorqueFactor",
                                              "SimpleSelection_OverloadSpeedFactor",
                                              "SimpleSelection_OverloadTorqueFactor",
                                              "SimpleSelection_OverloadChangeable",
                                          };

        var notifications = new HashSet<int>
                            {
                                30005,
                                30009 // PowerSupplyConfigurationSelected => PollingNothing and maybe sometime no longer in analysis too.
                            };
        HandleChanges(changeSet, loadFactorsChangeProperties, notifications, ref changeNotifications);
    }

    private void HandleOptimalGearRatioOnlyChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        // Raises 30006 when OptimalGearRatioOnly changes. The motor device type is queried too,
        // because HandleChanges always checks both types.
        var motorChangeProperties = new HashSet<string>
                                    {
                                        "OptimalGearRatioOnly", // Drive system only
                                    };

        var notifications = new HashSet<int>
                            {
                                30006, // "GearSyncSpeedSlidersFeatureChanged",
                            };
        HandleChanges(changeSet, motorChangeProperties, notifications, ref changeNotifications);
    }

    /// <summary>
    /// The property-based handlers share this method. It queries the given names for the motor type
    /// and then the drive system type. It merges the returned strings, so a string returned for
    /// both types appears once, and hands them with the ids to AddNotifications.
    /// </summary>
    private void HandleChanges(GraphChangeSet changeSet, HashSet<string> propertyNames, HashSet<int> notifications,
                               ref HashSet<OccurredNotifications> changeNotifications)
    {
        var notificationsToAdd = new HashSet<string>();

        // Combine all Device Type Ids in one set and add notifications
        notificationsToAdd.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_motorDeviceTypeId, propertyNames, changeSet.DeviceChanges));
        notificationsToAdd.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_driveSystemDeviceTypeId, propertyNames, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, notificationsToAdd, notifications);
    }

    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        var occurredNotifications = new HashSet<OccurredNotifications>();

        // Only the motor and drive system validation keys are checked here; a change to either is
        // paired with 30008.
        var applicationModeStorageHashSet = new HashSet<string> { "ValMotor_VS", "ValDriveSystem_VS" };
        var applicationModeNotificationSet = new HashSet<int> { 30008 };

        // The storage helper filters the given changes down to those touching the two keys before
        // they reach AddNotifications.
        var changedApplicationModeValues = StorageChangeHelper.DoChangesContainRelevantChanges(changes, applicationModeStorageHashSet);
        AddNotifications(occurredNotifications, changedApplicationModeValues, applicationModeNotificationSet);

        return occurredNotifications;
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Device type ids are kept as strings because the graph helper takes them in that form. The
    /// field initializers set them once per instance, before any method uses them.
    /// </summary>
    private readonly string _motorDeviceTypeId = RotaryMotorDeviceType.SizerDeviceTypeId.ToString();
    private readonly string _driveSystemDeviceTypeId = DriveSystemDeviceType.SizerDeviceTypeId.ToString();

    #endregion
}
