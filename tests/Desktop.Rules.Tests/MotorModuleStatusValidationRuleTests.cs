/*
 * Runs MotorModuleStatusValidationRule for one motor module and captures the result it writes to
 * the status service. Evaluate wires a graph, a storage and a status fake around the id "mm-1" and
 * stores the requested validation state. The tests feed Done and Failed and check the result type
 * and description text id.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Converter.Infrastructure.Rules.MotorModule;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Shared.Common.Infrastructure.Commons;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Rules.Tests;

public class MotorModuleStatusValidationRuleTests
{
    /// <summary>
    /// Assert.Single makes Evaluate fail if the rule writes no result for "mm-1" or writes more
    /// than one.
    /// </summary>
    private static CalculationResult Evaluate(ValidationState storedState)
    {
        var results = new List<CalculationResult>();
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult" && (string)args[0] == "mm-1") results.Add((CalculationResult)args[2]);
            return null;
        });
        var motorModule = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "mm-1",
            "get_DeviceType" => MotorModuleDeviceType.GetInstance(),
            _ => null
        });
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name == "GetDevice" && (string)args[0] == "mm-1" ? motorModule : null);
        var storage = Fake<IPersistentStorage>.Of((name, args) =>
        {
            // Only a three-argument TryGetValue for "mm-1" under "ValidationState_MoMo" succeeds;
            // any other TryGetValue returns false, and other members return null.
            if (name != "TryGetValue" || args.Length != 3 || (string)args[0] != "mm-1" || (string)args[1] != "ValidationState_MoMo")
                return name == "TryGetValue" ? false : null;
            // The state is written into the out slot as its int value, not as the enum.
            args[2] = (int)storedState;
            return true;
        });

        new MotorModuleStatusValidationRule().UpdateRelevantBusinessObjectResult(status, storage, graph, new[] { "mm-1" });

        return Assert.Single(results);
    }

    [Fact]
    public void Rule_reports_no_error_for_a_motor_module_whose_validation_succeeded()
    {
        var result = Evaluate(ValidationState.Done);

        Assert.Equal(CalculationResultType.Ok, result.ResultType);
        Assert.Equal(string.Empty, result.DescriptionTextId);
    }

    [Fact]
    public void Rule_reports_the_motor_module_validation_error_when_the_validation_failed()
    {
        var result = Evaluate(ValidationState.Failed);

        Assert.Equal(CalculationResultType.Error, result.ResultType);
        Assert.Equal("ID_MsgErrorValidationMotorModule", result.DescriptionTextId);
    }
}
