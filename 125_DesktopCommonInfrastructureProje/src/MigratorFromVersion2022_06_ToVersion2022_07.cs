/*
 * Upgrades the stored data of a project graph in two passes. DoMigration rewrites the serialized
 * profile of each motion profile device so every movement carries a single AdditionalForce, and
 * re-saves the profile's table units with its model type. It also marks DriveCliq connection
 * containers on control units as not generated, and resets the extension cable and mounting
 * settings on axis group signal connections. DoFinalizeMigration then removes the
 * AdditionalForceByMotor option and carries its checked state over to AdditionalForce. The
 * finalize pass has to follow DoMigration, because DoMigration reads that option to decide whether
 * the motor share of the force is added.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Load.DomainModel.MotionProfile;
using DomLoad = Shared.Load;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2022_06_ToVersion2022_07 : IMigrationStep
    {
        /// <summary>
        /// Property keys written to the SignalConnection container of each axis group in
        /// UpdateExtensionAttributesInSignalConnections.
        /// </summary>
        private const string PropNameExtensionCablesCount = "ExtensionCablesCount";
        private const string PropNameAddExtensionCables = "AddExtensionCables";
        private const string PropNameAddMountingComponents = "AddMountingComponents";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, "graph");
            UpdateMotionProfile(graph);
            UpdateExtensionAttributesInSignalConnections(graph);
            UpdateDqConnections(graph);
        }

        private void UpdateDqConnections(IGraph graph)
        {
            // Only containers owned by control unit devices are considered, so DriveCliqConnection
            // containers elsewhere keep their IsGenerated value.
            var controlUnits = graph.GetDevices().Where(x => x.DeviceType.Equals(ControlUnitDeviceType.GetInstance()));
            var containers = controlUnits.SelectMany(x => x.GetContainers());

            foreach (var container in containers)
            {
                if (container.ContainerType != "DriveCliqConnection")
                    continue;

                // Every matching container gets IsGenerated false, whatever it held before.
                container.StoreBool("IsGenerated", false);
            }
        }

        /// <summary>
        /// Resets the cable and mounting options on each axis group, touching only its first
        /// container of type SignalConnection.
        /// </summary>
        private static void UpdateExtensionAttributesInSignalConnections(IGraph graph)
        {
            var allAxisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());
            foreach (var axisGroup in allAxisGroups)
            {
                // only update configured axis
                var signalConnectionContainer = axisGroup.GetContainers().FirstOrDefault(x => x.ContainerType == "SignalConnection");
                if (signalConnectionContainer is not null)
                {
                    // Both flags are turned off and the cable count is set to zero, overwriting
                    // any stored values.
                    signalConnectionContainer.StoreBool(PropNameAddExtensionCables, false);
                    signalConnectionContainer.StoreBool(PropNameAddMountingComponents, false);
                    signalConnectionContainer.StoreInt(PropNameExtensionCablesCount, 0);
                }
            }
        }

        /// <summary>
        /// For each motion profile device, reads the 2022_06 profile and rebuilds it in the 2022_07
        /// form, merging the AdditionalForce and AdditionalForceByMotor of each movement into one
        /// AdditionalForce value.
        /// </summary>
        private void UpdateMotionProfile(IGraph graph)
        {
            var devices = graph.GetDevices().Where(x => x.DeviceType.Equals(MotionProfileDeviceType.GetInstance()));
            foreach (var device in devices)
            {
                var motionProfileData = device.GetProperty("MotionProfile");
                var motionProfileUnitsData = device.GetProperty("MotionProfileUnits");

                // Devices with no stored profile are skipped, and so are profiles that deserialize
                // to null; their units are then not migrated either.
                if (string.IsNullOrEmpty(motionProfileData))
                    continue;

                var motionProfile = SerializationHelperCommons.DeserializeData<V2022_06VersionObjects.MotionProfile>(motionProfileData);
                if (motionProfile == null)
                    continue;

                // Units are migrated before the options check, so they are rewritten even when the
                // device has no additional options and its profile stays unchanged.
                UpdateMotionProfileUnits(device, motionProfileUnitsData, motionProfile.ModelType);
                // Without stored additional options the profile itself is not rewritten.
                var additionalOptionsString = device.RestoreString("MotionProfileAdditionalOptions");
                if (additionalOptionsString is null)
                    continue;
                
                List<AdditionalOption>? additionalOptions;
                // In this pass the options string is read as an XML-serialized list; a result that
                // is not a List<AdditionalOption> gives null, and the flag below then becomes
                // false.
                XmlSerializer additionalOptionsSerializer = new XmlSerializer(typeof(List<AdditionalOption>));
                using (StringReader reader = new StringReader(additionalOptionsString))
                {
                    additionalOptions = additionalOptionsSerializer.Deserialize(reader) as List<AdditionalOption>;
                }

                // True only if an option with Id AdditionalForceByMotor exists and is checked.
                bool isAdditionalForceByMotor = additionalOptions?.FirstOrDefault(x => x.Id == "AdditionalForceByMotor")?.Checked ?? false;

                List<V2022_07VersionObjects.MotionProfileMovement> updatedMovements = new List<V2022_07VersionObjects.MotionProfileMovement>();
                
                foreach (var movement in motionProfile.Movements)
                {
                    // NaN marks an unset value. With force 10 and by-motor 5 and the option
                    // checked, the result is 15; with the option unchecked it is 10. With force
                    // NaN and by-motor 5 checked it is 5, and if both are NaN the result stays
                    // NaN.
                    double newValue = double.NaN; 
                    if(!double.IsNaN(movement.AdditionalForce.Value))
                    {
                        newValue = movement.AdditionalForce.Value;
                    }
                    // The motor share counts only while the option is checked and its value is
                    // set; NaN plus a number stays NaN, which is why an unset sum is assigned
                    // rather than added to.
                    if(isAdditionalForceByMotor && !double.IsNaN(movement.AdditionalForceByMotor.Value))
                    {
                        if (double.IsNaN(newValue))
                        {
                            newValue = movement.AdditionalForceByMotor.Value;
                        }
                        else
                        {
                            newValue += movement.AdditionalForceByMotor.Value;
                        }
                    }

                    var force = movement.AdditionalForce;
                    var forceByMotor = movement.AdditionalForceByMotor;

                    // Each flag of the merged value is true if it was true on either source value;
                    // for example, an editable force and a non-editable by-motor value give an
                    // editable result.
                    PinableDouble newValuePD = new(newValue,
                        force.IsEditable || forceByMotor.IsEditable,
                        force.IsPinVisible || forceByMotor.IsPinVisible,
                        force.IsValid || forceByMotor.IsValid,
                        force.IsEdited || forceByMotor.IsEdited);

                    // All other movement fields are copied unchanged; ResultingAngle is always set
                    // to 0.
                    updatedMovements.Add(new V2022_07VersionObjects.MotionProfileMovement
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
                        BrakeInPause = movement.BrakeInPause,
                        Jerk = movement.Jerk,
                        RoundingTime = movement.RoundingTime,
                        AdditionalForce = newValuePD,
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
                        ResultingAngle = 0
                });
                }
                
                // The profile-level flags and the model type are copied, so only the movement list
                // changes.
                string? updatedMotionProfileData = SerializationHelperCommons.SerializeData<V2022_07VersionObjects.MotionProfile>(new V2022_07VersionObjects.MotionProfile
                {
                    Movements = updatedMovements,
                    IsDecelerationVisible = motionProfile.IsDecelerationVisible,
                    IsValid = motionProfile.IsValid,
                    IsValidated = motionProfile.IsValidated,
                    ModelType = motionProfile.ModelType,
                });
                
                // If serialization yields null or an empty string, the device keeps its old
                // profile string.
                if (!string.IsNullOrEmpty(updatedMotionProfileData))
                   device.SetProperty("MotionProfile", updatedMotionProfileData);
               
                }
            }
        
        /// <summary>
        /// Re-serializes the table units of the device as the 2022_07 type, built with the model
        /// type of the profile and with every unit copied from the old object.
        /// </summary>
        private void UpdateMotionProfileUnits(IDevice device, string? motionProfileUnitsData, ModelType modelType)
        {
            // If deserialization yields null, the stored units are left as they are.
            var oldMotionUnits = SerializationHelperCommons.DeserializeData<V2022_06VersionObjects.MotionProfileTableUnits>(motionProfileUnitsData);
            if (oldMotionUnits == null)
                return;

            var newMotionUnits = new V2022_07VersionObjects.MotionProfileTableUnits(modelType)
            {
                DistanceUnit = oldMotionUnits.DistanceUnit,
                DurationUnit = oldMotionUnits.DurationUnit,
                MaxVelocityUnit = oldMotionUnits.MaxVelocityUnit,
                AccelerationUnit = oldMotionUnits.AccelerationUnit,
                DecelerationUnit = oldMotionUnits.DecelerationUnit,
                PauseTimeUnit = oldMotionUnits.PauseTimeUnit,
                PositionUnit = oldMotionUnits.PositionUnit,
                AccelerationTimeUnit = oldMotionUnits.AccelerationTimeUnit,
                ConstantTimeUnit = oldMotionUnits.ConstantTimeUnit,
                DecelerationTimeUnit = oldMotionUnits.DecelerationTimeUnit,
                CumulatedTimeUnit = oldMotionUnits.CumulatedTimeUnit,
                AdditionalMassUnit = oldMotionUnits.AdditionalMassUnit,
                AdditionalForceUnit = oldMotionUnits.AdditionalForceUnit,
                AdditionalInertiaUnit = oldMotionUnits.AdditionalInertiaUnit,
                AdditionalTorqueUnit = oldMotionUnits.AdditionalTorqueUnit,
                AdditionalAngleUnit = oldMotionUnits.AdditionalAngleUnit,
                JerkUnit = oldMotionUnits.JerkUnit,
                RoundingTimeUnit = oldMotionUnits.RoundingTimeUnit,
            };

            // The result is stored whatever the serializer returns.
            string? newMotionUnitsData = SerializationHelperCommons.SerializeData(newMotionUnits);
            device.SetProperty("MotionProfileUnits", newMotionUnitsData);
        }
        
        /// <summary>
        /// Only the additional options list changes in this pass; profiles are parsed just to skip
        /// devices without a readable one.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {
            RemoveAddForceByMotor(graph);
        }
        
        private void RemoveAddForceByMotor(IGraph graph)
        {
            var devices = graph.GetDevices().Where(x => x.DeviceType.Equals(MotionProfileDeviceType.GetInstance()));
            foreach (var device in devices)
            {
                var motionProfileData = device.GetProperty("MotionProfile");

                if (string.IsNullOrEmpty(motionProfileData))
                    continue;

                // In this pass the profile and the options are read as JSON into the persisted
                // data models.
                var motionProfile = JsonConvert.DeserializeObject<DomLoad.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile.PersistedMotionProfile>(motionProfileData);
                if (motionProfile == null)
                    continue;
                
                var additionalOptionsString = device.RestoreString("MotionProfileAdditionalOptions");
                if (additionalOptionsString is null)
                    continue;
               
                List<DomLoad.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile.PersistedAdditionalOption>? additionalOptions
                    = JsonConvert.DeserializeObject<List<DomLoad.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile.PersistedAdditionalOption>>(additionalOptionsString);
                if (additionalOptions is null)
                    continue;

                var addForceByMotor = additionalOptions.FirstOrDefault(x => x.Id == "AdditionalForceByMotor");
                // A missing AdditionalForceByMotor option counts as unchecked.
                bool isAdditionalForceByMotor = addForceByMotor?.Checked ?? false;
                additionalOptions.Remove(addForceByMotor);

                var addForce = additionalOptions.FirstOrDefault(x => x.Id == "AdditionalForce");
                if (addForce is not null)
                {
                    int addForceIndex = additionalOptions.IndexOf(addForce);
                    // The record is replaced with a copy: AdditionalForce ends up checked if it or
                    // the removed option was checked, so false together with true gives true.
                    additionalOptions[addForceIndex] = addForce with { Checked = addForce.Checked || isAdditionalForceByMotor };
                }
               
                // The list is written back as JSON without the AdditionalForceByMotor entry.
                var serializedOptions = JsonConvert.SerializeObject(additionalOptions);
                if (!string.IsNullOrEmpty(serializedOptions))
                    device.SetProperty("MotionProfileAdditionalOptions", serializedOptions);
            }
        }
    }
}
