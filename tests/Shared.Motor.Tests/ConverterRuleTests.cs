/*
 * Checks converter-side rules: the simple voltage provider's DC-link and terminal voltages, the
 * minimum and selected pulse frequency, which DC-link axes count as unassigned on a combi line
 * module, and the order in which axes are assigned to combi slots. The combi tests share one
 * product built by Combi and Module. Its first three slot modules are rated 30, 18 and 9, so only
 * the optional fourth module varies between cases. The assignment service reads that product
 * through the CombiLineModules fake.
 */
using System.Collections.Generic;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Help;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisAssignmentOrder;
using Shared.Converter.ApplicationServices.LineModule.CommonCalculations;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.Motor.Tests;

public class ConverterRuleTests
{
    [Fact]
    public void Simple_voltage_provider_scales_low_voltage_and_passes_extra_low_voltage_through()
    {
        var lowVoltage = new VoltageDataProviderSimple(400);
        var extraLow = new VoltageDataProviderSimple(48);

        // 400 V maps to 540 and 380, that is 1.35 and 0.95 times the supply. The 48 V extra-low
        // supply below comes back unchanged for both values.
        Assert.Equal(540, lowVoltage.GetDcLinkVoltage(), 6);
        Assert.Equal(380, lowVoltage.GetTerminalVoltage(), 6);
        Assert.Equal((48.0, 48.0), (extraLow.GetDcLinkVoltage(), extraLow.GetTerminalVoltage()));
    }

    [Theory]
    [InlineData(ControlMode.V_f, true, 250)]
    [InlineData(ControlMode.V_f, false, 300)]
    [InlineData(ControlMode.V_f_parabolic, true, 600)]
    public void Minimum_required_pulse_frequency_is_the_first_available_one_above_the_control_mode_multiple(ControlMode mode, bool encoder, double expected)
    {
        // Only the mode and the encoder flag change the expected minimum. 400 is in the list, so
        // the requested 400 is selected in every case.
        var available = new[] { 200, 250, 300, 400, 600, 800 };

        var frequencies = CommonConverterCalculations.GetFrequencies(available, new ConverterSettings(mode, 400), new SZDouble(4000), 50, null, 45, true, encoder);

        Assert.Equal(expected, frequencies.MinimumRequiredPulseFrequency);
        Assert.Equal(400, frequencies.SelectedPulseFrequency);
        // With only 200 available no entry meets the requirement, and the minimum is null.
        Assert.Null(CommonConverterCalculations.GetFrequencies(new[] { 200 }, new ConverterSettings(mode), new SZDouble(4000), 50, null, 45, true, encoder).MinimumRequiredPulseFrequency);
    }

    private static CombiProductData Combi(InternalCombiMotorModuleData module4) =>
        new(new LineModuleGeneralData("COMBI", null, null, 0, 0, LineModule.Smart, null, null, TypeOfConstruction.Booksize, default, null, new SZDouble(0), default, false, false, default, new SZDouble(0), new SZDouble(0), null, 1, null),
            null, null,
            new CombiCombinationsData(Module(30), Module(18), Module(9), module4, 0, 0, []));

    /// <summary>
    /// Peak current is always twice the rated current, and the remaining arguments are the same for
    /// every module.
    /// </summary>
    private static InternalCombiMotorModuleData Module(double ratedCurrent) => new(new SZDouble(ratedCurrent), new SZDouble(ratedCurrent * 2), "MM", 1);

    [Fact]
    public void Axis_in_the_fourth_slot_counts_as_unassigned_when_the_combi_has_no_fourth_module()
    {
        var helper = new LineModuleCalculationHelper(null, null, null, null);
        var assigned = new Dictionary<string, CombiSlotType> { ["a"] = CombiSlotType.Spindle, ["c"] = CombiSlotType.Feed3 };
        string[] dcLinkAxes = ["a", "b", "c"];

        // Axis b has no slot at all. Axis c sits in Feed3, the slot that needs the fourth module,
        // so it is unassigned when that module is null and assigned once a 5 A module is present.
        Assert.Equal(["b", "c"], helper.GetUnassignedAxisIds(assigned, dcLinkAxes, Combi(null)));
        Assert.Equal(["b"], helper.GetUnassignedAxisIds(assigned, dcLinkAxes, Combi(Module(5))));
        // The lookup must not add to or remove from the caller's dictionary.
        Assert.Equal(2, assigned.Count);
    }

    private sealed class CombiLineModules(CombiProductData combi) : ILineModuleData
    {
        /// <summary>
        /// Returns the same combi for any order number, so the service under test always sees the
        /// product built by Combi.
        /// </summary>
        public bool TryGetProductData(string orderNumber, out BaseLineModuleProductData data) { data = combi; return true; }
        public bool TryGetConfigurableLinkData(string orderNumber, out ConfigurableLinkData data) { data = null; return false; }
        public IEnumerable<BaseLineModuleProductData> GetLineModules(ProductFilterSettings settings, bool isForCombi) => [combi];
        /// <summary>
        /// Clone returns this instance, because the fake has no state of its own to copy.
        /// </summary>
        public ILineModuleData Clone() => this;
    }

    [Fact]
    public void Axis_assignment_orders_by_slot_rated_current_and_moves_axes_above_the_feed_rating_to_the_end()
    {
        var service = new SS_GetAxisAssignmentOrder(new ServiceInfrastructure(null, new NoLogging()));
        // Only the slot type matters to these cases, so the other info fields stay null.
        AxisAssignmentOrderInfo Slot(CombiSlotType slot) => new(null, null, null, slot);
        var axes = new Dictionary<string, AxisAssignmentOrderInfo>
        {
            ["c"] = Slot(CombiSlotType.Feed3), ["b"] = Slot(CombiSlotType.Feed1), ["a"] = Slot(CombiSlotType.Spindle), ["d"] = Slot(CombiSlotType.Spindle),
        };

        var result = service.RequestSync(new AxisAssignmentOrderInput("COMBI", new CombiLineModules(Combi(null)), axes));

        // Six positions come back: a, b and c in slot order, and null where no axis fills a
        // position. d, a second axis wanting the spindle slot, is rated above the feed slots and
        // is moved behind them.
        Assert.Equal(["a", "b", "c", null, "d", null], result.AssignedAxisIdsOrdered);
        // An empty axis dictionary gives an empty order, not a list of nulls.
        Assert.Empty(service.RequestSync(new AxisAssignmentOrderInput("COMBI", new CombiLineModules(Combi(null)), new Dictionary<string, AxisAssignmentOrderInfo>())).AssignedAxisIdsOrdered);
    }
}
