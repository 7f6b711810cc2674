/*
 * Updates the motor-solution settings and DC link clearances of a project graph. Axis groups,
 * rotary motor devices and drive system devices have old MotorSolution_Str names renamed. When the
 * FcMounting read from the axis itself, or from the device's group, is motor- or wall-mounted,
 * they also get a DriveSystem MotorSolution. Rotary motors whose base-type order number starts
 * with 1PH3 then get ConverterDutyMotor on both the motor and its group. DC link groups have their
 * clearance lists emptied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.DCLink.DomainModel.Arrangement;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    ///  1) Migrate MotorSolution (String) for Axis Group, Motors and Drive Systems
    ///  2) Migrate MotorSoluiton (Enum) for Drive Systems
    ///  3) Migrate DCLink Clearance defaults     
    /// </summary>
    public class MigratorFromVersion2022_07_ToVersion2022_08 : IMigrationStep
    {
        /// <summary>
        /// Property keys shared by the steps below; MotorSolution_Str holds a name as a string, and
        /// MotorSolution holds the enum.
        /// </summary>
        private const string PropertyName_MotorSolution_Str = "MotorSolution_Str";
        private const string PropertyName_MotorSolution = "MotorSolution";
        private const string PropertyName_PortfolioFcMounting = "FcMounting";
        private const string PropertyName_OrderNumberBasetype = "OrdNmb_Basetype";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, "graph");

            MigrateMotorSolutionInAxes(graph);
            MigrateMotorSolutionInMotorsAndDriveSystems(graph);
            MigrateClearanceDefault(graph);
            // This step runs last, so for a 1PH3 motor its ConverterDutyMotor replaces any
            // DriveSystem value written to the same container by the earlier steps.
            MigrateMotorSolutionFor1PH3(graph);
        }

        private void MigrateMotorSolutionInAxes(IGraph graph)
        {
            var axes = GetAxes(graph);
            foreach (var axis in axes)
            {
                var writeModel = graph.GetWriter(axis);
                MigrateMotorSolutionStringInMotorOrDriveSystemOrAxis(writeModel);
                // The mounting is read from the axis group itself and may be absent.
                var portfolioFcMounting = axis.RestoreEnum<PortfolioFcMounting>(PropertyName_PortfolioFcMounting);
                MigrateMotorSolutionForDriveSystemInDriveSystemOrAxis(writeModel, portfolioFcMounting);
            }
        }

        private void MigrateMotorSolutionInMotorsAndDriveSystems(IGraph graph)
        {
            var motorsAndDriveSystems = GetMotorsAndDriveSystems(graph);
            foreach (var motorOrDriveSystem in motorsAndDriveSystems)
            {
                var writeModel = graph.GetWriter(motorOrDriveSystem);
                MigrateMotorSolutionStringInMotorOrDriveSystemOrAxis(writeModel);
                // For devices the mounting is read from the device's group rather than from the
                // device.
                var portfolioFcMounting = motorOrDriveSystem.GetGroup().RestoreEnum<PortfolioFcMounting>(PropertyName_PortfolioFcMounting);
                MigrateMotorSolutionForDriveSystemInDriveSystemOrAxis(writeModel, portfolioFcMounting);
            }
        }

        private void MigrateMotorSolutionFor1PH3(IGraph graph)
        {
            var motors = GetMotors(graph);

            foreach (var motor in motors)
            {
                var groupReadModel = motor.GetGroup();
                var groupContainer = graph.GetWriter(groupReadModel);

                var motorContainer = graph.GetWriter(motor);

                MigrateMotorSolutionFor1PH3Motor(groupContainer, motorContainer);
            }
        }

        /// <summary>
        /// Writes ConverterDutyMotor to both the group and the motor when the base-type order
        /// number starts with 1PH3; other motors, or those without a number, are left as they are.
        /// </summary>
        private static void MigrateMotorSolutionFor1PH3Motor(IPropertyContainer groupContainer, IPropertyContainer motorContainer)
        {
            if (null != motorContainer && null != groupContainer)
            {
                string? motorOrDriveSystemTableNumber = motorContainer.RestoreString(PropertyName_OrderNumberBasetype);
                if(string.IsNullOrEmpty(motorOrDriveSystemTableNumber))
                {
                    return;
                }
                if (motorOrDriveSystemTableNumber.StartsWith("1PH3"))
                {
                    //First Store MotorSolution in Group
                    groupContainer.StoreEnum<MotorSolution>(PropertyName_MotorSolution, MotorSolution.ConverterDutyMotor);

                    //and then MotorSolution in Motor
                    motorContainer.StoreEnum<MotorSolution>(PropertyName_MotorSolution, MotorSolution.ConverterDutyMotor);
                }
            }
        }

        /// <summary>
        /// Renames the two old string values; any other value, including a missing one, is left
        /// unchanged. For example, Reluctance becomes ConverterDutyMotor.
        /// </summary>
        private static void MigrateMotorSolutionStringInMotorOrDriveSystemOrAxis(IPropertyContainer axisOrMotorOrDriveSystemContainer)
        {
            if (null != axisOrMotorOrDriveSystemContainer)
            {
                string? oldMotorSolutionValue = axisOrMotorOrDriveSystemContainer.RestoreString(PropertyName_MotorSolution_Str);

                if (oldMotorSolutionValue == "StandardAsynchronous")
                {
                    axisOrMotorOrDriveSystemContainer.StoreString(PropertyName_MotorSolution_Str, "MainsMotorAtConverter");
                }

                if (oldMotorSolutionValue == "Reluctance")
                {
                    axisOrMotorOrDriveSystemContainer.StoreString(PropertyName_MotorSolution_Str, "ConverterDutyMotor");
                }
            }
        }

        /// <summary>
        /// Sets MotorSolution to DriveSystem only for motor-mounted or wall-mounted systems; with
        /// no mounting value or any other mounting, the stored value is kept.
        /// </summary>
        private static void MigrateMotorSolutionForDriveSystemInDriveSystemOrAxis(IPropertyContainer? container, PortfolioFcMounting? portfolioFcMounting)
        {
            if (null != container)
            {
                if (!portfolioFcMounting.HasValue)
                {
                    return;
                }

                if (portfolioFcMounting.Value == PortfolioFcMounting.MotorMountedSystem || portfolioFcMounting.Value == PortfolioFcMounting.WallMountedSystem)
                {
                    container.StoreEnum<MotorSolution>(PropertyName_MotorSolution, MotorSolution.DriveSystem);
                }
            }
        }
        
        private IEnumerable<IReadOnlyExtensibleGroup> GetAxes(IReadOnlyGraph graph)
        {
            // Axis groups are matched by the runtime type of their group type.
            return graph.GetExtensibleGroups().Where(d => d.Type is AxisGroupType);
        }

        private IEnumerable<IReadOnlyDevice> GetMotorsAndDriveSystems(IReadOnlyGraph graph)
            {
                // Both rotary motors and drive systems go through the same rename and drive-system
                // steps.
                return graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()) || d.DeviceType.Equals(DriveSystemDeviceType.GetInstance()));
            }
        
        private static IEnumerable<IReadOnlyDevice> GetMotors(IReadOnlyGraph graph)
        {
            return graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
        }
        
        // Migrates the default values for DC link clearances. Migration step shall overwrite existing default values.
        private void MigrateClearanceDefault(IGraph graph)
        {
            var dcLinks = GetDcLinks(graph);
            foreach (var dcLink in dcLinks)
            {
                var writeModel = graph.GetWriter(dcLink);
                writeModel.StoreListJson<Clearance>("DcLinkClearances", Array.Empty<Clearance>());
                writeModel.StoreListJson<ArrangementOrderData>("DcLinkClearanceOrder", Array.Empty<ArrangementOrderData>());
            }
        }
        private IEnumerable<IReadOnlyExtensibleGroup> GetDcLinks(IReadOnlyGraph graph)
        {
            return graph.GetExtensibleGroups().Where(d => d.Type is DcLinkGroupType);
        }

        /// <summary>
        /// Nothing runs after the main pass for this version step.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {
        }
    }
}
