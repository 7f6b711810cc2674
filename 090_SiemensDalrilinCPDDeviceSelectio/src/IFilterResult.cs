using System.Collections.Generic;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Every filter stage fills a special kind of IFilterResult. Every result belongs to a data set (like an MCB) which is described by a MLFB.
    /// </summary>
    public interface IFilterResult
    {
        /// <summary>
        /// The outer list is per device position; each inner list holds that position's candidates.
        /// </summary>
        IList<IList<IDeviceFilterResult>> AllDevicesFilterResults { get; }
        /// <summary>
        /// This holds one index per position, choosing which candidate in the inner list is active.
        /// </summary>
        IList<int> IndicesOfActiveDevices { get; }
        IList<IDeviceFilterResult> FirstDeviceResults { get; }
        void AddDeviceResults(IList<IDeviceFilterResult> deviceResults);
        IDeviceFilterResult GetActiveDeviceResultAt(int devicesPosition);
        int GetDeviceResultCountAt(int devicesPosition);
        IList<ResultItemList> GetResultItemLists();
        StringBuilder GetCsv();
        StringBuilder GetCsvHeader();
        string ToString(bool deep);
    }
}
