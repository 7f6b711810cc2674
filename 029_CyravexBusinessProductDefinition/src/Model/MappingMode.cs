/*
 * Flags enum with one distinct bit per mode, so Family | MappingTarget gives 0b0101.
 */
using System;

namespace Cyravex.Business.ProductDefinition.Model;

[Flags]
public enum MappingMode
{
    None = 0b0000,
    Family = 0b0001,
    MappingSource = 0b0010,
    MappingTarget = 0b0100,
    MappintItSelf = 0b1000
}
