/*
 * Brings the graph from 2024.12 to 2025.02. DoMigration first merges motion-control networks whose
 * first connected device is the same. It then rewrites the serialized motion profiles into the
 * current profile type, with new polar fields. Next it maps the inverter mounting of each drive
 * system onto the FcMounting property of its axis. Last, it writes a supply voltage level on every
 * axis. DoFinalizeMigration removes the legacy gearbox strings from motor and drive-system
 * devices.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration;

using MotionProfile = Desktop.Common.Infrastructure.ProjectMigration.V2024_12VersionObjects.MotionProfile;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2024_12VersionObjects;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.PlugIn;
using Shared.Motor.DomainModel.Enums;

/// <summary>
/// Behandelt alle Datenmigrationen für den Schritt von Version 2024.12 zu 2025.02.
/// </summary>
public sealed class MigratorFromVersion2024_12_ToVersion2025_02 : IMigrationStep
{
    /// <summary>
    /// The first three names are only deleted, in DoFinalizeMigration. The voltage-level name is
    /// written on every axis by AddAxisPropertySupplySystemVoltageLevel.
    /// </summary>
    private const string Legacy_DataIdGearboxAdapter = "DataId_GearboxAdapter";
    private const string Legacy_DataIdGearbox = "DataId_Gearbox";
    private const string Legacy_OrderNumberGearboxRaw = "OrdNmb_Gearbox_Raw";
    private const string Legacy_SupplySystemVoltageLevel = "SupplySystemVoltageLevel";
    
    /// <summary>
    /// Führt die Datenmigration für das Update im Graphen aus.
    /// </summary>
    /// <param name="graph">Der Graph.</param>
    public void DoMigration(IGraph graph)
    {
        Precondition.IsNotNull(graph, nameof(graph));
        MergeDuplicateMotionControlNetworks(graph);
        MigrateRotaryTablePolarCoordinates(graph);
        UpdatePortfolioSelection(graph);
        AddAxisPropertySupplySystemVoltageLevel(graph);
    }

    private void UpdatePortfolioSelection(IGraph graph)
    {
        // ToArray loops over a snapshot of the axis groups taken before any StoreEnum call.
        foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToArray())
        {
            var portfolioMountingType = axis.RestoreEnum<V2021_12VersionObjects.PortfolioFcMounting>("FcMounting");

            // Unmatched or missing inverter mountings, as well as Unknown, end up as
            // Undefined.
            PortfolioFcMounting newPortfolioFcMounting = PortfolioFcMounting.Undefined;
            // The drive system is found by comparing DeviceTypeId with the Guids4Plugin id string.
            // If an axis has no drive system, its FcMounting is not touched, because the store is
            // inside this branch.
            IDevice driveSystem = axis.GetDevices().FirstOrDefault(d => d.DeviceType.DeviceTypeId == Guids4Plugin.DriveSystemDeviceTypeId.ToString())!;
            if (driveSystem != null)
            {
                var mounting = driveSystem.RestoreEnum<InverterMounting>("InverterMounting");

                if (mounting.HasValue)
                {
                    switch (mounting.Value)
                    {
                        case InverterMounting.Unknown:
                            newPortfolioFcMounting = PortfolioFcMounting.Undefined;
                            break;
                        case InverterMounting.ControlCabinet: // cabinet
                            newPortfolioFcMounting = PortfolioFcMounting.FcMounting_CabinetMounting;
                            break;
                        case InverterMounting.HybridInverter: // extended enclosure
                            newPortfolioFcMounting = PortfolioFcMounting.FcMounting_ExtendedEnclosure;
                            break;
                    }
                }

                // This is written whenever a drive system exists, even when the result is
                // Undefined. It replaces any earlier FcMounting value on the axis.
                axis.StoreEnum("FcMounting", newPortfolioFcMounting);
            }
        }
    }

    /// <summary>
    /// Finalisiert die Datenmigration für das Update im Graphen aus.
    /// </summary>
    /// <param name="graph">Der Graph.</param>
    public void DoFinalizeMigration(IGraph graph)
    {
        CleanUpGearboxAdapterDataId(graph);
    }

    private void MigrateRotaryTablePolarCoordinates(IGraph graph)
    {
        // Every motion-profile device in the whole graph is processed, not only those reached
        // through axes.
        foreach (IDevice motionProfilDevice in graph.GetDevices()
                     .Where(x => x.DeviceType.Equals(MotionProfileDeviceType.GetInstance())))
        {
            // Missing or empty profile text is skipped. The text is read with the 2024.12
            // MotionProfile shape, and a null result is also skipped.
            string profileStr2024 = motionProfilDevice.GetProperty("MotionProfile");
            if (!string.IsNullOrEmpty(profileStr2024))
            {
                MotionProfile profile2024 = SerializationHelperCommons.DeserializeData<MotionProfile>(profileStr2024)!;

                if (profile2024 != null)
                {
                    List<Shared.Load.DomainModel.MotionProfile.MotionProfileMovement> movements = new List<Shared.Load.DomainModel.MotionProfile.MotionProfileMovement>();

                    // Each movement is copied field by field into the current movement type, in
                    // the same order. Only PolarDistance and PolarAngle are new, and they start as
                    // NaN with the flags given here.
                    foreach (MotionProfileMovement movement in profile2024.Movements)
                    {
                        movements.Add(
                            new Shared.Load.DomainModel.MotionProfile.MotionProfileMovement
                            {
                                Key = movement.Key,
                                Index = movement.Index,
                                Name = movement.Name,
                                IsBackWard = movement.IsBackWard,
                                Stepwise = movement.Stepwise,
                                Triangle = movement.Triangle,
                                Trapezoid = movement.Trapezoid,
                                SumOfPins = movement.SumOfPins,
                                RoundingType = movement.RoundingType,
                                Distance = movement.Distance,
                                Duration = movement.Duration,
                                MaxVelocity = movement.MaxVelocity,
                                Acceleration = movement.Acceleration,
                                Deceleration = movement.Deceleration,
                                PauseTime = movement.PauseTime,
                                Position = movement.Position,
                                PauseType = movement.PauseType,
                                Jerk = movement.Jerk,
                                RoundingTime = movement.RoundingTime,
                                AdditionalForce = movement.AdditionalForce,
                                AdditionalAngle = movement.AdditionalAngle,
                                AdditionalInertia = movement.AdditionalInertia,
                                AdditionalMass = movement.AdditionalMass,
                                AdditionalTorque = movement.AdditionalTorque,
                                CumulatedTime = movement.CumulatedTime,
                                AccelerationTime = movement.AccelerationTime,
                                ConstantTime = movement.ConstantTime,
                                DecelerationTime = movement.DecelerationTime,
                                IsMotionDirectionValid = movement.IsMotionDirectionValid,
                                IsProfileSelectorValid = movement.IsProfileSelectorValid,
                                RecalculationNeedsInCaseOfJerk = movement.RecalculationNeedsInCaseOfJerk,
                                IsValid = movement.IsValid,
                                ResultingAngle = movement.ResultingAngle,
                                PolarDistance = new PinableDouble(double.NaN, true, false),
                                PolarAngle = new PinableDouble(double.NaN, true, false)
                            }
                        );
                    }

                    // The profile-level flags and ModelType are copied over. The stored text is
                    // replaced only when serialization gives a non-empty string; otherwise the old
                    // 2024.12 text stays in place.
                    string updated = SerializationHelperCommons.SerializeData(
                        new Shared.Load.DomainModel.MotionProfile.MotionProfile
                        {
                            Movements = movements,
                            IsDecelerationVisible = profile2024.IsDecelerationVisible,
                            IsValid = profile2024.IsValid,
                            IsValidated = profile2024.IsValidated,
                            ModelType = profile2024.ModelType
                        }
                    )!;

                    if (!string.IsNullOrEmpty(updated))
                    {
                        motionProfilDevice.SetProperty("MotionProfile", updated);
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is called only from DoFinalizeMigration. It deletes the three legacy gearbox strings
    /// from every rotary motor and drive-system device in the graph.
    /// </summary>
    private static void CleanUpGearboxAdapterDataId(IGraph graph)
    {
        DeviceType motorDeviceType = RotaryMotorDeviceType.GetInstance();
        DeviceType driveSystemDeviceType = DriveSystemDeviceType.GetInstance();

        var devices = graph.GetDevices().Where(device => 
            device.DeviceType.Equals(motorDeviceType) || device.DeviceType.Equals(driveSystemDeviceType)
        );
        
        foreach (var device in devices)
        {
            device.DeleteString(Legacy_DataIdGearbox);
            device.DeleteString(Legacy_DataIdGearboxAdapter);
            device.DeleteString(Legacy_OrderNumberGearboxRaw);
        }
    }

    /// <summary>
    /// Networks are grouped by the Id of their first connected device. For example, if A, B and C
    /// all start with device D1, A is kept, B and C are merged into it and added to
    /// alreadyMergedNetworks, so they are skipped when the loop reaches them. Networks with no
    /// connected devices are ignored. The list is a snapshot, so removing networks from the graph
    /// does not change the loop.
    /// </summary>
    private void MergeDuplicateMotionControlNetworks(IGraph graph)
    {
        List<INetwork> allMotionControlNetworks = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType).ToList();
        List<INetwork> alreadyMergedNetworks = new List<INetwork>();

        foreach (var network in allMotionControlNetworks)
        {
            if (alreadyMergedNetworks.Contains(network)) continue;

            var connectedDevices = network.GetConnectedDevices().ToList();
            if (!connectedDevices.Any()) continue;

            var assignedMotionControlId = connectedDevices[0].Id;
            var duplicateNetworks = allMotionControlNetworks.Where(x => !x.Equals(network) 
                && x.GetConnectedDevices().FirstOrDefault()?.Id == assignedMotionControlId).ToList();

            MergeNetworks(graph, network, duplicateNetworks);
            alreadyMergedNetworks.AddRange(duplicateNetworks);
        }
    }

    /// <summary>
    /// For each duplicate, every connected axis group is moved to the surviving network with the
    /// default ConnectionType. The duplicate network is then removed from the graph.
    /// </summary>
    private void MergeNetworks(IGraph graph, INetwork network, List<INetwork> duplicateNetworks)
    {
        foreach (var duplicateNetwork in duplicateNetworks)
        {
            foreach (var connectedAxis in duplicateNetwork.GetConnectedExtensibleGroups())
            {
                duplicateNetwork.Disconnect(connectedAxis);
                network.Connect(connectedAxis, default(ConnectionType));
            }

            graph.Remove(duplicateNetwork);
        }
    }

    /// <summary>
    /// Every axis gets LowVoltage, which replaces any value already stored under this name.
    /// </summary>
    private static void AddAxisPropertySupplySystemVoltageLevel(IGraph graph)
    {
        foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
        {
            axis.StoreEnum(Legacy_SupplySystemVoltageLevel, SupplySystemVoltageLevel.LowVoltage);
        }
    }
}
