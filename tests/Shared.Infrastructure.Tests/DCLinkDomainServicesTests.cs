/*
 * Tests DC-link domain services: arranging items into custom rows, paraxial average power, and
 * equality rules for arrangement items and axis property containers. A DispatchProxy stands in for
 * converter data and answers only the thermal time constant. Small factory methods build
 * motor-module items and axes that differ only in DC-link voltage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Interfaces;
using Xunit;

namespace Shared.Infrastructure.Tests;

public class DCLinkDomainServicesTests
{
    /// <summary>Converter data that answers only its thermal time constant.</summary>
    public class ConverterWithTimeConstant : DispatchProxy
    {
        /// <summary>
        /// Set by Of right after Create, because DispatchProxy constructs the instance itself and
        /// no constructor argument can carry the value.
        /// </summary>
        private double? _thermalTimeConstant;

        public static IConverterDataForDclink Of(double thermalTimeConstant)
        {
            var proxy = Create<IConverterDataForDclink, ConverterWithTimeConstant>();
            ((ConverterWithTimeConstant)(object)proxy)._thermalTimeConstant = thermalTimeConstant;
            return proxy;
        }

        /// <summary>
        /// Returns the stored constant only for GetThermalTimeConstant; every other member gets
        /// null.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args)
            => targetMethod.Name == nameof(IConverterDataForDclink.GetThermalTimeConstant) ? _thermalTimeConstant : null;
    }

    private static ArrangementItem MotorModule(string id) => new()
    {
        Id = id,
        TypeInfo = new ArrangementItemTypeInfo { MainType = ArrangementItemType.MotorModule }
    };

    /// <summary>
    /// Every argument except the DC-link voltage is fixed, so two axes built here differ only in
    /// that value.
    /// </summary>
    private static AxisPropertyContainer Axis(double dcLinkVoltage) => new(
        "axis-1", StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, "FS1", 0, dcLinkVoltage, 380, 400, false, default(AxisDriveType),
        default(ProductCertificates), new AmbientConditions(1000, 40, 25), default(LineModule), default(CoolingMethod),
        TypeOfConstruction.Booksize);

    [Fact]
    public void A_custom_arrangement_with_an_unused_row_keeps_the_other_rows()
    {
        // The two order entries differ only in their second number, 0 and 2, leaving a gap at 1.
        // The assertion expects exactly two rows, each holding one item, in order. So the gap
        // yields no empty row and does not cut off mm-2.
        var rows = ArrangementItemHelper.ArrangeItems(
            [MotorModule("mm-1"), MotorModule("mm-2")],
            [new ArrangementOrderData(0, 0, "mm-1"), new ArrangementOrderData(0, 2, "mm-2")]);

        Assert.Equal(new[] { "mm-1", "mm-2" }, rows.Select(row => Assert.Single(row).Id));
    }

    [Fact]
    public void Paraxial_average_power_uses_the_smallest_thermal_time_constant()
    {
        var converters = new Dictionary<string, IConverterDataForDclink>
        {
            ["mm-1"] = ConverterWithTimeConstant.Of(1),
            ["mm-2"] = ConverterWithTimeConstant.Of(4),
        };
        // A single axis whose power array has one non-zero entry, 10. With the time constants 1
        // and 4, the expected continuous power of 10 follows from using the smaller one.
        var axes = new[] { new PowerData("axis-1", 4, [10, 0, 0, 0], true, null) };

        var (values, result) = ParaxialPowerCalculations.CalculateParaxialPowerValues(converters, axes, ["axis-1"], 1);

        Assert.Equal(PowerCalculationValidationResult.Ok, result);
        Assert.Equal(10, values.ContinuousPower, 6);
    }

    [Fact]
    public void DC_link_items_that_differ_in_order_number_or_compare_equal_within_tolerance_are_told_apart_or_found()
    {
        // Items are records copied with with-expressions. Changing only the braking module order
        // number must break equality.
        var item = MotorModule("bm-1") with { BrakingModuleOrderNumber = "6SL3100-1AE31-0AB0" };
        var axes = new HashSet<AxisPropertyContainer> { Axis(600) };

        Assert.NotEqual(item, item with { BrakingModuleOrderNumber = "6SL3100-1AE31-0AB1" });
        // A voltage 1e-10 above 600 must still be found in the hash set, so both equality and
        // hashing of the axis have to treat values within that tolerance as the same.
        Assert.Contains(Axis(600 + 1e-10), axes);
    }
}
