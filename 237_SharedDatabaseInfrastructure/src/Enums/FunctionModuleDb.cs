/*
 * Function modules as bit flags 1 to 16 with letter codes, so any mix fits one value; for example,
 * SC and BP give 17.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum FunctionModuleDb
{
    [DbString("SC")] SetpointChannel = 1,
    [DbString("EBC")] ExtendedBrakeControl = 2,
    [DbString("TC")] TechnologyController = 4,
    [DbString("EMM")] ExtendedMessagesMonitoring = 8,
    [DbString("BP")] BasicPositioner = 16
}
