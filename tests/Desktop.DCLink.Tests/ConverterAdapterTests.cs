using System.Collections.Generic;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.Infrastructure.Broker.MotorModule.ValidateMotorModule;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Plugin.Mediator;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Desktop.DCLink.Tests;

/// <summary>
/// 140's motor module adapter on its axis: 134's motor-module validation broker (190 wires it between the shared
/// VS_ValidateMotorModule service and the axis) finds the motor module through the axis and writes the validation
/// state through it into the session storage; 140's change-set observer (190 registers it as
/// IMotorModuleChangeSetObserver) turns that storage change into the motor module's notification 40020, which 141's
/// converter settings controller listens for, and the adapter reads the state back.
/// </summary>
public class ConverterAdapterTests
{
    [Fact]
    public void MotorModule_CarriesTheValidationStateFromItsBroker_IntoStorage_ItsNotification_AndBack()
    {
        var values = new Dictionary<(string, string), object>();
        var changes = new List<PersistentStorageChange>();
        var storage = DcLinkAdapterAndRulesTests.SessionStorage.Create(values, changes);
        var device = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? "motor-module-1" : null);
        var services = Fake<IBackendServiceContainer>.Of((name, _) => name == "get_SessionStorage" ? storage : null);
        var motorModule = new MotorModule(device, services, Resolver.Create(), Fake<IReadOnlyPropertyPersistence>.Of(), Fake<IGraphChangeDispatcher>.Of());
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "axis-1",
            "GetMotorId" => "motor-1",
            "GetMotorModule" => motorModule,
            _ => null
        });
        var broker = new ValidateMotorModuleBrokerStrategy(Fake<IChangeObserver>.Of(), axis, null, null);
        broker.RegisterForEvents();
        Assert.True(broker.IsCalculationNecessary());

        broker.SetValidationState(ValidationState.Failed);

        var notification = Assert.Single(new MotorModuleChangeSetObserver().CheckStorageChanges(changes.ToArray()));
        Assert.Equal("motor-module-1", notification.ObjectId);
        Assert.Equal(new[] { 40020 }, notification.GetNotificationIds());
        Assert.Equal(ValidationState.Failed, motorModule.GetValidationState());

        // The same state again writes nothing, so no second notification follows.
        broker.SetValidationState(ValidationState.Failed);
        Assert.Single(changes);
    }

    /// <summary>The host's resolver, as far as the motor module asks it: a logging that hands out no logger.</summary>
    public class Resolver : DispatchProxy
    {
        public static IInstanceProvider Create() => Create<IInstanceProvider, Resolver>();

        protected override object Invoke(MethodInfo method, object[] args)
            => method.ReturnType == typeof(ISizerLogging) ? Fake<ISizerLogging>.Of() : null;
    }
}
