/*
 * Checks that the hashes saved at device selection catch a later change of the feeder. The test
 * builds fake groups, an environment and a status service from delegates that switch on member
 * names. It saves the hashes once, then runs HashesChecker.OnChange before and after changing the
 * start type. The controls group's GetProperty and SetProperty share one dictionary, so OnChange
 * reads back exactly what SaveConfigurationHashes wrote. Every UpdateResult call is recorded in a
 * list, so the assertions can see what the checker reported for each id and rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Service.Getter.GetStatusCalculationResult;
using Xunit;

namespace Dalrilin.CPD.Designer.Tests;

/// <summary>
/// Change hashes: the feeder, load and infeed configuration that the devices were selected for is stored as
/// hashes on the controls group; a later change of the feeder marks its devices as not fitting.
/// </summary>
public class HashesCheckerTests
{
    [Fact]
    public void A_feeder_changed_after_device_selection_gets_the_not_fitting_warning()
    {
        // Backing store for the controls group's properties; it starts empty, so GetProperty
        // returns null for every key until the hashes are saved.
        var properties = new Dictionary<string, string>();
        var controlDevice = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? "contactor-1" : null);
        IExtensibleGroup controlsGroup = null;
        // Any member not named in the switch returns null. GetDevices always yields the single
        // contactor, which is the device a changed feeder must flag.
        controlsGroup = Fake<IExtensibleGroup>.Of((name, args) => name switch
        {
            "GetProperty" => properties.TryGetValue((string)args[0], out var value) ? value : null,
            "SetProperty" => Set(properties, (string)args[0], (string)args[1]),
            "GetDevices" => new[] { controlDevice },
            "get_Id" => "controls",
            _ => null
        });
        var loadFeederGroup = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name == "get_Id" ? "load-feeder" : null);
        var infeed = new InfeedIecSettings();
        var feeder = new FeederIecModel(controlsGroup)
        {
            AssociatedLoad = new ElectricalLoadIecModel(),
            StartType = StartType.Direct
        };
        var environment = Fake<ICpdMainCircuitEnvironments>.Of((name, _) => name switch
        {
            "GetFeeders" => new ICpdFeeder[] { feeder },
            "GetInfeeds" => new ICpdInfeed[] { infeed },
            "GetElectricalLoads" => new ICpdElectricalLoad[] { feeder.AssociatedLoad },
            _ => null
        });
        var results = new List<(string Id, Guid Rule, CalculationResult Result)>();
        var statusService = Fake<IStatusCalculationService>.Of((name, args) =>
        {
            if (name == "UpdateResult")
            {
                // The first argument of UpdateResult is either an id string or an accessor. Both
                // are reduced to the id, so results for devices and groups compare the same way.
                results.Add((args[0] as string ?? ((IReadOnlyAccessor)args[0]).Id, (Guid)args[1], (CalculationResult)args[2]));
            }

            return null;
        });
        var graphHelper = Fake<IGraphHelper>.Of((name, _) => name == "GetAffectedLoadFeederGroups" ? new[] { loadFeederGroup } : null);
        // The data provider fake has no handler, so every member it is asked for returns null.
        var checker = new HashesChecker(environment, statusService, Fake<ICpdDataProvider>.Of(), graphHelper);

        // Behind the device selection: the program stores the hashes of what it selected for.
        HashCalculatorForDeviceSelection.SaveConfigurationHashes(feeder, infeed, controlsGroup);
        checker.OnChange(null);
        // Nothing has changed since the hashes were saved, so every rule must come back Ok. The
        // count of three fixes how many results one pass gives for this single feeder, load and
        // infeed.
        Assert.Equal(3, results.Count);
        Assert.All(results, r => Assert.Equal(CalculationResultType.Ok, r.Result.ResultType));

        // Clearing the list makes the next assertions see only the results of the second pass.
        results.Clear();
        // Only the start type changes, so the feeder hash differs while the load and infeed hashes
        // stay the same.
        feeder.StartType = StartType.StarDelta;
        checker.OnChange(null);

        // Single fails if the feeder rule was reported zero times or more than once in this pass.
        // The warning is attached to the control device's id, not to the group's id.
        var feederResult = results.Single(r => r.Rule == Constants.DevicesNotFittingFeederConfigurationStatusGuid);
        Assert.Equal("contactor-1", feederResult.Id);
        Assert.Equal(CalculationResultType.Warning, feederResult.Result.ResultType);
        Assert.Equal("DeviceNotFittingControlDevicesWarningTitle", feederResult.Result.NameTextId);
        Assert.All(results.Where(r => r.Rule != Constants.DevicesNotFittingFeederConfigurationStatusGuid),
            r => Assert.Equal(CalculationResultType.Ok, r.Result.ResultType));
    }

    /// <summary>
    /// Lets the SetProperty branch of the switch expression write to the dictionary and still
    /// produce a value; it returns null, as the void member it fakes would.
    /// </summary>
    private static object Set(Dictionary<string, string> properties, string key, string value)
    {
        properties[key] = value;
        return null;
    }
}
