using Shared.Common.Infrastructure.PropertyNames.Motor;
using Shared.Common.Infrastructure.PropertyNames.Axis;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.PlugIn.Types
{
    /// <summary>
    /// Implements IDevicePermission interface, provide functionality of Drive system Builder like
    /// Copy and paste Adapter, Copy and paste Motor. The availability to perform these operation 
    /// is checked with the respective interface implemented in the class. If unable to paste Motor then
    /// return false from this interface and get the desired functionality
    /// </summary>
    public class MotorDevicePermission : IDevicePermission
    {
        /// <summary>
        /// The device being copied; the drive group it would be pasted into comes with each call.
        /// </summary>
        private readonly IReadOnlyDevice _device;

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorDevicePermission"/> class.
        /// </summary>
        /// <param name="device">The device for which permission is checked.</param>
        public MotorDevicePermission(IReadOnlyDevice device)
        {
            _device = device;
        }

        /// <inheritdoc/>
        public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            // Moving a motor within the project tree is never allowed; only pasting is checked.
            return false;
        }

        /// <inheritdoc/>
        public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            return false;
        }

        /// <inheritdoc/>
        public bool CanMoveInside(IProjectTreeGroup newParent)
        {
            return false;
        }

        /// <inheritdoc/>
        public bool CanPaste(IProjectTreeGroup newParent)
        {
            const string sMainsFrequency = "MainsFrequency";
            const string sPoleSpeedFrequencySelection = "PoleSpeedFrequencySelection";

            // The cast has no null check, so a target group that is not an
            // IReadOnlyExtensibleGroup throws on the next line.
            var project = newParent.Group as IReadOnlyExtensibleGroup;
            var axis4DriveSystemShared = project.IsAxis4DriveSystem();
            if (axis4DriveSystemShared)
            {
                return false;
            }

            var alienMotorTypeShared = project.IsAlienMotor();
            if (alienMotorTypeShared)
            {
                return false;
            }

            // A group whose portfolio selection was never visited, or has no stored flag, rejects
            // every paste.
            var isVisited4Axis = WasPortfolioSelectionVisited4Axis(project);

            if (!isVisited4Axis)
            {
                return false;
            }
            var axisDriveType = project.RestoreEnum<AxisDriveType>(nameof(AxisDriveType));
            // A drive group with a stored drive type requires the motor's group to have the same
            // drive type where either of them is extra low voltage; a motor group with no stored
            // type is allowed.
            if (axisDriveType.HasValue)
            {
                //Check if Motor and AxisDriveTypes are matching -> Low voltage and extra low voltage motors could only be used together with the defined drive system
                var motorDriveType = _device.GetGroup().RestoreEnum<AxisDriveType>(nameof(AxisDriveType)); ;

                if (motorDriveType.HasValue && motorDriveType.Value != axisDriveType.Value
                    && (axisDriveType.Value.IsExtraLowVoltage() || motorDriveType.Value.IsExtraLowVoltage()))
                {
                    return false;
                }
            }
            var frequencyCat = project.RestoreInt(sMainsFrequency);
            var groupMotorSolution = project.RestoreEnum<MotorSolution>(nameof(MotorSolution));
            var selectedMotorSolution = _device.RestoreEnum<MotorSolution>(nameof(MotorSolution));
            string sourceGearboxCategory = default;
            string targetGearboxCategory = default;
            string sourceCoupling = default;
            string targetCoupling = default;
            var isGeared = _device.RestoreBool(MotorGraphPropertyNames.IsGeared);
            var isGearRequired = project.RestoreBool(AxisGraphPropertyNames.GearboxRequired);
            // Gearbox category and coupling are compared only when the motor is geared and the
            // group requires a gearbox; otherwise both sides stay null and match.
            bool gearBoxGood = isGeared.HasValue && isGearRequired.HasValue && isGeared.Value && isGearRequired.Value;
            var mfSelection = _device.RestoreEnum<PoleSpeedFrequencySelection>(sPoleSpeedFrequencySelection);
            int? motorFrequencySelection = mfSelection.HasValue ? mfSelection.Value.GetMotorFrequencySelection() : (int?)null;
            if (gearBoxGood)
            {
                sourceGearboxCategory = project?.GetProperty("GearboxCategory");
                var requiredGearboxType = _device.RestoreEnum<GearboxType>("RequiredGearboxType");
                targetGearboxCategory = sourceGearboxCategory;
                if (requiredGearboxType.HasValue)
                {
                    // The motor's required gearbox type, when set, overrides the group's category,
                    // and it is compared as the integer text of its category.
                    targetGearboxCategory = ((int)requiredGearboxType.Value.ConvertType2Category()).ToString();
                }

                sourceCoupling = project?.GetProperty("GearboxCoupling");
                targetCoupling = ((IReadOnlyDevice)_device).GetProperty("GearboxCoupling");

            }
            bool isGeareRequired = isGeared.HasValue && isGeared.Value;
            bool isGearboxRequired = isGearRequired.HasValue && isGearRequired.Value;
            bool isMotorFrequencySelection = false;
            // A motor with no stored pole/speed frequency selection fits any mains frequency.
            if (!motorFrequencySelection.HasValue)
            {
                isMotorFrequencySelection = true;
            }
            else if (frequencyCat.HasValue)
            {
                // A 50 Hz group takes selections 50 or 87; a 60 Hz group takes 60, 104, 6050 or
                // 1087; any other mains frequency, or none, rejects a motor that has a selection.
                if (50 == frequencyCat.Value)
                {
                    if (50 == motorFrequencySelection.Value || 87 == motorFrequencySelection.Value)
                    {
                        isMotorFrequencySelection = true;
                    }
                }
                else if (60 == frequencyCat.Value)
                {
                    if (60 == motorFrequencySelection.Value || 104 == motorFrequencySelection.Value || 6050 == motorFrequencySelection.Value || 1087 == motorFrequencySelection.Value)
                    {
                        isMotorFrequencySelection = true;
                    }
                }
            }
            // All five conditions must hold; a missing MotorSolution on both sides counts as
            // equal.
            if ((isGeareRequired == isGearboxRequired) && (groupMotorSolution == selectedMotorSolution) && (sourceGearboxCategory == targetGearboxCategory) && (sourceCoupling == targetCoupling) && isMotorFrequencySelection)
            {
                return true;
            }
            return false;
        }

        private bool WasPortfolioSelectionVisited4Axis(IReadOnlyExtensibleGroup extensibleGroup)
        {
            var porfolioSelectVisited4Axis = extensibleGroup.RestoreBool(nameof(AxisGraphPropertyNames.PortfolioSelectionVisited));
            if (!porfolioSelectVisited4Axis.HasValue)
            {
                return false;
            }
            return porfolioSelectVisited4Axis.Value;
        }
    }
}
