/*
 * DriveCliq cable types RJ45, M12 and M17, with matching DbString texts.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum DriveCliqCableTypeDb
{
    [DbString("RJ45")] RJ45,
    [DbString("M12")] M12,
    [DbString("M17")] M17
}
