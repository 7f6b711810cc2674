/*
 * Reads a container's stored "AxisDriveType" property as an enum, returning the enum's default
 * value when the restore yields null.
 */
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.PlugIn.Types;

public static class AxisHelper
{
    public static AxisDriveType GetDriveType(this IReadOnlyPropertyContainer container)
    {
        return container.RestoreEnum<AxisDriveType>("AxisDriveType") ?? default;
    }
}
