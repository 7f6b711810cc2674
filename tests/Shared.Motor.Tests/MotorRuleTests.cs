/*
 * Checks motor rules: the output frequency a rotary motor needs, building a maximum motor curve
 * from a relative characteristic, and the brake check used when finding suitable motors. Builder
 * wraps a relative curve into curve builder input whose last value is the max factor 3. Spec fills
 * only the brake requirement of a dimensioning specification.
 */
using System;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.FrequencyCalculations;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.Motor.Tests;

public class MotorRuleTests
{
    [Fact]
    public void Required_output_frequency_adds_the_slip_margin_for_asynchronous_motors_only()
    {
        // Only the asynchronous motor reads the rated frequency and speed, and it needs the rated
        // frequency. Leaving it null throws, while the synchronous motor accepts null.
        Assert.Equal(51.75, FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(MotorTechnology.Asynchronous, 1500, new SZDouble(50), 4, new SZDouble(1450))!.Value, 6);
        Assert.Equal(100.0, FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(MotorTechnology.Synchron, 3000, null, 4, new SZDouble(0))!.Value, 6);
        Assert.Throws<ArgumentNullException>(() => FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(MotorTechnology.Asynchronous, 1500, null, 4, new SZDouble(1450)));
    }

    private static SimpleCurveBuilder Builder(MotorRelativeCharacteristicCurve maxCurve) =>
        new(CurveBuilderInputData.Create4Max(new MotorCurveDataContent(
            new CurveData(null, maxCurve, null, new SZDouble(1), new SZDouble(400), null, new SZDouble(3)), null, null, null, null)));

    [Fact]
    public void Max_motor_curve_scales_only_y_by_the_max_factor()
    {
        // x is scaled by 3000 and y by 10. The relative curve stays at 1 over its first half and
        // falls to 0.5 at its end.
        var relative = new MotorRelativeCharacteristicCurve(new SZDouble(3000), new SZDouble(10),
            new[] { new CurvePoint2D(0, 1), new CurvePoint2D(0.5, 1), new CurvePoint2D(1, 0.5) });

        var curve = Builder(relative).CreateMaxMotorCurve(0, 3000);

        Assert.Equal(3000, curve.GetMaxX(), 6);
        // 30 is the peak relative y of 1 × 10 × the max factor 3, while x stays at 3000. The end
        // point gives 0.5 × 10 × 3 = 15.
        Assert.Equal(30, curve.GetMaxY(), 6);
        Assert.True(curve.TryGetYFromX(3000, 4, out var yAtEnd));
        Assert.Equal(15, yAtEnd, 6);
        // Without a relative max curve there is nothing to build from, so the builder throws.
        Assert.Throws<NoValidCurveException>(() => Builder(null).CreateMaxMotorCurve(0, 3000));
    }

    private static MotorDimensioningSpecifications Spec(BrakeRequired? brake) =>
        new(brake, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);

    [Fact]
    public void Find_suitables_check_fails_a_required_brake_only_when_no_brake_is_attached()
    {
        var checker = new DimSpecChecker4FindSuitables(new MotorDimSpecCheckFunctions());

        // With no motor data there is no brake, so a required brake fails and an unrequired one is
        // irrelevant. A missing specification throws.
        Assert.Equal(ValidationResult.Error, checker.CheckMotorAgainstDimSpecs(null, null, Spec(BrakeRequired.Yes), null).Ok_BrakeRequired);
        Assert.Equal(ValidationResult.Irrelevant, checker.CheckMotorAgainstDimSpecs(null, null, Spec(BrakeRequired.No), null).Ok_BrakeRequired);
        Assert.Throws<ArgumentNullException>(() => checker.CheckMotorAgainstDimSpecs(null, null, null, null));
    }
}
