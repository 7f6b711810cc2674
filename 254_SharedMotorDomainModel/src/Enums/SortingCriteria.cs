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
    // criteria the motor/gearbox list sorts of 255 (MotorSorting) switch on
    Default = 10,
    Price = 11,
    Power = 12,
    FCScore = 13,
    ByNumberOfGearelements = 14,
    ByGearSize = 15,
    RankingList = 16,
    foldInertia = 17,
    Ratio = 18,
    catalog = 19,
    TorqueDescending = 20,
    WeightAscending = 21,
    FrameSize = 22,
    Weight = 23,
    Torque = 24,
    MaxTorque = 25,
    InertiaClass = 26,
    SizeIndex = 27,
    RatedSpeed = 28,
    PackageCode = 29,
    ProfileLength = 30,
    ProfileArea = 31,
    ThermalDatum = 32,
    // criteria the motor list views offer (260 SortingCriteriaListProvider)
    Length = 33,
    InputVoltage = 34,
    DesignNoLDM = 35,
    NoFlowUnits = 36,
}
