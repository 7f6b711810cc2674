/*
 * Texts differ from bit values: _3AC is 2 but tagged 3, and _DC is 4 but tagged 0.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

[Flags]
public enum MainsPhasesDb
{
    [DbString("1")] _1AC = 1,
    [DbString("3")] _3AC = 2,
    [DbString("0")] _DC = 4
}
