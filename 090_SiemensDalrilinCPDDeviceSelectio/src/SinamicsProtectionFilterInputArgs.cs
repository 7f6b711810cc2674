/*
 * Carries the drive data needed to select its protection device on top of the general feeder
 * arguments. GetCsv and GetCsvHeader each append the same six drive columns in the same order
 * after the base columns, so every row lines up with the header. ToString adds the same six values
 * to the base text for logs.
 */
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class SinamicsProtectionFilterInputArgs : FeederDeviceFilterInputArgs
    {
        public string SinamicsMlfb { get; set; }

        public int SinamicsVoltage { get; set; }

        public int SinamicsFrequency { get; set; }

        public int SinamicsAltitude { get; set; }

        public int SinamicsTemperature { get; set; }

        public int AirTemperatureLoad { get; set; }

        public override StringBuilder GetCsv()
        {
            StringBuilder csv = base.GetCsv();
            DeviceFilterUtilities.AddSeperatedItem(SinamicsMlfb, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(SinamicsVoltage, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(SinamicsFrequency, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(SinamicsAltitude, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(SinamicsTemperature, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(AirTemperatureLoad, ref csv);
            return csv;
        }

        /// <summary>
        /// Column names must stay in the order GetCsv writes its values; adding or moving a
        /// property needs the same change in both methods.
        /// </summary>
        public override StringBuilder GetCsvHeader()
        {
            StringBuilder csvHeader = base.GetCsvHeader();
            DeviceFilterUtilities.AddSeperatedItem("Sinamics mlfb (input)", ref csvHeader);
            DeviceFilterUtilities.AddSeperatedItem("Sinamics Voltage (input)", ref csvHeader);
            DeviceFilterUtilities.AddSeperatedItem("Sinamics Frequency (input)", ref csvHeader);
            DeviceFilterUtilities.AddSeperatedItem("Sinamics MaxAltitude (input)", ref csvHeader);
            DeviceFilterUtilities.AddSeperatedItem("Sinamics MaxTemperature (input)", ref csvHeader);
            DeviceFilterUtilities.AddSeperatedItem("Load Temperature (input)", ref csvHeader);
            return csvHeader;
        }

        public override string ToString() => $"{(object)base.ToString()}, SinamicsMlfb={SinamicsMlfb}, SinamicsVoltage={SinamicsVoltage}, SinamicsFrequency={SinamicsFrequency}" + $", SinamicsMaxAltitude={SinamicsAltitude}, SinamicsMaxTemperature={SinamicsTemperature}, LoadTemperature={AirTemperatureLoad}";
    }
}
