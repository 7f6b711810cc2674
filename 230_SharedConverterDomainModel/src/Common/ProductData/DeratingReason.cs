/*
 * Bit flags for why a rating was reduced; reasons combine by OR, e.g. LineVoltage | PulseFrequency
 * gives 6, and None is 0.
 */
using System;

namespace Shared.Converter.DomainModel.Common.ProductData;

[Flags]
public enum DeratingReason
{
    None                = 0,
    AmbientCondition    = 1 << 0,
    LineVoltage         = 1 << 1,
    PulseFrequency      = 1 << 2,
    RotationSpeed       = 1 << 3,
    WaterCooling        = 1 << 4,
    OutputFrequency     = 1 << 5,
    Igbt                = 1 << 6,
    ParallelConnection  = 1 << 7,
}
