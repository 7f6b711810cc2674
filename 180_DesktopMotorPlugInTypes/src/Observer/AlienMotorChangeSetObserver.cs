/*
 * Maps changes on alien motor devices to notification ids. CheckGraphChanges matches a fixed list
 * of motor property names against the change set's device changes for the alien motor device type.
 * It hands any hits, with ids 31000 and 31010, to AddNotifications from ChangeSetObserver.
 * CheckStorageChanges checks two groups of storage keys and can yield ids 31001 and 31010. Both
 * entry points start from an empty set on each call, and the device type id field is the only
 * state they share.
 */
using Desktop.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Desktop.Common.Infrastructure.Commons;

namespace Desktop.Motor.PlugIn.Types.Observer;

/// <inheritdoc cref="IAlienMotorChangeSetObserver" />
internal class AlienMotorChangeSetObserver : ChangeSetObserver, IAlienMotorChangeSetObserver
{
    #region Public Members

    /// <inheritdoc />
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        // A new set is made for each call, so results from an earlier change set never carry over.
        // It is filled through the ref parameter and returned as a read-only set.
        var notifications = new HashSet<OccurredNotifications>();
        AddAxesWithMotorDataChanges(changeSet, ref notifications);
        return notifications;
    }

    /// <inheritdoc />
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        var occurredNotifications = new HashSet<OccurredNotifications>();

        // Only the "AlienValMotor_VS" key counts in this first check, and a change to it is paired
        // with id 31001.
        var applicationModeStorageHashSet = new HashSet<string> { "AlienValMotor_VS" };
        var applicationModeNotificationSet = new HashSet<int> { 31001 };

        // DoChangesContainRelevantChanges narrows the given storage changes to those touching the
        // listed keys. Its result and the id set go to AddNotifications. HandleValidationChanges
        // below reuses the same key for a second id.
        var changedApplicationModeValues = StorageChangeHelper.DoChangesContainRelevantChanges(changes, applicationModeStorageHashSet);
        AddNotifications(occurredNotifications, changedApplicationModeValues, applicationModeNotificationSet);
        HandleValidationChanges(changes, occurredNotifications);

        return occurredNotifications;
    }

    #endregion

    #region Private Members

    /// <summary>
    /// The device type id is kept as a string because the graph helper takes device types in that
    /// form. The field initializer sets it once per instance, before any method runs.
    /// </summary>
    private readonly string _alienMotorDeviceTypeId = AlienMotorDeviceType.SizerDeviceTypeId.ToString();

    /// <summary>
    /// Rotary and linear motor data share one name set, so a change to any single name is paired
    /// with both 31000 and 31010. Adding a name to this list is enough for its changes to raise
    /// both ids.
    /// </summary>
    private void AddAxesWithMotorDataChanges(GraphChangeSet changeSet, ref HashSet<OccurredNotifications> changeNotifications)
    {
        var motorChangeProperties = new HashSet<string>
                                    {
                                        "MotorTechnology",
                                        "OutputPulseFrequencyIsSelected",
                                        "PowerConnIsSelected",
                                        "SignalConnIsSelected",
                                        "SpeedLimitMaxInducedVoltageIsSelected",
                                        "RequiredMaximumSpeed",
                                        "RequiredMaximumVelocity",
                                        "RequiredBaseLoadWorkLoadFactor",
                                        "RequiredOverloadWorkLoadFactor",
                                        "MotorOrderNumber",
                                        "MotorShortName",
                                        "IsSiemens",
                                        "Manufacturer",
                                        //rotary data
                                        "RatedPower",
                                        "RatedTorque",
                                        "RatedForce",
                                        "MaxTorque",
                                        "MaxForce",
                                        "StaticTorque",
                                        "StaticForce",
                                        "RatedSpeed",
                                        "VelocityAtRatedForce",
                                        "MaxSpeed",
                                        "VelocityAtMaxForce",
                                        "MaxVelocity",
                                        "RatedCurrent",
                                        "MaxCurrent",
                                        "StallCurrent",
                                        "Efficiency",
                                        "PoleCount",
                                        "PolePitch",
                                        "RatedFrequency",
                                        "StrandResistanceCold",
                                        //Linear data
                                        "VoltageConstantAtColdMotorRotary",
                                        "VoltageConstantAtColdMotorLinear",
                                        "MinPulseFrequency",
                                        "PowerCableVariant",
                                        "PowerCableConnector",
                                        "PowerCableCrossSection",
                                        "SignalType",
                                        "SignalConnector",
                                        "UsableAsSingleSafetyEncoder",
                                        "UsableForDualEncoderSafety",
                                    };

        var notifications = new HashSet<int>
                            {
                                // application mode change
                                31000, // rotary
                                31010 // linear
                            };
        HandleChanges(changeSet, motorChangeProperties, notifications, ref changeNotifications);
    }

    /// <summary>
    /// Collects the strings that the graph helper returns for the alien motor device type and the
    /// given property names from the change set's device changes. It then hands them, together with
    /// the ids, to AddNotifications. With only one device type, the union just copies the helper's
    /// result into a set.
    /// </summary>
    private void HandleChanges(GraphChangeSet changeSet, HashSet<string> propertyNames, HashSet<int> notifications,
                               ref HashSet<OccurredNotifications> changeNotifications)
    {
        var notificationsToAdd = new HashSet<string>();

        // Combine all Device Type Ids in one set and add notifications
        notificationsToAdd.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_alienMotorDeviceTypeId, propertyNames, changeSet.DeviceChanges));
        AddNotifications(changeNotifications, notificationsToAdd, notifications);
    }

    // validation status changes of the axis and the motor dimensioning status value
    private static void HandleValidationChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
        // A change to either the validation key or the dimensioning status key is paired with
        // 31010. An "AlienValMotor_VS" change therefore raises 31010 here as well as 31001 in
        // CheckStorageChanges.
        var applicationModeStorageHashSet = new HashSet<string> { "AlienValMotor_VS", "AlienMotorDimensioningStatus" };
        var applicationModeNotificationSet = new HashSet<int> { 31010 };
        var changedValidationStatus = StorageChangeHelper.DoChangesContainRelevantChanges(changes, applicationModeStorageHashSet);
        AddNotifications(notifications, changedValidationStatus, applicationModeNotificationSet);
    }

    #endregion
}
