/*
 * Power-of-two byte flags that combine with bitwise OR; no member has the value zero.
 */
using System;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

[Flags]
public enum CreateDeviceOptions : byte
{
    MechanicsOnly = 1,
    TraversingOnly = 2,
    MechanicsAndTraversing = 4,
    DeleteExisting = 8,
}
