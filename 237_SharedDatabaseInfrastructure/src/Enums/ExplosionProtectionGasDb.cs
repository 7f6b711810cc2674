/*
 * Gas zone flags laid out like the dust enum: None 1, Zone1 2, Zone2 4.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum ExplosionProtectionGasDb
{
    [DbString("none")] None = 1,
    [DbString("1")] Zone1 = 2,
    [DbString("2")] Zone2 = 4
}
