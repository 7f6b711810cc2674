using Cyravex.Plugin;
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Plugin.Mediator;

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter;

/// <summary>
/// Permissions for freq conv devices
/// </summary>
public class FreqConvDevicePermission : IDevicePermission
{
    private readonly IReadOnlyDevice _device;

    /// <summary>
    /// Initializes a new instance of the <see cref="FreqConvDevicePermission"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    public FreqConvDevicePermission(IReadOnlyDevice device)
    {
        _device = device;
    }

    /// <summary>
    /// Converter devices can never be moved within the project tree; they can only be pasted.
    /// </summary>
    public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return false;
    }

    /// <inheritdoc />
    public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
    {
        return false;
    }

    /// <inheritdoc />
    public bool CanMoveInside(IProjectTreeGroup newParent)
    {
        return false;
    }

    /// <inheritdoc />
    public bool CanPaste(IProjectTreeGroup newParent)
    {
        // The parent group is cast with as, so a group that is not extensible becomes null and is
        // not checked before use.
        var group = (newParent.Group as IReadOnlyExtensibleGroup);
        var isDeSystem = group.RestoreEnum<AxisDriveType>(nameof(AxisDriveType)) == AxisDriveType.ExtraLowVoltageIntegratedAxis;

        // Pasting is allowed only into a group that is not a DE system, is not an axis of a drive
        // system, and has already passed the portfolio selection.
        return !isDeSystem && !group.IsAxis4DriveSystem() && WasPortfolioSelectionVisited4Axis(group);
    }

    /// <summary>
    /// Whether the Portfolio selection was already passed for an axis.
    /// </summary>
    /// <param name="extensibleGroup">The group to check.</param>
    /// <returns></returns>
    private bool WasPortfolioSelectionVisited4Axis(IReadOnlyExtensibleGroup extensibleGroup)
    {
        var isVisited = extensibleGroup.RestoreBool("PortfolioSelectionVisited");
        // A flag that was never stored counts as not visited.
        return isVisited.HasValue && isVisited.Value;
    }
}
