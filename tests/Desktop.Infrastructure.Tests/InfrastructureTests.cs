/*
 * Unit tests for several infrastructure parts, each built on fakes from Fake<T>.Of, whose lambda
 * gets the called member's name and arguments and returns that member's result. They check that
 * the mediator hands a change only to a handler registered for its type and throws for any other.
 * They check that the motor sorting enum survives a round trip to its persisted form, and that
 * supported control modes are merged over series. They also cover what the broker state machine
 * reports for each input state and service outcome, where DC-link product rules stop, and the
 * model type the mechanical system factory falls back to.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Load.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Services.Tests;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkAssignment;
using Shared.DCLink.DomainModel.ProductRule;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure;
using Shared.Motor.Infrastructure.Persistence;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Xunit;
using DomainSorting = Shared.Motor.DomainModel.Enums.SortingCriteria;

namespace Desktop.Infrastructure.Tests;

public class InfrastructureTests
{
    [Fact]
    public void Mediator_CallsRegisteredHandler_AndThrowsForUnregisteredChange()
    {
        // Holds the first argument of every call the fake handler receives, so the test can see
        // which change object reached it.
        var handled = new List<object>();
        // The handler returns null for every member, which is enough because the test only looks
        // at what was passed in.
        var handler = Fake<IGraphChangeHandler<AxesMovedUnderMultiAxis>>.Of((name, args) => { handled.Add(args[0]); return null; });
        var mediator = new Mediator().Register(handler);
        var change = new AxesMovedUnderMultiAxis(null, new[] { "a1" });

        mediator.Dispatch(change);

        Assert.Same(change, Assert.Single(handled));
        // No handler is registered for ControlUnitGenerationChanged, so dispatching it must throw
        // rather than be silently dropped.
        Assert.Throws<InvalidOperationException>(() => mediator.Dispatch(new ControlUnitGenerationChanged(null, new List<string>())));
    }

    [Fact]
    public void MotorEnumPersistenceMapper_RoundTripsSortingCriteria()
    {
        // FrameSize is mapped to the persisted enum and back, and must come out as the same
        // member.
        Assert.Equal(DomainSorting.FrameSize, DomainSorting.FrameSize.ToPersisted().ToDomain());
        // A null nullable value stays null through both mappings instead of turning into some
        // default member.
        Assert.Null(((DomainSorting?)null).ToPersisted().ToDomain());
    }

    [Fact]
    public void SupportedControlModes_AreUnionOverSeriesWithoutDuplicates()
    {
        // The fake database answers by series id: series 1 gives Servo and Vector, any other id
        // gives Vector and V_f, so Vector is in both lists.
        var db = Fake<IDBAdapterForPortfolioSelection>.Of((name, args) => (int)args[0] == 1
            ? new List<ControlMode> { ControlMode.Servo, ControlMode.Vector }
            : new List<ControlMode> { ControlMode.Vector, ControlMode.V_f });

        var modes = new MotorSupportedControlModesProvider(db).GetSupportedControlModes(new[] { 1, 2 });

        // The expected order is first-seen order: Servo and Vector from series 1, then only V_f
        // from series 2, with the second Vector dropped.
        Assert.Equal(new[] { ControlMode.Servo, ControlMode.Vector, ControlMode.V_f }, modes);
    }

    /// <summary>
    /// Builds a broker state machine whose strategy fake logs every call and whose service runs the
    /// given task factory; the tests inspect the returned call log.
    /// </summary>
    private static (BrokerStateMachine<IServiceBase<string, string>, string, string> Machine, List<string> Calls) Broker(
        ValidationState inputState, Func<Task<string>> service)
    {
        var calls = new List<string>();
        var strategy = Fake<IBrokerStrategy<string, string>>.Of((name, args) =>
        {
            // A call with one argument is logged as name:argument, so SetValidationState with
            // Pending becomes SetValidationState:Pending; other calls log the bare name, such as
            // DeleteValidationResult.
            calls.Add(args.Length == 1 ? $"{name}:{args[0]}" : name);
            // The strategy always says a calculation is needed, reports the given input state and
            // supplies the fixed input text.
            return name switch
            {
                "IsCalculationNecessary" => true,
                "GetStateOfInputs" => inputState,
                "GetInputData" => "input",
                _ => null
            };
        });
        // Every RequestAsync call runs the factory again, which lets each test choose whether the
        // request completes or faults.
        var svc = Fake<IServiceBase<string, string>>.Of((name, args) => name == "RequestAsync" ? service() : null);
        return (new BrokerStateMachine<IServiceBase<string, string>, string, string>(svc, strategy, null), calls);
    }

    [Fact]
    public void Broker_WaitsInPendingWhileInputsArePending()
    {
        var (machine, calls) = Broker(ValidationState.Pending, () => Task.FromResult("never"));
        // With inputs pending, Initialize must stop before it asks for input data, so the service
        // result is never used.
        machine.Initialize();
        Assert.Contains("SetValidationState:Pending", calls);
        Assert.DoesNotContain("GetInputData", calls);
    }

    [Fact]
    public void Broker_StoresResultAndDone_OnSuccess()
    {
        var (machine, calls) = Broker(ValidationState.Done, () => Task.FromResult("result"));
        machine.Initialize();
        Assert.Contains("SetValidationResult:result", calls);
        // calls[^1] is the last logged call, so Done must come after the result has been stored.
        Assert.Equal("SetValidationState:Done", calls[^1]);
    }

    [Fact]
    public void Broker_SetsFailed_WhenServiceFaults()
    {
        // Task.FromException gives a task that has already faulted, so the failure is there by the
        // time Initialize returns and the assertions run.
        var (machine, calls) = Broker(ValidationState.Done, () => Task.FromException<string>(new Exception("boom")));
        machine.Initialize();
        // On failure the stored result is deleted, and Failed is the last state set.
        Assert.Contains("DeleteValidationResult", calls);
        Assert.Equal("SetValidationState:Failed", calls[^1]);
    }

    [Fact]
    public void DcLinkRules_StopAtFirstBlockingRule()
    {
        // A local helper that varies only the two flags the test needs; all the other constructor
        // arguments are fixed.
        static ConverterDataForProductRuleValidation Converter(bool selected, bool dcLinkSupport) =>
            new(selected, dcLinkSupport, "FSA", null, false, Tuple.Create(0, 0), Tuple.Create(0, 0), 0);

        // A converter that is not selected gives exactly one Error entry, which shows that
        // validation stops at the first blocking rule.
        var notSelected = ProductRuleValidationForDcLink.ValidateAxisToDcLink(null, Converter(false, true), null, 1, false, true);
        var noSupport = ProductRuleValidationForDcLink.ValidateAxisToDcLink(null, Converter(true, false), null, 1, false, true);

        var only = Assert.Single(notSelected);
        Assert.Equal((ProductRuleViolationForDcLink.FreqConvNotSelected, ValidationResult.Error), (only.Key, only.Value));
        // With the converter selected but without DC-link support, two entries come back, and the
        // second is a base-type mismatch error.
        Assert.Equal(2, noSupport.Count);
        Assert.Equal((ProductRuleViolationForDcLink.FreqConvBaseTypeMismatch, ValidationResult.Error), (noSupport[1].Key, noSupport[1].Value));
    }

    [Fact]
    public void MechanicalSystemModelType_FallsBackToRotaryModel_ForUnknownAxis()
    {
        // The project fake returns null for every member, so no axis called missing can be found.
        var factory = new MechanicalSystemDataFactory(Fake<IReadOnlyProject>.Of(), null, null);
        // For an axis it cannot find, the factory answers RotaryModel.
        Assert.Equal(ModelType.RotaryModel, factory.GetMechanicalSystemModelType("missing"));
    }
}
