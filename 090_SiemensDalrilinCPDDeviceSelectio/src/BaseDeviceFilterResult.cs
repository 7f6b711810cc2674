/*
 * Holds the properties shared by all device filter results and the columns every subtype writes
 * first. Derived results set Voltage, RatedCurrent, RatedCurrentForTemperature and NumberOfPoles
 * in their constructors and override the three protection flags, which are false here.
 * GetResultItemList, GetCsv and GetCsvHeader emit the same eight values in the same order. The
 * derived CSV overrides call the base version first and append to the StringBuilder it returns.
 */
using System.Collections.Generic;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class BaseDeviceFilterResult : IDeviceFilterResult
    {
        /// <summary>
        /// These backing fields start at 0, which is what a derived type reports for any of these
        /// values it never sets.
        /// </summary>
        protected int m_Voltage = 0;
        protected double m_RatedCurrent = 0;
        protected double m_RatedCurrentForTemperature = 0;
        protected int m_NumberOfPoles = 0;
        public string Mlfb { get; set; }
        public PmdProductGroup ProductGroup { get; set; }
        public int DeviceCount { get; set; }
        public int Voltage { get => m_Voltage; set => m_Voltage = value; }
        public double RatedCurrent { get => m_RatedCurrent; set => m_RatedCurrent = value; }
        public double RatedCurrentForTemperature { get => m_RatedCurrentForTemperature; set => m_RatedCurrentForTemperature = value; }
        public int NumberOfPoles { get => m_NumberOfPoles; set => m_NumberOfPoles = value; }
        public virtual bool IsShortCircuitProtection => false;
        public virtual bool IsOverloadProtection => false;
        public virtual bool HasSettableOverloadProtection => false;
        public int BreakingCapacityIcu { get; set; }
        /// <summary>
        /// Set from outside; nothing in this class reads or writes it.
        /// </summary>
        public IFilterResult ResultOfContext { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string AssignmentTableEntryId { get; set; } = "";

        /// <summary>
        /// Protected, so only derived results create instances; each one shown passes its own
        /// product group and a device count of 1.
        /// </summary>
        protected BaseDeviceFilterResult(PmdProductGroup productGroup, string mlfb, int deviceCount = 1)
        {
            Mlfb = mlfb;
            DeviceCount = deviceCount;
            ProductGroup = productGroup;
        }

        /// <summary>
        /// Numbers and flags are written with the invariant culture, so a rated current of 2.5
        /// stays 2.5 with a dot on any machine. The MLFB goes through Mlfb.Format here but is
        /// written unformatted in GetCsv.
        /// </summary>
        public virtual ResultItemList GetResultItemList()
        {
            return new ResultItemList("DeviceResult", new List<ResultItem>()
            {
                new ResultItem("Mlfb" , Siemens.Dalrilin.CPD.Common.Mlfb.Format(Mlfb)),
                new ResultItem("Voltage" ,Voltage.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                new ResultItem("RatedCurrent" , RatedCurrent.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                new ResultItem("RatedCurrentForTemperature" , RatedCurrentForTemperature.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                new ResultItem("NumberOfPoles" ,NumberOfPoles.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                new ResultItem("IsShortCircuitProtection" , IsShortCircuitProtection.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                new ResultItem("IsOverloadProtection" , IsOverloadProtection.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                new ResultItem("HasSettableOverloadProtection" , HasSettableOverloadProtection.ToString(System.Globalization.CultureInfo.InvariantCulture)),
            });
        }

        public virtual StringBuilder GetCsv()
        {
            // Each call starts a fresh builder; derived GetCsv methods append to the one returned
            // here, so the base columns always come before the derived ones.
            var csv = new StringBuilder();
            DeviceFilterUtilities.AddSeperatedItem(Mlfb, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(Voltage, ref csv);
            // Doubles are turned into invariant-culture strings before being added, while the int
            // and bool values are passed as they are.
            DeviceFilterUtilities.AddSeperatedItem(RatedCurrent.ToString(System.Globalization.CultureInfo.InvariantCulture), ref csv);
            DeviceFilterUtilities.AddSeperatedItem(RatedCurrentForTemperature.ToString(System.Globalization.CultureInfo.InvariantCulture), ref csv);
            DeviceFilterUtilities.AddSeperatedItem(NumberOfPoles, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(IsShortCircuitProtection, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(IsOverloadProtection, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(HasSettableOverloadProtection, ref csv);
            return csv;
        }

        public virtual StringBuilder GetCsvHeader()
        {
            // These eight labels must stay in the same order as the values in GetCsv so that
            // header and row line up.
            var csv = new StringBuilder();
            DeviceFilterUtilities.AddSeperatedItem("Mlfb" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Voltage" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Rated current In" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Rated current for temperature" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Number of poles" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("IsShortCircuitProtection" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("IsOverloadProtection" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("HasSettableOverloadProtection" + " (device property)", ref csv);
            return csv;
        }
    }
}
