/*
 * Tests product rules. Motor modules are sorted by a comparer with several keys, radial force is
 * computed from torque, diameter and a factor, arrangement item types are classified by which may
 * neighbour a clearance and which count as aim or blf, and an efficiency is applied to motor power
 * data. The module factory varies only name, power, load type, single or double and width, so each
 * sort key can be checked on its own.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.DCLink.DomainModel.Enums;
using Shared.Load.DomainServices.MechanicalSystems.ExtendedChecks;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.DomainServices.Tests;

public class ProductRuleTests
{
    /// <summary>
    /// The name goes in as the order number, which the sort test reads back. Only power, load type,
    /// the double flag and width vary between modules.
    /// </summary>
    private static MotorModuleProductData Module(string name, double power, LoadType loadType, bool isDouble = false, double? width = null) =>
        new(new MotorModuleGeneralData(name, "", "S120", 1, "", default, loadType, "", default, new ProductDimensions(width, null, null),
                new SZDouble(8), new SZDouble(8), isDouble, default, "", default, 0),
            new MotorModuleElectricalData(new SZDouble(1), new SZDouble(2), null, null, new SZDouble(power), null, null, null, null,
                new SZDouble(720), null, new SZDouble(1), null),
            null, null);

    [Fact]
    public void Motor_modules_sort_by_power_then_load_type_then_single_before_double_then_width()
    {
        var modules = new List<MotorModuleProductData>
        {
            Module("normal", 10, LoadType.Normal), Module("double", 10, LoadType.C_Type, true, 50),
            Module("wide", 10, LoadType.C_Type, false, 200), Module("small", 5, LoadType.Normal),
            Module("narrow", 10, LoadType.C_Type, false, 100), Module("dType", 10, LoadType.D_Type),
        };

        modules.Sort(MotorModuleProductDataComparer<MotorModuleGeneralData, MotorModuleElectricalData>.CompareProductData);

        // "small" comes first with 5 power. Among the 10 power modules, C_Type comes before D_Type
        // and Normal. Among the C_Type ones, single comes before double, and the narrower single
        // (100) comes before the wider one (200).
        Assert.Equal(new[] { "small", "narrow", "wide", "double", "dType", "normal" }, modules.ConvertAll(m => m.GeneralData.OrderNumber));
    }

    [Fact]
    public void Radial_force_is_twice_the_torque_over_the_diameter_in_metres_times_the_factor()
    {
        // For torque 100, diameter 10 and factor 1.5 the result is expected to be 300.
        Assert.Equal(300, RadialForceCalculator.CalculateRadialFrorce(100, 10, 1.5)!.Value, 9);
        // A missing diameter gives null instead of a number.
        Assert.Null(RadialForceCalculator.CalculateRadialFrorce(100, null, 1.5));
    }

    [Fact]
    public void Only_clearances_and_splitters_may_not_neighbour_a_clearance_and_only_aim_and_blf_count_as_such()
    {
        Assert.False(ArrangementItemType.Clearance.IsValidClearanceNeighbour());
        Assert.False(ArrangementItemType.Splitter.IsValidClearanceNeighbour());
        Assert.True(ArrangementItemType.MotorModule.IsValidClearanceNeighbour());
        Assert.True(ArrangementItemType.ActiveInterfaceModule.IsAimOrBlf());
        Assert.True(ArrangementItemType.BasicLineFilter.IsAimOrBlf());
        Assert.False(ArrangementItemType.LineModule.IsAimOrBlf());
    }

    [Fact]
    public void Efficiency_divides_motoring_power_and_multiplies_regenerative_power()
    {
        var data = new PowerDataOnMotor(new List<double> { 900, -1000 }, new List<double> { 450 }, -100, 5);

        // Motoring values are divided by 0.9 (900 → 1000, load point 450 → 500). Negative,
        // regenerative values are multiplied by it (−1000 → −900, brake peak −100 → −90).
        // ContinuousMechanicalPower stays 5.
        var result = data.ApplyEfficiency(0.9);

        Assert.Equal(1000, result.PowerOnMotor[0], 9);
        Assert.Equal(-900, result.PowerOnMotor[1], 9);
        Assert.Equal(500, result.PowerOnMotorLoadPoints[0], 9);
        Assert.Equal(-90, result.ElectricalBrakePeakPower!.Value, 9);
        Assert.Equal(5, result.ContinuousMechanicalPower);
        // The source is not changed by ApplyEfficiency.
        Assert.Equal(900, data.PowerOnMotor[0]);
        // A null efficiency returns the same instance rather than a copy.
        Assert.Same(data, data.ApplyEfficiency(null));
    }
}
