/*
 * Decides what the project tree allows for a drive-system device. Every move is refused, and a
 * paste is accepted only into an axis group with the same motor solution as the device and a
 * matching gearbox requirement.
 */
using SerializationHelper = Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Commons;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Motor.PlugIn.Types;

public class DriveSystemDevicePermission : IDevicePermission, IIdentifiablePermission
{
  private readonly IReadOnlyDevice _device;

  public DriveSystemDevicePermission(IReadOnlyDevice device)
  {
    _device = device;
  }

  #region IDevicePermission Implementation
  public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
  {
    return false;
  }

  public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
  {
    return false;
  }

  public bool CanMoveInside(IProjectTreeGroup newParent)
  {
    return false;
  }

  public bool CanPaste(IProjectTreeGroup newParent)
  {
    var axis = newParent.Group as IReadOnlyExtensibleGroup;

    var newParentSolution = SerializationHelper.SerializationHelperCommons.RestoreEnum<MotorSolution>(axis, "MotorSolution");

    var actualSolution = SerializationHelper.SerializationHelperCommons.RestoreEnum<MotorSolution>(_device, "MotorSolution");

    // Only these two axis kinds can take a paste. Any other group is refused before the gearing
    // check.
    if (!PortfolioSelectionConsequences.IsAxis4ElvIntegrated(axis) && !PortfolioSelectionConsequences.IsAxis4DriveSystem(axis))
    {
      return false;
    }

    // This is true for a drive-system axis, or when the device stores IsGeared as true. A missing
    // or false flag counts as false.
    var isParentGeared = PortfolioSelectionConsequences.IsAxis4DriveSystem(axis) || SerializationHelper.SerializationHelperCommons.RestoreBool(_device, "IsGeared") == true;
    var isParentDriveTrain = SerializationHelper.SerializationHelperCommons.RestoreBool(axis, "GearboxRequired") == true;

    // Example: a drive-system axis with GearboxRequired missing gives true against false, so the
    // paste is refused even when the solutions match.
    return newParentSolution == actualSolution && isParentGeared == isParentDriveTrain;
  }
  #endregion
}
