/*
 * Gives any device result PMD lookups for the Sinamics footnote key and the minimum enclosure
 * volume in metres and in feet, keyed by its AssignmentTableEntryId. The properties are default
 * interface members, so they are reached only through a reference of the interface type. Each
 * access creates a new DeviceDataSinamics and queries again.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public interface ISinamicsProtectionFilterResult : IDeviceFilterResult
    {
        public string FootNoteKey
        {
            get
            {
                DeviceDataSinamics deviceData = new DeviceDataSinamics();
                return deviceData.GetNamedStringFromPmd(AssignmentTableEntryId, PmdName.SinamicsNote);
            }
        }

        public double MinEnclosureVolumeMeter
        {
            get
            {
                DeviceDataSinamics deviceData = new DeviceDataSinamics();
                return deviceData.GetNamedDoubleFromPmd(AssignmentTableEntryId, PmdName.SinamicsMinEnclosureVolumeM);
            }
        }

        public double MinEnclosureVolumeFeet
        {
            get
            {
                DeviceDataSinamics deviceData = new DeviceDataSinamics();
                return deviceData.GetNamedDoubleFromPmd(AssignmentTableEntryId, PmdName.SinamicsMinEnclosureVolumeFt);
            }
        }
    }
}
