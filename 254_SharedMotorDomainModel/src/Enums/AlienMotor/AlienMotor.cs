using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums.AlienMotor;

/// <summary>
/// enum for motor's power connection types (variants)
/// </summary>
public enum PowerCableVariant
{
    /// <summary>
    /// standard power connector variant 3A
    /// </summary>
    [Description("Standard")]
    Standard,
}
      
/// <summary>
/// enum for motor's signal connection types (variants)
/// </summary>
public enum SignalType
{
    /// <summary>
    /// standard signal connector variant
    /// </summary>
    [Description("Standard")]
    Standard,

    /// <summary>
    /// no signal connection at all
    /// </summary>
    [Description("NoEncoder")]
    NoEncoder,
}

/// <summary>
/// enum for power connector's cable length
/// </summary>
//prettier-ignore
public enum PowerCableLength
{
    /// <summary>
    /// Underlying values are lengths in millimetres. For example, _1_5m = 1500 for 1.5 m, and the
    /// Description gives the metre form.
    /// </summary>
    [Description("0.04 m")]
    _0_04m = 40,

    /// <summary>
    /// No member is 0, so default(PowerCableLength) names no length.
    /// </summary>
    [Description("0.2 m")]
    _0_2m = 200,

    [Description("0.25 m")]
    _0_25m = 250,

    [Description("0.4 m")]
    _0_4m = 400,

    [Description("0.5 m")]
    _0_5m = 500,

    [Description("0.75 m")]
    _0_75m = 750,

    [Description("0.8 m")]
    _0_8m = 800,

    [Description("1.0 m")]
    _1_0m = 1000,

    [Description("1.2 m")]
    _1_2m = 1200,

    [Description("1.5 m")]
    _1_5m = 1500,

    [Description("1.75 m")]
    _1_75m = 1750,

    [Description("2.0 m")]
    _2_0m = 2000,

    [Description("2.2 m")]
    _2_2m = 2200,

    [Description("2.3 m")]
    _2_3m = 2300,

    [Description("2.5 m")]
    _2_5m = 2500,

    [Description("2.75 m")]
    _2_75m = 2750,

    [Description("3.0 m")]
    _3_0m = 3000,

    [Description("4.0 m")]
    _4_0m = 4000,

    [Description("5.0 m")]
    _5_0m = 5000,

    [Description("6.0 m")]
    _6_0m = 6000,

    [Description("7.0 m")]
    _7_0m = 7000,

    [Description("8.0 m")]
    _8_0m = 8000,

    [Description("10.0 m")]
    _10_0m = 10000,

    [Description("12.0 m")]
    _12_0m = 12000,

    /// <summary>
    /// Values rise with length, so comparing members numerically compares cable lengths.
    /// </summary>
    [Description("15.0 m")]
    _15_0m = 15000
}

/// <summary>
/// enum for power cables - signal cables - combined cables
/// </summary>
public enum CableType
{
    /// <summary>
    /// The only member has implicit value 0, so it is also the value of an unset field.
    /// </summary>
    [Description("Standard")]
    Standard,
}

/// <summary>
/// enum for signal cable's cable length
/// </summary>
//prettier-ignore
public enum SignalCableLength
{
    /// <summary>
    /// Values are millimetres as for power cables, but the list starts at 0.2 m with no 0.04 m
    /// entry. No member is 0, so the default names no length.
    /// </summary>
    [Description("0.2 m")]
    _0_2m = 200,

    [Description("0.25 m")]
    _0_25m = 250,

    [Description("0.5 m")]
    _0_5m = 500,

    [Description("0.75 m")]
    _0_75m = 750,

    [Description("1.0 m")]
    _1_0m = 1000,

    [Description("1.2 m")]
    _1_2m = 1200,

    [Description("1.5 m")]
    _1_5m = 1500,

    [Description("1.75 m")]
    _1_75m = 1750,

    [Description("2.0 m")]
    _2_0m = 2000,

    [Description("2.2 m")]
    _2_2m = 2200,

    [Description("2.3 m")]
    _2_3m = 2300,

    [Description("2.5 m")]
    _2_5m = 2500,

    [Description("2.75 m")]
    _2_75m = 2750,

    [Description("3.0 m")]
    _3_0m = 3000,

    [Description("4.0 m")]
    _4_0m = 4000,

    [Description("5.0 m")]
    _5_0m = 5000,

    [Description("6.0 m")]
    _6_0m = 6000,

    [Description("7.0 m")]
    _7_0m = 7000,

    [Description("8.0 m")]
    _8_0m = 8000,

    [Description("10.0 m")]
    _10_0m = 10000,

    [Description("12.0 m")]
    _12_0m = 12000,

    [Description("15.0 m")]
    _15_0m = 15000
}

/// <summary>
/// enum for power connectors of a motor
/// </summary>
/// <remarks>
/// these enum values are later translated into proper order numbers
/// </remarks>
public enum PowerCableConnector
{
    /// <summary>
    /// standard power connector - for LinMot
    /// </summary>
    [Description("A")]
    A,

    /// <summary>
    /// standard power connector - for SimoPrime and ThirdParty
    /// </summary>
    [Description("F")]
    F,
}

/// <summary>
/// enum for signal connectors of a motor
/// </summary>
/// <remarks>
/// these enum values are later translated into proper order numbers
/// </remarks>
public enum SignalConnector
{
    /// <summary>
    /// standard signal connector - for LinMot
    /// </summary>
    [Description("C")]
    C,

    /// <summary>
    /// standard signal connector - for SimoPrime and ThirdParty
    /// </summary>
    [Description("G")]
    G,
}
