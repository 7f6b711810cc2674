/*
 * Tests three drive-sizing rules. A value is rated against an Ok limit and an optional error
 * limit. Motor curves are split into the one nearest a given voltage and the nearest one on the
 * other side. Y options in an article's order number must survive the round trip to the persisted
 * model and back.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Motor.DomainModel.Curves;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.DomainServices.Tests;

public class DriveSizingRuleTests
{
    [Fact]
    public void Validation_result_is_ok_up_to_the_limit_then_warning_band_then_error()
    {
        // Up to and including the first limit is Ok (10 of 10), above it but within the second
        // limit is Warning (11 of 12), and above the second limit is Error (13).
        Assert.Equal(ValidationResult.Ok, DetermineValidationResult.Determine(10, 10, 12));
        Assert.Equal(ValidationResult.Warning, DetermineValidationResult.Determine(11, 10, 12));
        Assert.Equal(ValidationResult.Error, DetermineValidationResult.Determine(13, 10, 12));
        // With only one limit given there is no warning band, so 11 against a limit of 10 is
        // already Error.
        Assert.Equal(ValidationResult.Error, DetermineValidationResult.Determine(11, 10));
    }

    [Fact]
    public void Motor_curves_nearest_the_voltage_are_main_and_the_other_side_secondary()
    {
        CurveData At(double volts) => new(null, null, null, new SZDouble(1), new SZDouble(volts), null, new SZDouble(1));
        var curves = new List<CurveData> { At(400), At(480), At(600) };

        // At 450 V, 480 is 30 away and 400 is 50 away. So 480 is the main curve, and 400, the
        // nearest curve below the voltage, is the secondary curve, while 600 is left out.
        var (main, secondary) = MotorCurveDataContent.GetMainAndSecondaryMotorCurves(curves, 450);

        Assert.Equal(480, main.ReferenceVoltage.Value);
        Assert.Equal(400, secondary.ReferenceVoltage.Value);
        // An empty curve list gives null for both curves instead of throwing.
        Assert.Equal((null, null), MotorCurveDataContent.GetMainAndSecondaryMotorCurves([], 450));
    }

    [Fact]
    public void Article_y_options_are_persisted_as_extension_texts_and_restored()
    {
        var article = new ArticleWithQuantity("6SL3210-1PE21-8UL0 {Y01:abc}", ArticleType.PrimaryProduct, 2, "Siemens");

        // The "{Y01:abc}" part of the order number is expected to appear as an extension text
        // under key "Y01". Converting back must give an article equal to the original.
        var persisted = article.ToPersisted();

        Assert.Equal("abc", persisted.ExtensionTexts["Y01"]);
        Assert.Equal(article, persisted.ToDomain());
    }
}
