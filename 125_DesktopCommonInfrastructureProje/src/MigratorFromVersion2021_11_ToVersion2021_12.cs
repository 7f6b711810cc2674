/*
 * Migrates a project graph in three passes over its stored properties. Mechanical-data devices
 * have their JSON parameter list and unit map restored, extended and renamed for rotary tables,
 * and written back. Motion-profile devices have their serialized profile, additional options and
 * unit table rebuilt into the newer object shapes, with the separately stored model type folded
 * into them. After all devices are handled, motor-module article containers are scanned and one
 * order number is replaced by another. Each pass reads and writes device or article properties
 * directly, so the passes share nothing but the graph.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2021_11VersionObjects;
using Desktop.Common.Infrastructure.ProjectMigration.V2022_06VersionObjects;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Shared.Load.DomainModel.MotionProfile;
using Siemens.Sizer.UnitHandling.Ids;
using ParameterDefinitionConstants = Shared.Load.Infrastructure.MechanicalSystems.Constants.ParameterDefinitionConstants;

namespace Desktop.Common.Infrastructure.ProjectMigration;

/// <summary>
/// Provides the methode <see cref="DoMigration(Cyravex.Plugin.IGraph)"/> to convert a project from version 2021.11.0 to 2021.12.0.
/// </summary>
/// <inheritdoc />
public class MigratorFromVersion2021_11_ToVersion2021_12 : IMigrationStep
{
    /// <summary>
    /// Container type compared against each article container in MigrateMoMo24AMotorReactor; only
    /// containers whose ContainerType equals it exactly are examined.
    /// </summary>
    private const string MotorModuleContainerType = "MotorModule";
    /// <summary>
    /// Order number searched for in a matching container; the first article carrying it is
    /// overwritten with OrderNumberMotorReactor30.
    /// </summary>
    private const string OrderNumberMotorReactor18 = "6SE7022-6ES87-1FE0";
    private const string OrderNumberMotorReactor30 = "6SE7024-7ES87-1FE0";
    /// <summary>
    /// Order numbers whose presence in a container marks it for the reactor swap; any one of them
    /// is enough.
    /// </summary>
    private static readonly ISet<string> OrderNumberMoMo24A = new HashSet<string> {
        "6SL3120-1TE22-4AC0",
        "6SL3120-1TE22-4AD0"
    };

    /// <inheritdoc />
    public void DoMigration(IGraph graph)
    {
        // Each device is tested against both device types independently, so a device matching
        // neither is left untouched.
        foreach (var device in graph.GetDevices())
        {
            if (device.DeviceType.Equals(MechanicalDataDeviceType.GetInstance()))
            {
                UpdateMechanicalSystemParametersAndUnits(device);
            }

            if (device.DeviceType.Equals(MotionProfileDeviceType.GetInstance()))
            {
                UpdateMotionProfile(device);
            }
        }

        // Runs after the device loop and works on the article containers of the whole graph rather
        // than on the devices above.
        MigrateMoMo24AMotorReactor(graph);
    }

    /// <inheritdoc />
    public void DoFinalizeMigration(IGraph graph)
    {
    }

    /// <summary>
    /// Reads three stored strings (definition name, parameter JSON, unit JSON) and returns without
    /// writing anything if any is missing or a JSON value deserializes to null. Only rotary tables
    /// are changed, but every device that passes these checks has both properties re-serialized and
    /// written back, so other mechanical systems get a JSON round trip of unchanged content.
    /// </summary>
    private void UpdateMechanicalSystemParametersAndUnits(IDevice device)
    {
        //get stored values from device
        var mechSysDefinitionName = SerializationHelperCommons.RestoreString(device, "MechSysDefinitionName");
        if (mechSysDefinitionName == null)
        {
            return;
        }

        var mechParameters = SerializationHelperCommons.RestoreString(device, "MechParameterValues");
        if (mechParameters == null)
        {
            return;
        }

        // The JSON text null yields a null list, which is handled like a missing property.
        var mechParameterValues = JsonConvert.DeserializeObject<List<ProjectParameterValue>>(mechParameters);
        if (mechParameterValues == null)
        {
            return;
        }

        var units = SerializationHelperCommons.RestoreString(device, "MechUnitValues");
        if (units == null)
        {
            return;
        }

        var mechUnits = JsonConvert.DeserializeObject<Dictionary<string, UnitId>>(units);
        if (mechUnits == null)
        {
            return;
        }

        //Rotary table with parameters rotaryTable-Plate and CenterOfMass
        if (mechSysDefinitionName == "RotaryTable")
        {
            //add parameter value if not existing
            AddMechanicalParameterRotaryTable(mechParameterValues, mechUnits);

            //rename parameter "CenterOfMassDistance" and "CenterOfMassAngle"
            RenameMechanicalParametersAndUnits(mechParameterValues, mechUnits);
        }

        // The helpers only change these in-memory objects, so both properties must be written back
        // here for the changes to persist.
        var updatedParam = JsonConvert.SerializeObject(mechParameterValues);
        device.SetProperty("MechParameterValues", updatedParam);

        var updatedUnits = JsonConvert.SerializeObject(mechUnits);
        device.SetProperty("MechUnitValues", updatedUnits);
    }

    /// <summary>
    /// Renames in place: the parameter objects in the list are mutated, and unit entries are moved
    /// by adding them under the new key and removing the old one. Only the first parameter carrying
    /// each old name is renamed.
    /// </summary>
    private void RenameMechanicalParametersAndUnits(IList<ProjectParameterValue> parameters, IDictionary<string, UnitId> units)
    {
        // rename parameters from "CenterOfMassDistance" and "CenterOfMassAngle" to "CenterOfMassPolarDistance" and "CenterOfMassPolarAngle"
        var distance = parameters.FirstOrDefault(a => a.Name == "CenterOfMassDistance");
        if (distance != null)
        {
            distance.Name = "CenterOfMassPolarDistance";
        }

        var angle = parameters.FirstOrDefault(a => a.Name == "CenterOfMassAngle");
        if (angle != null)
        {
            angle.Name = "CenterOfMassPolarAngle";
        }

        //rename units from "CenterOfMassDistance" and "CenterOfMassAngle" to "CenterOfMassPolarDistance" and "CenterOfMassPolarAngle"
        if (units.ContainsKey("CenterOfMassDistance"))
        {
            // Add requires that the new key is not present yet; with the Dictionary built on
            // deserialization, a map already holding both the old and the new name would throw
            // here.
            units.Add("CenterOfMassPolarDistance", units["CenterOfMassDistance"]);
            units.Remove("CenterOfMassDistance");
        }

        if (units.ContainsKey("CenterOfMassAngle"))
        {
            units.Add("CenterOfMassPolarAngle", units["CenterOfMassAngle"]);
            units.Remove("CenterOfMassAngle");
        }
    }

    /// <summary>
    /// Ensures a rotary table has StartingAngularPosition and TiltingAngle in both the parameter
    /// list and the unit map. The list and the map are checked separately, so a project that has a
    /// parameter but not its unit, or the reverse, gets only the missing half; existing entries
    /// keep their values.
    /// </summary>
    private void AddMechanicalParameterRotaryTable(IList<ProjectParameterValue> parameters, IDictionary<string, UnitId> units)
    {
        // Presence is tested by the literal name, while a new value takes its name from the
        // parameter definition.
        if (parameters.FirstOrDefault(a => a.Name == "StartingAngularPosition") == null)
        {
            var parameterDefinition = ParameterDefinitionConstants.StartingAngularPosition;
            // New values start at 0 and take name and significant digits from the parameter
            // definition.
            var startingAngularPosition = new ProjectParameterValue
            {
                Name = parameterDefinition.Name,
                SigDigit = parameterDefinition.SignificantDigits,
                Value = 0
            };
            parameters.Add(startingAngularPosition);
        }

        if (!units.ContainsKey("StartingAngularPosition"))
        {
            // The unit defaults to the definition's DefaultUnitId.
            units.Add("StartingAngularPosition",
                      ParameterDefinitionConstants.StartingAngularPosition.DefaultUnitId);
        }

        if (parameters.FirstOrDefault(a => a.Name == "TiltingAngle") == null)
        {
            var parameterDefinition = ParameterDefinitionConstants.RotaryTableTilting;
            var tiltingAngle = new ProjectParameterValue
            {
                Name = parameterDefinition.Name,
                SigDigit = parameterDefinition.SignificantDigits,
                Value = 0
            };
            parameters.Add(tiltingAngle);
        }

        if (!units.ContainsKey("TiltingAngle"))
        {
            units.Add("TiltingAngle", ParameterDefinitionConstants.RotaryTableTilting.DefaultUnitId);
        }
    }

    /// <summary>
    /// Converts a stored motion profile from the 2021.11 object shape to the 2022.06 shape, then
    /// the additional options and the unit table. The model type, kept before as a separate enum
    /// property, is copied into the new profile and unit table, with RotaryModel used when it is
    /// absent. An empty profile string skips all later steps.
    /// </summary>
    private void UpdateMotionProfile(IDevice motionProfileDevice)
    {
        if (motionProfileDevice == null)
        {
            return;
        }
        //Model type is added in the motion profile. Migration needs to copy this info in the serialized motion profile. Afterwards the property shall be deleted.
        var modelType = SerializationHelperCommons.RestoreEnum<ModelType>(motionProfileDevice, "MotionProfileModelType");
        // The enum property is deleted before any check below, so it is removed even when the
        // profile turns out empty or unreadable; its value then survives only in modelType.
        SerializationHelperCommons.DeleteEnum(motionProfileDevice, "MotionProfileModelType");

        //Start parsing serializedMotionProfile
        var serializedMotionProfile = motionProfileDevice.GetProperty("MotionProfile");
        if (!string.IsNullOrEmpty(serializedMotionProfile))
        {
            // A null result returns before options and units are touched, so they stay in their
            // stored form.
            var motionProfileFrom = SerializationHelperCommons.DeserializeData<V2021_11VersionObjects.MotionProfile>(serializedMotionProfile);
            if (motionProfileFrom == null)
            {
                return;
            }

            var movements = new List<V2022_06VersionObjects.MotionProfileMovement>();
            foreach (var movementFrom in motionProfileFrom.Movements)
            {
                // Each listed field is copied unchanged and in the stored movement order; the two
                // new fields get fixed starting values, AdditionalForceByMotor a PinableDouble
                // built from double.NaN, true and false, and ResultingAngle 0.
                movements.Add(new V2022_06VersionObjects.MotionProfileMovement
                              {
                                  Key = movementFrom.Key,
                                  Index = movementFrom.Index,
                                  Name = movementFrom.Name,
                                  IsBackWard = movementFrom.IsBackWard,
                                  Stepwise = movementFrom.Stepwise,
                                  Triangle = movementFrom.Triangle,
                                  Trapezoid = movementFrom.Trapezoid,
                                  SumOfPins = movementFrom.SumOfPins,
                                  RoundingType = movementFrom.RoundingType,
                                  Distance = movementFrom.Distance,
                                  Duration = movementFrom.Duration,
                                  MaxVelocity = movementFrom.MaxVelocity,
                                  Acceleration = movementFrom.Acceleration,
                                  Deceleration = movementFrom.Deceleration,
                                  PauseTime = movementFrom.PauseTime,
                                  Position = movementFrom.Position,
                                  BrakeInPause = movementFrom.BrakeInPause,
                                  Jerk = movementFrom.Jerk,
                                  RoundingTime = movementFrom.RoundingTime,
                                  AdditionalForce = movementFrom.AdditionalForce,
                                  AdditionalForceByMotor = new PinableDouble(double.NaN, true, false),
                                  AdditionalAngle = movementFrom.AdditionalAngle,
                                  AdditionalInertia = movementFrom.AdditionalInertia,
                                  AdditionalMass = movementFrom.AdditionalMass,
                                  AdditionalTorque = movementFrom.AdditionalTorque,
                                  CumulatedTime = movementFrom.CumulatedTime,
                                  AccelerationTime = movementFrom.AccelerationTime,
                                  ConstantTime = movementFrom.ConstantTime,
                                  DecelerationTime = movementFrom.DecelerationTime,
                                  IsMotionDirectionValid = movementFrom.IsMotionDirectionValid,
                                  IsProfileSelectorValid = movementFrom.IsProfileSelectorValid,
                                  RecalculationNeedsInCaseOfJerk = movementFrom.RecalculationNeedsInCaseOfJerk,
                                  IsValid = movementFrom.IsValid,
                                  ResultingAngle = 0
                              });
            }

            // Profile-level flags are copied; ModelType falls back to RotaryModel when the stored
            // enum was missing.
            var motionProfileTo = new V2022_06VersionObjects.MotionProfile
                                  {
                                      Movements = movements,
                                      IsDecelerationVisible = motionProfileFrom.IsDecelerationVisible,
                                      IsValid = motionProfileFrom.IsValid,
                                      IsValidated = motionProfileFrom.IsValidated,
                                      ModelType = modelType ?? ModelType.RotaryModel
                                  };

            // An empty serialization result leaves the old profile string in place instead of
            // overwriting it.
            var serializedMotionProfile2022 = SerializationHelperCommons.SerializeData(motionProfileTo);
            if (!string.IsNullOrEmpty(serializedMotionProfile2022))
            {
                motionProfileDevice.SetProperty("MotionProfile", serializedMotionProfile2022);
            }

            //Update additional options
            var serializedAdditionalOptions = motionProfileDevice.GetProperty("MotionProfileAdditionalOptions");
            var additionalOptions = SerializationHelperCommons.DeserializeData<List<AdditionalOption>>(serializedAdditionalOptions);
            // If deserialization yields null the options are left as stored.
            if (additionalOptions != null)
            {
                // The new option is appended unchecked after the existing ones.
                additionalOptions.Add(new AdditionalOption
                                      {
                                          Id = "AdditionalForceByMotor",
                                          Checked = false
                                      });
                var serializedAdditionalOptions2022 = SerializationHelperCommons.SerializeData(additionalOptions);
                if (!string.IsNullOrEmpty(serializedAdditionalOptions2022))
                {
                    motionProfileDevice.SetProperty("MotionProfileAdditionalOptions", serializedAdditionalOptions2022);
                }
            }

            //Update units
            var serializedMotionProfileUnits = motionProfileDevice.GetProperty("MotionProfileUnits");
            // Only a present units property is converted.
            if (serializedMotionProfileUnits != null)
            {
                // A null result leaves the stored units unchanged.
                var motionProfileUnits2021 = SerializationHelperCommons.DeserializeData<V2021_11VersionObjects.MotionProfileTableUnits>(serializedMotionProfileUnits);
                if (motionProfileUnits2021 == null)
                {
                    // This is the last step of the method, so returning here only skips the units
                    // rewrite.
                    return;
                }

                // The 2022.06 table is constructed for the model type (RotaryModel when missing),
                // copies each unit listed from the old table and sets the new
                // AdditionalForceByMotor unit to Newton.
                var motionProfileUnits2022 = new V2022_06VersionObjects.MotionProfileTableUnits(modelType ?? ModelType.RotaryModel)
                                             {
                                                 DistanceUnit = motionProfileUnits2021.DistanceUnit,
                                                 DurationUnit = motionProfileUnits2021.DurationUnit,
                                                 MaxVelocityUnit = motionProfileUnits2021.MaxVelocityUnit,
                                                 AccelerationUnit = motionProfileUnits2021.AccelerationUnit,
                                                 DecelerationUnit = motionProfileUnits2021.DecelerationUnit,
                                                 PauseTimeUnit = motionProfileUnits2021.PauseTimeUnit,
                                                 PositionUnit = motionProfileUnits2021.PositionUnit,
                                                 AccelerationTimeUnit = motionProfileUnits2021.AccelerationTimeUnit,
                                                 ConstantTimeUnit = motionProfileUnits2021.ConstantTimeUnit,
                                                 DecelerationTimeUnit = motionProfileUnits2021.DecelerationTimeUnit,
                                                 CumulatedTimeUnit = motionProfileUnits2021.CumulatedTimeUnit,
                                                 AdditionalMassUnit = motionProfileUnits2021.AdditionalMassUnit,
                                                 AdditionalForceUnit = motionProfileUnits2021.AdditionalForceUnit,
                                                 AdditionalForceByMotorUnit = UnitId.Newton,
                                                 AdditionalInertiaUnit = motionProfileUnits2021.AdditionalInertiaUnit,
                                                 AdditionalTorqueUnit = motionProfileUnits2021.AdditionalTorqueUnit,
                                                 AdditionalAngleUnit = motionProfileUnits2021.AdditionalAngleUnit,
                                                 JerkUnit = motionProfileUnits2021.JerkUnit,
                                                 RoundingTimeUnit = motionProfileUnits2021.RoundingTimeUnit
                                             };

                var serializedMotionProfileUnits2022 = SerializationHelperCommons.SerializeData(motionProfileUnits2022);
                // As with the profile, an empty result keeps the stored units string.
                if (!string.IsNullOrEmpty(serializedMotionProfileUnits2022))
                {
                    motionProfileDevice.SetProperty("MotionProfileUnits", serializedMotionProfileUnits2022);
                }
            }
        }
    }

    /// <summary>
    /// For each article container of type MotorModule that holds at least one article whose Mlfb is
    /// in OrderNumberMoMo24A, the first article with Mlfb OrderNumberMotorReactor18 receives
    /// OrderNumberMotorReactor30. Containers without such a module are skipped, and a second
    /// article with the old number in the same container keeps it.
    /// </summary>
    private void MigrateMoMo24AMotorReactor(IGraph graph)
    {
        var momo24AContainers = graph.GetArticleContainers()
                                     .Where(x => x.ContainerType == MotorModuleContainerType)
                                     .ToList();

        foreach (var container in momo24AContainers)
        {
            var hasMomo24A = container.GetArticles().Any(x => OrderNumberMoMo24A.Contains(x.Mlfb));
            if (hasMomo24A)
            {
                var motorReactor = container.GetArticles().FirstOrDefault(x => x.Mlfb == OrderNumberMotorReactor18);
                if (motorReactor != null)
                {
                    // The article is changed in place by setting its Mlfb; no article is added or
                    // removed.
                    motorReactor.Mlfb = OrderNumberMotorReactor30;
                }
            }
        }
    }
}
