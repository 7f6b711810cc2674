/*
 * A flags enum of two bits, so Standard and Planetary together give 3.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum GearboxCategoryDb
{
    [DbString("Standard")] Standard = 1,
    [DbString("Planetary")] Planetary = 2
}
