/*
 * Contract exposing the ramp-up outputs as NumericOutputValue items for display: the times, the
 * maximum speed, the inertias and the drive and infeed powers.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.DomainModel.Commons.RampUp;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

/// <summary>
/// The ramp-up result values as the ramp-up view shows them.
/// </summary>
public interface IRampUpDataProvider
{
    /// <summary>
    /// The non-geared flag is passed in with each result, and MotorIsNonGeared exposes it.
    /// </summary>
    void Update(RampUpResult rampUpResult, bool motorIsNonGeared);

    NumericOutputValue RampUpTime { get; }
    NumericOutputValue RampDownTime { get; }
    NumericOutputValue MaxMotorSpeed { get; }
    NumericOutputValue MotorInertia { get; }
    NumericOutputValue LoadInertiaAtMotorShaft { get; }
    NumericOutputValue MaxPowerRampUp { get; }
    NumericOutputValue MaxPowerRampDown { get; }
    NumericOutputValue MaxInfeedPowerRampUp { get; }
    NumericOutputValue MaxInfeedPowerRampDown { get; }
    bool MotorIsNonGeared { get; }
}
