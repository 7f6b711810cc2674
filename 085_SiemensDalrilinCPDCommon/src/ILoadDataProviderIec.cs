/*
 * Builds IEC load models from read-only devices, either forcing a given load type or not, and
 * writes a load back into a writable IDevice with SaveElectricalLoad. Loads can be read per load
 * feeder group or per graph, set up from a set of load devices, or all deleted. It also adjusts a
 * load model when its type changes from an old to a new value, adds or deletes a power socket in a
 * load feeder group, and gives a default cable length for each load location.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ILoadDataProviderIec
    {
        IElectricalLoadIec CreateElectricalLoad(IReadOnlyDevice device, CpdElectricalLoadType electricalLoadType);

        IElectricalLoadIec CreateElectricalLoad(IReadOnlyDevice device);

        void SaveElectricalLoad(IDevice device, IElectricalLoadIec load);

        void InitLoadsFromLoadDevices(IEnumerable<IReadOnlyDevice> loadDevices);

        void DeleteAllLoads();

        IEnumerable<IElectricalLoadIec> GetElectricalLoads(IReadOnlyGroup loadFeederGroup);

        IEnumerable<IElectricalLoadIec> GetElectricalLoads(IReadOnlyGraph graph);

        void AdjustLoadPropertiesToLoadType(ElectricalLoadIecModel load, CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType);

        void CreatePowerSocket(IGraph graph, INameService nameService, IDeviceFactory deviceFactory, IReadOnlyGroup loadFeederGroup, string mlfb);

        void DeletePowerSocket(IGraph graph, IReadOnlyGroup loadFeederGroup);

        ValueWithUnit GetDefaultCableLength(LoadLocation loadLocation);
    }
}
