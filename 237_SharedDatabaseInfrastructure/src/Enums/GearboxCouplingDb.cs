/*
 * Coupling flags Direct 1 and Flange 2; both set gives 3.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum GearboxCouplingDb
{
    [DbString("Direct")] Direct = 1,
    [DbString("Flange")] Flange = 2
}
