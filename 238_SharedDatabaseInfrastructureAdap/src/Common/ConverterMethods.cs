/*
 * Builds domain curve sets for rotary and linear motors from stored curve records. Each stored
 * curve is converted with ToSizerCurve, and its points are wrapped in a relative characteristic
 * curve. For rotary motors that curve is scaled by the rated speed and torque from the operational
 * record; for linear motors it is scaled by a rated velocity and force passed in by the caller. A
 * main record is required. A secondary record adds continuous and maximum curves and its reference
 * voltage, plus a field curve for rotary motors.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.LinearMotor;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Entities.System;
using Shared.Database.Infrastructure.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Siemens.Sizer.Significance;
using InterpolationDirection = Shared.Motor.DomainModel.Enums.InterpolationDirection;

namespace Shared.Database.Infrastructure.Adapters.Common;

internal static class ConverterMethods
{
    public static MotorCurves? ConvertToMotorCurves(
        MotorCurveDb? main,
        MotorCurveDb? secondary,
        List<MotorCurveDb> allCurves,
        MotorOperationalDbBase? operationalDb)
    {
        // Both the main curve and the operational record, which supplies the rated speed and
        // torque, are required; if either is null the result is null.
        if (main == null || operationalDb == null) return null;

        MotorRelativeCharacteristicCurve? winding1Curve = null;
        MotorRelativeCharacteristicCurve? field1Curve = null;
        
        // The winding curve is built only when the main voltage limit curve converts to non-null
        // points; otherwise it stays null.
        if (main.VoltageLimitCurve?.ToSizerCurve()?.CurvePoints is { } voltageLimitCurvePoints)
        {
            winding1Curve = new MotorRelativeCharacteristicCurve(
                (SZDouble)operationalDb.RatedSpeed,
                (SZDouble)operationalDb.RatedTorque,
                voltageLimitCurvePoints);
        }

        MotorRelativeCharacteristicCurve? continuousCurve = null;
        MotorRelativeCharacteristicCurve? maxCurve = null;
        // Stays 0 when there is no secondary record, as do the secondary curves, which stay null.
        SZDouble secondaryReferenceVoltage = (SZDouble)0;

        if (secondary != null)
        {
            continuousCurve = new MotorRelativeCharacteristicCurve(
                (SZDouble)operationalDb.RatedSpeed,
                (SZDouble)operationalDb.RatedTorque,
                secondary.ContinuousMotorCurve?.ToSizerCurve()?.CurvePoints);
            maxCurve = new MotorRelativeCharacteristicCurve(
                (SZDouble)operationalDb.RatedSpeed,
                (SZDouble)operationalDb.RatedTorque,
                secondary.MaxMotorCurve?.ToSizerCurve()?.CurvePoints);
            secondaryReferenceVoltage = (SZDouble)secondary.ReferenceVoltage;

            // The field curve needs the secondary voltage limit points to be non-null; the
            // conversion runs again inside to fetch them.
            if (secondary.VoltageLimitCurve?.ToSizerCurve()?.CurvePoints != null)
            {
                field1Curve = new MotorRelativeCharacteristicCurve(
                    (SZDouble)operationalDb.RatedSpeed,
                    (SZDouble)operationalDb.RatedTorque,
                    secondary.VoltageLimitCurve.ToSizerCurve()!.CurvePoints);
            }
        }

        // Holds one entry per record in allCurves, in list order: its maximum curve, reference
        // voltage and shift factor. An empty list gives an empty collection.
        var allMaxCurves = new List<(MotorRelativeCharacteristicCurve Curve, SZDouble ReferenceVoltage, SZDouble MaxShiftFactor)>();
        allCurves.ForEach(c =>
        {
            allMaxCurves.Add((
                new MotorRelativeCharacteristicCurve(
                    (SZDouble)operationalDb.RatedSpeed,
                    (SZDouble)operationalDb.RatedTorque,
                    c.MaxMotorCurve?.ToSizerCurve()?.CurvePoints),
                (SZDouble)c.ReferenceVoltage,
                (SZDouble)c.MaxCurveShiftFactor)
            );
        });
        
        // The main continuous and maximum curves are always created, even when their stored curve
        // is missing, in which case they receive null points; interpolation types are converted
        // only when set.
        return new MotorCurves(
            (SZDouble)main.MaxCurveShiftFactor,
            new MotorRelativeCharacteristicCurve(
                (SZDouble)operationalDb.RatedSpeed,
                (SZDouble)operationalDb.RatedTorque,
                main.ContinuousMotorCurve?.ToSizerCurve()?.CurvePoints),
            new MotorRelativeCharacteristicCurve(
                (SZDouble)operationalDb.RatedSpeed,
                (SZDouble)operationalDb.RatedTorque,
                main.MaxMotorCurve?.ToSizerCurve()?.CurvePoints),
            winding1Curve,
            (SZDouble)main.ReferenceVoltage,
            (SZDouble?)main.ReferenceVoltageContinuous,
            continuousCurve,
            maxCurve,
            field1Curve,
            secondaryReferenceVoltage,
            (SZDouble?)secondary?.ReferenceVoltageContinuous,
            operationalDb.InterpolationContinuousAllowed,
            operationalDb.InterpolationTypeContinuous?.ToSizerEnum(),
            operationalDb.InterpolationTypeMax?.ToSizerEnum(),
            allMaxCurves);
    }

    /// <summary>
    /// Linear counterpart of ConvertToMotorCurves: rated velocity and force come from the caller,
    /// and no voltage limit, field or per-voltage curve list is built.
    /// </summary>
    public static LinearMotorCurves? ConvertToLinearMotorCurves(
        LinearMotorCurveDb? main,
        LinearMotorCurveDb? secondary,
        double ratedVelocity,
        double ratedForce)
    {
        // Only the main record is required; the rated values are plain doubles and cannot be null.
        if (main == null) return null;

        // With no secondary record the reference voltage is 0 and both secondary curves are null.
        SZDouble secondaryReferenceVoltage = (SZDouble)0;
        MotorRelativeCharacteristicCurve? continuousCurve = null;
        MotorRelativeCharacteristicCurve? maxCurve = null;
        if (secondary != null)
        {
            secondaryReferenceVoltage = (SZDouble)secondary.ReferenceVoltage;
            continuousCurve = new MotorRelativeCharacteristicCurve(
                (SZDouble)ratedVelocity,
                (SZDouble)ratedForce,
                secondary.ContinuousMotorCurve?.ToSizerCurve()?.CurvePoints);
            maxCurve = new MotorRelativeCharacteristicCurve(
                (SZDouble)ratedVelocity,
                (SZDouble)ratedForce,
                secondary.MaxMotorCurve?.ToSizerCurve()?.CurvePoints);
        }
        
        return new LinearMotorCurves(
            (SZDouble)main.MaxCurveShiftFactor,
            (SZDouble)main.ReferenceVoltage,
            new MotorRelativeCharacteristicCurve(
                (SZDouble)ratedVelocity,
                (SZDouble)ratedForce,
                main.ContinuousMotorCurve?.ToSizerCurve()?.CurvePoints),
            new MotorRelativeCharacteristicCurve(
                (SZDouble)ratedVelocity,
                (SZDouble)ratedForce,
                main.MaxMotorCurve?.ToSizerCurve()?.CurvePoints),
            secondaryReferenceVoltage,
            continuousCurve,
            maxCurve
        );
    }
}
