/*
 * Flags enum with one bit per searchable field, so Name | Mlfb gives 9 and None matches no field.
 */
using System;

namespace Cyravex.Business.ProductDefinition.Model;

[Flags]
public enum SearchParameters
{
    None = 0,
    Name = 1 << 0,
    Text = 1 << 1,
    Description = 1 << 2,
    Mlfb = 1 << 3,
    Value = 1 << 4,
    DefaultValue = 1 << 5,
    Matrix = 1 << 6
}
