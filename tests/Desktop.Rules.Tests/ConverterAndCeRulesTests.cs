/*
 * Runs a line-module rule provider and a control-electronics rule provider through the adapter
 * rules engine over stubbed services, feeding it the change that marks a stored validation as
 * done, and checks the status results the rules write. The session storage stub answers
 * TryGetValue from a per-test lookup. The status service stub collects every UpdateResult by
 * object id and result id, so each test reads back exactly what the rules produced.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules;
using Desktop.Converter.PlugIn.Types.LineModule;
using Newtonsoft.Json;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Rules.Tests;

/// <summary>
/// 139's converter rules and 114's control-electronics rules, run by the adapter rules engine as the drive-sizing
/// plug-in registers their providers: a wrong configuration that the validation stored gives the rule's status.
/// </summary>
public class ConverterAndCeRulesTests
{
    /// <summary>
    /// Keyed by object id and result id; a later UpdateResult for the same key replaces the earlier
    /// one, so a test sees the last result written. xUnit creates a new instance per test, so
    /// entries don't carry over between tests.
    /// </summary>
    private readonly Dictionary<(string, Guid), CalculationResult> _results = new();

    private IBackendServiceContainer Services(IGraph graph, Func<string, string, object> stored)
    {
        // Only a TryGetValue with three arguments consults the lookup, and the third argument, the
        // out parameter, is filled through args[2]. Any other TryGetValue, or a key the lookup
        // answers null for, returns false; other members return null.
        var storage = Fake<IPersistentStorage>.Of((name, args) =>
        {
            if (name != "TryGetValue" || args.Length != 3 || stored((string)args[0], (string)args[1]) is not { } value)
                return name == "TryGetValue" ? false : null;
            args[2] = value;
            return true;
        });
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            // Only calls whose first argument is a string id are kept.
            if (name == "UpdateResult" && args[0] is string id) _results[(id, (Guid)args[1])] = (CalculationResult)args[2];
            return null;
        });
        // Only the graph, the session storage and the status service are exposed; every other
        // container member is null.
        return Fake<IBackendServiceContainer>.Of((name, _) => name switch
        {
            "get_Graph" => graph,
            "get_SessionStorage" => storage,
            "get_StatusCalculationService" => status,
            _ => null
        });
    }

    [Fact]
    public void AWrongMotorConverterCombinationOnACombiSlot_WarnsOnThatSlotOfTheLineModule()
    {
        var lineModule = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "lm-1",
            "get_DeviceType" => LineModuleDeviceType.GetInstance(),
            _ => null
        });
        var graph = Fake<IGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == "lm-1" ? lineModule : null);
        var axis = Fake<IReadOnlyAxis>.Of((name, _) => name == "get_Name" ? "Axis 2" : null);
        var project = Fake<IReadOnlyProject>.Of((name, args) => name == "GetAxis" && (string)args[0] == "axis-2" ? axis : null);
        // Translation returns the text id itself, so a result's description can be compared with
        // the resource id.
        var globalization = Fake<ISizerGlobalization>.Of((name, args) => name == "GetTranslatedText" ? args[0] : null);
        // The line module's axis check (140) found the motor and converter of the first feed slot not to go together.
        var axisStatus = new AxisValidationStatus(new[]
        {
            new AxisValidationStatusItem { SlotType = CombiSlotType.Feed1, AxisId = "axis-2", MotorConverterCombinationValidation = ValidationResult.Error }
        });
        // For the line module the axis status is stored as an object, whereas the
        // control-electronics test stores its result as JSON text.
        var services = Services(graph, (id, key) => (id, key) switch
        {
            ("lm-1", "AxisValidationValidationState_LM") => (int)ValidationState.Done,
            ("lm-1", "AxisValidationValidationResult_LM") => axisStatus,
            _ => null
        });
        var engine = new AdapterRulesEngine();
        engine.SetTstServices(services);
        engine.AddRules(new LineModuleRuleProvider(globalization, project, Fake<INameService>.Of()));

        // Only the change of the validation state is passed in; the rule then reads the stored
        // result through session storage.
        engine.OnChanges(new[] { PersistentStorageChange.SetValue("lm-1", "AxisValidationValidationState_LM", (int)ValidationState.Done) });

        // Each slot's result is looked up under its own fixed result id.
        var feed1 = _results[("lm-1", new Guid("107D13A8-9868-4513-9770-F25C8A15170E"))];
        Assert.Equal(CalculationResultType.Warning, feed1.ResultType);
        Assert.Equal("ID_MsgErrorValidationMotorFreqConvCombination", feed1.DescriptionTextId);
        // The spindle slot has no stored item: its entry is cleared.
        Assert.Equal(CalculationResultType.None, _results[("lm-1", new Guid("CAE8F5C0-EA5E-4CBB-A8CB-3EB245F2CF99"))].ResultType);
    }

    [Fact]
    public void TooManyControlUnitsOnAControlElectronicsGroup_GiveAnErrorNamingTheLimit()
    {
        var group = Fake<IExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => "ce-1",
            "get_Type" => ControlElectronicsGroupType.GetInstance(),
            _ => null
        });
        var graph = Fake<IGraph>.Of((name, args) => name == "GetExtensibleGroup" && (string)args[0] == "ce-1" ? group : null);
        // Every translation gives the same format text, so the stored limit of 2 fills {0} and the
        // description reads "at most 2 control units".
        var globalization = Fake<ISizerGlobalization>.Of((name, args) => name == "GetTranslatedText" ? "at most {0} control units" : null);
        // The control electronics check (110's broker) found more control units than the CPU takes (two).
        var validation = JsonConvert.SerializeObject(new ControlElectronicsValidationResult { MaxCUsAssignment = ValidationResult.Error, MaxAssignableCUs = 2 });
        var services = Services(graph, (id, key) => (id, key) switch
        {
            ("ce-1", "ControlElectronicsValidationState") => (int)ValidationState.Done,
            ("ce-1", "ControlElectronicsValidationResult") => validation,
            _ => null
        });
        var engine = new AdapterRulesEngine();
        engine.SetTstServices(services);
        engine.AddRules(new ControlElectronicsRuleProvider(globalization, Fake<IProject>.Of(), Fake<ICPUDataProvider>.Of(), Fake<ICable24VForCeDataFactory>.Of()));

        engine.OnChanges(new[] { PersistentStorageChange.SetValue("ce-1", "ControlElectronicsValidationState", (int)ValidationState.Done) });

        // Looked up under the fixed result id that this provider's rule writes for the group.
        var result = _results[("ce-1", new Guid("E8A64598-8EE2-4BB6-9968-C09B68B5DC03"))];
        Assert.Equal(CalculationResultType.Error, result.ResultType);
        Assert.Equal("at most 2 control units", result.DescriptionTextId);
    }
}
