/*
 * Rewrites axis, motor and container properties in the project graph for the step from 2024.10 to
 * 2024.11. DoMigration runs four passes in a fixed order on the same graph: safety-function flags,
 * DriveCliq connections (handed to DriveCliqMigrationHelper), a new flag on signal-connection
 * containers, and a gearbox rating on geared motors. Each pass reads and writes named properties
 * through SerializationHelperCommons, and the names are the constants below. DoFinalizeMigration
 * does nothing for this step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2024_10VersionObjects;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.PlugIn;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Behandelt alle Datenmigrationen für den Schritt von Version 2024.10 zu 2024.11.
    /// </summary>
    public sealed class MigratorFromVersion2024_10_ToVersion2024_11 : IMigrationStep
    {
        #region Properties

        private const string SafetyFunctionsProperty = "SafetyFunctions";
        private const string SafetyFunctionsStringProperty = "SafetyFunctions_Str";

        /// <summary>
        /// Bit masks inside the integer SafetyFunctions property. MigrateSafetySettings clears the
        /// first mask and sets the second.
        /// </summary>
        private const int SS1_Value     = 0x2;
        private const int SS1t_Value  = 0x2000;

        /// <summary>
        /// Entries in the comma-separated SafetyFunctions_Str text. They are swapped at the same
        /// time as the bit masks above.
        /// </summary>
        private const string SS1_Str_Value = "SS1";
        private const string SS1t_Str_Value = "SS1t";

        private const string ContainerType_CableSignalConnection               = "SignalConnection";
        /// <summary>
        /// AddCableSignalConnectionProperty writes this as false on the signal-connection container
        /// of each axis.
        /// </summary>
        public const  string UseSecondSmxSlotProperty = "UseSecondSmxSlot";

        private const string AxisGraphPropertyName_GearboxCategory = "GearboxCategory";

        private const string MotorGraphPropertyName_IsGeared = "IsGeared";
        private const string MotorGraphPropertyName_GearBoxRating = "GearBoxRating";

        #endregion

        #region IMigrationStep Member

        /// <summary>
        /// Führt die Datenmigration für das Update im Graphen aus.
        /// </summary>
        /// <param name="graph">Der Graph.</param>
        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, "graph");
            MigrateSafetySettings(graph);
            MigrateDriveCliqConnections(graph);
            AddCableSignalConnectionProperty(graph);
            MigrateGearboxRating(graph);
        }

        /// <summary>
        /// Geht explizit die Graphelemente durch und reichert diese mit der neuen Eigenschaft UseSecondSmxSlot an.
        /// </summary>
        /// <param name="graph">Der zu migrierende Graph.</param>
        private void AddCableSignalConnectionProperty(IGraph graph)
        {
            // Only the first container of type "SignalConnection" in each axis gets the flag. Axes
            // without such a container are left unchanged. The value is written through the writer
            // that graph.GetWriter returns for that container.
            foreach (IExtensibleGroup g in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                IReadOnlyArticleContainer signalConnection = g.GetContainers().FirstOrDefault(x => x.ContainerType == ContainerType_CableSignalConnection);
                if (signalConnection != null)
                {
                    SerializationHelperCommons.StoreBool(graph.GetWriter(signalConnection), UseSecondSmxSlotProperty, false);
                }
            }
        }

        /// <summary>
        /// Finalisiert die Datenmigration für das Update im Graphen aus.
        /// </summary>
        /// <param name="graph">Der Graph.</param>
        public void DoFinalizeMigration(IGraph graph)
        {
        }

        private static void MigrateGearboxRating(IGraph graph)
        {
            foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                // Only the first rotary motor device of each axis is checked.
                IDevice motor = axis.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
                if (motor != null)
                {
                    bool?                    isGeared        = SerializationHelperCommons.RestoreBool(motor, MotorGraphPropertyName_IsGeared);
                    GearboxCategory? gearboxCategory = SerializationHelperCommons.RestoreEnum<GearboxCategory>(axis, AxisGraphPropertyName_GearboxCategory);

                    // Both conditions must hold: the motor's IsGeared is true (false or a missing
                    // value skips it) and the axis GearboxCategory is Planetary. In every other
                    // case any stored GearBoxRating is left unchanged.
                    if (isGeared is true && gearboxCategory is GearboxCategory.Planetary)
                    {
                        SerializationHelperCommons.StoreEnum(motor, MotorGraphPropertyName_GearBoxRating, GearBoxRating.EnduranceStrength);
                    }
                }
            }

        }

        private static void MigrateSafetySettings(IGraph graph)
        {
            foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                // An axis is changed only if both the integer and the string property exist. If
                // the string is missing or empty, the axis is skipped.
                int? intSafetySettings = SerializationHelperCommons.RestoreInt(axis, SafetyFunctionsProperty);
                if (intSafetySettings == null) continue;

                int resultValue = intSafetySettings.Value; 

                string safetySettingsString = SerializationHelperCommons.RestoreString(axis, SafetyFunctionsStringProperty);
                if (string.IsNullOrEmpty(safetySettingsString)) continue;

                // Clearing the SS1 mask and comparing the result shows whether that bit was set.
                // For example, a stored value of 3 masks to 1, so the axis is migrated to 1 |
                // 0x2000 = 8193. A stored value of 1 stays 1, so the axis is skipped.
                int correctedSS1Value = (resultValue & ~SS1_Value);
                if (resultValue == correctedSS1Value) continue;

                resultValue = correctedSS1Value;
                resultValue |= SS1t_Value;

                // The split trims entries and drops empty ones. Remove takes out only the first
                // exact, case-sensitive "SS1", and "SS1t" is appended at the end only if it is not
                // already there. For example, "STO,SS1, SLS" becomes "STO, SLS, SS1t" after the
                // join with ", ".
                List<string> safetySettingsList = safetySettingsString.Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
                safetySettingsList.Remove(SS1_Str_Value);
                if (!safetySettingsList.Contains(SS1t_Str_Value))
                {
                    safetySettingsList.Add(SS1t_Str_Value);
                }
                safetySettingsString = string.Join(", ", safetySettingsList);

                // Both representations are written together, so the bit value and the text list
                // stay consistent.
                SerializationHelperCommons.StoreInt(axis, SafetyFunctionsProperty,  resultValue);
                SerializationHelperCommons.StoreString(axis, SafetyFunctionsStringProperty, safetySettingsString);
            }
        }

        private static void MigrateDriveCliqConnections(IGraph graph)
        {
            DriveCliqMigrationHelper.MigrateDQConnections(graph);
        }
        #endregion
    }
}
