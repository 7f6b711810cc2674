using System;
using Shared.Common.DomainModel.Commons.Curves;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.CurrentCalculations;

/// <summary>
/// Calculates torque building current for synchronous motors using the Torque Constant curve.
/// </summary>
public class TorqueBuildingCurrentCalculator4SyncMotors : ITorqueBuildingCurrentCalculator
{
    /// <summary>
    /// The curve may be null; every method that reads it checks for null first and then returns
    /// null instead of throwing.
    /// </summary>
    private readonly ICurve2DAccessor _torqueConstantCurve;
    private readonly double _ratedSpeed;
    private readonly double? _ironPowerLossInKWatt;

    /// <summary>
    /// KT0: torqueConstant at the first knee/point on the TorqueConstant curve.
    /// </summary>
    public double? KT0 { get; }

    /// <summary>
    /// KTmax: torqueConstant at the second knee/point on the TorqueConstant curve.
    /// </summary>
    public double? KTMax { get; }

    /// <summary>
    /// KT0 and KTMax are read from the curve once here and are not refreshed later, because the
    /// curve field is never reassigned.
    /// </summary>
    internal TorqueBuildingCurrentCalculator4SyncMotors(ICurve2DAccessor torqueConstantCurve,
        double ratedSpeed, double? ironPowerLossInKWatt)
    {
        _torqueConstantCurve = torqueConstantCurve;
        _ratedSpeed = ratedSpeed;
        _ironPowerLossInKWatt = ironPowerLossInKWatt;
        (double? kt0, double? ktMax) = GetKt0AndKtMax();
        KT0 = kt0;
        KTMax = ktMax;
    }

    /// <summary>
    /// Creates a new instance of the torque building current calculator for synchronous motors.
    /// </summary>
    /// <param name="curveInput">The input for the Torque Constant curve from the DB.</param>
    /// <param name="ratedSpeed">In [rpm]</param>
    /// <param name="ironPowerLossInKWatt">In [kW]</param>
    /// <returns>The calculator instance</returns>
    public static ITorqueBuildingCurrentCalculator Create(
        CurrentCurveProviderForSyncMotorsInput curveInput, double ratedSpeed, double? ironPowerLossInKWatt)
    {
        // A null curve is passed on as it is, so the instance stays usable and returns null for
        // every current query.
        ICurve2DAccessor? torqueConstantCurve = CurrentCurveProviderForSyncMotors.CreateTorqueConstantCurve(curveInput);

        return new TorqueBuildingCurrentCalculator4SyncMotors(torqueConstantCurve, ratedSpeed, ironPowerLossInKWatt);
    }

    /// <summary>
    /// Returns the ratio of torque-building current to rated current for the given torque.
    /// </summary>
    /// <param name="loadSpeedSigned">The speed at the given operating point [1/min].</param>
    /// <param name="loadTorqueSigned">The load torque at the given operating point [Nm].</param>
    /// <returns>Ratio of current magnitude to rated current magnitude [dimensionless]</returns>
    public double? GetTorqueBuildingCurrent(double loadSpeedSigned, double loadTorqueSigned)
    {
        // Only magnitudes are used, so motoring and generating points with the same absolute speed
        // and torque give the same current.
        double loadSpeedAbsolute = System.Math.Abs(loadSpeedSigned);
        double loadTorqueAbsolute = System.Math.Abs(loadTorqueSigned);
        double? torqueConstant = GetTorqueConstantFromCurve(loadTorqueAbsolute);

        if (!torqueConstant.HasValue)
        {
            return null;
        }

        // Missing iron loss counts as zero, so the current then comes from load torque alone.
        double ironPowerLossInWatt = _ironPowerLossInKWatt.GetValueOrDefault() * 1000;

        return CalculateCurrentFromTorque(
            _ratedSpeed, ironPowerLossInWatt, loadTorqueAbsolute, loadSpeedAbsolute, torqueConstant.Value);
    }

