namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Notifies about the actually available movement types.
/// </summary>
public enum MovementType
{
    #region Performance Groups

    /// <summary>
    /// Undefined type of movement. Should never occur.
    /// </summary>
    Undefined,

    /// <summary>
    /// Specific movement type for initial start condition.
    /// </summary>
    StartCondition,

    #endregion

    #region Move Motion Parameters

    /// <summary>
    /// Move types, which describe motion between standstills.
    /// </summary>
    HalfRule,
    ThirdRule,
    PolynomialFour,
    PolynomialFive,
    ModifiedTrapezoidal,
    ModifiedSinusoidal,
    DwellTime,
    Sinusoidal,
    AddictedSinusoidal,
    AccelerationWithJerkLimit,
    ConstantAcceleration,
    ConstantSpeed,

    #endregion

    #region Segment Parameters

    /// <summary>
    /// Segment types, which describe a segment with its own duration.
    /// </summary>
    LinearAcceleration,
    SinusoidalAcceleration,
    LinearSpeedRampWithTotalTime,
    LinearSpeedRampWithTotalDistance,
    LinearSpeedRampSymmetric,

    #endregion

    #region Manual Parameters

    /// <summary>
    /// Manual types, user-entered points joined linearly or by a spline.
    /// </summary>
    Linear,
    Spline

    #endregion
}
