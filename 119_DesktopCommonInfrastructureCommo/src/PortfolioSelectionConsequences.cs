/*
 * Extension methods that classify an extensible group by reading its stored properties. Each check
 * first returns false for a null group or one whose GroupTypeId is not the axis group type, then
 * restores the needed enums from the group and tests them. The drive-system check hands its
 * decision to ArePortfolioData4DriveSystem, which can also be called directly with raw values.
 */
using System;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;

namespace Desktop.Common.Infrastructure.Commons;

public static class PortfolioSelectionConsequences
{
    public static bool IsAxis4DriveSystem(this IReadOnlyExtensibleGroup extensibleGroup)
    {
        if (extensibleGroup == null)
        {
            return false;
        }

        if (!IsAxis(extensibleGroup))
        {
            return false;
        }

        var installation = SerializationHelperCommons.RestoreEnum<PortfolioInstallation>(extensibleGroup, "Installation");
        var fcMounting = SerializationHelperCommons.RestoreEnum<PortfolioFcMounting>(extensibleGroup, "FcMounting");
        // A missing AxisDriveType falls back to the enum's default value instead of ending the
        // check.
        var axisDriveType = SerializationHelperCommons.RestoreEnum<AxisDriveType>(extensibleGroup, "AxisDriveType").GetValueOrDefault();

        return ArePortfolioData4DriveSystem(axisDriveType, installation, fcMounting);
    }

    public static bool IsAxis4ElvIntegrated(this IReadOnlyExtensibleGroup extensibleGroup)
    {
        if (extensibleGroup == null)
        {
            return false;
        }

        if (!IsAxis(extensibleGroup))
        {
            return false;
        }

        var axisDriveType = SerializationHelperCommons.RestoreEnum<AxisDriveType>(extensibleGroup, "AxisDriveType");
        // A missing drive type yields false rather than throwing.
        return axisDriveType != null && axisDriveType == AxisDriveType.ExtraLowVoltageIntegratedAxis;
    }

    public static bool IsAlienMotor(this IReadOnlyExtensibleGroup extensibleGroup)
    {
        if (extensibleGroup == null)
        {
            return false;
        }

        if (!IsAxis(extensibleGroup))
        {
            return false;
        }

        var motorSolution = SerializationHelperCommons.RestoreEnum<MotorSolution>(extensibleGroup, "MotorSolution").GetValueOrDefault();
        return motorSolution == MotorSolution.Alien;
    }

    public static bool ArePortfolioData4DriveSystem(AxisDriveType axisDriveType, PortfolioInstallation? installation, PortfolioFcMounting? mounting)
    {
        // Extra-low-voltage drive types never count as drive systems, whatever the installation.
        if (axisDriveType.IsExtraLowVoltage())
        {
            return false;
        }

        // Only an industrial-cabinet installation with DIN-rail or undefined mounting qualifies;
        // for example, IndustrialCabinet with null mounting gives false.
        if (installation != null && mounting != null && installation == PortfolioInstallation.IndustrialCabinet)
        {
            return mounting == PortfolioFcMounting.DINrail || mounting == PortfolioFcMounting.Undefined;
        }

        return false;
    }

    /// <summary>
    /// Determines if the given extensible group is an axis.
    /// </summary>
    public static bool IsAxis(IReadOnlyExtensibleGroup extensibleGroup)
    {
        // The null-conditional access turns a null group into a null type id, so IsAxis returns
        // false for it.
        var extensibleGroupTypeId = extensibleGroup?.GetProperty("GroupTypeId");
        return string.Equals(Guids4Plugin.AxisGroupTypeId.ToString(), extensibleGroupTypeId);
    }
}
