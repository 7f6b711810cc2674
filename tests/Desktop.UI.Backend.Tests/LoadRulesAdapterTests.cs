// Tests of 169's load rules adapter: LoadsRuleProvider's rules run by the adapter rules engine over a graph.
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Load.Infrastructure.Rules;
using Desktop.Load.PlugIn.Types;
using Newtonsoft.Json;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Backend.Tests;

/// <summary>
/// Runs the load rules through the adapter rules engine over a graph of a single faked device and
/// records what the status service is told.
/// </summary>
public class LoadRulesAdapterTests
{
    [Fact]
    public void LoadCycleWithoutSegmentsIsWarnedWhenTheEngineStarts()
    {
        // A default LoadCycleData is serialized to JSON, the form the rules read from the device
        // property, and it holds no segments.
        var emptyCycle = JsonConvert.SerializeObject(new LoadCycleData());
        // The JSON is returned only when the property "LoadCycleData" is asked for; every other
        // member is null.
        var device = Fake<IReadOnlyDevice>.Of((name, args) => name switch
        {
            "get_Id" => "load-cycle-1",
            "get_DeviceType" => LoadCycleDeviceType.GetInstance(),
            "GetProperty" when (string)args[0] == "LoadCycleData" => emptyCycle,
            _ => null
        });
        // The device is found both by listing and by its id, and no extensible groups exist.
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name switch
        {
            "GetDevices" => new[] { device },
            "GetDevice" when (string)args[0] == "load-cycle-1" => device,
            "GetExtensibleGroups" => Array.Empty<IReadOnlyExtensibleGroup>(),
            _ => null
        });
        var results = new List<(string Id, CalculationResult Result)>();
        // Each UpdateResult call records the device id and the result; the second argument is not
        // kept here.
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult") results.Add(((string)args[0], (CalculationResult)args[2]));
            return null;
        });
        // Graph and status service are the prepared fakes, and the remaining services are empty
        // fakes.
        var services = Fake<IBackendServiceContainer>.Of((name, args) => name switch
        {
            "get_Graph" => graph,
            "get_StatusCalculationService" => status,
            "get_TransactionNotification" => Fake<ITransactionNotification>.Of(),
            "get_ChangeTracker" => Fake<IChangeTracker>.Of(),
            "get_SessionStorage" => Fake<IPersistentStorage>.Of(),
            _ => null
        });

        // Services are set before the rules are added, and Initialize evaluates the rules, so
        // results exist as soon as it returns.
        var engine = new AdapterRulesEngine();
        engine.SetTstServices(services);
        engine.AddRules(new LoadsRuleProvider());
        engine.Initialize();

        // Contains lets other results for the same device pass; only the empty-cycle warning must
        // be among them.
        Assert.Contains(results, r => r.Id == "load-cycle-1"
                                      && r.Result.ResultType == CalculationResultType.Warning
                                      && r.Result.DescriptionTextId == "ID_LoadCycle_Empty_Warning");
    }
}
