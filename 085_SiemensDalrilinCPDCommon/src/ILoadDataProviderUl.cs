/*
 * UL counterpart of the IEC load data provider. It creates, saves, sets up, deletes and reads UL
 * loads and adjusts a model when the load type changes, but offers no power socket or default
 * cable length operations.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ILoadDataProviderUl
    {
        IElectricalLoadUl CreateElectricalLoad(IReadOnlyDevice device, CpdElectricalLoadType electricalLoadType);

        IElectricalLoadUl CreateElectricalLoad(IReadOnlyDevice device);

        void SaveElectricalLoad(IDevice device, IElectricalLoadUl load);

        void InitLoadsFromLoadDevices(IEnumerable<IReadOnlyDevice> loadDevices);

        void DeleteAllLoads();

        IEnumerable<IElectricalLoadUl> GetElectricalLoads(IReadOnlyGroup group);

        IEnumerable<IElectricalLoadUl> GetElectricalLoads(IReadOnlyGraph graph);

        void AdjustLoadPropertiesToLoadType(ElectricalLoadUlModel load, CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType);
    }
}
