/*
 * Exercises one axis status rule and two axis validation brokers in isolation, each wired to fakes
 * that answer by member name. The rule test stores a Done validation state and a serialized
 * combination error for the axis. It then calls the rule's Then with a matching storage change and
 * captures the result it posts for each device. The broker tests only construct a strategy over an
 * axis and check what it registers or builds, without running any validation.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Axis.Infrastructure.Broker.ValidateControlModesBroker;
using Desktop.Axis.Infrastructure.Broker.ValidateMotorGearboxBroker;
using Desktop.Axis.Infrastructure.Rules.MotorFreqConvConfigCombinationRules;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Motor.PlugIn.Types;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Axis.Tests;

/// <summary>
/// The axis rules (099) and brokers (096).
/// </summary>
public class AxisRulesAndBrokersTests
{
    [Fact]
    public void ConfigCombinationErrorRule_ShowsTheStoredError_OnceTheValidationIsDone()
    {
        var motor = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "motor-1",
            "get_DeviceType" => RotaryMotorDeviceType.GetInstance(),
            _ => null
        });
        var converter = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "fc-1",
            "get_DeviceType" => FrequencyConverterDeviceType.GetInstance(),
            _ => null
        });
        var axis = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => "axis-1",
            "GetDevices" => new[] { motor, converter },
            _ => null
        });
        var graph = Fake<IReadOnlyGraph>.Of((name, _) => name == "GetExtensibleGroup" ? axis : null);
        // Serialized as the stored validation result. Its error severity and text id are what the
        // rule is expected to carry over to both devices.
        var stored = new List<MotorConverterConfCombination> { new() { MessageSeverity = Severity.Error, MessageText = "ID_Combination_Forbidden" } }.SerializeData();
        var storage = Fake<IPersistentStorage>.Of((name, args) =>
        {
            // Only the three-argument TryGetValue is answered. args[2] is its out value, so
            // assigning it hands the stored value back to the rule.
            if (name != "TryGetValue" || args.Length != 3)
                return null;
            switch ((string)args[1])
            {
                case "MotorFreqConvConfigCombinations_ValidationState": args[2] = ValidationState.Done; return true;
                case "MotorFreqConvConfigCombinations_ValidationResult": args[2] = stored; return true;
                default: return false;
            }
        });
        var results = new Dictionary<string, CalculationResult>();
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            // Keeps the last result per device id, taken from args[2].
            if (name == "UpdateResult" && args[0] is string id) results[id] = (CalculationResult)args[2];
            return null;
        });
        // Returns the text id unchanged, so the description can be checked against the stored id.
        var globalization = Fake<ISizerGlobalization>.Of((name, args) => name == "GetTranslatedText" ? args[0] : null);

        // The change names the axis and the validation state key with Done, which is what the rule
        // reacts to.
        new MotorConverterConfigCombinationErrorRule(globalization).Then(status, storage, graph,
            new[] { PersistentStorageChange.SetValue("axis-1", "MotorFreqConvConfigCombinations_ValidationState", (int)ValidationState.Done) });

        Assert.Equal(CalculationResultType.Error, results["motor-1"].ResultType);
        Assert.Equal(CalculationResultType.Error, results["fc-1"].ResultType);
        Assert.Equal("ID_Combination_Forbidden", results["fc-1"].DescriptionTextId);
    }

    [Fact]
    public void MotorGearboxBroker_MainSubAxisWithoutPartner_RegistersAndBuildsItsInput()
    {
        // Only IsMainSub is answered; every other settings member returns null, so no partner axis
        // can be found.
        var settings = Fake<ILoadDistributionSettings>.Of((name, _) => name == "IsMainSub" ? true : null);
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "axis-1",
            "GetLoadDistributionSettings" => settings,
            _ => null
        });
        // Both the factory and the observer answer nothing, so the input can only come from the
        // axis itself.
        var strategy = new ValidateMotorGearboxBrokerStrategy(axis, Fake<IMotorDataForLoadDistributionFactory>.Of(), Fake<IChangeObserver>.Of());

        strategy.RegisterForEvents();
        var input = strategy.GetInputData();

        // Even without a partner, the input keeps two motor slots, both null.
        Assert.Equal(new IMotorDataForLoadDistribution[] { null, null }, input.MotorData);
    }

    [Fact]
    public void ControlModesBroker_WatchesTheControlUnitGroup_FromTheStart()
    {
        // The control unit's parent id and this group's id must agree for the chain from cu-1 to
        // ce-group to close.
        var group = Fake<IControlElectronicsGroup>.Of((name, _) => name == "get_Id" ? "ce-group" : null);
        var controlUnit = Fake<IControlUnitAdapter>.Of((name, _) => name == "get_ParentId" ? "ce-group" : null);
        var controlElectronics = Fake<IControlElectronicsAdapter>.Of((name, args) => name switch
        {
            "GetControlUnit" when (string)args[0] == "cu-1" => controlUnit,
            "GetControlElectronics" when (string)args[0] == "ce-group" => group,
            _ => null
        });
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "get_ControlElectronics" => controlElectronics,
            "GetProjectGroupId" => "project",
            _ => null
        });
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "axis-1",
            "GetAssignedControlUnitId" => "cu-1",
            _ => null
        });
        var registered = new List<string>();
        // Records the id passed as the second argument of each Register call.
        var observer = Fake<IChangeObserver>.Of((name, args) =>
        {
            if (name == "Register") registered.Add((string)args[1]);
            return null;
        });

        // Only RegisterForEvents runs, so the group id has to be registered right away, before any
        // change arrives.
        new ValidateControlModesBrokerStrategy(project, axis, null, null, null, observer).RegisterForEvents();

        Assert.Contains("ce-group", registered);
    }
}
