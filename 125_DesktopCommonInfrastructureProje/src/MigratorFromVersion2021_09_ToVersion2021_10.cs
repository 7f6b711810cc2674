/*
 * Upgrades a project graph by rewriting stored properties in place, through writers obtained from
 * the graph. DoMigration runs four independent passes in a fixed sequence. The first two rename
 * the motor solution text on axes, then on rotary motors and drive systems. The third splits each
 * frequency converter's combined data ID into separate base-type properties, and the last resets
 * DC link power factors and additional powers to defaults. Each pass picks its elements with a
 * LINQ query and writes back through graph.GetWriter; the passes share no state other than the
 * graph, and DoFinalizeMigration does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.DCLink.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Shared.Load.Infrastructure.MechanicalSystems.Constants;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Holds only constants and no instance state, so the result of a migration depends only on the
    /// graph passed in.
    /// </summary>
    public class MigratorFromVersion2021_09_ToVersion2021_10 : IMigrationStep
    {
        #region field(s)

        // AdditionalPowers
        private const string DCLinkPowerContinuousPowerFactor = "DCLinkPowerContinuousPowerFactor";
        private const string DCLinkPowerMaxPowerFactor = "DCLinkPowerMaxPowerFactor";
        /// <summary>
        /// Property key read and written as plain text on axes, rotary motors and drive systems
        /// alike.
        /// </summary>
        private const string MotorSolution_Str = "MotorSolution_Str";

        // DC Link
        private const string DcLinkShouldConsiderAdditionalPowers = "DcLinkShouldConsiderAdditionalPowers";
        private const string DcLinkAdditionalPowers = "DcLinkAdditionalPowers";

        // Converter
        public const string DataId_Basetype = "DataId_Basetype";
        public const string ShortOptions_Basetype = "ShortOptions_Basetype";
        public const string CoolingMethod_Basetype = "CoolingMethod_Basetype";
        public const string IpProtection_Basetype = "IpProtection_Basetype";
        public const string MainPhases_Basetype = "MainPhases_Basetype";
        #endregion

        #region public method(s)

        public void DoMigration(IGraph graph)
        {
            // The guard runs before any pass, so a null graph fails before anything is written.
            Precondition.IsNotNull(graph, nameof(graph));

            // Axes and motor/drive-system devices get the same rename in separate passes because
            // axes are extensible groups while the others are devices, found by different queries.
            MigrateMotorSolutionInAxes(graph);
            MigrateMotorSolutionInMotorsAndDriveSystems(graph);
            MigrateConverterChanges(graph);
            // Runs last and overwrites DC link values without reading them, so its outcome does
            // not depend on the earlier passes.
            MigrateDcLinkDefaultPowerValues(graph);

            // Additional Powers
            // - DCLinkPowerContinuousPowerFactor, DCLinkPowerMaxPowerFactor
            // - Axes, configured Motors, DriveSystems will have "Asynchronous" at
            // - MotorDataViewModel.MotorSolution_Str
            // -> replace with "MainsMotorAtConverter"
        }

        public void DoFinalizeMigration(IGraph graph) { }
        #endregion

        #region private method(s)

        #region Motor solution

        private void MigrateMotorSolutionInAxes(IGraph graph)
        {
            foreach (var axis in GetAxes(graph))
            {
                MigrateMotorSolutionString(graph.GetWriter(axis));
            }
        }

        private void MigrateMotorSolutionInMotorsAndDriveSystems(IGraph graph)
        {
            foreach (var motorOrDriveSystem in GetMotorsAndDriveSystems(graph))
            {
                MigrateMotorSolutionString(graph.GetWriter(motorOrDriveSystem));
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive text "Asynchronous" is replaced. Null, other values and
        /// differently cased spellings are left unchanged, and a null container is skipped. A
        /// second run changes nothing.
        /// </summary>
        private static void MigrateMotorSolutionString(IPropertyContainer? container)
        {
            if (container != null && container.RestoreString(MotorSolution_Str) == "Asynchronous")
            {
                container.StoreString(MotorSolution_Str, "MainsMotorAtConverter");
            }
        }
        #endregion

        #region LINQ

        /// <summary>
        /// DC links and axes are recognised by the runtime type of the group's Type object, not by
        /// an ID string.
        /// </summary>
        private IEnumerable<IReadOnlyExtensibleGroup> GetDcLinks(IReadOnlyGraph graph)
            => graph.GetExtensibleGroups().Where(d => d.Type is DcLinkGroupType);

        private IEnumerable<IReadOnlyExtensibleGroup> GetAxes(IReadOnlyGraph graph)
            => graph.GetExtensibleGroups().Where(d => d.Type is AxisGroupType);

        private IEnumerable<IReadOnlyDevice> GetMotorsAndDriveSystems(IReadOnlyGraph graph)
            => graph.GetDevices().Where(d =>
                d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()) ||
                d.DeviceType.Equals(DriveSystemDeviceType.GetInstance()));

        /// <summary>
        /// Converters are matched by comparing the device type ID string with the converter type's
        /// ID rendered through ToString.
        /// </summary>
        private IEnumerable<IReadOnlyDevice> GetFrequencyConverters(IReadOnlyGraph graph)
            => graph.GetDevices().Where(x => x.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.SizerDeviceTypeId.ToString());
        #endregion

        #region Converter (basedata)

        private void MigrateConverterChanges(IGraph graph)
        {
            foreach (var converter in GetFrequencyConverters(graph))
            {
                var writeConverter = graph.GetWriter(converter);

                SetConverterProjectId(writeConverter);
            }
        }

        /// <summary>
        /// Short options and cooling method are written whenever the ID is present. IP protection
        /// and main phases are written only if their digits parse, so an existing value survives a
        /// non-numeric field. A null or empty ID leaves the device untouched.
        /// </summary>
        private void SetConverterProjectId(IDevice device)
        {
            Precondition.IsNotNull(device, nameof(device));

            // get combined data ID wich contains all properties
            string dataId = device.RestoreString(DataId_Basetype);
            if (string.IsNullOrEmpty(dataId))
                return;

            // store out properties
            device.StoreString(ShortOptions_Basetype, GetShortOptionsFromDataId(dataId));
            device.StoreEnum(CoolingMethod_Basetype, GetCoolingMethodFromDataId(dataId));

            int ipProtection;
            if (TryGetIpProtectionFromDataId(dataId, out ipProtection))
                device.StoreInt(IpProtection_Basetype, ipProtection);

            int mainPhases;
            if (TryGetMainPhasesFromDataId(dataId, out mainPhases))
                device.StoreInt(MainPhases_Basetype, mainPhases);
        }

        /// <summary>
        /// Takes the text from index 21 up to, but not including, the first '#'. For example, with
        /// '#' at index 30 the result is the 9 characters at indexes 21 to 29. The first '#' must
        /// be at index 21 or later, or Substring throws.
        /// </summary>
        private string GetShortOptionsFromDataId(string dataId)
        {
            char shortOptionsEndSymbolWithRatedCurrent = '#';
            int endIndex = dataId.IndexOf(shortOptionsEndSymbolWithRatedCurrent);
            return dataId.Substring(21, endIndex - 21);
        }

        private CoolingMethod GetCoolingMethodFromDataId(string dataId)
        {
            // Reads the single character at index 37, so the ID must be at least 38 characters
            // long.
            string coolingMethodWithQuotes = dataId.Substring(37, 1);  // W etc.

            // The letter is matched case-sensitively: for example, "C" gives WaterCooledColdPlate,
            // while a lowercase or unknown letter falls back to AirCooled instead of failing.
            return coolingMethodWithQuotes switch
            {
                "W" => CoolingMethod.AirCooled,
                "C" => CoolingMethod.WaterCooledColdPlate,
                "L" => CoolingMethod.Liquid,
                "E" => CoolingMethod.SelfVentilated,
                "P" => CoolingMethod.AirCooledPushThrough,
                _ => CoolingMethod.AirCooled               // Fallback
            };
        }

        private bool TryGetIpProtectionFromDataId(string dataId, out int ipProtection)
        {
            // Parses the two characters at indexes 41 and 42. For example, "55" yields 55, while
            // text such as "5X" returns false and leaves ipProtection at 0.
            if (int.TryParse(dataId.Substring(41, 2), out ipProtection))
                return true;

            return false;
        }

        private bool TryGetMainPhasesFromDataId(string dataId, out int mainPhases)
        {
            // Parses the one character at index 43, so "3" gives 3 and a letter returns false.
            if (int.TryParse(dataId.Substring(43, 1), out mainPhases))
                return true;

            return false;
        }
        #endregion

        #region DCLink

        private void MigrateDcLinkDefaultPowerValues(IGraph graph)
        {
            // Every DC link group is reset whatever it held before, so values earlier stored under
            // these keys are overwritten.
            foreach (var dcLink in GetDcLinks(graph))
            {
                var writeDcLink = graph.GetWriter(dcLink);
                SetFactorsAndAdditionalPowersDefaultValues(writeDcLink);
            }
        }

        private void SetFactorsAndAdditionalPowersDefaultValues(IPropertyContainer? propertyContainer)
        {
            if (propertyContainer != null)
            {
                // Both factors are set to 1.0.
                var percentPowerContFactor = new SZDouble(1.0d);
                var percentPowerMaxFactor = new SZDouble(1.0d);
                propertyContainer.StoreSZDouble(DCLinkPowerContinuousPowerFactor, percentPowerContFactor);
                propertyContainer.StoreSZDouble(DCLinkPowerMaxPowerFactor, percentPowerMaxFactor);

                const bool shouldConsiderAdditionalPwr = true;
                propertyContainer.StoreBool(DcLinkShouldConsiderAdditionalPowers, shouldConsiderAdditionalPwr);

                // The list holds one AdditionalPower built with its default constructor, so each
                // DC link starts with exactly one entry.
                var additionalPowers = new List<AdditionalPower>() { new AdditionalPower() };
                propertyContainer.StoreList(DcLinkAdditionalPowers, additionalPowers);
            }
        }
        #endregion

        #region Mechnical Systems

        /// <summary>
        /// Returns without writing if any of the three stored strings is missing or its JSON
        /// deserializes to null. For the "RotaryTable" definition it adds a StartingAngularPosition
        /// parameter with value 0.0, plus that parameter's default unit, when either is absent.
        /// Other definitions are read and re-serialized with the same content.
        /// </summary>
        private void UpdateMechanicalSystemParametersAndUnits(IDevice device)
        {
            string? selectedMechanicalSystemDefinitionName = device.RestoreString("MechSysDefinitionName");
            if (selectedMechanicalSystemDefinitionName == null)
                return;

            string? restoredParameters = device.RestoreString("MechParameterValues");
            if (restoredParameters == null)
                return;

            List<ProjectParameterValue>? restoredParameterValues = JsonConvert.DeserializeObject<List<ProjectParameterValue>>(restoredParameters);
            if (restoredParameterValues == null)
                return;

            string? restoredUnits = device.RestoreString("MechUnitValues");
            if (restoredUnits == null)
                return;

            Dictionary<string, UnitId?>? restoredUnitIds = JsonConvert.DeserializeObject<Dictionary<string, UnitId?>>(restoredUnits);
            if (restoredUnitIds == null)
                return;

            // Special handling for RotaryTables:
            // - add new paramter StartingAngularPosition
            // - add default unit for StartingAngularPosition
            if (selectedMechanicalSystemDefinitionName == "RotaryTable")
            {
                // The existence check keeps this step repeatable: a second run finds the entry and
                // adds no duplicate.
                var starAngularPositionParamValue = restoredParameterValues.FirstOrDefault(a => a.Name == "StartingAngularPosition");
                if (starAngularPositionParamValue == null)
                {
                    var newStartAngularPosParameter = ParameterDefinitionConstants.StartingAngularPosition;
                    var newStartAngularPosParamValue = new ProjectParameterValue()
                    {
                        Name = newStartAngularPosParameter.Name,
                        SigDigit = newStartAngularPosParameter.SignificantDigits,
                        Value = 0.0
                    };
                    restoredParameterValues.Add(newStartAngularPosParamValue);
                }

                // Checked separately from the parameter, so a project that already has the value
                // but not the unit, or the reverse, gets only the missing part.
                if (!restoredUnitIds.ContainsKey("StartingAngularPosition"))
                {
                    restoredUnitIds.Add("StartingAngularPosition",
                        ParameterDefinitionConstants.StartingAngularPosition.DefaultUnitId);
                }
            }

            // Both properties are written back even when nothing was added, using SetProperty
            // rather than StoreString.
            string serializedParametersValues = JsonConvert.SerializeObject(restoredParameterValues);
            device.SetProperty("MechParameterValues", serializedParametersValues);
            string serializedUnits = JsonConvert.SerializeObject(restoredUnitIds);
            device.SetProperty("MechUnitValues", serializedUnits);
        }
        #endregion
        #endregion
    }
}
