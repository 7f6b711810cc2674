/*
 * Allows pasting a motor module only into a group that IsAxis accepts and whose stored
 * AxisDriveType is SingleAxis.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.Common;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

public class MotorModuleDevicePermission : BaseDevicePermission
{
    public MotorModuleDevicePermission(IReadOnlyDevice device) : base(device)
    {
    }

    public override bool CanPaste(IProjectTreeGroup newParent)
    {
        var parent = newParent.Group;
        // If the target group is not an IReadOnlyExtensibleGroup, lineup is null and is passed to
        // RestoreEnum and IsAxis as null.
        var lineup = parent as IReadOnlyExtensibleGroup;

        var axisIsVsd = SerializationHelperCommons.RestoreEnum<AxisDriveType>(lineup, "AxisDriveType") == AxisDriveType.SingleAxis;

        var isAxis = IsAxis(lineup);

        return isAxis && axisIsVsd;
    }
}
