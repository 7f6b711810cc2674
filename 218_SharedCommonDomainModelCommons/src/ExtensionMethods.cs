using System;
using System.Diagnostics;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons;

public static class ExtensionMethods
{
    #region Public Methods

    /// <summary>
    /// Revolutions per minute to rad/s: 60 rpm gives 60 * 2π / 60 = 2π ≈ 6.283.
    /// </summary>
    public static double Rpm2Angular(this double rpm)
    {
        return rpm * 2 * Math.PI / 60;
    }

    public static double Rps2Angular(this double rps)
    {
        return rps * 2 * Math.PI;
    }

    /// <summary>
    /// Inverse of Rpm2Angular: 2π rad/s gives 60 rpm.
    /// </summary>
    public static double AngularVelocity2Rpm(this double angularVelocity)
    {
        return angularVelocity * 60 / (2 * Math.PI);
    }

    /// <summary>
    /// r = C / 2π; a circumference of 2π gives a radius of 1.
    /// </summary>
    public static double Circumference2Radius(this double circumference)
    {
        return circumference / (2 * Math.PI);
    }

    /// <summary>
    /// Converts an angle value to its corresponding radian value.
    /// </summary>
    /// <param name="angle">The angle value to convert.</param>
    /// <returns>The radian value corresponding to the input angle.</returns>
    public static double AngleToRadian(this double angle)
    {
        // Degrees to radians: 180 gives π.
        return angle * Math.PI / 180;
    }

    public static double RadianToAngle(this double radian)
    {
        return radian * 180 / Math.PI;
    }

    /// <summary>
    /// Converts a rotational value to its corresponding radian value.
    /// </summary>
    /// <param name="rotation">The rotational value to convert.</param>
    /// <returns>The radian value corresponding to the input rotational value.</returns>
    public static double RotationToRadian(this double rotation)
    {
        // Full turns to radians: 0.5 turns gives π.
        return rotation * 2 * Math.PI;
    }

    /// <summary>
    /// Converts a radian value to its corresponding rotational value.
    /// </summary>
    /// <param name="radian">The radian value to convert.</param>
    /// <returns>The rotational value corresponding to the input radian value.</returns>
    public static double RadianToRotation(this double radian)
    {
        return radian / (2 * Math.PI);
    }

    /// <summary>
    /// Every single-axis variant returns true and only MultiAxis returns false. Any enum value not
    /// listed here throws, so new drive types must be added to this switch.
    /// </summary>
    public static bool IsSingleAxis(this AxisDriveType driveType)
    {
        switch (driveType)
        {
            case AxisDriveType.SingleAxis:
            case AxisDriveType.CoupledSingleAxis:
            case AxisDriveType.ExtraLowVoltageExternalAxis:
            case AxisDriveType.ExtraLowVoltageIntegratedAxis:
                return true;
            case AxisDriveType.MultiAxis:
                return false;
            default:
                throw new UnreachableException("Unknown AxisDriveType");
        }
    }

    #endregion Public Methods
}
