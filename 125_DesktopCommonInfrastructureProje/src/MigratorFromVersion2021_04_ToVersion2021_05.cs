/*
 * Upgrades a project graph from 2021_04 to 2021_05. Mechanical data devices for feed drives, belt
 * and chain conveyors and hoist drives get a NumberOfWheels entry. Non-hoist systems get both a
 * parameter value of 1 and a unit entry, while hoist drives only get the unit entry. Separately,
 * every axis group has its AlmRegulationMode set to Active, and nothing is left for the
 * finalization phase.
 */
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2021_05VersionObjects;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2021_04_ToVersion2021_05 : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            foreach (var mechDataDevice in graph.GetDevices())
            {
                if (mechDataDevice.DeviceType.Equals(MechanicalDataDeviceType.GetInstance()))
                {
                    UpdateMechanicalSystem(mechDataDevice);
                }
            }

            // ToList snapshots the axis groups before properties are stored on them.
            foreach (var axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
            {
                UpdatePortfolioSelection(axis);
            }
        }

        public void DoFinalizeMigration(IGraph graph){}

        /// <summary>
        /// Stores Active unconditionally, so any earlier AlmRegulationMode on the axis group is
        /// replaced.
        /// </summary>
        public void UpdatePortfolioSelection(IExtensibleGroup axis)
        {
            axis.StoreEnum("AlmRegulationMode", AlmRegulationMode.Active);
        }

        private void UpdateMechanicalSystem(IDevice device)
        {
            var mechSysDefinitionName = device.RestoreString("MechSysDefinitionName");
            if (mechSysDefinitionName == null)
            {
                // The mechanical system has not been parameterized, so there is no need to adapt parameters.
                return;
            }
            // Other mechanical system names are left unchanged.
            if (mechSysDefinitionName.Equals("FeedDrive") 
                || mechSysDefinitionName.Equals("BeltConveyor") 
                || mechSysDefinitionName.Equals("ChainConveyor") 
                || mechSysDefinitionName.Equals("HoistDrive"))
            {
                UpdateMechanicalSystemNumberOfWheelsSprockets(device, mechSysDefinitionName);
            }
        }

        private void UpdateMechanicalSystemNumberOfWheelsSprockets(IDevice device, string mechanicalSystemName)
        {
            // Hoist drives skip the parameter list and only get the unit entry below.
            if (!mechanicalSystemName.Equals("HoistDrive"))
            {
                var existingParameterValueSerialization = device.RestoreString("MechParameterValues");
                // Returning here ends the whole method, so the unit entry is then not added
                // either.
                if (existingParameterValueSerialization == null)
                {
                    // The device is missing the JSON of the project parameter values, so something is wrong here.
                    return;
                }
                // Deserialized into the V4_0_6 value shape, then written back as JSON after at
                // most one entry is appended.
                var existingParameterValues = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<V4_0_6VersionObjects.ProjectParameterValue>>(existingParameterValueSerialization);
                if (existingParameterValues == null)
                {
                    return;
                }

                // Added only when missing, with value 1 and the definition's significant digits,
                // so a second run leaves the list as it is.
                if (existingParameterValues.FirstOrDefault(a => a.Name == "NumberOfWheels") == null)
                {
                    var numberOfWheels = ParameterDefinitions.NumberOfWheels;
                    var numberOfWheelsValue = new V4_0_6VersionObjects.ProjectParameterValue()
                    {
                        Name = numberOfWheels.Name,
                        SigDigit = numberOfWheels.SignificantDigits,
                        Value = 1
                    };
                    existingParameterValues.Add(numberOfWheelsValue);
                }

                var parameterJson = Newtonsoft.Json.JsonConvert.SerializeObject(existingParameterValues);
                if (parameterJson != null)
                {
                    device.SetProperty("MechParameterValues", parameterJson);
                }
            }
            // Reached by all four systems unless the non-hoist branch returned early.
            var existingUnitsIdSerialization = device.RestoreString("MechUnitValues");
            if (existingUnitsIdSerialization == null)
            {
                return;
            }
            var existingUnitsIds = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, Siemens.Sizer.UnitHandling.Ids.UnitId>>(existingUnitsIdSerialization);
            if (existingUnitsIds == null)
            {
                return;
            }

            // New parameter has been added
            if (!existingUnitsIds.ContainsKey("NumberOfWheels"))
            {
                existingUnitsIds.Add("NumberOfWheels", ParameterDefinitions.NumberOfWheels.DefaultUnitId);
            }
            // The unit JSON is rewritten even when nothing was added.
            var unitJson = Newtonsoft.Json.JsonConvert.SerializeObject(existingUnitsIds);
            if (unitJson != null)
            {
                device.SetProperty("MechUnitValues", unitJson);
            }
        }
    }
}
