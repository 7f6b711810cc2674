/*
 * Holds the data of one 3RV device found during selection, keyed by its order number, and exports
 * it as CSV columns and a debug string. The constructor takes every value from the shared
 * DeviceData3RV lookup. It uses the requested voltage and pole arrangement only for the
 * breaking-capacity lookup, and the temperature only for the two rated currents. Short-circuit and
 * overload protection are always reported, settable overload protection depends on the overload
 * setting range, and GetCsv and GetCsvHeader append seven columns in matching order.
 */
using System.Text;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Base3RVFilterResult : BaseDeviceFilterResult
    {
        #region constructor
        /// <summary>
        /// One lookup instance shared by all 3RV results.
        /// </summary>
        protected static readonly DeviceData3RV m_DeviceData3RV = new DeviceData3RV();

        /// <summary>
        /// Constructor
        /// </summary>
        public Base3RVFilterResult(string mlfb, int voltage, Poles poles, int temperature)
            : base(PmdProductGroup.Pmd3RV, mlfb, 1)
        {
            // Voltage comes from the device data, not from the voltage argument, which feeds only
            // BreakingCapacityIcu below.
            Voltage = m_DeviceData3RV.GetVoltageAC3(mlfb);
            // The same call runs twice, and the flag alone decides the target: false fills
            // RatedCurrent, true fills RatedCurrentForTemperature.
            RatedCurrent = m_DeviceData3RV.GetRatedCurrent(mlfb, temperature, false);
            RatedCurrentForTemperature = m_DeviceData3RV.GetRatedCurrent(mlfb, temperature, true);
            NumberOfPoles = m_DeviceData3RV.GetNumberOfPoles(mlfb);
            VoltageGeneral = m_DeviceData3RV.GetVoltage(mlfb);
            BreakingCapacityIcu = m_DeviceData3RV.GetBreakingCapacityIec(mlfb, voltage, poles);
            OverloadCurrentMin = m_DeviceData3RV.GetOverloadCurrentMin(mlfb);
            OverloadCurrentMax = m_DeviceData3RV.GetOverloadCurrentMax(mlfb);
            ConnectionTypeMainCircuit = m_DeviceData3RV.GetConnectionTypeMain(mlfb);
            Size = m_DeviceData3RV.GetSize(mlfb);
            Application = m_DeviceData3RV.GetApplication(mlfb);
        }

        #endregion


        #region public properties

        public override bool IsShortCircuitProtection
        {
            get
            {
                return true;
            }
        }
        public override bool IsOverloadProtection
        {
            get
            {
                return true;
            }
        }
        public override bool HasSettableOverloadProtection
        {
            get
            {
                // True only when the setting range has width: min 0.9 and max 1.25 gives true,
                // while min 10 and max 10, or two zeros, gives false.
                return OverloadCurrentMax > OverloadCurrentMin;
            }
        }

        public int VoltageGeneral { get; set; }
        public double OverloadCurrentMin { get; set; }
        public double OverloadCurrentMax { get; set; }
        public ConnectionTypeMainCircuit3VA ConnectionTypeMainCircuit { get; set; }
        public DalrilinDeviceSize Size { get; set; }
        public Application3RV Application { get; set; }
        
        #endregion

        #region public methods

        /// <summary>
        /// Appends seven values after the base row; the two overload limits are formatted with the
        /// invariant culture so their decimal separator is a dot.
        /// </summary>
        public override StringBuilder GetCsv()
        {
            StringBuilder w_CSV = base.GetCsv();

            DeviceFilterUtilities.AddSeperatedItem(VoltageGeneral, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(BreakingCapacityIcu, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(OverloadCurrentMin.ToString(System.Globalization.CultureInfo.InvariantCulture), ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(OverloadCurrentMax.ToString(System.Globalization.CultureInfo.InvariantCulture), ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(ConnectionTypeMainCircuit, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(Size, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(Application, ref w_CSV);

            return w_CSV;
        }

        /// <summary>
        /// The labels must stay in the same order as the values appended in GetCsv.
        /// </summary>
        public override StringBuilder GetCsvHeader()
        {
            StringBuilder w_CSVHeader = base.GetCsvHeader();

            DeviceFilterUtilities.AddSeperatedItem("VoltageGeneral (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Breaking capacity Icu (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Overload current setting Min (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Overload current setting Max (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Connection type Main (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Size (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Application (device property)", ref w_CSVHeader);
            
            return w_CSVHeader;
        }

        /// <summary>
        /// Prints VoltageGeneral under the label Uac3 and the overload range as min-max; Size is
        /// not included, and numbers use the current culture.
        /// </summary>
        public override string ToString()
        {
            return "Debug 3RV: "
                   + Mlfb + ", "
                   + "U=" + Voltage.ToString() + ", "
                   + "In=" + RatedCurrent.ToString() + ", "
                   + "Poles=" + NumberOfPoles.ToString() + ", "
                   + "Uac3=" + VoltageGeneral.ToString() + ", "
                   + "Icu=" + BreakingCapacityIcu.ToString() + ", "
                   + "OverloadRange=" + OverloadCurrentMin.ToString() + "-" + OverloadCurrentMax.ToString() + ", "
                   + "ConMain=" + ConnectionTypeMainCircuit.ToString() + ", "
                   + "App=" + Application.ToString();
        }

        #endregion  

    }
}
