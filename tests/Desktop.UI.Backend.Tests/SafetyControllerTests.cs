/*
 * Checks that SafetyController reads the axis portfolio settings again when it is notified. The
 * settings fake returns the current values of three locals, so changing them after Initialize
 * changes what the next read sees. Notify(null) must then raise DataChanged exactly once, with the
 * new values readable from the controller.
 */
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Backend.Tests;

public class SafetyControllerTests
{
    [Fact]
    public void Safety_page_reads_the_new_sensing_and_level_when_the_controller_reports_a_change()
    {
        // The axis stores STO with single-encoder sensing at SIL2.
        var functions = SafetyFunctions.STO;
        var sensing = SafetyActualValueSensing.SingleEncoderSystem;
        var level = SILLevel.SIL2;
        // The handler lambda captures the locals themselves, so the reassignments further down are
        // what later calls return.
        IPortfolioSettings settings = Fake<IPortfolioSettings>.Of((m, _) => m switch
        {
            "GetSafetyFunctions" => functions,
            "GetSafetyActualValueSensing" => sensing,
            "GetSafetyIntegrityLevel" => level,
            _ => null
        });
        IAxis axis = Fake<IAxis>.Of((m, _) => m switch
        {
            "get_Id" => "axis-1",
            "GetPortfolioSettings" => settings,
            _ => null
        });
        // The transform controller and the change observer are empty fakes.
        var controller = new SafetyController(axis, Fake<IAxisTransformController>.Of(), Fake<IChangeObserver>.Of());
        controller.Initialize();

        // As 102's SafetyViewModel does, the handler reads all three values when DataChanged arrives.
        var seen = new List<(SafetyFunctions, SafetyActualValueSensing, SILLevel)>();
        // The handler is attached after Initialize, so any DataChanged raised during Initialize is
        // not recorded.
        controller.DataChanged += (_, _) => seen.Add((controller.SafetyFunctions, controller.SafetyActualValueSensing, controller.SafetyIntegrityLevel));

        // A safety change is saved: STO and SLS, double-encoder sensing, SIL3; the observer then notifies.
        functions = SafetyFunctions.STO | SafetyFunctions.SLS;
        sensing = SafetyActualValueSensing.DoubleEncoderSystem;
        level = SILLevel.SIL3;
        controller.Notify(null);

        // A single expected entry requires exactly one DataChanged. If the controller still
        // returned the values from before the change, the tuple would not match.
        Assert.Equal([(SafetyFunctions.STO | SafetyFunctions.SLS, SafetyActualValueSensing.DoubleEncoderSystem, SILLevel.SIL3)], seen);
    }
}