    /// <summary>
    /// Gets an interpolated value of the Torque Constant curve related to the given absolute torque.
    /// </summary>
    /// <param name="loadTorqueAbsolute">In [Nm]</param>
    /// <returns>In [1/Nm]</returns>
    public double? GetTorqueConstantFromCurve(double loadTorqueAbsolute)
    {
        if (_torqueConstantCurve == null)
        {
            return null;
        }

        (double loadTorqueAbsoluteWarmRounded, _) = Significance.RoundToSigDigits(loadTorqueAbsolute, 3);

        // The raw torque and its value rounded to 3 significant digits are both passed to the
        // lookup; for example 12.3456 Nm is rounded to 12.3.
        bool hasValueInCurve = _torqueConstantCurve.TryGetYFromX(
            loadTorqueAbsolute, loadTorqueAbsoluteWarmRounded, out double torqueConstantResult);

        if (hasValueInCurve)
        {
            return torqueConstantResult;
        }

        // Extrapolation is tried only when interpolation finds no value, so points inside the
        // curve never use extrapolated values.
        bool hasValueInCurveExtrapol = _torqueConstantCurve.TryGetYFromXExtrapolated(
            loadTorqueAbsolute, loadTorqueAbsoluteWarmRounded, out torqueConstantResult);

        return hasValueInCurveExtrapol ? torqueConstantResult : null;
    }

    /// <summary>
    /// Calculates the current from the torque constant for the given loading.
    /// </summary>
    /// <returns>[A]</returns>
    /// <param name="ratedSpeed">[1/min]</param>
    /// <param name="ironPowerLoss">[W]</param>
    /// <param name="loadTorqueAbsolute">[Nm]</param>
    /// <param name="loadSpeedAbsolute">[1/min]</param>
    /// <param name="torqueConstant">[1/Nm]</param>
    internal double CalculateCurrentFromTorque(
        double ratedSpeed, double ironPowerLoss, double loadTorqueAbsolute, double loadSpeedAbsolute, double torqueConstant)
    {
        double ironLoss = CalculateIronLoss(ratedSpeed, ironPowerLoss, loadSpeedAbsolute);

        // Iron loss is added as an extra torque before dividing by the torque constant. Example:
        // 10 Nm load, 0.5 Nm iron loss and a constant of 2 give 5.25. A zero torque constant gives
        // infinity, not an exception.
        return (loadTorqueAbsolute + ironLoss) / torqueConstant;
    }

    /// <summary>
    /// Calculates iron losses as torque [Nm].
    /// </summary>
    /// <param name="ratedSpeed">[1/min]</param>
    /// <param name="ironPowerLoss">[W]</param>
    /// <param name="loadSpeedAbsolute">[1/min]</param>
    /// <returns>[Nm]</returns>
    protected virtual double CalculateIronLoss(double ratedSpeed, double ironPowerLoss, double loadSpeedAbsolute)
    {
        // Above rated speed the ratio is capped at 1, so the iron-loss torque stops growing with
        // speed.
        double ratioSpeedToRatedSpeed = Compare.Double.IsLowerOrEqual(loadSpeedAbsolute, ratedSpeed)
            ? loadSpeedAbsolute / ratedSpeed : 1;

        // 9.55 approximates 60/(2π) and turns W per rpm into Nm. Example: 1000 W at 3000 rpm rated
        // and 1500 rpm load gives 1000/3000*9.55*0.5, about 1.59 Nm.
        return (ironPowerLoss / ratedSpeed) * 9.55 * (ratioSpeedToRatedSpeed);
    }

    /// <summary>
    /// Gets the y-values (KT0 and KTMax) of the points at index 1 and 2 of the Torque Constant curve.
    /// </summary>
    private (double? kt0, double? ktMax) GetKt0AndKtMax()
    {
        if (_torqueConstantCurve == null)
        {
            return (null, null);
        }

        var points = _torqueConstantCurve.GetPoints();

        // With fewer than three points, both KT0 and KTMax are null rather than only one of them.
        if (points == null || points.Count < 3)
        {
            return (null, null);
        }

        // The Torque Constant curve is expected to have at least 3 points:
        // Index 0: the point at torque 0
        // Index 1: KT0 (torque range limit 0)
        // Index 2: KTMax (torque range limit 1)
        return (points[1].Y, points[2].Y);
    }
}
