/*
 * Checks small domain rules from several areas, each in its own fact: axis-kind classification,
 * cable segmentation counts, default and available axis performance, when load characteristic data
 * counts as empty, how a cable length is encoded in an order number, and which connection flags
 * count as errors. The facts share no state and need no order. Each builds its inputs inline and
 * asserts on the values the domain types return.
 */
using Shared.Axis.DomainModel;
using Shared.Cable.DomainModel;
using Shared.CE.DomainModel.Performances;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Xunit;

namespace Shared.DomainModel.Tests;

public class AreaDomainModelRuleTests
{
    [Fact]
    public void Axis_kinds_classify_combi_as_multi_axis_and_only_elv_as_extra_low_voltage()
    {
        // Combi counts as coupled single or multi, while plain SingleAxis does not. Only the
        // extra-low-voltage single kind passes the second check; MultiAxis fails it.
        Assert.True(AxisKinds.Combi.IsCoupledSingleOrMulti());
        Assert.False(AxisKinds.SingleAxis.IsCoupledSingleOrMulti());
        Assert.True(AxisKinds.ExtraLowVoltageSingleAxis.IsExtraLowVoltageSingle());
        Assert.False(AxisKinds.MultiAxis.IsExtraLowVoltageSingle());
    }

    [Fact]
    public void Cable_segmentation_counts_extensions_and_keeps_mounting_components_off_cableless_connections()
    {
        // The adapter variant with two extensions reports 2 and Basic reports 0. NoCableExtendable
        // reports HasCable as true yet still refuses mounting components, so both checks are
        // needed to pin that case.
        Assert.Equal(2, CableSegmentationType.AdapterWithBasicTwoExtensions.ExtensionCount());
        Assert.Equal(0, CableSegmentationType.Basic.ExtensionCount());
        Assert.False(CableSegmentationType.NoCableExtendable.CanHaveMountingComponents());
        Assert.True(CableSegmentationType.NoCableExtendable.HasCable());
    }

    [Fact]
    public void Axis_performance_defaults_to_medium_for_booksize_servo_and_uses_the_combi_table_for_expansions()
    {
        var provider = new AxisPerformanceProvider();

        // With servo control, the 380 V 3 AC 50 Hz supply, booksize construction, an empty string
        // and false, the default is Medium_125_125.
        Assert.Equal(PerformanceConstants.Medium_125_125,
            provider.GetDefault(ControlMode.Servo, StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz, TypeOfConstruction.Booksize, "", false));
        // For an expansion the list holds exactly that one level, even under ControlMode.V_f.
        Assert.Equal(new[] { PerformanceConstants.Medium_125_125 },
            provider.GetAvailable(ControlMode.V_f, StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz, TypeOfConstruction.Booksize, "", isExpansion: true));
    }

    [Fact]
    public void Load_characteristic_is_empty_until_a_value_of_its_type_is_set()
    {
        var data = new LoadCharacteristicData { CharacteristicType = CharacteristicType.ConstantTorque };
        Assert.True(data.IsEmpty);

        // A minimum speed alone leaves a constant-torque characteristic empty; only the base load
        // torque set below makes it count as filled.
        data.MinLoadSpeed.Value = 100;
        Assert.True(data.IsEmpty);

        data.BaseLoadTorque.Value = 12.5;
        Assert.False(data.IsEmpty);
    }

    [Fact]
    public void DriveCliq_cable_length_is_rounded_to_its_step_and_encoded_in_the_order_number()
    {
        var configurator = new DriveCliqLengthConfigurator();

        // The dots in the base order number are the positions the length fills in. With the
        // OneMeterThen5Meters step, 20.4 parses back as 25, so the length goes up to the next step
        // and not to the nearest one.
        var orderNumber = configurator.CreateOrderNumber("6FX50022DC10....", 20.4, DriveCliqLengthStep.OneMeterThen5Meters);

        Assert.Equal("6FX50022DC101CF0", orderNumber);
        Assert.Equal(25.0, configurator.ParseOrderNumber(orderNumber), 6);
    }

    [Fact]
    public void Connection_flags_count_a_missing_cable_as_warning_only()
    {
        // A missing cable is not an active error, while a too-short cable is.
        Assert.False(new ConnectionValidationFlags { NoCable = true }.HasActiveErrorFlag());
        Assert.True(new ConnectionValidationFlags { ShortCable = true }.HasActiveErrorFlag());
    }
}
