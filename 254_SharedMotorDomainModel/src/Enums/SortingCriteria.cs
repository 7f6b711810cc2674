namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// <para>Sort result legend:</para>
/// <br/>
/// UNSORTED
/// <br/>
/// NO SORTING
/// <para>In the field on right side</para>
/// 1. <see cref="MotorPower"/>
/// <br/>
/// 2. <see cref="MotorSize"/>
/// <para>Between the brackets on same level</para>
/// 1. <see cref="RatedTorque"/>
/// 2. <see cref="StaticTorque"/>
/// 3. <see cref="RatedPower"/>
/// </summary>
public enum SortingCriteria
{
    /// <summary>
    /// UNKNOWN 0 is the default. Values are explicit, so new criteria can take 10 onward without
    /// shifting existing ones.
    /// </summary>
    UNKNOWN = 0,
    MotorPower = 1,
    GearboxSize = 2,
    RatedTorque = 3,
    StaticTorque = 4,
    RatedPower = 5,
    MotorSize = 6,
    /// <summary>
    /// Calculation is Power devided by MotorSize
    /// </summary>
    /// <remarks>Formula can be refectored withouth aggregation changes</remarks>
    PowerDensity = 7,
    /// <summary>
    /// Used for sorting in the motors and gearboxes result list.
    /// </summary>
    RatedForce = 8,
    /// <summary>
    /// Used for sorting in the motors and gearboxes result list.
    /// </summary>
    StaticForce = 9,
}
