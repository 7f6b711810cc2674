using System;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Input args for Sitop feeder
    /// </summary>
    public class SitopProtectionFilterInputArgs : FeederDeviceFilterInputArgs
    {
        /// <summary>
        /// Sitop mlfb
        /// </summary>
        public string SitopMlfb { get; set; }

        /// <summary>
        /// Get CSV with arguments
        /// </summary>
        /// <returns>String builder with CSV</returns>
        public override StringBuilder GetCsv()
        {
            StringBuilder str = base.GetCsv();
            // The Sitop MLFB is appended last, after the base columns, matching the order in
            // GetCsvHeader.
            DeviceFilterUtilities.AddSeperatedItem(SitopMlfb, ref str);
            return str;
        }

        /// <summary>
        /// Get CSV header
        /// </summary>
        /// <returns>String builder with CSV header</returns>
        public override StringBuilder GetCsvHeader()
        {
            StringBuilder str = base.GetCsvHeader();
            // The column order must match GetCsv, or CSV rows would not line up with their
            // headers.
            DeviceFilterUtilities.AddSeperatedItem("SITOP mlfb (input)", ref str);
            return str;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return base.ToString() + ", SitopMlfb=" + SitopMlfb;
        }
    }
}
