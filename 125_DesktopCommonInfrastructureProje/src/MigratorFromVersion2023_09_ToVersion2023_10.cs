/*
 * Converts a project graph from the 2023_09 layout to the 2023_10 layout in two passes over its
 * devices. The first pass handles control-unit devices. It reads the axis property JSON on each
 * control-unit-to-axis logical connection in the old shape. It then replaces the old performance
 * level with a Performance value chosen from the control mode stored on the matching axis group.
 * The second pass handles mechanical systems whose definition is a rotary model. It recalculates
 * their object editor data, writes it back, and overwrites the matching entries in the device's
 * MechParameterValues property.
 */
using ControlMode = Desktop.Common.Infrastructure.ProjectMigration.V2023_09VersionObjects.ControlMode;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_09VersionObjects;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.CE.DomainModel.Performances;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Shared.Load.DomainServices.ObjectsEditor;
using Shared.Converter.DomainModel;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Migration
    /// </summary>
    public sealed class MigratorFromVersion2023_09_ToVersion2023_10 : IMigrationStep
    {

        /// <summary>
        /// Property key under which a mechanical-system device keeps its object editor list as
        /// JSON.
        /// </summary>
        private const string KeyObjectData = "ObjectEditorData";
        /// <summary>
        /// Key on each control-unit-to-axis logical connection; the migration reads the old JSON
        /// and writes the new JSON under this same key.
        /// </summary>
        private const string ControlUnitAxisProperties =  "AxisProperties";
        /// <summary>
        /// Key under which an axis group stores its selected control mode as an enum.
        /// </summary>
        private const string AxisSelectedControlMode = "ControlMode";

        /// <inheritdoc />
        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            MigratePerformance(graph);
            // Mechanical systems are picked by comparing the device type id string with the GUID's
            // string form.
            IEnumerable<IDevice> mechanics = graph.GetDevices().Where(d => d.DeviceType.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId.ToString());
            MigrateObjectEditor(mechanics);
        }

        private void MigratePerformance(IGraph graph)
        {
            foreach (var drive in graph.GetDevices().Where(d => d.DeviceType.Equals(ControlUnitDeviceType.GetInstance())))
            {
                foreach (var logicalConnection in drive.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection))
                {
                    var axisPropertyJsonContainer = logicalConnection.RestoreString(ControlUnitAxisProperties);
                    // The JSON is read with the 2023_09 class, so Performance comes back as a
                    // PerformanceLevel rather than a Performance object.
                    var axisPropertyContainer = JsonConvert.DeserializeObject<V2023_09VersionObjects.AxisPropertyContainer>(axisPropertyJsonContainer);

                    // A connection may point either way, so whichever end is not the drive is
                    // taken as the axis. For example, if Source is the drive and Target is the
                    // axis, Target is kept; if Target equals the drive, Source is used instead.
                    var axisId = logicalConnection.Target.Id;
                    if (axisId == drive.Id)
                    {
                        axisId = logicalConnection.Source.Id;
                    }

                    // Only ItemId, Performance and FunctionModules are set on the new container;
                    // FunctionModules is passed over unchanged.
                    var migratedAxisPropertyContainer = new Shared.CE.DomainModel.AxisPropertyContainer
                    {
                        ItemId = axisId,
                        Performance = CreatePerformanceClass(graph, axisPropertyContainer, axisId),
                        FunctionModules = axisPropertyContainer.FunctionModules
                    };

                    axisPropertyJsonContainer = JsonConvert.SerializeObject(migratedAxisPropertyContainer);
                    // Storing under the same key replaces the old-format JSON with the new shape.
                    logicalConnection.StoreString(ControlUnitAxisProperties, axisPropertyJsonContainer);
                }
            }
        }

        private static Performance CreatePerformanceClass(IGraph graph, V2023_09VersionObjects.AxisPropertyContainer axisPropertyContainer, string axisId)
        {
            // Vector is the fallback when no axis group has this id or when the group has no
            // stored mode.
            var currentControlMode = ControlMode.Vector;
            var performanceLevel = axisPropertyContainer.Performance;

            var axes = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList();
            // The loop does not stop at the first match, so if several groups share the id, the
            // last one decides.
            foreach (var axis in axes)
            {
                if (axis.Id == axisId)
                {
                    var previousControlMode = axis.RestoreEnum<ControlMode>(AxisSelectedControlMode);
                    currentControlMode = previousControlMode ?? ControlMode.Vector;
                }
            }

            // Any control mode other than Servo, Vector or V_f falls to the default arm, and the
            // migrated container gets a null Performance.
            return currentControlMode switch
            {
                ControlMode.Servo => GetServoPerformance(performanceLevel),
                ControlMode.Vector => GetVectorPerformance(performanceLevel),
                ControlMode.V_f => GetVfPerformance(performanceLevel),
                _ => null
            };
        }

        /// <summary>
        /// Matching performance with new servo Performances
        /// </summary>
        /// <param name="level">Performance</param>
        /// <returns>Matched new performance</returns>
        private static Performance GetServoPerformance(PerformanceLevel level)
        {
            // Only Xlow, Medium and High have servo equivalents. Any other level, for example
            // Xxlow, becomes Undefined.
            return level switch
            {
                PerformanceLevel.Xlow => PerformanceConstants.XLow_250_250,
                PerformanceLevel.Medium => PerformanceConstants.Medium_125_125,
                PerformanceLevel.High => PerformanceConstants.High_62_5_62_5,
                _ => PerformanceConstants.Undefined,
            };
        }

        /// <summary>
        /// Matching performance with new vf Performances
        /// </summary>
        /// <param name="level">Performance</param>
        /// <returns>Matched new performance</returns>
        private static Performance GetVfPerformance(PerformanceLevel level)
        {
            // V/f maps Xxlow, Xlow and Medium; High and any other level become Undefined.
            return level switch
            {
                PerformanceLevel.Xxlow => PerformanceConstants.XxLow_500_4000,
                PerformanceLevel.Xlow => PerformanceConstants.XLow_500_2000,
                PerformanceLevel.Medium => PerformanceConstants.Medium_250_1000,
                _ => PerformanceConstants.Undefined
            };
        }

        /// <summary>
        /// Matching performance with new Vector Performances
        /// </summary>
        /// <param name="level">Performance</param>
        /// <returns>Matched new performance</returns>
        private static Performance GetVectorPerformance(PerformanceLevel level)
        {
            // Vector reuses the V/f constants for Xlow and Medium, but has no Xxlow entry, so
            // Xxlow and High become Undefined here.
            return level switch
            {
                PerformanceLevel.Xlow => PerformanceConstants.XLow_500_2000,
                PerformanceLevel.Medium => PerformanceConstants.Medium_250_1000,
                _ => PerformanceConstants.Undefined
            };
        }


        private void MigrateObjectEditor(IEnumerable<IDevice> mechanics)
        {
            // One loader instance is shared by the definition lookups for all mechanical systems.
            MechanicalSystemsLoader loader = new MechanicalSystemsLoader();
            foreach (IDevice mechanic in mechanics)
            {
                // Only rotary systems (the rotary table holds the objects editor) are recomputed. Other model types keep their stored
                // object data as it is.
                if (GearPropertySetter.GetMechanicalSystemDefinition(mechanic, loader)?.ModelType == ModelType.RotaryModel)
                {
                    var jsonObject = mechanic.RestoreString(KeyObjectData);
                    List<ObjectData> objects = JsonConvert.DeserializeObject<List<ObjectData>>(jsonObject);
                    // An empty list leaves both the stored object data and the parameters
                    // untouched.
                    if (objects.Count >= 1) // only save if widths are in the object editor
                    {
                        // This instance is handed to the calculator; afterwards its ComRadius,
                        // ComAngle, TotalInertia and TotalMass are read back for the parameter
                        // update.
                        var calculation = new CenterOfMassAndInertia();
                        var objectAndCalculationData = ObjectsCalculator.TryCalculateObjectsData(objects, calculation);
                        var objectData = JsonConvert.SerializeObject(objectAndCalculationData);
                        mechanic.StoreString(KeyObjectData, objectData);
                        // The recalculated object data is stored first, then the four derived
                        // values are merged into the device's parameter list.
                        SaveCalculation(mechanic, calculation.ComRadius, calculation.ComAngle, calculation.TotalInertia, calculation.TotalMass); //store in parameters
                    }
                }
            }
        }

        /// <summary>
        /// Save given parameter names and (calculated) values.
        /// </summary>
        private void SaveCalculation(IDevice mechanic, double? centerOfMassPolarDistance, double? centerOfMassPolarAngle, double? totalInertia, double? totalMass)
        {
            // Only the dictionary's values are used; the names inside each ParameterValue are what
            // SaveParameters matches on.
            Dictionary<string, ParameterValue> paramValues = GetParameterValues(centerOfMassPolarDistance, centerOfMassPolarAngle, totalInertia, totalMass);
            SaveParameters(paramValues.Select(kvp => kvp.Value).ToArray(), mechanic);
        }

        private Dictionary<string, ParameterValue> GetParameterValues(double? centerOfMassPolarDistance, double? centerOfMassPolarAngle, double? totalInertia, double? totalMass)
        {
            // The four names are fixed; each one only takes effect if an entry with exactly that
            // name already exists in MechParameterValues.
            return new Dictionary<string, ParameterValue>
            {
                ["CenterOfMassPolarDistance"] = CreateParameter("CenterOfMassPolarDistance", centerOfMassPolarDistance),
                ["CenterOfMassPolarAngle"] = CreateParameter("CenterOfMassPolarAngle", centerOfMassPolarAngle),
                ["TotalInertia"] = CreateParameter("TotalInertia", totalInertia),
                ["TotalMass"] = CreateParameter("TotalMass", totalMass)
            };
        }

        private static ParameterValue CreateParameter(string parameterName, double? value)
        {
            // A null value cannot be stored, because reading Value on an empty nullable throws
            // InvalidOperationException. Every parameter written here gets three significant
            // digits.
            return new ParameterValue
            {
                Name = parameterName,
                Value = value!.Value,
                SigDigit = 3
            };
        }

        /// <summary>
        /// Save given parameters to mechanical system
        /// </summary>
        /// <param name="parameters">Parameters with name and sigdigit</param>
        public void SaveParameters(IList<ParameterValue> parameters, IDevice mechanic)
        {
            // The result keeps the stored list's order and length; entries are replaced in place
            // and never appended.
            List<ProjectParameterValue> oldValues = JsonConvert.DeserializeObject<List<ProjectParameterValue>>(mechanic.GetProperty("MechParameterValues"));
            List<ProjectParameterValue> newValues = new List<ProjectParameterValue>(oldValues.Count);
            foreach (var oldValue in oldValues)
            {
                // if there is a new sigdigit, save this otherwise old values
                var param = parameters.FirstOrDefault(x => x.Name.Equals(oldValue.Name));
                // Matching is an ordinal, case-sensitive name comparison that takes the first hit.
                // For example, if the stored list is [TotalMass=2, Length=1] and TotalMass=5 is
                // passed in, the result is [TotalMass=5 with SigDigit 3, Length=1]. A passed name
                // that is not in the list is dropped.
                if (param != null)
                {
                    var newValue = new ProjectParameterValue
                    {
                        Name = param.Name,
                        Value = param.Value,
                        SigDigit = param.SigDigit
                    };
                    newValues.Add(newValue);
                }
                else
                {
                    // Entries with no new value are carried over as the same object.
                    newValues.Add(oldValue);
                }
            }
            string jsonPropertyString = JsonConvert.SerializeObject(newValues);
            if (jsonPropertyString != null)
            {
                // The whole list is written back under the property it was read from.
                mechanic.SetProperty("MechParameterValues", jsonPropertyString);
            }
        }

        /// <inheritdoc />
        public void DoFinalizeMigration(IGraph graph)
        { }
    }
}
