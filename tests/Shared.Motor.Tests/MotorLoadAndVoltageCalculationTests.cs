/*
 * Checks motor-side load, power, counter-torque and voltage calculations with minimal inputs. The
 * interfaces these calculators depend on are faked with Stub, a DispatchProxy that answers each
 * call by member name. A test therefore sets only the few values it needs, and every other call
 * returns a default. MaxValues wraps max-value load points into the load cycle shape the
 * calculators take.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.PowerCalculations;
using Shared.Motor.DomainServices.RampUp;
using Xunit;

namespace Shared.Motor.Tests;

public class MotorLoadAndVoltageCalculationTests
{
    /// <summary>Answers an interface's calls by member name; unanswered calls return the default.</summary>
    public class Stub : DispatchProxy
    {
        /// <summary>
        /// Set once by Of right after the proxy is created, and read by Invoke on every call.
        /// </summary>
        private Func<string, object> _answer;

        public static T Of<T>(Func<string, object> answer)
        {
            // DispatchProxy.Create builds the proxy as a Stub subclass, which is why the cast
            // through object to Stub succeeds.
            var proxy = Create<T, Stub>();
            ((Stub)(object)proxy)._answer = answer;
            return proxy;
        }

        /// <summary>
        /// Property reads arrive as get_ names. When the answer is null, a value-type return gets
        /// its zero value from Activator.CreateInstance, so an unanswered int or bool call does not
        /// fail on unboxing null. Void and reference returns get null.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) =>
            _answer(method.Name) ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
    }

    private static LoadCycle4DimensioningMaxValues MaxValues(params LoadPoint4MaxValues[] points) =>
        LoadCycle4DimensioningMaxValues.CreateLoadCycle4MaxValues(new List<LoadPoint4MaxValues>(points), false);

    [Fact]
    public void Max_available_output_speed_divides_both_input_speed_limits_by_the_ratio()
    {
        var calculator = new SimoGearDataCalculatorForPrinting(_ => null, null);

        // 3000 is the lower of the two input speed limits, and dividing it by the ratio 20 gives
        // the expected 150.
        Assert.Equal(150, calculator.CalculateMAxAvailableTorque(6000, 3000, 20, 1), 6);
    }

    [Fact]
    public void Power_of_a_load_cycle_with_max_value_points_only_is_calculated()
    {
        // A single motoring max-value point, while the load cycle below has no segments.
        var point = new LoadPoint4MaxValues(10, 1000, 0, 0, 0, 0, 0, 1, 0, false, 0, OperationMode.Motoring);
        var loads = new AllLoadsAtStage(new RotaryLoadCycleAtStage(null, MaxValues(point), 0, 0, null, null, 0.1, 0, false, null),
            null, 0, 0, 0);

        var power = new PowerCalculator().CalculatePowerOnMotorWithMotorEfficiency(loads, 1.0);

        // With no segments there is no power curve and no continuous power, but the max-value
        // point still yields one power point.
        Assert.Empty(power.PowerOnMotor);
        Assert.Equal(0, power.ContinuousMechanicalPower);
        Assert.Single(power.PowerOnMotorLoadPoints);
    }

    [Fact]
    public void Tension_torque_on_a_load_cycle_without_max_value_points_keeps_them_empty()
    {
        // Only the ratio, 10, and the efficiency, 1.0, are answered, and every other link member
        // returns its default.
        var link = Stub.Of<ITransmissionLink>(name => name switch { "get_Ratio" => 10.0, "GetEfficiency" => 1.0, _ => null });
        var cycle = new RotaryLoadCycleAtStage(new ILoadCycleSegment[] { new LoadCycle4DimensioningSegment(100, 5) }, MaxValues(),
            5, 100, null, null, 0.1, 0, false, null);

        var result = LoadAtStageCalculatorForLoadCycle.CalculateLoadWithTensionAtGearboxOutput(cycle, link, 2);

        Assert.Single(result.LoadSegments);
        // The single segment is carried through, and the empty max-value list stays empty instead
        // of gaining a point.
        Assert.Empty(result.LoadCycle4MaxValues.LoadPoints4MaxValues);
    }

    /// <summary>
    /// xUnit enforces Timeout only on async tests, so the call is wrapped in Task.Run. A curve
    /// built up to speed 0 must return within the timeout rather than loop.
    /// </summary>
    [Fact(Timeout = 3000)]
    public async Task Counter_torque_curve_up_to_standstill_is_a_single_point()
    {
        var curve = await Task.Run(() => new CounterTorqueProvider(5, null).GetCounterTorqueCurve(0));

        Assert.Equal(1, curve.GetPointCount());
    }

    [Fact]
    public void Voltage_data_of_a_motor_series_without_fitting_converter_series_comes_from_the_supply()
    {
        // The motor belongs to series 5. No motor and converter series combinations exist, and the
        // converter provider lists no series infos.
        var motors = Stub.Of<IDBAdapterForLinearMotors>(name => name == "GetSeriesIdForMotor" ? 5 : null);
        var combinations = Stub.Of<IDBAdapterForSysConstr>(name =>
            name == "GetAvailableMotorFreqConvCombinations" ? new List<MotorFreqConvSeriesIdCombination>() : null);
        var converters = Stub.Of<IConverterDataProvider>(name => name switch
        {
            "IsConverterSeriesAvailable" => true,
            "GetRelevantConverterSeriesInfos" => new List<ConverterSeriesInfo>(),
            _ => null,
        });

        var data = new MotorVoltageDeterminator4Linear(motors, combinations)
            .GetRelevantMotorVoltageData(new MotorBaseTypeId(new ProductId("1FN3")), 7, converters, CancellationToken.None);

        // The series id is still found, but with no converter series to pick, none is assumed or
        // selected.
        Assert.Equal(5, data.MotorSeriesId);
        Assert.Null(data.AssumedOrSelectedFreqConvSeriesInfo);
    }
}
