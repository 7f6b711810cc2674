/*
 * Runs the axis rules through the adapter rules engine the way the plug-in host does. Services
 * come from a container fake, the rules provider is added, and a storage change is fed to
 * OnChanges. The rule reads the combination validation state and result stored under the axis id.
 * It finds the motor and converter among the axis devices by device type and posts an error for
 * each through the status service.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Desktop.Axis.Infrastructure.Rules;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Motor.PlugIn.Types;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Axis.Tests;

/// <summary>
/// 099's axis rules, run by the adapter rules engine as the drive-sizing plug-in registers them: a motor and converter
/// that don't go together (the combination check stored an error for the axis) get an error status, both of them.
/// </summary>
public class AxisRulesTests
{
    [Fact]
    public void AWrongMotorConverterCombination_PutsAnErrorOnTheMotorAndTheConverter()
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
        // Reports the axis group type besides its devices: the motor and the converter that should
        // both get the error.
        var axis = Fake<IExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Id" => "axis-1",
            "get_Type" => AxisGroupType.GetInstance(),
            "GetDevices" => new[] { motor, converter },
            _ => null
        });
        // Resolves only axis-1, the owner named in the change below.
        var graph = Fake<IGraph>.Of((name, args) => name == "GetExtensibleGroup" && (string)args[0] == "axis-1" ? axis : null);
        var storage = Fake<IPersistentStorage>.Of((name, args) =>
        {
            // Answers only the three-argument TryGetValue for axis-1; args[2] carries the out
            // value back.
            if (name != "TryGetValue" || args.Length != 3 || (string)args[0] != "axis-1")
                return null;
            switch ((string)args[1])
            {
                // The state is stored as an int, matching the int the change below carries.
                case "MotorFreqConvCombi_VS": args[2] = (int)ValidationState.Done; return true;
                case "MotorFreqConvCombi_VR": args[2] = ValidationResult.Error; return true;
                default: return false;
            }
        });
        var results = new Dictionary<string, CalculationResult>();
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult" && args[0] is string id) results[id] = (CalculationResult)args[2];
            return null;
        });
        // The engine takes the graph, session storage and status service from this container after
        // SetTstServices.
        var services = Fake<IBackendServiceContainer>.Of((name, _) => name switch
        {
            "get_Graph" => graph,
            "get_SessionStorage" => storage,
            "get_StatusCalculationService" => status,
            _ => null
        });
        var engine = new AdapterRulesEngine();
        engine.SetTstServices(services);
        engine.AddRules(new AxisRulesProvider(Fake<IMotionControl>.Of(), graph, Fake<ISizerGlobalization>.Of(), Fake<IMechanicalSystemsLoader>.Of()));

        // The combination check (096's broker through the axis adapter) has stored its state for the axis.
        engine.OnChanges(new[] { PersistentStorageChange.SetValue("axis-1", "MotorFreqConvCombi_VS", (int)ValidationState.Done) });

        Assert.Equal(CalculationResultType.Error, results["motor-1"].ResultType);
        Assert.Equal(CalculationResultType.Error, results["fc-1"].ResultType);
        // The description is the rule's own text id, not one read from storage; the globalization
        // fake translates nothing.
        Assert.Equal("ID_MsgErrorValidationMotorFreqConvCombination", results["fc-1"].DescriptionTextId);
    }
}
