/*
 * Creates a power-supply load feeder inside an infeed group for a Sitop article. It fills the
 * feeder's load model, links the load device back to the article's device, and saves both the load
 * and the feeder into the graph. The load current comes from the selected device's main circuit
 * current, or zero amperes when there is none. Availability is checked by matching a device id
 * against the list from SitopGetHelpers.
 */
namespace Siemens.Dalrilin.CPD.Product.Common;

using Cyravex.Plugin;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.DataProvider;
using System.Collections.ObjectModel;
using System.Linq;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds.Sitop;

public static class SitopHelpers
{
    /// <summary>
    /// Device type ids for the power supply families. Because this is a plain Collection, callers
    /// can add or remove entries at runtime.
    /// </summary>
    public static Collection<string> SitopDeviceTypeId { get; } = new Collection<string>
    {
        "SitopCompact",
        "LogoPower",
        "SitopLite",
        "SitopPsu6200",
        "SitopSmart",
        "SitopModular",
        "SitopSpecialDesign",
        "SitopDcConverter",
        "UnspecifiedPowerSupply",
        "SitopPsu8600"
    };

    public static string PowerSupplyDeviceTypeId { get; } = DeviceType.SitopPowerSupply.DeviceTypeId;

    public static LoadFeederIecModel CreateIecFeederForPowerSupplyArticle(
        IArticle powerSupplyArticle,
        IReadOnlyGroup infeedGroup,
        string source,
        IInfeedIecHelper infeedIecHelper,
        IGraph graph,
        ICpdMainCircuitEnvironmentIec mainCircuitEnvironment,
        ICpdServiceContainer service)
    {
        ArgumentValidator.AssertNotNull(() => powerSupplyArticle);
        ArgumentValidator.AssertNotNull(() => infeedGroup);
        ArgumentValidator.AssertNotNull(() => infeedIecHelper);
        ArgumentValidator.AssertNotNull(() => graph);
        ArgumentValidator.AssertNotNull(() => mainCircuitEnvironment);
        // The feeder is created with the PowerSupply load type and no navigation target.
        var createLoadFeederArgs = new CreateLoadFeederArgs(infeedGroup, source, CpdElectricalLoadType.PowerSupply, NavigationTarget.None);
        LoadFeederIecModel? loadFeederIecModel =
            infeedIecHelper.GetCreateLoadFeederInInfeedCommand(createLoadFeederArgs, null).Execute(graph);
        var feederIec = loadFeederIecModel.Feeder;
        var loadModelIec = feederIec.AssociatedLoad as ElectricalLoadIecModel;
        // This must run before the pole check below, because it sets SelectedSitopDevice and its
        // Pole string.
        SitopInitHelpers.InitPowerSupplyModel(service, powerSupplyArticle, loadModelIec);

        // Pole holds the pole count as an invariant string. For example, "1" gets the least-used
        // phase of the parent infeed plus one-plus-neutral, and any other value, such as "3", gets
        // three poles.
        if (loadModelIec.PowerSupply.SelectedSitopDevice.Pole == "1")
        {
            var infeed = infeedIecHelper.GetInfeedParent(infeedGroup);
            loadModelIec.Phase = LoadHelpers.GetLeastUsedPhase(infeed, loadModelIec);
            loadModelIec.Pole = Poles.OnePlusNeutral;
        }
        else
        {
            loadModelIec.Pole = Poles.Three;
        }

        var loadDevice = graph.GetDevice(loadModelIec.DeviceId);
        // Records the power supply's device id on the load device, so the load can be traced back
        // to its article.
        loadDevice.SetProperty(Constants.AssociatedSitopIdKey, powerSupplyArticle.GetDevice().Id);
        var loadDataProviderIec = new LoadDataProviderIec(mainCircuitEnvironment);
        // Writes the load model onto its device first, then runs the feeder save command against
        // the same graph.
        loadDataProviderIec.SaveElectricalLoad(loadDevice, loadModelIec);
        mainCircuitEnvironment.GetSaveFeederCommand(feederIec).Execute(graph);

        return loadFeederIecModel;
    }

    public static void SetLoadCurrent(ElectricalLoadIecModel load)
    {
        ArgumentValidator.AssertNotNull(() => load);

        // Uses MainCircuitCurrent when both the selected device and its value are present. For
        // example, 4.8 becomes 4.8 A, while a missing device or value gives 0 A.
        if (load.PowerSupply.SelectedSitopDevice?.MainCircuitCurrent is { } current)
        {
            load.Current = Cyravex.Shared.Units.ValueWithUnit.Create(current, Cyravex.Shared.Units.Unit.Ampere);
        }
        else
        {
            load.Current = Cyravex.Shared.Units.ValueWithUnit.Create(0d, Cyravex.Shared.Units.Unit.Ampere);
        }
    }

    public static bool IsSelectedSitopAvailable(ICpdServiceContainer service, string deviceId)
    {
        // Does a linear search by device id over the available Sitops. It is true on the first
        // match and false for an id that is not listed.
        return SitopGetHelpers.GetAvailableSitops(service).FirstOrDefault(x => x.Device.Id == deviceId) is not null;
    }
}
