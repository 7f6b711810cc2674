/*
 * Covers common CPD models and helpers. It checks serializer round trips of cable results and
 * stored cable and feeder forms, enum validation against a marker attribute through a nullable
 * type, and the expression-based null check. It also covers UL net voltage types and power tables,
 * a UL calculation report built without a text provider, group sorting and the debouncer. Small
 * local types supply what these helpers need: an enum with a hidden member, a holder with a
 * settable property, a dictionary-backed property container, and a time provider whose timers fire
 * only when the test calls their callbacks.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CalculationReport;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Models.SerializeModels;
using Xunit;

namespace Dalrilin.CPD.Tests;

public class CpdCommonModelsAndHelpersTests
{
    [Fact]
    public void Saved_results_cables_and_ul_feeders_come_back_as_they_were_stored()
    {
        // Positional arguments. The asserts show that the second argument is the outside
        // cross-section in mm² (4) and the last one is the rated current (16.5).
        var result = new CableDimensioningSavingResult(2.5, 4, 0, null, 120, 20, 30, 0, null, new CableDimCalculationStepSkipInfo(), 16.5);
        var restored = Serializer.Instance.Deserialize<CableDimensioningSavingResult>(Serializer.Instance.Serialize(result));
        Assert.Equal(16.5, restored.RatedCurrent);
        Assert.Equal(4, restored.CrossSectionOutside.GetDouble(Unit.SquareMilliMeter));

        var iecCable = new SerializableCableProperties(new IecCablePropertiesModel { Length = ValueWithUnit.Create(12.6, Unit.Meter) });
        // The length is compared to six decimal places to allow for rounding while it passes
        // through the stored form.
        Assert.Equal(12.6, iecCable.GetAsIecCablePropertiesModel().Length.GetDouble(Unit.Meter), 6);
        var ulCable = new SerializableCablePropertiesUl(new UlCablePropertiesModel { Length = ValueWithUnit.Create(30.48, Unit.Meter) });
        Assert.Equal(30.48, ulCable.GetAsCablePropertiesModel().Length.GetDouble(Unit.Meter), 6);

        var feeder = new FeederUlModel { ProtectionType = ProtectionType.LivingHazardous };
        // UpdateFeeder copies the stored protection type over the feeder's existing
        // LivingHazardous value.
        new SerializableFeederUl { ProtectionType = ProtectionType.Fused }.UpdateFeeder(feeder);
        Assert.Equal(ProtectionType.Fused, feeder.ProtectionType);
    }

    [Fact]
    public void A_nullable_enum_type_is_checked_against_the_ignore_attribute()
    {
        // The check looks through the nullable wrapper to the enum. 1 is Small and has no marker,
        // so it passes. 2 is Large and carries HiddenAttribute, so it fails. 3 is not a member at
        // all, so it also fails.
        Assert.True(EnumUtility.IsValidEnumIntValue<Size?>(1, typeof(HiddenAttribute)));
        Assert.False(EnumUtility.IsValidEnumIntValue<Size?>(2, typeof(HiddenAttribute)));
        Assert.False(EnumUtility.IsValidEnumIntValue<Size?>(3, typeof(HiddenAttribute)));
    }

    [Fact]
    public void The_expression_check_of_a_property_names_the_null_property()
    {
        var holder = new Holder();

        // The validator reads the property name from the lambda, so the exception's ParamName is
        // Name.
        var error = Assert.Throws<ArgumentNullException>(() => ArgumentValidator.AssertNotNull(() => holder.Name));
        Assert.Equal(nameof(Holder.Name), error.ParamName);

        holder.Name = "set";
        // Once a value is set, the same call must return without throwing.
        ArgumentValidator.AssertNotNull(() => holder.Name);
    }

    [Fact]
    public void A_ul_net_reports_its_voltage_type_and_every_offered_power_converts_to_kw()
    {
        ICpdElectricalNetProperties acNet = new UlElectricalNetPropertiesModel { NominalVoltage = UlMainCircuitVoltage.AC480 };
        ICpdElectricalNetProperties dcNet = new UlElectricalNetPropertiesModel { NominalVoltage = UlMainCircuitVoltage.DC24 };
        // AC480 maps to an AC voltage whose minimum is 480 V, and DC24 maps to a DC voltage.
        Assert.Equal(VoltageType.Ac, acNet.NominalVoltage.VoltageType);
        Assert.Equal(480, acNet.NominalVoltage.Minimum.GetDouble(Unit.Volt));
        Assert.Equal(VoltageType.Dc, dcNet.NominalVoltage.VoltageType);

        // Every horsepower value offered for 240 V AC must convert to a positive kW value, and 125
        // must be one of them.
        var powers = UlConstants.GetPowersFromVoltage(UlMainCircuitVoltage.AC240);
        Assert.All(powers, hp => Assert.True(UlConstants.ConvertHorsePowerTokW(hp) > 0));
        Assert.Contains(125, powers);
    }

    [Fact]
    public void A_ul_report_without_text_provider_leaves_its_texts_null()
    {
        var feeder = new FeederUlModel { AssociatedLoad = new ElectricalLoadUlModel { EfficiencyFactor = 0.9 } };
        // The asserts show that the first and third cross-sections become the inside and outside
        // texts, shown without their AWG prefix.
        var result = new CableDimensioningSavingResultUl(UlCrossSection.AWG_12, UlCrossSection.AWG_10, UlCrossSection.AWG_14, 20, 30, 15, 100, 2);

        // With a null text provider, the localised texts and units stay null while the plain
        // numbers are still formatted.
        var report = new CalculationReportUlBase(feeder, result, null);

        Assert.Null(report.LoadPowerFactorValueText);
        Assert.Null(report.CrossSectionInsideUnit);
        Assert.Null(report.CrossSectionOutsideUnit);
        Assert.Equal("12", report.CrossSectionInside);
        Assert.Equal("14", report.CrossSectionOutside);
    }

    [Fact]
    public void The_soft_starter_inside_delta_check_of_a_feeder_without_load_is_false()
    {
        // A feeder without an associated load answers false instead of throwing.
        Assert.False(new FeederUlModel().IsSoftStarterInsideDelta());
    }

    [Fact]
    public void A_new_sorting_on_a_group_without_one_is_returned()
    {
        var group = new PropertyContainer();

        // The first key becomes the whole sorting. Inserting b at index 0 puts it in front, giving
        // "b;a". That joined string is both returned and stored under the navigation sorting key.
        Assert.Equal("a", group.SetGroupSorting("a", 0));
        Assert.Equal("b;a", group.SetGroupSorting("b", 0));
        Assert.Equal("b;a", group.GetProperty(Constants.NavigationSortingKey));
    }

    [Fact]
    public void The_debouncer_runs_only_the_latest_action_and_ignores_a_timer_firing_after_dispose()
    {
        // Each CreateTimer call appends its callback to the list, so indices 0, 1 and 2 are the
        // three debounce calls in order.
        var timeProvider = new ManualTimeProvider();
        var debouncer = new Debouncer(timeProvider);
        var ran = new List<string>();

        debouncer.DebounceWithTimeProvider(TimeSpan.FromSeconds(1), _ => ran.Add("first"));
        debouncer.DebounceWithTimeProvider(TimeSpan.FromSeconds(1), _ => ran.Add("second"));
        // The first timer's callback was already queued when the second call replaced it.
        timeProvider.Callbacks[0](null);
        timeProvider.Callbacks[1](null);
        Assert.Equal(["second"], ran);

        debouncer.DebounceWithTimeProvider(TimeSpan.FromSeconds(1), _ => ran.Add("third"));
        // The debouncer is disposed before the third timer fires, so that timer's callback must
        // not run its action.
        debouncer.Dispose();
        timeProvider.Callbacks[2](null);
        Assert.Equal(["second"], ran);
    }

    /// <summary>
    /// Value 1 has no marker and value 2 carries the marker. The value 3 is left undefined so it
    /// can serve as the out-of-range case.
    /// </summary>
    public enum Size
    {
        Small = 1,
        [Hidden]
        Large = 2,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HiddenAttribute : Attribute
    {
    }

    private sealed class Holder
    {
        public string Name { get; set; }
    }

    private sealed class PropertyContainer : IPropertyContainer
    {
        /// <summary>
        /// GetProperty returns null for a missing key, which is how a group without any sorting
        /// looks to SetGroupSorting.
        /// </summary>
        private readonly Dictionary<string, string> m_Properties = new();

        public IEnumerable<KeyValuePair<string, string>> GetAllProperties() => m_Properties;

        public string GetProperty(string key) => m_Properties.TryGetValue(key, out var value) ? value : null;

        public void RemoveProperty(string key) => m_Properties.Remove(key);

        public void SetProperty(string key, string value) => m_Properties[key] = value;
    }

    /// <summary>Hands out timers that never fire by themselves; the test runs their callbacks.</summary>
    private sealed class ManualTimeProvider : TimeProvider
    {
        /// <summary>
        /// Holds the callbacks in creation order, and the test invokes them by index.
        /// </summary>
        public List<TimerCallback> Callbacks { get; } = new();

        public override ITimer CreateTimer(TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period)
        {
            Callbacks.Add(callback);
            // The timer that is returned ignores Change and Dispose, so a callback runs only when
            // the test calls it.
            return new IdleTimer();
        }

        private sealed class IdleTimer : ITimer
        {
            public bool Change(TimeSpan dueTime, TimeSpan period) => true;

            public void Dispose()
            {
            }

            public ValueTask DisposeAsync() => ValueTask.CompletedTask;
        }
    }
}
