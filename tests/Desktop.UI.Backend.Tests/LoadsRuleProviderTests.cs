/*
 * Checks that the load rules, run by the adapter rules engine over a one-device graph, report Ok
 * for a stored motion profile whose movement list is null. The device returns the stored JSON as
 * its "MotionProfile" property. The status service records each reported result with its rule id,
 * and the engine is wired with services, rules and Initialize in that order.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Load.Infrastructure.Rules;
using Desktop.Load.PlugIn.Types;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Backend.Tests;

public class LoadsRuleProviderTests
{
    [Fact]
    public void Stored_motion_profile_without_a_movement_list_is_reported_ok()
    {
        // The stored JSON has Movements set to null while marked valid and validated.
        const string stored = "{\"Movements\":null,\"IsValid\":true,\"IsValidated\":true,\"IsDecelerationVisible\":false,\"ModelType\":0}";
        // Only the "MotionProfile" property lookup returns the stored text; other members are
        // null.
        var device = Fake<IReadOnlyDevice>.Of((name, args) => name switch
        {
            "get_Id" => "motion-profile-1",
            "get_DeviceType" => MotionProfileDeviceType.GetInstance(),
            "GetProperty" when (string)args[0] == "MotionProfile" => stored,
            _ => null
        });
        // The graph lists the one device and finds it by its id, and it has no extensible groups.
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name switch
        {
            "GetDevices" => new[] { device },
            "GetDevice" when (string)args[0] == "motion-profile-1" => device,
            "GetExtensibleGroups" => Array.Empty<IReadOnlyExtensibleGroup>(),
            _ => null
        });
        // Unlike the load cycle test, the rule's GUID is recorded too, so the assert can single
        // out one rule.
        var results = new List<(string Id, Guid Rule, CalculationResult Result)>();
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult") results.Add(((string)args[0], (Guid)args[1], (CalculationResult)args[2]));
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

        var engine = new AdapterRulesEngine();
        engine.SetTstServices(services);
        engine.AddRules(new LoadsRuleProvider());
        // Initialize evaluates the rules over the graph, so results are recorded when it returns.
        engine.Initialize();

        // The result must come from that rule for that device; results of other rules do not
        // matter.
        Assert.Contains(results, r => r.Id == "motion-profile-1"
                                      && r.Rule == Guid.Parse("6c3a48cf-66f1-11e7-9598-0800200c9a66")
                                      && r.Result.ResultType == CalculationResultType.Ok);
    }
}
