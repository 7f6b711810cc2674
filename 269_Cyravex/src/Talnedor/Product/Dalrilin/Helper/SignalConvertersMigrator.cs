/*
 * Finds every Device in the graph whose DeviceTypeId equals OldDeviceTypeId and bundles one change
 * per device into a single action that sets the type to DalrilinRelais. It returns null when no
 * device matches, and nothing changes until the caller invokes the action.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Dalrilin.Helper;

public class SignalConvertersMigrator : IOldTiaFileRepairer
{
    private const string OldDeviceTypeId = "SignalConverters";

    public System.Action GetRepairAction(ISolutionGraph graph, string fileVersion)
    {
        IEnumerable<Device> devices = graph.GetIdentifiables<Device>().Where(x => x.DeviceTypeId.Equals(OldDeviceTypeId));
        List<System.Action> repairActions = [];
        // The device query is enumerated here, so the set of devices to change is fixed when
        // GetRepairAction runs, not when the action is invoked.
        foreach (Device configuration in devices)
        {
            repairActions.Add(() => ChangeDeviceType(configuration));
        }

        if (!repairActions.Any())
        {
            return null;
        }

        return () => { repairActions.ForEach(action => action.Invoke()); };
    }

    private static void ChangeDeviceType(Device configuration) => configuration.DeviceTypeId = "DalrilinRelais";
}
