/*
 * Dust zone flags where None is bit 1, so zero matches no member.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum ExplosionProtectionDustDb
{
    [DbString("none")] None = 1,
    [DbString("21")] Zone21 = 2,
    [DbString("22")] Zone22 = 4
}
