/*
 * Declares what one filtered device reports: its Mlfb, product group, device count, voltage, rated
 * currents, pole count, protection capabilities, breaking capacity Icu and the context result it
 * belongs to. It also declares how the device renders itself as a ResultItemList, as CSV rows and
 * as a CSV header.
 */
using System.Text;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{   
    public interface IDeviceFilterResult
    {
        string Mlfb { get; set; }
        PmdProductGroup ProductGroup { get; set; }
        int DeviceCount { get; set; }
        int Voltage { get; set; }
        double RatedCurrent { get; set; }
        double RatedCurrentForTemperature { get; set; }
        int NumberOfPoles { get; set; }
        bool IsShortCircuitProtection { get; }
        bool IsOverloadProtection { get; }
        bool HasSettableOverloadProtection { get; }
        string AssignmentTableEntryId { get; set; }
        int BreakingCapacityIcu { get; set; }
        IFilterResult ResultOfContext { get; set; }
        
        ResultItemList GetResultItemList();
        StringBuilder GetCsv();
        StringBuilder GetCsvHeader();
    }
}
