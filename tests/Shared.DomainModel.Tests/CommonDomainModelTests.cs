/*
 * Checks common domain value types in isolation: curve limit lookup, culture-aware GUI formatting,
 * order-number parsing, cloning of load cycles and filter settings, and the equality and hashing
 * that collections rely on. Each fact builds its own values and nothing is shared between facts.
 * The private Section and Filter helpers only shorten long constructor calls in the hash-set fact.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Xunit;

namespace Shared.DomainModel.Tests;

public class CommonDomainModelTests
{
    [Fact]
    public void Limits_of_a_curve_without_usable_points_are_NaN()
    {
        // Both points carry 0 as their third coordinate. The query at x 45 and y 1500 lies between
        // them, yet the expected limits are NaN rather than interpolated values.
        var curve = new CurveData3D(new[] { new CurvePoint3D(40, 1000, 0), new CurvePoint3D(50, 2000, 0) });

        var (xLimit, yLimit) = Curve3D.GetXAndYLimit(curve, 45, 1500);

        Assert.True(double.IsNaN(xLimit));
        Assert.True(double.IsNaN(yLimit));
    }

    [Fact]
    public void Gui_values_use_the_decimal_separator_of_the_given_culture()
    {
        // A clone of the invariant culture is writable, so only the decimal separator changes
        // while every other format rule stays invariant.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";

        // 3.14159 with 3 is printed as 3,14: three digits, with the separator taken from the given
        // culture and not from the current thread.
        Assert.Equal("3,14", Formatting.GuiRelevant.Value2String(3.14159, 3, comma));
    }

    [Fact]
    public void Pinable_value_is_not_equal_to_null()
    {
        // Comparing with null returns false instead of throwing.
        Assert.False(new PinableDouble(1.5, true, true).ValueEquals(null));
    }

    [Fact]
    public void Order_numbers_keep_extension_lines_out_of_the_options_and_match_whole_option_codes()
    {
        // The text holds the base number with -Z, one short option and a brace-enclosed extension
        // line.
        var operations = new OrderNumberOperations("6SL3210-1PE21-8UL0-Z G15 {Text one}");

        // The extension line is not returned as a short option and is dropped from the
        // order-number string, but GetExtensionLines returns it unchanged, braces included.
        Assert.Equal(new[] { "G15" }, operations.GetShortOptions());
        Assert.Equal("6SL3210-1PE21-8UL0-Z G15", operations.GetOrderNumberWithShortOptionsAsString());
        Assert.Equal(new[] { "{Text one}" }, operations.GetExtensionLines());
        // M1 occurs inside MM13 only as part of a longer code, so a false result shows that option
        // codes are matched whole.
        Assert.False(OrderNumberOperations.MatchShortOptionsExtended("MM13", "M1 *", null));
    }

    [Fact]
    public void Clones_keep_torque_off_points_and_own_their_selected_values()
    {
        // A zero pause point with torqueOff set serves as every point of the cycle.
        var pause = new LoadPoint4MaxValues(0, 0, 0, 0, 0, 0, 0, 1, 0, torqueOff: true, 1, OperationMode.Motoring);
        var cycle = new LoadCycle4DimensioningMaxValues(new[] { pause }, false, pause, 0, pause, 0, 0, 0);
        // The clone must carry TorqueOff over and compare equal to its source.
        Assert.True(cycle.Clone().LoadPoints.Single().TorqueOff);
        Assert.Equal(cycle, cycle.Clone());

        var settings = new ProductFilterSettings(new List<SelectionFilterCriteria> { new("series", new List<string> { "A" }) }, null, null);
        // Adding to the clone's SelectedValues must leave the source list at its single A, so the
        // clone owns its own lists.
        settings.Clone().SelectionFilter[0].SelectedValues.Add("B");
        Assert.Equal(new[] { "A" }, settings.SelectionFilter[0].SelectedValues);
    }

    [Fact]
    public void Output_points_with_other_speeds_are_not_equal_in_collections()
    {
        // Only the first constructor argument differs, 1000 against 3000, and the default
        // comparers must tell the points apart.
        Assert.False(EqualityComparer<GearedMotorOutput>.Default.Equals(new GearedMotorOutput(1000, 1, 1, 1, 2), new GearedMotorOutput(3000, 1, 1, 1, 2)));
        Assert.False(EqualityComparer<MotorOutput>.Default.Equals(new MotorOutput(1000, 1, 1, 1, 5, 50, 2, 1), new MotorOutput(3000, 1, 1, 1, 5, 50, 2, 1)));
    }

    [Fact]
    public void Equal_values_are_stored_once_in_a_hash_set()
    {
        // Adding an equal value to a set that already holds the first returns false only when
        // Equals and GetHashCode agree; the second assert checks Equals directly.
        static void StoredOnce<T>(T first, T second)
        {
            Assert.False(new HashSet<T> { first }.Add(second));
            Assert.Equal(first, second);
        }

        var series = new ConverterSeriesInfo(1, "G120");
        // The second value differs by 1e-10, so equality and hashing must tolerate that tiny
        // difference; the next three lines test the same for other types.
        StoredOnce(new CalculatedVoltages(400, null, 560, series), new CalculatedVoltages(400 + 1e-10, null, 560, series));
        StoredOnce(new Performance(PerformanceLevel.Undefined, 0.1, 0.2), new Performance(PerformanceLevel.Undefined, 0.1 + 1e-10, 0.2));
        StoredOnce(new MechanicalModelData(ModelType.LinearDrivenModel, 5.0, true), new MechanicalModelData(ModelType.LinearDrivenModel, 5.0 + 1e-10, true));
        StoredOnce(new LoadCycle4DimensioningSegment(1500, 20), new LoadCycle4DimensioningSegment(1500 + 1e-10, 20));
        // Two separate arrays with the same durations must compare by content, not by reference.
        StoredOnce(Section(new[] { 0.1, 0.2 }), Section(new[] { 0.1, 0.2 }));
        // Criteria given in the other order still count as the same filter.
        StoredOnce(Filter("series", "size"), Filter("size", "series"));
        var validRead = new LoadSegment { Duration = 1 };
        // IsValid is read on one segment only, so the check shows that reading it leaves equality
        // and hash unchanged.
        _ = validRead.IsValid;
        StoredOnce(validRead, new LoadSegment { Duration = 1 });
    }

    private static MotionProfileSection Section(double[] subsectionDurations) =>
        new(1, "Sequence", 1, default, 10, 0, 100, 5, 0.3, subsectionDurations, 0.3, 0, 0, 0, 0, 0, 0, 0, 0, true);

    private static ProductFilterSettings Filter(params string[] criteriaIds) =>
        new(criteriaIds.Select(id => new SelectionFilterCriteria(id, new List<string> { "A" })).ToList(), null, null);
}
