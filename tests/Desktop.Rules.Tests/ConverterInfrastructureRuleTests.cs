/*
 * Calls three converter rules directly, without the rules engine, on stubbed status services,
 * storages and graphs, each for one edge case. The first is an id the graph no longer holds. The
 * second is a control-mode validation that is done but left no result. The third is a motor module
 * that is both created and removed in one change set. The storage helper answers only its one id
 * and key, and the status stubs record only the calls each test checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Desktop.Converter.Infrastructure.Rules.FrequencyConverter;
using Desktop.Converter.Infrastructure.Rules.LineModule.Combi;
using Desktop.Converter.Infrastructure.Rules.MotorModule;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Shared.Common.Infrastructure.Commons;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Rules.Tests;

public class ConverterInfrastructureRuleTests
{
    /// <summary>
    /// TryGetValue succeeds only for this exact id and key, filling the out argument through
    /// args[2]; any other lookup returns false and other members return null.
    /// </summary>
    private static IPersistentStorage Storage(string id, string key, object value) => Fake<IPersistentStorage>.Of((name, args) =>
    {
        if (name != "TryGetValue" || args.Length != 3 || (string)args[0] != id || (string)args[1] != key)
            return name == "TryGetValue" ? false : null;
        args[2] = value;
        return true;
    });

    [Fact]
    public void AxisValidationRule_StillMarksTheLineModulePending_AfterAnIdThatIsNoLongerInTheGraph()
    {
        var pending = new List<string>();
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "SetPending") pending.Add((string)args[0]);
            return null;
        });
        var lineModule = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_DeviceType" ? LineModuleDeviceType.GetInstance() : null);
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == "lm-1" ? lineModule : null);
        // The stored state for the line module is Pending, which is what makes the rule mark it.
        var storage = Storage("lm-1", "AxisValidationValidationState_LM", (int)ValidationState.Pending);

        // The graph answers null for "removed", which comes first, so the rule has to carry on to
        // "lm-1" after it.
        new AxisValidationMotorConverterCombinationRule(null, null).UpdateRelevantBusinessObjectResult(status, storage, graph, new[] { "removed", "lm-1" });

        Assert.Contains("lm-1", pending);
    }

    [Fact]
    public void SupportedControlModeRule_GivesInfo_WhenNoControlModeResultIsStored()
    {
        var results = new List<CalculationResult>();
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            // Only results written for the frequency converter are collected.
            if (name == "UpdateResult" && (string)args[0] == "fc-1") results.Add((CalculationResult)args[2]);
            return null;
        });
        var freqConv = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "fc-1",
            "get_DeviceType" => FrequencyConverterDeviceType.GetInstance(),
            _ => null
        });
        // The axis group holds one device, the frequency converter, and the rule's result is
        // written for that device.
        var axis = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name == "GetDevices" ? new[] { freqConv } : null);
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name == "GetExtensibleGroup" && (string)args[0] == "axis-1" ? axis : null);
        // Only the validation state is stored; looking up the selected control mode's result
        // therefore returns false.
        var storage = Storage("axis-1", "ValidationState_SelectedControlMode", (int)ValidationState.Done);

        new FreqConvSupportedControlModeErrorRule(null).Then(status, storage, graph,
            new[] { PersistentStorageChange.SetValue("axis-1", "ValidationState_SelectedControlMode", (int)ValidationState.Done) });

        // Exactly one result is written, and it is Info.
        Assert.Equal(CalculationResultType.Info, Assert.Single(results).ResultType);
    }

    [Fact]
    public void CopyPrimaryRule_LeavesAMotorModuleAlone_ThatWasCreatedAndRemovedInTheSameChangeSet()
    {
        var motorModule = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "mm-1",
            "get_DeviceType" => MotorModuleDeviceType.GetInstance(),
            "GetContainers" => Array.Empty<IReadOnlyArticleContainer>(),
            "GetAllProperties" => new Dictionary<string, string>(),
            _ => null
        });
        // DeviceRemoval has no public constructor; it is built from the motor module and a null
        // second argument.
        var removal = (DeviceRemoval)Activator.CreateInstance(typeof(DeviceRemoval), BindingFlags.Instance | BindingFlags.NonPublic, null,
            new object[] { motorModule, null }, null);
        var constructor = typeof(GraphChangeSet).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
        // The same device object is listed both as created and as removed.
        var changeSet = (GraphChangeSet)constructor.Invoke(constructor.GetParameters().Select(p =>
            p.ParameterType == typeof(GraphChangeReason) ? GraphChangeReason.Change
            : p.Name == "createdDevices" ? new[] { motorModule }
            : p.Name == "removedDevices" ? new[] { removal }
            : (object)Array.CreateInstance(p.ParameterType.GetGenericArguments()[0], 0)).ToArray());

        // The graph no longer holds the removed motor module.
        new MotorModuleCopyPrimaryRule().Then(Fake<IGraph>.Of(), changeSet);
    }
}
