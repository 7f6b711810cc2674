/*
 * Holds the data of one 3VA device found during selection, keyed by its order number, and exports
 * it as CSV columns and a debug string. The constructor reads these from the shared DeviceData3VA
 * lookup: voltage, pole count, overload setting range, trip unit and its function, connection
 * type, frame size, application, N-conductor protection, handle, mounting and three feature flags.
 * RatedCurrent and BreakingCapacityIcu are not assigned by this constructor, so the CSV and
 * ToString show whatever values they hold at call time. GetCsv and GetCsvHeader append fourteen
 * columns in matching order.
 */
using System.Text;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CableDimensioning.Common;
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Base3VAFilterResult : BaseDeviceFilterResult
    {
        #region constructor
        /// <summary>
        /// One lookup instance shared by every 3VA result.
        /// </summary>
        protected static readonly DeviceData3VA m_DeviceData3VA = new DeviceData3VA();

        /// <summary>
        /// Constructor
        /// </summary>
        public Base3VAFilterResult(string mlfb)
            : base(PmdProductGroup.Pmd3VA, mlfb, 1)
        {
            // Only the order number drives these lookups; unlike the 3RV and 3NA results, no
            // temperature, voltage or pole argument is taken, so no temperature-dependent rated
            // current is set here.
            Voltage = m_DeviceData3VA.GetVoltageAC(mlfb);
            NumberOfPoles = m_DeviceData3VA.GetNumberOfPoles(mlfb);
            // The min and max read here together decide HasSettableOverloadProtection below.
            OverloadCurrentMin = m_DeviceData3VA.GetOverloadCurrentMin(mlfb);
            OverloadCurrentMax = m_DeviceData3VA.GetOverloadCurrentMax(mlfb);
            TripUnit = m_DeviceData3VA.GetTripUnit(mlfb);
            TripUnitFunction = m_DeviceData3VA.GetTripUnitFunction(mlfb);
            ConnectionType = m_DeviceData3VA.GetConnectionTypeMainCircuit(mlfb);
            FrameSize = m_DeviceData3VA.GetFrameSize(mlfb);
            Application = m_DeviceData3VA.GetApplication(mlfb);
            NConductorProtection = m_DeviceData3VA.GetNConductorProtection(mlfb);
            DesignOfHandle = m_DeviceData3VA.GetDesignOfHandle(mlfb);
            MountingType = m_DeviceData3VA.GetMountingType(mlfb);
            WithDisplay = m_DeviceData3VA.GetWithDisplay(mlfb);
            WithCommunication = m_DeviceData3VA.GetWithCommunication(mlfb);
            WithMetering = m_DeviceData3VA.GetWithMetering(mlfb);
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
                // True only if the setting range is wider than a single value: min 250 and max 630
                // gives true, while equal limits give false.
                return OverloadCurrentMax > OverloadCurrentMin;
            }
        }

        public double OverloadCurrentMin { get; set; }

        public double OverloadCurrentMax { get; set; }

        public TripUnit3VA TripUnit { get; set; }
        public TripUnitFunction3VA TripUnitFunction { get; set; }
        public ConnectionTypeMainCircuit3VA ConnectionType { get; set; }
        public int FrameSize { get; set; }
        public Application3VA Application { get; set; }
        public NConductorProtection3VA NConductorProtection { get; set; }
        public DesignOfHandle3VA DesignOfHandle { get; set; }
        public MountingType3VA MountingType { get; set; }
        /// <summary>
        /// The three feature flags are written to the CSV but left out of ToString.
        /// </summary>
        public bool WithDisplay { get; set; }
        public bool WithCommunication { get; set; }
        public bool WithMetering { get; set; }
        #endregion

        #region public methods

        /// <summary>
        /// Appends fourteen values after the base row. BreakingCapacityIcu comes first and holds
        /// only what was set outside this constructor. The overload limits are formatted with the
        /// invariant culture; the rest go through the AddSeperatedItem overload for their type.
        /// </summary>
        public override StringBuilder GetCsv()
        {
            StringBuilder w_CSV = base.GetCsv();

            DeviceFilterUtilities.AddSeperatedItem(BreakingCapacityIcu, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(OverloadCurrentMin.ToString(System.Globalization.CultureInfo.InvariantCulture), ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(OverloadCurrentMax.ToString(System.Globalization.CultureInfo.InvariantCulture), ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(TripUnit, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(TripUnitFunction, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(ConnectionType, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(FrameSize, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(Application, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(NConductorProtection, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(DesignOfHandle, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(MountingType, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(WithDisplay, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(WithCommunication, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(WithMetering, ref w_CSV);

            return w_CSV;
        }

        /// <summary>
        /// Same fourteen columns in the same order as GetCsv; when adding a column, change both
        /// methods together or later values fall under the wrong header.
        /// </summary>
        public override StringBuilder GetCsvHeader()
        {
            StringBuilder w_CSVHeader = base.GetCsvHeader();

            DeviceFilterUtilities.AddSeperatedItem("Breaking capacity Icu (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Overload current setting Min (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Overload current setting Max (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Trip unit (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Trip unit function (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Connection type (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Frame size (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Application (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("N Conductor Protection (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Design of handle (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Mounting type (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("With display (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("With communication (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("With metering (device property)", ref w_CSVHeader);

            return w_CSVHeader;
        }

        /// <summary>
        /// Diagnostic text whose numbers use the current culture; handle design, mounting type and
        /// the three feature flags are not shown.
        /// </summary>
        public override string ToString()
        {
            return "Debug 3VA: "
                   + Mlfb + ", "
                   + "U=" + Voltage.ToString() + ", "
                   + "In=" + RatedCurrent.ToString() + ", "
                   + "Poles=" + NumberOfPoles.ToString() + ", "
                   + "Icu=" + BreakingCapacityIcu.ToString() + ", "
                   + "OverloadRange=" + OverloadCurrentMin.ToString() + "-" + OverloadCurrentMax.ToString() + ", "
                   + "tu=" + TripUnit.ToString() + ", "
                   + "tu-func=" + TripUnitFunction.ToString() + ", "
                   + "App=" + Application.ToString() + ", "
                   + "NProt= " + NConductorProtection.ToString() + ", "
                   + "ConMain="+ConnectionType.ToString() + ", "
                   + "FrameSize="+FrameSize.ToString();
        }

        #endregion  

    }
}
