/*
 * Services wraps a graph, a session storage and a status service in one backend container. The
 * stored delegate decides which id and key pairs hold a value. Each test adds one rule provider to
 * an AdapterRulesEngine, hands it these services through SetTstServices, and fires OnChanges with
 * a single storage change. The change matches a value the storage also returns. The results the
 * rules write are then read from _results by object id and rule Guid.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.CE.Infrastructure.Rules;
using Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Newtonsoft.Json;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Rules.Tests;

/// <summary>
/// 114's NX module limit rules on a control electronics group and its flag-driven control unit rules (119's
/// flag rule base), run by the adapter rules engine as the drive-sizing plug-in registers their providers.
/// </summary>
public class NxModuleLimitAndStoredFlagRulesTests
{
    /// <summary>
    /// A later UpdateResult for the same id and rule overwrites the earlier one, so assertions see
    /// each rule's last result. An indexer lookup for a rule that never reported throws
    /// KeyNotFoundException, which also fails the test.
    /// </summary>
    private readonly Dictionary<(string, Guid), CalculationResult> _results = new();

    /// <summary>
    /// stored returns null for "no value", and the pattern in the storage handler turns that null
    /// into a failed TryGetValue.
    /// </summary>
    private IBackendServiceContainer Services(IGraph graph, Func<string, string, object> stored)
    {
        var storage = Fake<IPersistentStorage>.Of((name, args) =>
        {
            // Besides unstored keys, a TryGetValue call without exactly three arguments also
            // returns false, and every other member returns null.
            if (name != "TryGetValue" || args.Length != 3 || stored((string)args[0], (string)args[1]) is not { } value)
                return name == "TryGetValue" ? false : null;
            args[2] = value;
            return true;
        });
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            // Only UpdateResult calls whose first argument is a string are recorded; the second
            // argument is cast to the rule Guid and the third to the result.
            if (name == "UpdateResult" && args[0] is string id) _results[(id, (Guid)args[1])] = (CalculationResult)args[2];
            return null;
        });
        // The container answers just these three getters; any other service it is asked for comes
        // back null.
        return Fake<IBackendServiceContainer>.Of((name, _) => name switch
        {
            "get_Graph" => graph,
            "get_SessionStorage" => storage,
            "get_StatusCalculationService" => status,
            _ => null
        });
    }

    [Fact]
    public void A_group_whose_nx_module_checks_pass_gets_no_nx_limit_finding_like_the_other_limit_rules()
    {
        // The group reports the control electronics group type, which is the type the group rules
        // look for.
        var group = Fake<IExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => "ce-1",
            "get_Type" => ControlElectronicsGroupType.GetInstance(),
            _ => null
        });
        // GetExtensibleGroup finds only "ce-1"; every other id returns null.
        var graph = Fake<IGraph>.Of((name, args) => name == "GetExtensibleGroup" && (string)args[0] == "ce-1" ? group : null);
        // GetTranslatedText returns its first argument, so any translated text equals the text id
        // it was asked for.
        var globalization = Fake<ISizerGlobalization>.Of((name, args) => name == "GetTranslatedText" ? args[0] : null);
        // The control electronics check found every limit kept.
        var validation = JsonConvert.SerializeObject(new ControlElectronicsValidationResult
        {
            MaxCUsAssignment = ValidationResult.Ok,
            MaxNxModulesAssignment = ValidationResult.Ok,
            MaxNx10ModulesAssignment = ValidationResult.Ok,
            MaxNx15ModulesAssignment = ValidationResult.Ok
        });
        // The state is stored as an int and the validation result as JSON text, and both are kept
        // under "ce-1".
        var services = Services(graph, (id, key) => (id, key) switch
        {
            ("ce-1", "ControlElectronicsValidationState") => (int)ValidationState.Done,
            ("ce-1", "ControlElectronicsValidationResult") => validation,
            _ => null
        });
        var engine = new AdapterRulesEngine();
        engine.SetTstServices(services);
        // Apart from the globalization fake, the provider's dependencies are empty fakes.
        engine.AddRules(new ControlElectronicsRuleProvider(globalization, Fake<IProject>.Of(), Fake<ICPUDataProvider>.Of(), Fake<ICable24VForCeDataFactory>.Of()));

        // The change carries the same Done value that the storage returns for the state key.
        engine.OnChanges(new[] { PersistentStorageChange.SetValue("ce-1", "ControlElectronicsValidationState", (int)ValidationState.Done) });

        // The control unit limit rule reports nothing for this group; so must the overall, NX10 and NX15 rules.
        Assert.Equal(CalculationResultType.Unknown, _results[("ce-1", new Guid("E8A64598-8EE2-4BB6-9968-C09B68B5DC03"))].ResultType);
        // These rule ids come from fresh rule instances built with the same globalization fake,
        // while the control unit limit rule above uses a fixed Guid.
        Assert.Equal(CalculationResultType.Unknown, _results[("ce-1", new MaxNxModulesAssignmentRule(globalization).RuleId)].ResultType);
        Assert.Equal(CalculationResultType.Unknown, _results[("ce-1", new MaxNx10ModulesAssignmentRule(globalization).RuleId)].ResultType);
        Assert.Equal(CalculationResultType.Unknown, _results[("ce-1", new MaxNx15ModulesAssignmentRule(globalization).RuleId)].ResultType);
    }

    [Fact]
    public void A_control_unit_whose_encoder_count_flag_is_stored_as_false_shows_no_encoder_count_error()
    {
        var controlUnit = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "cu-1",
            "get_DeviceType" => ControlUnitDeviceType.GetInstance(),
            _ => null
        });
        // GetDevice finds only "cu-1".
        var graph = Fake<IGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == "cu-1" ? controlUnit : null);
        // The encoder count check passed and a false flag was stored for the control unit.
        var services = Services(graph, (id, key) => (id, key) switch
        {
            ("cu-1", "MaxEncoderCountError") => false,
            _ => null
        });
        var engine = new AdapterRulesEngine();
        engine.SetTstServices(services);
        // Every dependency of CuRuleProvider is an empty fake, so the only input the rules get is
        // the stored flag.
        engine.AddRules(new CuRuleProvider(Fake<IProject>.Of(), Fake<IAxisDataForCuFactory>.Of(), Fake<IFunctionModuleContainerFactory>.Of(),
            Fake<ISizerGlobalization>.Of(), Fake<IConverterForControlUnitFactory>.Of(), Fake<IFeatureToggleState>.Of()));

        // The change's value false matches the false that the storage returns for
        // "MaxEncoderCountError".
        engine.OnChanges(new[] { PersistentStorageChange.SetValue("cu-1", "MaxEncoderCountError", false) });

        // The assertions require a non-error type and an empty text id. They don't fix which
        // non-error type the rule reports for the false flag.
        var result = _results[("cu-1", Guid.Parse("4B261C9A-96EE-4359-AE5C-87637161824F"))];
        Assert.NotEqual(CalculationResultType.Error, result.ResultType);
        Assert.Equal(string.Empty, result.DescriptionTextId);
    }
}
