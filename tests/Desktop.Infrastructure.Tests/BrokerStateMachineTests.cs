/*
 * Checks that the broker state machine drops a stale service result. The input change starts the
 * service, whose task is held open, and every GetInputData after the first throws, so gathering
 * new input fails while the service is still running. When the held task completes, its result is
 * not passed on, and the last state set is Failed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Desktop.Common.Infrastructure.Broker;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Infrastructure.Tests;

public class BrokerStateMachineTests
{
    [Fact]
    public void Broker_KeepsFailed_WhenTheRunningServiceFinishesAfterGatheringNewInputFailed()
    {
        var calls = new List<string>();
        EventHandler inputChanged = null;
        var inputRequests = 0;
        var strategy = Fake<IBrokerStrategy<string, string>>.Of((name, args) =>
        {
            // Each strategy call is logged as its name, with its argument appended when there is
            // exactly one, so calls such as SetValidationState:Failed can be matched as text.
            calls.Add(args.Length == 1 ? $"{name}:{args[0]}" : name);
            if (name == "add_InputChanged") inputChanged += (EventHandler)args[0];
            if (name == "GetInputData" && ++inputRequests > 1) throw new InvalidOperationException("no input");
            return name switch
            {
                "IsCalculationNecessary" => true,
                "GetStateOfInputs" => ValidationState.Done,
                "GetInputData" => "input",
                _ => null
            };
        });
        // Keeps the service's run pending until SetResult, so the input failure happens while it
        // is running.
        var run = new TaskCompletionSource<string>();
        var service = Fake<IServiceBase<string, string>>.Of((name, _) => name == "RequestAsync" ? run.Task : null);
        new BrokerStateMachine<IServiceBase<string, string>, string, string>(service, strategy, null).Initialize();

        inputChanged(strategy, EventArgs.Empty);
        run.SetResult("stale");

        Assert.DoesNotContain("SetValidationResult:stale", calls);
        Assert.Equal("SetValidationState:Failed", calls[^1]);
    }
}
