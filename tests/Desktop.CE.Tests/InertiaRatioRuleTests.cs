/*
 * Checks that the inertia ratio hint rule reports a warning only for the motor whose stored
 * dimensioning status carries a warning in its ratio entry. It also checks that a motor whose
 * ratio entry is irrelevant gets no warning. Two fake rotary motors get status values in an
 * in-memory storage, and the rule runs on a ValMotor_VS change for each. A fake status service
 * records every UpdateResult call under the device id it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Motor.Infrastructure.Rules;
using Desktop.Motor.PlugIn.Types;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.CE.Tests;

public class InertiaRatioRuleTests
{
    /// <summary>
    /// 179's inertia ratio hint warns of the motor whose stored ratio check gave a warning, and not of a motor
    /// whose ratio check is irrelevant (no external inertia).
    /// </summary>
    [Fact]
    public void InertiaRatioRule_WarnsOnlyOfTheMotorWhoseRatioCheckWarned()
    {
        var storage = new MemoryStorage();
        // Each fake device answers only Id and DeviceType; every other member returns null.
        IReadOnlyDevice Motor(string id) => Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => id,
            "get_DeviceType" => RotaryMotorDeviceType.GetInstance(),
            _ => null
        });
        var devices = new[] { Motor("unsafe"), Motor("no-load") };
        // GetDevice is looked up by id among the two devices; any other graph member returns null.
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name == "GetDevice" ? devices.FirstOrDefault(d => d.Id == (string)args[0]) : null);
        // All checks are Ok except the fifth argument, so the ratio result is the only thing that
        // differs between the two motors.
        MotorDimensioningStatusLoadMotor Status(ValidationResult ratio) => new(ValidationResult.Ok, ValidationResult.Ok, ValidationResult.Ok, ValidationResult.Ok, ratio, ValidationResult.Ok, ValidationResult.Ok, ValidationResult.Ok);
        // Both statuses are written before the rule runs, under the same key and keyed by device
        // id.
        storage.MakeBatchChanges([
            PersistentStorageChange.SetValue(devices[0], "DimensioningStatusLoadMotor", Status(ValidationResult.Warning)),
            PersistentStorageChange.SetValue(devices[1], "DimensioningStatusLoadMotor", Status(ValidationResult.Irrelevant))]);
        // One change per device sets ValMotor_VS to ValidationState.Done stored as an int; these
        // changes are what the rule is handed.
        var changes = devices.Select(d => PersistentStorageChange.SetValue(d, "ValMotor_VS", (int)ValidationState.Done)).ToArray();
        var results = new Dictionary<string, CalculationResult>();
        // Argument 0 is taken as the device id and argument 2 as the result; a second call for the
        // same id overwrites the first.
        var status = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult")
                results[(string)args[0]] = (CalculationResult)args[2];
            return null;
        });

        new HintAboutMotorOrDriveSystemInertiaRatioRule().Then(status, storage, graph, changes);

        Assert.Equal(CalculationResultType.Warning, results["unsafe"].ResultType);
        // The indexer throws if no result was written for no-load, so this also checks that the
        // rule wrote an explicit None rather than skipping the motor.
        Assert.Equal(CalculationResultType.None, results["no-load"].ResultType);
    }
}
