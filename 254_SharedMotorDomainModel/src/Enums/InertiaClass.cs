/*
 * Inertia class with Unknown as zero and Any as 1, then 2 to 4 in declaration order, each
 * Description matching its name.
 */
using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// Inertia Data
/// </summary>
//prettier-ignore
public enum InertiaClass
{
    [Description("Unknown")]
    Unknown = 0,

    [Description("Any")]
    Any,

    [Description("HighDynamicLowInertia")]
    HighDynamicLowInertia,

    [Description("Compact")]
    Compact,

    [Description("HighInertia")]
    HighInertia
}
