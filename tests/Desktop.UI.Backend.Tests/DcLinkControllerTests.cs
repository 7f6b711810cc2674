/*
 * Tests two DC link UI backend controllers built on faked dependencies. The first test creates a
 * power group service controller through its factory, backed by a real SS_GetPowerGroupData
 * service. It installs the pumping synchronization context from LoadControllerTests, starts the
 * service for group 1 and pumps until the StateChanged event reports success. It then checks the
 * summed power values and axis names. The second test drives BrakingResistorSuitabilityController
 * through Notify calls while the values read by the faked DC link change between the calls.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;
using Desktop.DCLink.UI.Backend.DCLinkPower;
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Interfaces;
using Xunit;
using SearchServiceState = Desktop.Common.UI.Backend.Controller.SearchServiceState;

namespace Desktop.UI.Backend.Tests;

/// <summary>
/// Each test builds its own fakes and controller, so the tests share no state except the
/// synchronization context that the first test sets on its thread.
/// </summary>
public class DcLinkControllerTests
{
    [Fact]
    public void PowerGroup_total_power_is_calculated_through_the_power_group_service_controller()
    {
        // One power group of two axes, rated by total power: both axes count for the continuous power, only ax1 for the peak.
        var group = new PowerGroupInfo(1, ["ax1", "ax2"], new PowerFactors(new SZDouble(0.8), new SZDouble(1.0)), PowerCalculationMethod.TotalPowerRating);
        // If the four calculated numbers are continuous, peak, regenerative continuous and
        // regenerative peak, the asserts follow: (2000+1000)*0.8=2400, ax1's 5000*1.0=5000,
        // (400+100)*0.8=400 and ax1's 3000*1.0=3000.
        var power = new List<PowerData>
        {
            new("ax1", 2, [1000, 5000], true, new CalculatedPowerValues(2000, 5000, 400, 3000)),
            new("ax2", 2, [500, 4000], true, new CalculatedPowerValues(1000, 4000, 100, 1000)),
        };
        // The fake answers by member name, with property getters appearing as "get_Id"; every
        // member not listed returns null. The grouping is handed out only for group id 1.
        IDCLink dcLink = Fake<IDCLink>.Of((m, args) => m switch
        {
            "get_Id" => "dcl-1",
            "GetPowerGroupingByGroupId" => (int)args[0] == 1 ? group : null,
            "GetValidationStateForPowerData" => ValidationState.Done,
            "GetValidationResultForPowerData" => ValidationResult.Ok,
            "GetCalculatedPowerData" => power,
            "GetDCLinkContinuousPowerSelection" => new List<string> { "ax1", "ax2" },
            "GetDCLinkMaxPowerSelection" => new List<string> { "ax1" },
            _ => null
        });
        // Each axis id is echoed back with the name "Axis " plus the id, which is what the last
        // assert compares.
        IAxisDataForDcLinkFactory axes = Fake<IAxisDataForDcLinkFactory>.Of((m, args) =>
            m == "GetAxisDataForDcLink" ? new AxisDataForDcLinkPower { AxisData = ((string)args[0], "Axis " + args[0]) } : null);
        // An empty dictionary means no converter is connected to the DC link, so only axis data
        // feeds the result.
        IConverterForDcLinkFactory converters = Fake<IConverterForDcLinkFactory>.Of((m, _) =>
            m == "GetConverterDataConnectedToDcLink" ? new Dictionary<string, IConverterDataForDclink>() : null);

        var context = new LoadControllerTests.PumpContext();
        // The context must be current on the test thread before the service is started, so the
        // service's continuation is queued to it and run by PumpUntil.
        System.Threading.SynchronizationContext.SetSynchronizationContext(context);
        var service = new SS_GetPowerGroupData(new ServiceInfrastructure(null, LoadControllerTests.Logging));
        var factory = new PowerGroupServiceControllerFactory(Fake<IChangeObserver>.Of(), Fake<IProject>.Of(), Fake<IUnitConverter>.Of(),
            service, axes, converters, LoadControllerTests.Logging.GetLogger("test"));
        PowerGroupServiceController controller = factory.CreateController(dcLink);
        // The sender of StateChanged is recorded as the group id, so the pump condition compares a
        // boxed 1 against it.
        var states = new List<(object Group, SearchServiceState State)>();
        controller.StateChanged += (sender, e) => states.Add((sender, e.State));

        controller.Initialize();
        // Initialize comes first; the service is then created and started only for group 1, the id
        // the fake DC link knows.
        controller.CreateAndInitService(1);
        // PumpUntil runs the queued continuations and fails the test if success is not reported
        // within its deadline.
        context.PumpUntil(() => states.Contains((1, SearchServiceState.ServiceSucceeded)));

        GetPowerGroupDataResult result = controller.GetServiceResult(1);
        // Continuous sums scale with 0.8, peaks with 1.0; ax2 is no peak axis.
        Assert.Equal(2400, result.PowerValues.ContinuousPower, 6);
        Assert.Equal(5000, result.PowerValues.MaxPower, 6);
        Assert.Equal(400, result.PowerValues.RegenerativeContinuousPower, 6);
        Assert.Equal(3000, result.PowerValues.RegenerativeMaxPower, 6);
        // The names come out in the order of the group's axis list, ax1 then ax2.
        Assert.Equal(["Axis ax1", "Axis ax2"], System.Linq.Enumerable.Select(result.AxisData, a => a.AxisName));
        // Deinitialize is the counterpart of Initialize at the end of the test.
        controller.Deinitialize();
    }

    [Fact]
    public void BrakingResistor_suitability_follows_the_validation_of_the_dc_link()
    {
        // state and validation are captured locals that the fake reads on every call, so
        // reassigning them changes what the DC link reports at the next Notify.
        var state = ValidationState.Done;
        var validation = new ValidateDcLinkBrakingResistorResult
        {
            SuitabilityValues = new BrakingResistorSuitabilityValues { MeanBrakingPower = 800, MaximumBrakingPower = 12000 },
            SuitabilityLimits = new BrakingResistorSuitabilityLimits(10000, 1000, 0.9),
            ValidationResults = new BrakingResistorValidationResult { MaximumBrakingPowerResult = ValidationResult.Error, MeanBrakingPowerResult = ValidationResult.Ok },
        };
        IDCLink dcLink = Fake<IDCLink>.Of((m, _) => m switch
        {
            "get_Id" => "dcl-1",
            "GetValidationStateForBrakingResistor" => state,
            "GetBrakingResistorValidation" => validation,
            "GetMeanBrakingPowerEnabled" => (bool?)true,
            _ => null
        });
        var controller = new BrakingResistorSuitabilityController(Fake<IChangeObserver>.Of(), dcLink);
        controller.Initialize();
        // The tuple checks the value, its limit and its result in one assert after Initialize has
        // read the validation.
        Assert.Equal((12000d, 10000d, ValidationResult.Error), (controller.Values.MaximumBrakingPower, controller.Limits.MaximumBrakingPowerLimit, controller.ValidationResults.MaximumBrakingPowerResult));
        Assert.True(controller.MeanBrakingPowerEnabled);

        // While the broker validates again, the last values stay and the controller is pending.
        state = ValidationState.Pending;
        validation = null;
        // An empty notification set is enough to make the controller read the DC link again.
        controller.Notify(new HashSet<OccurredNotifications>());
        Assert.True(controller.IsPending);
        Assert.Equal(12000, controller.Values.MaximumBrakingPower);

        // A finished validation without a result clears them.
        state = ValidationState.Done;
        // Done with a null validation now replaces the kept values, unlike the Pending case above.
        controller.Notify(new HashSet<OccurredNotifications>());
        Assert.False(controller.IsPending);
        Assert.Null(controller.Values);
    }
}
