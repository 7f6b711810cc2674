/*
 * Checks the value types for pinnable doubles, range limits and articles with order numbers. The
 * Pinable helper fixes every flag of a PinableDouble, so only the value and its significance vary
 * between cases.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.DomainModel.Tests;

public class CommonValueTypesTests
{
    private static PinableDouble Pinable(double value, byte significance) =>
        new(value, true, true, true, false, significance, CalculationValidationProperty.Empty, 0, false);

    [Fact]
    public void Pinable_values_compare_at_the_larger_significance_and_convert_NaN_to_null()
    {
        // At significance 3 both values read as 1.23 and are equal. With 5 on one side the larger
        // significance is used, and 1.2341 and 1.2344 differ.
        Assert.True(Pinable(1.2341, 3).ValueEquals(Pinable(1.2344, 3)));
        Assert.False(Pinable(1.2341, 5).ValueEquals(Pinable(1.2344, 3)));

        // NaN becomes a null value on the nullable type and turns back into NaN on the way back.
        var nullable = (NullablePinnableDouble)Pinable(double.NaN, 3);
        Assert.Null(nullable.Value);
        Assert.True(double.IsNaN(((PinableDouble)nullable).Value));
    }

    [Fact]
    public void Range_limit_result_includes_both_bounds_and_flags_a_value_outside()
    {
        // 10.0 on the upper bound of 0 to 10 is Ok, so the bounds are inclusive; 10.5 above it is
        // an Error.
        var inside = DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(10.0), new SZDouble(0.0), new SZDouble(10.0));
        var outside = DetailedRangeLimitResult.ValidateAndCreate(new SZDouble(10.5), new SZDouble(0.0), new SZDouble(10.0));

        Assert.Equal(ValidationResult.Ok, inside.Status);
        Assert.Equal(ValidationResult.Error, outside.Status);
    }

    [Fact]
    public void Order_numbers_convert_between_plain_and_hyphenated_form_and_split_their_options()
    {
        var article = new ArticleWithQuantity("6SL3210-1PE21-8UL0", ArticleType.PrimaryProduct);

        // The hyphens are stripped for OrderNumber and restored in OrderNumberWithSeparators.
        Assert.Equal("6SL32101PE218UL0", article.OrderNumber);
        Assert.Equal("6SL3210-1PE21-8UL0", article.OrderNumberWithSeparators);
        // The -Z marker and the hyphens are removed, the options keep their plus sign, and with no
        // extension the third part is empty.
        Assert.Equal(("1FK70425AF711AA0", "G15+K31", ""), ArticleWithQuantity.SplitOrderNumberAndShortOptions("1FK7042-5AF71-1AA0-Z G15+K31"));
    }
}
