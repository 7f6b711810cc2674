/*
 * Checks DriveCliq cable rules and the DC-link voltage rules used for axes. Default cable lengths,
 * the 100 m length check, cycle detection in the topology and cable length lookup are each driven
 * with small hand-built inputs. The cable-options service reads its single cable from the OneCable
 * fake. The axis tests call the DC-link calculator directly and through the axis voltage job, and
 * both must give 513 V for a 400 V supply at 380 V undervoltage. NoLogging discards every log call
 * and is shared with the other test classes in this namespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage;
using Shared.Axis.DomainServices;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Providers;
using Shared.DQ.DomainServices.Validation.Commons.Topology;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.Motor.Tests;

/// <summary>
/// One instance serves as both the logging factory and every logger. GetLogger returns itself, and
/// every overload discards its message and exception.
/// </summary>
internal sealed class NoLogging : ISizerLogging, ISizerLogger
{
    public ISizerLogger GetLogger(string contextName) => this;
    public void Trace(string m) { } public void Trace(Exception e, string m) { } public void Debug(string m) { } public void Debug(Exception e, string m) { }
    public void Info(string m) { } public void Info(Exception e, string m) { } public void Warning(string m) { } public void Warning(Exception e, string m) { }
    public void Error(string m) { } public void Error(Exception e, string m) { } public void Fatal(string m) { } public void Fatal(Exception e, string m) { }
}

public class DriveCliqRuleTests
{
    private static DriveCliqEndpoint End(string id, bool inCabinet) =>
        new(id) { IsCabinetInternal = inCabinet };

    [Fact]
    public void Default_cable_length_is_5_m_when_an_end_is_outside_the_cabinet_else_1_m()
    {
        var provider = new SingleAxisCableProvider(null, null);

        // One end outside the cabinet is enough for the 5 m default. A missing end is treated like
        // an internal one and gives 1 m.
        Assert.Equal(5.0, provider.GetDefaultCableLength(End("m", true), End("n", false)));
        Assert.Equal(1.0, provider.GetDefaultCableLength(End("m", true), End("n", true)));
        Assert.Equal(1.0, provider.GetDefaultCableLength(null, End("n", false)));
    }

    [Fact]
    public void Drive_cliq_length_limit_of_100_m_is_inclusive_and_weights_trailable_cable_and_connectors()
    {
        // Only the cabinet wall crossing is set, to a bushing, and only the first check below uses
        // it.
        var wall = new CableConnectorsConfiguration { CabinetWallCrossingConnector = DriveCliqAccessoryType.CabinetBushing };

        // 30 m of trailable cable plus 60 m of other cable gives 90 m of cable. Once the trailable
        // part and the wall bushing are weighted, the effective length is 105 m, which is over the
        // limit.
        var tooLong = new DriveCliqLengthCheck(30, true, 60, false, 0, false, wall).CheckLength();
        // Exactly 100 m of plain cable with no connectors is still accepted, so the limit is
        // inclusive.
        var atLimit = new DriveCliqLengthCheck(100, false, 0, false, 0, false, new CableConnectorsConfiguration()).CheckLength();

        // The effective length is rounded to 6 places because the weighting yields a
        // floating-point value.
        Assert.Equal((105.0, 90.0, ValidationResult.Error), (Math.Round(tooLong.EffectiveLength.Value, 6), tooLong.CableLength.Value, tooLong.ValidationResult));
        Assert.Equal(ValidationResult.Ok, atLimit.ValidationResult);
    }

    /// <summary>
    /// Each edge becomes a connection from a module end to a motor end, both marked
    /// cabinet-internal. Only the resulting ValidationFlags are returned.
    /// </summary>
    private static ValidationFlags CheckCycles(params (string From, string To)[] edges) =>
        new CheckCycleInTopology().Handle(
            new TopologyValidationPipeInput { ActualConnections = edges.Select(e => new DriveCliqConnection { ModuleEndDevice = End(e.From, true), MotorEndDevice = End(e.To, true) }).ToArray() },
            new TopologyValidationPipeResult()).ValidationFlags;

    [Fact]
    public void Cycle_check_flags_a_loop_even_in_a_second_subgraph_but_not_a_tree()
    {
        Assert.False(CheckCycles(("cu", "m1"), ("m1", "m2"), ("cu", "m3")).HasCycleInTopologyError);
        // The x, y, z loop shares no node with cu. The check must therefore visit every
        // disconnected subgraph, not only the one reachable from the first connection.
        Assert.True(CheckCycles(("cu", "m1"), ("x", "y"), ("y", "z"), ("z", "x")).HasCycleInTopologyError);
    }

    /// <summary>
    /// Returns the given cable for any order number. Every other member throws, so the test fails
    /// if the service tries another lookup.
    /// </summary>
    private sealed class OneCable(DriveCliqCable cable) : IDBAdapterForDriveCliq
    {
        public DriveCliqCable? GetDriveCliqCableByOrderNumber(string orderNumber) => cable;
        public List<DriveCliqCable> GetRelevantDriveCliqCables(IList<DriveCliqConnector> a, IList<DriveCliqConnector> b, double l, bool? c, bool? t) => throw new InvalidOperationException();
        public List<DriveCliqAccessory> GetDriveCliqAccessories() => throw new InvalidOperationException();
        public DriveCliqAccessory? GetDriveCliqAccessory(string orderNumber) => throw new InvalidOperationException();
        public IList<DriveCliqCable> GetRelevantDriveCliqBundledCables(string o, string s) => throw new InvalidOperationException();
        public IList<DriveCliqCable> GetRelevantDriveCliqBundledCables(string o, string s, IList<DriveCliqConnector> a, IList<DriveCliqConnector> b, double l, bool? c) => throw new InvalidOperationException();
        public IReadOnlyDictionary<string, double?> GetHubConsumptions(IEnumerable<string> orderNumbers) => throw new InvalidOperationException();
        public IList<PredefinedDQConnectionData> GetPredefinedDqConnectionData(string o, string s) => throw new InvalidOperationException();
    }

    private static double? CableLength(DriveCliqLengthStep step, string orderNumber) =>
        new SS_GetDriveCliqCableOptions(new ServiceInfrastructure(null, new NoLogging()),
                new OneCable(new DriveCliqCable { LengthStep = step, FixedLength = new SZDouble(2.5), IsTrailable = true }))
            .RequestSync(new GetDriveCliqCableOptionsInput(orderNumber)).Length;

    [Fact]
    public void Cable_options_take_a_fixed_length_from_the_database_and_otherwise_parse_the_order_number()
    {
        // A Fixed step takes the database length, 2.5 m, whatever the order number says.
        Assert.Equal(2.5, CableLength(DriveCliqLengthStep.Fixed, "6FX5002-2DC01BF0"));
        // A decimetre step reads the length from the order number instead, giving 15 m for this
        // one. The same number with an extra hyphen cannot be read and gives null.
        Assert.Equal(15.0, CableLength(DriveCliqLengthStep.OneDecimeter, "6FX5002-2DC01BF0"));
        Assert.Null(CableLength(DriveCliqLengthStep.OneDecimeter, "6FX5002-2DC0-1BF0"));
    }
}

public class AxisVoltageRuleTests
{
    [Fact]
    public void Dc_link_voltage_uses_the_lower_voltage_and_the_line_module_rule()
    {
        // Every call uses a multi-axis drive. The regulation mode defaults to active, so only the
        // Maximum and invalid cases set it.
        double Calc(double supply, double under, LineModule module, AlmRegulationMode mode = AlmRegulationMode.Active) =>
            new DcLinkVoltageCalculator(supply, under).CalculateDcLinkVoltage(AxisDriveType.MultiAxis, module, mode);

        // The lower of supply and undervoltage is used: 380 × 1.35 = 513 for a Smart line module.
        Assert.Equal(513.0, Calc(400, 380, LineModule.Smart), 6);
        // Active line modules give 600, 625 and 690 for 400, 415 and 460 V. The Maximum regulation
        // mode gives 1080 at 500 V.
        Assert.Equal(600.0, Calc(400, 400, LineModule.Active));
        Assert.Equal(625.0, Calc(415, 415, LineModule.Active));
        Assert.Equal(690.0, Calc(460, 460, LineModule.Active), 6);
        Assert.Equal(1080.0, Calc(500, 500, LineModule.Active, AlmRegulationMode.Maximum));
        // A 700 V supply on a Smart module, and any single-axis drive, have no rule and give NaN
        // rather than throwing.
        Assert.True(double.IsNaN(Calc(700, 700, LineModule.Smart)));
        Assert.True(double.IsNaN(new DcLinkVoltageCalculator(400, 400).CalculateDcLinkVoltage(AxisDriveType.SingleAxis, LineModule.Smart, AlmRegulationMode.Active)));
        // An undefined regulation mode value is rejected with ArgumentException.
        Assert.Throws<ArgumentException>(() => Calc(400, 400, LineModule.Active, (AlmRegulationMode)99));
    }

    [Fact]
    public void Axis_voltage_job_derives_nominal_and_fluctuation_voltages_from_the_undervoltage()
    {
        var result = new CalculateAxisVoltageServiceJob(new ServiceInfrastructure(null, new NoLogging()))
            .Execute(new CalculateAxisVoltageInput(400, 380, AlmRegulationMode.Active, LineModule.Smart, 10), null, default);

        // 513 matches the calculator case above. The next two expected values equal 0.9 × 380 =
        // 342 and 1.3 × 342 = 444.6.
        Assert.Equal(513.0, result.CalculatedDcLinkVoltage, 6);
        Assert.Equal(342.0, result.CalculatedFlutctVoltage, 6);
        Assert.Equal(444.6, result.CalculatedFluctDcLinkVoltage!.Value, 6);
    }
}
