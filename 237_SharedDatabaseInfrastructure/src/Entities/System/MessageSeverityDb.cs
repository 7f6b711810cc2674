/*
 * Severity flags with DbString texts; Error's value 3 also equals Info | Warning.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Entities.System;

[Flags]
public enum MessageSeverityDb
{
    [DbString("Info")] Info = 1,
    [DbString("Warning")] Warning = 2,
    [DbString("Error")] Error = 3
}
