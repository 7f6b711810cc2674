/*
 * Tests a double that carries its own count of significant digits: parsing counts trailing zeros,
 * comparison and text output follow the stated precision, and the rounding helpers report the
 * decimal places they need.
 */
using Siemens.Sizer.Significance;
using Xunit;

namespace Sizer.Tests;

public class SignificanceTests
{
    [Fact]
    public void SZDoublesCompareAndRoundAtTheirSignificantDigits()
    {
        var parsed = SZDouble.Parse("1.230");
        // Trailing zeros count, so "1.230" keeps four significant digits.
        Assert.Equal(4, parsed.SigDigits);

        // Compared at the coarser of the two precisions: 1.2341 and 1.2349 both read 1.23 at 3 digits.
        Assert.True(new SZDouble(1.2341, 3) == new SZDouble(1.2349, 3));
        Assert.False(new SZDouble(1.2341, 4) == new SZDouble(1.2349, 4));
        Assert.True(new SZDouble(1.2341, 4) < new SZDouble(1.2349, 4));
        Assert.Equal(0, new SZDouble(0.0123449, 3).CompareTo(new SZDouble(0.01234, 4)));

        Assert.Equal("1230", new SZDouble(1234.5, 3).ToString());
        Assert.Equal("-0.0124", new SZDouble(-0.012351, 3).ToString());
        Assert.Equal(7, ((SZDouble)123456789.0).SigDigits);
        Assert.Equal(3, ((SZDouble)2.0).SigDigits);
    }

    [Fact]
    public void RoundingReportsTheDecimalPlacesItNeeds()
    {
        // 0.012345 at 3 digits is 0.0123, which needs 4 decimal places.
        Assert.Equal((0.0123, 4L), Round(0.012345, 3));
        // A carry into a new leading digit needs one decimal place fewer: 9.996 at 3 digits is 10.0.
        Assert.Equal((10.0, 1L), Round(9.996, 3));
        Assert.Equal((1.0, 0L), Significance.RoundToSigDigitsFloor(1.99, 1));
        Assert.Equal(3, Significance.GetSigDigits("-0.0250"));

        // Rounds the result to 12 places so that floating-point residue left by the rounding does
        // not break the exact tuple comparison.
        static (double, long) Round(double v, byte digits)
        {
            var (rounded, places) = v.RoundToSigDigits(digits);
            return (Math.Round(rounded, 12), places);
        }
    }
}
