/*
 * Unit tests of load UI backend controllers. Each test builds its controller from fakes and
 * observes the effects through captured lists or returned data, with no running service. They
 * cover the configuration controller rereading selectors on a notification, the load cycle
 * controller storing calculated significances, and the order of the braking requirements
 * controller's writes to the motion profile. They also cover the motion profile curves strategy's
 * input for a load group without a motion profile. BrakingController records every method the
 * controller calls on the motion profile.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Load.UI.Backend.LoadCycle;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Backend.MotionProfile;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;
using LoadData = Shared.Load.DomainModel.LoadCycle.DomainObjects.Load;

namespace Desktop.UI.Backend.Tests;

public class LoadUIBackendControllerTests
{
    /// <summary>
    /// 171's configuration controller reloads the mechanical data when the mechanical system reports that a parameter
    /// set changed (60301, as 170's change-set observer raises it).
    /// </summary>
    [Fact]
    public void ConfigurationController_RefreshesOnAParameterSetChange()
    {
        // The fake hands out a copy of this dictionary on each read, so the change below is seen
        // only when the controller reads again, and the controller holds no reference to it.
        var selectors = new Dictionary<string, string> { ["Type"] = "A" };
        IMechanicalSystem mechanicalSystem = Fake<IMechanicalSystem>.Of((m, args) =>
        {
            switch (m)
            {
                case "get_Id": return "mech-1";
                case "TryGetSelectorValues": args[0] = new Dictionary<string, string>(selectors); return true;
                case "TryGetUnitValues": args[0] = new Dictionary<string, UnitId>(); return true;
                default: return null;
            }
        });
        IChangeObserver observer = Fake<IChangeObserver>.Of();
        // The calculator factory and load adapter are empty fakes, because this test only checks
        // the refresh.
        var strategy = new CalculateMechanicalSystemControllerStrategy(Fake<ILoadAdapter>.Of(), Fake<IMechanicalSystemCalculatorFactory>.Of(), observer);
        var controller = new ConfigurationController(strategy, Fake<IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>>.Of(),
            mechanicalSystem, observer, LoadControllerTests.Logging.GetLogger("test"));
        // The selector changes after construction, so "B" reaches SelectorData only if Notify
        // reads the mechanical system again.
        selectors["Type"] = "B";

        // The notification is keyed by the mechanical system's id "mech-1", with the change code
        // cast to int.
        controller.Notify(new HashSet<OccurredNotifications> { new("mech-1", new HashSet<int> { (int)CalculationNotificationID.MechanicalData_MechParameterSet_HasChanged }) });

        Assert.Equal("B", controller.SelectorData["Type"]);
    }

    /// <summary>
    /// 171's load cycle editor controller stores the significances that the calculation gives the sections.
    /// </summary>
    [Fact]
    public void LoadCycleController_StoresTheCalculatedSignificances()
    {
        // Each SetLoadCycleDataAndSignificance call records the duration significance of the first
        // section it was given.
        var stored = new List<byte>();
        ILoadCycle loadCycle = Fake<ILoadCycle>.Of((m, args) =>
        {
            if (m == "SetLoadCycleDataAndSignificance")
                stored.Add(((LoadCycleEditorSignificance)args[1]).SectionSignificance[0].DurationSignificance);
            return null;
        });
        ILoadGroup loadGroup = Fake<ILoadGroup>.Of((m, _) => m == "GetLoadCycle" ? loadCycle : null);
        ILoadAdapter loadAdapter = Fake<ILoadAdapter>.Of((m, _) => m == "GetLoadGroup" ? loadGroup : null);
        IAxis axis = Fake<IAxis>.Of((m, _) => m == "GetLoadAdapter" ? loadAdapter : null);
        // The calculated load carries a duration significance of 5, which must end up in the
        // stored table significance.
        var calculated = new LoadCycleData { Load = new LoadData { Significances = [new Significances { DurationSignificance = 5 }] } };
        // Only RequestSync is answered, so the controller's synchronous request is the one that
        // returns this result.
        var calculate = Fake<IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult>>.Of((m, _) =>
            m == "RequestSync" ? new CalculateLoadCycleServiceResult { LoadCycle = calculated } : null);
        var controller = new LoadCycleController(Fake<IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>>.Of(), calculate,
            axis, Fake<IChangeObserver>.Of(), LoadControllerTests.Logging.GetLogger("test"), Fake<ILoadDiscretizerFactory>.Of())
        {
            TableSignificance = new LoadCycleEditorSignificance { SectionSignificance = [new LoadCycleEditorSegmentSignificance()] }
        };

        controller.CallCalculateLoadService(new LoadCycleData());

        // Last is used because only the final store has to carry the calculated 5.
        Assert.Equal(5, stored.Last());
    }

    /// <summary>
    /// Every member called on the motion profile is recorded by name and returns null; the list is
    /// cleared after construction so that the constructor's own calls are not counted.
    /// </summary>
    private static (MotionProfileBrakingRequirementsController Controller, List<string> Calls) BrakingController()
    {
        var calls = new List<string>();
        IMotionProfile motionProfile = Fake<IMotionProfile>.Of((m, _) =>
        {
            calls.Add(m);
            return null;
        });
        ILoadGroup loadGroup = Fake<ILoadGroup>.Of((m, _) => m == "GetMotionProfile" ? motionProfile : null);
        ILoadAdapter loadAdapter = Fake<ILoadAdapter>.Of((m, _) => m == "GetLoadGroup" ? loadGroup : null);
        var controller = new MotionProfileBrakingRequirementsController(loadAdapter, Fake<IChangeObserver>.Of(),
            Fake<IServiceBase<Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile.CalculateMotionProfileInput, Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile.CalculateMotionProfileResult>>.Of(),
            Fake<IMotionProfileCalculatorFactory>.Of(), LoadControllerTests.Logging.GetLogger("test"));
        calls.Clear();
        return (controller, calls);
    }

    /// <summary>
    /// 171's braking requirements controller writes ramp data again after it was cleared, even when it equals the data
    /// stored before the clear.
    /// </summary>
    [Fact]
    public void BrakingRequirements_RampDataIsStoredAgainAfterAClear()
    {
        var (controller, calls) = BrakingController();
        // Each call builds a new, equal ramp, so the third store meets data equal to, but not the
        // same object as, the first.
        ElectricalBrakingRampData Ramp() => new() { ElectricalBrakingEnabled = true, MaximumDeceleration = new PinableDouble(2, true, true, true, true) };

        controller.StoreElectricalBrakingRampData(Ramp());
        controller.StoreElectricalBrakingRampData(null);
        controller.StoreElectricalBrakingRampData(Ramp());

        // The filter keeps the Set and Delete calls and drops the TryRestore reads that share the
        // same name ending.
        Assert.Equal(["SetElectricalBrakingRampData", "DeleteElectricalBrakingRampData", "SetElectricalBrakingRampData"],
            calls.Where(c => c.EndsWith("ElectricalBrakingRampData") && !c.StartsWith("TryRestore")));
    }

    /// <summary>
    /// The units are stored though the units getter has not restored them yet.
    /// </summary>
    [Fact]
    public void BrakingRequirements_UnitsAreStoredBeforeTheyWereRead()
    {
        var (controller, calls) = BrakingController();

        // Units are stored on a fresh controller that has not read them, so the write must not
        // depend on an earlier restore.
        controller.StoreUnits(new MotionProfileBrakingRequirementsUnits());

        Assert.Contains("SetBrakingRequirementsUnitsForMotionProfile", calls);
    }

    /// <summary>
    /// 171's motion profile curves strategy builds its input for a load group without a motion profile.
    /// </summary>
    [Fact]
    public void MotionProfileCurves_InputWithoutAMotionProfile_HasAnEmptyLoadCycle()
    {
        // The load group is an empty fake, so its motion profile comes back null.
        ILoadAdapter loadAdapter = Fake<ILoadAdapter>.Of((m, _) => m == "GetLoadGroup" ? Fake<ILoadGroup>.Of() : null);
        IAxis axis = Fake<IAxis>.Of((m, _) => m switch { "get_Id" => "axis-1", "GetLoadAdapter" => loadAdapter, _ => null });
        var strategy = new MotionProfileCurvesControllerStrategy(axis, Fake<IMechanicalSystemCalculatorFactory>.Of(), Fake<IMotionProfileCalculatorFactory>.Of(),
            Fake<IMotorDataForMotionProfileFactory>.Of((m, _) => m == "CreateMotorData" ? Fake<IMotorDataForMotionProfile>.Of() : null), Fake<IChangeObserver>.Of());

        var input = strategy.GetInputData();

        // The input still holds a load cycle and a load whose segment list is empty rather than
        // null.
        Assert.Empty(input.LastValidLoadCycle.Load.LoadSegments);
    }
}
