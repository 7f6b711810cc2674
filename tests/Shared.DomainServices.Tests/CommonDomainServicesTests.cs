/*
 * Checks common domain services. The facts cover equality and hashing of configuration inputs and
 * results, message merging, endpoint grouping, function solving and scaling, dynamics binding,
 * motion calculation, parameter bags, sliding windows, and conversion of ranged motion functions
 * into load-cycle segments. Each fact builds its own objects and asserts on computed numbers, most
 * to nine decimal places, against values worked out by hand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Trigonometrics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Calculators;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Common.DomainServices.Commons.UtilizationCalculation;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Xunit;

namespace Shared.DomainServices.Tests;

public class CommonDomainServicesTests
{
    [Fact]
    public void Configuration_inputs_and_results_compare_and_hash_consistently()
    {
        // A context with one entry is compared against no context at all.
        var context = new ConfigContext(new Dictionary<string, object> { ["k"] = 1 });
        var withoutContext = new ChangeConfigurationInput(null, null, null, null, null);
        var withContext = new ChangeConfigurationInput(context, null, null, null, null);
        // Both directions are checked, so Equals must handle the null context on either side.
        Assert.False(withoutContext.Equals(withContext));
        Assert.False(withContext.Equals(withoutContext));

        var engineWithout = new ConfigurationEngineServiceInput(null, null, CultureInfo.InvariantCulture);
        var engineWith = new ConfigurationEngineServiceInput(null, context, CultureInfo.InvariantCulture);
        Assert.False(engineWithout.Equals(engineWith));
        Assert.False(engineWith.Equals(engineWithout));

        // Two default results must be equal and hash alike.
        Assert.True(new ChangeConfigurationResult().Equals(new ChangeConfigurationResult()));
        Assert.Equal(new ChangeConfigurationResult().GetHashCode(), new ChangeConfigurationResult().GetHashCode());
        // This only checks that hashing with null members does not throw.
        _ = new ConfigurationContextInput(null, null).GetHashCode();

        // The same keys come in another insertion order, along with an array value and a null
        // value. Equality must compare the dictionary content, arrays element by element and nulls
        // as equal, and the hash must not depend on order.
        var first = new ConfigurationEngineInput(new Dictionary<string, object> { ["a"] = 1, ["b"] = new[] { 1, 2 }, ["c"] = null });
        var second = new ConfigurationEngineInput(new Dictionary<string, object> { ["c"] = null, ["b"] = new[] { 1, 2 }, ["a"] = 1 });
        Assert.True(first.Equals(second));
        Assert.Equal(first.GetHashCode(), second.GetHashCode());
        // Results built from those consequences must also compare and hash alike.
        var firstResult = new ConfigurationEngineServiceResult("m", ResultState.Ok, first.Consequences);
        var secondResult = new ConfigurationEngineServiceResult("m", ResultState.Ok, second.Consequences);
        Assert.True(firstResult.Equals(secondResult));
        Assert.Equal(firstResult.GetHashCode(), secondResult.GetHashCode());
    }

    [Fact]
    public void A_merge_of_three_results_keeps_the_third_message()
    {
        var merger = new ConfigurationMerger(
            new ConfigurationEngineServiceResult("a", ResultState.Ok, null),
            new ConfigurationEngineServiceResult("b", ResultState.Ok, null),
            new ConfigurationEngineServiceResult("c", ResultState.Ok, null));

        // The three messages are joined with single spaces, with the third kept last.
        Assert.Equal("a b c", merger.MergedMessage);
    }

    [Fact]
    public void A_motor_module_without_axes_is_in_no_other_group()
    {
        // Both endpoints share the group id g1 with group type None, and only the module is an SMM
        // device.
        var module = new DriveCliqEndpoint("mm")
        {
            EndpointDevice = EndpointDevice.SMM,
            GroupingInfo = new EndpointGroupingInfo("g1", EndpointGroupType.None)
        };
        var encoder = new DriveCliqEndpoint("enc") { GroupingInfo = new EndpointGroupingInfo("g1", EndpointGroupType.None) };

        // Neither direction reports them as grouped, so the result does not depend on which
        // endpoint makes the call.
        Assert.False(module.AreInSameGroup(encoder));
        Assert.False(encoder.AreInSameGroup(module));
    }

    [Fact]
    public void Functions_resolve_and_scale_where_they_are_defined()
    {
        // x - 5 sampled at the whole numbers 0 to 10 hits zero exactly at 5: one crossing.
        Assert.Single(new GenericFunction(x => x - 5) { SliceCount = 11 }.Resolve(0, new ValueRange(0, 10)));

        // cos x = 0.5 on [2, 7] only at 2π - π/3.
        var cosine = new CoSinusFunction(false).Resolve(0.5, new ValueRange(2, 7)).ToList();
        // 2π - π/3 is about 5.236, inside [2, 7]. π/3 lies below 2 and 2π + π/3 above 7, so there
        // is exactly one solution.
        Assert.Single(cosine);
        Assert.Equal(2 * Math.PI - Math.PI / 3, cosine[0].X, 9);

        // -sin x reaches 1 at 3π/2, not at π/2.
        var invertedPeak = new CoSinusFunction(true, true).Resolve(1, new ValueRange(0, 2 * Math.PI)).Single();
        Assert.Equal(1.5 * Math.PI, invertedPeak.X, 9);

        // A function on its default open range still searches its extrema.
        Assert.Equal(1, new CoSinusFunction(true).MaxMaximum.Y);

        // sin defined on [1, 3] and scaled by -2 in x is defined on [-6, -2].
        var mirrored = new CoSinusFunction(true).DefineRangeX(new ValueRange(1, 3)).Scale(-2, 1);
        // The ends 1 and 3 times -2 give -2 and -6, and the scaled range is reordered so that its
        // minimum is -6.
        Assert.Equal(-6, mirrored.DefinedRangeX.Minimum, 9);
        Assert.Equal(-2, mirrored.DefinedRangeX.Maximum, 9);
    }

    [Fact]
    public void A_negative_factor_binding_keeps_range_and_extrema_ordered()
    {
        // Mass is bound to LinearFunction(1) over time 1 to 4, so it runs from 1 to 4, as the
        // results below show.
        var source = new PhysicalDynamics { TimeRange = new ValueRange(1, 4) };
        source.Bind(Physical.Mass, new LinearFunction(1));
        var scaled = new PhysicalDynamics();
        // Factor -2 maps 1..4 to -2..-8. Range and extrema must be reordered, giving a minimum of
        // -8 and a maximum of -2, taken at time 1.
        scaled.Bind(Physical.Mass, source, -2);

        var data = scaled[Physical.Mass];
        Assert.Equal(-8, data.ValueRange.Minimum, 9);
        Assert.Equal(-2, data.ValueRange.Maximum, 9);
        Assert.Equal(-2, data.MaxMaximum.Y, 9);
        Assert.Equal(1, data.MaxMaximum.X, 9);
        Assert.Equal(-8, data.MinMinimum.Y, 9);

        var negated = new PhysicalDynamics();
        // A delegate negates as well: -y over 1..4 has its maximum -1 at time 1 and its minimum
        // -4.
        negated.Bind(Physical.Mass, source, y => -y);
        Assert.Equal(-1, negated[Physical.Mass].MaxMaximum.Y, 9);
        Assert.Equal(1, negated[Physical.Mass].MaxMaximum.X, 9);
        Assert.Equal(-4, negated[Physical.Mass].MinMinimum.Y, 9);
    }

    [Fact]
    public void Braking_over_a_distance_ends_at_the_first_arrival()
    {
        // v0 = 4, a = -2, d = 3: arrival after 1 s at speed 2; reversal would follow at 3 s.
        var motion = MotionCalculatorFunctions.FlyingChangeOver(PhysicalParameter.Distance, 3, PhysicalParameter.Acceleration, -2, 4);

        // From 3 = 4t - t² the roots are 1 and 3; the first, 1 s, is taken, with speed 4 - 2·1 =
        // 2.
        Assert.Equal(1, motion.Time, 9);
        Assert.Equal(2, motion.Speed.Function.GetValue(1), 9);
    }

    [Fact]
    public void A_parameter_bag_merges_new_items_fully_and_hashes_by_content()
    {
        var bag = new ParameterBag();
        // Merging into an empty bag must keep every field of the item, not just its value.
        bag.Merge(new ParameterBag.ParameterItem { Parameter = PhysicalParameter.Speed, PreciseValue = 2, IsCalculated = true, DataContext = "ui" });

        var merged = bag.Find(PhysicalParameter.Speed);
        Assert.True(merged.IsCalculated);
        Assert.Equal("ui", merged.DataContext);

        // The clone compares and hashes like the source, and so does its item.
        var copy = bag.Clone();
        Assert.True(bag.Equals(copy));
        Assert.Equal(bag.GetHashCode(), copy.GetHashCode());
        Assert.Equal(merged.GetHashCode(), copy.Find(PhysicalParameter.Speed).GetHashCode());
    }

    [Fact]
    public void A_sliding_window_of_three_decimal_steps_spans_three_samples()
    {
        // 0.3 / 0.1 is just below 3 in binary floating point.
        var peak = SlidingWindow.CalculateMaximumSlidingWindow(0.3, 0.1, new List<double> { 3, 0, 0, 0, 0, 0 });

        // 0.3 / 0.1 gives a window of 3 samples, so the peak is the average of 3, 0 and 0, which
        // is 1. A window of 2 samples would give 1.5.
        Assert.Equal(1, peak, 9);
    }

    [Fact]
    public void A_dwell_inside_a_sinusoidal_torque_motion_is_one_segment()
    {
        // Ramp up, ramp down to a stop at distance 1, then dwell from 2 to 3.
        var acceleration = new RangedFunction()
            .Define(0, new ConstantFunction(1)).Define(1, new ConstantFunction(-1)).Define(2, new ConstantFunction(0)).Close(3);
        // Speed is x up to 1, then 2 - x down to 0 at 2, then 0; each piece is the integral of the
        // acceleration above.
        var speed = new RangedFunction()
            .Define(0, new LinearFunction(1)).Define(1, PolynomialFunction.Create(2, -1)).Define(2, new ConstantFunction(0)).Close(3);
        // Distance is 0.5x², then -1 + 2x - 0.5x², then 1; the pieces meet at 0.5 at time 1 and at
        // 1 at time 2.
        var distance = new RangedFunction()
            .Define(0, PolynomialFunction.Create(0, 0, 0.5)).Define(1, PolynomialFunction.Create(-1, 2, -0.5)).Define(2, new ConstantFunction(1)).Close(3);
        // Every additional quantity is zero and no pause type is set.
        var additionalValues = new Dictionary<string, object>
        {
            ["AdditionalMass"] = 0.0, ["PolarDistance"] = 0.0, ["PolarAngle"] = 0.0, ["AdditionalTorque"] = 0.0,
            ["AdditionalForce"] = 0.0, ["AdditionalInertia"] = 0.0, ["AdditionalAngle"] = 0.0, ["PauseType"] = PauseType.None
        };

        var segments = HandleSteadyFunctions.ConvertRangedFunctionsToLoadCycle(acceleration, speed, distance, additionalValues, 0, 0, false, true, 0.1);

        var dwell = segments.Last();
        // The dwell from 2 to 3 is a single segment of 1 s starting at rest, and all segments
        // together cover the 3 s.
        Assert.Equal(1, dwell.Duration, 9);
        Assert.Equal(0, dwell.StartSpeed, 9);
        Assert.Equal(3, segments.Sum(s => s.Duration), 6);
    }
}
