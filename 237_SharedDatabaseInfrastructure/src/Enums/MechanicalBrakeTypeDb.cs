/*
 * Flags without texts; HoldingAndWorkingBrake 3 equals HoldingBrake 1 OR WorkingBrake 2.
 */
using System;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum MechanicalBrakeTypeDb
{
    HoldingBrake = 1,
    WorkingBrake = 2,
    HoldingAndWorkingBrake = 3
}
