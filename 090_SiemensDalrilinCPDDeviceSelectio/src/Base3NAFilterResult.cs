/*
 * Represents one 3NA fuse found during device selection, identified by its order number, and
 * exports it as result items, CSV columns and a debug string. The constructor reads the voltage,
 * the breaking capacity and two rated currents from the product data, and decodes operating class,
 * size, indicator design and mounting type from the order number; the pole count is fixed at one.
 * The protection flags are constants, and GetCsv and GetCsvHeader append five matching columns
 * after the base columns.
 */
using System.Text;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CableDimensioning.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Base3NAFilterResult : BaseDeviceFilterResult
    {
        #region constructor
        /// <summary>
        /// Shared by all 3NA results; the constructor uses it for both rated-current lookups.
        /// </summary>
        protected static readonly DeviceData3NA m_DeviceData3NA = new DeviceData3NA();

        /// <summary>
        /// Constructor
        /// </summary>
        public Base3NAFilterResult(string mlfb, int temperature)
            : base(PmdProductGroup.Pmd3NA, mlfb, 1)
        {
            // Takes the rated AC voltage from the product data as the device voltage.
            Voltage = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.VoltageAC);
            // Both rated currents come from the same call with the same temperature, and the last
            // argument is the only difference: false fills RatedCurrent, true fills
            // RatedCurrentForTemperature.
            RatedCurrent = m_DeviceData3NA.GetRatedCurrent(ProductGroup, mlfb, temperature, false);
            RatedCurrentForTemperature = m_DeviceData3NA.GetRatedCurrent(ProductGroup, mlfb, temperature, true);
            // Set to one whatever the order number says.
            NumberOfPoles = 1;
            // Read as an integer from the product data under the IEC 60269 breaking-capacity name
            // and kept in this class's own BreakingCapacity property.
            BreakingCapacity = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.ShortCircuitBreakingCapacityIcuIec60269);
            // These four calls write through out arguments straight into the private backing
            // fields declared further down, bypassing the property setters.
            Fuse3NA.OperatingClass.GetValueFromCpd(mlfb, out m_OperatingClass);
            Fuse3NA.Size.GetValueFromCpd(mlfb, out m_Size);
            Fuse3NA.IndicatorDesign.GetValueFromCpd(mlfb, out m_IndicatorDesign);
            Fuse3NA.MountingType.GetValueFromCpd(mlfb, out m_MountingType);
        }

        #endregion


        #region public properties
        public int BreakingCapacity { get; set; }

        private FuseOperatingClass m_OperatingClass;
        public FuseOperatingClass OperatingClass
        {
            get
            {
                return m_OperatingClass;
            }
            set
            {
                m_OperatingClass = value;
            }
        }

        private FuseSize m_Size;
        public FuseSize Size
        {
            get
            {
                return m_Size;
            }
            set
            {
                m_Size = value;
            }
        }

        private FuseIndicatorDesign m_IndicatorDesign;
        public FuseIndicatorDesign IndicatorDesign
        {
            get
            {
                return m_IndicatorDesign;
            }
            set
            {
                m_IndicatorDesign = value;
            }
        }

        private FuseMountingType m_MountingType;
        public FuseMountingType MountingType
        {
            get
            {
                return m_MountingType;
            }
            set
            {
                m_MountingType = value;
            }
        }

        /// <summary>
        /// The three protection flags are constants for a fuse: short-circuit and overload
        /// protection are always reported as true, and HasSettableOverloadProtection is always
        /// false.
        /// </summary>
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
                return false;
            }
        }
        #endregion


        #region public methods

        /// <summary>
        /// Appends five named items after the base list. BreakingCapacity is formatted with the
        /// invariant culture and the enums by their names; the item order here, with Size last,
        /// differs from the CSV column order.
        /// </summary>
        public override ResultItemList GetResultItemList()
        {
            ResultItemList w_ResultItemList = base.GetResultItemList();
            w_ResultItemList.Add(new ResultItem("BreakingCapacity", BreakingCapacity.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            w_ResultItemList.Add(new ResultItem("OperatingClass", OperatingClass.ToString()));
            w_ResultItemList.Add(new ResultItem("IndicatorDesign", IndicatorDesign.ToString()));
            w_ResultItemList.Add(new ResultItem("MountingType", MountingType.ToString()));
            w_ResultItemList.Add(new ResultItem("Size", Size.ToString()));
            return w_ResultItemList;
        }
        /// <summary>
        /// The column order must match GetCsvHeader: breaking capacity, operating class, size,
        /// indicator design, mounting type.
        /// </summary>
        public override StringBuilder GetCsv()
        {
            StringBuilder w_CSV = base.GetCsv();

            DeviceFilterUtilities.AddSeperatedItem(BreakingCapacity, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(OperatingClass, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(Size, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(IndicatorDesign, ref w_CSV);
            DeviceFilterUtilities.AddSeperatedItem(MountingType, ref w_CSV);
            return w_CSV;
        }

        public override StringBuilder GetCsvHeader()
        {
            StringBuilder w_CSVHeader = base.GetCsvHeader();

            DeviceFilterUtilities.AddSeperatedItem("BreakingCapacity (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("OperatingClass (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("Size (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("IndicatorDesign (device property)", ref w_CSVHeader);
            DeviceFilterUtilities.AddSeperatedItem("MountingType (device property)", ref w_CSVHeader);
          
            return w_CSVHeader;
        }

        /// <summary>
        /// Diagnostic text only; its numbers use the current culture.
        /// </summary>
        public override string ToString()
        {
            return "Debug 3NA: "
                   + Mlfb + ", "
                   + "U=" + Voltage.ToString() + ", "
                   + "In=" + RatedCurrent.ToString() + ", "
                   + "Icu=" + BreakingCapacity.ToString() + ", "
                   + "OpClass=" + OperatingClass.ToString() + ", "
                   + "Size=" + Size.ToString() + ", "
                   + "Indicator=" + IndicatorDesign.ToString() + ", "
                   + "Mounting=" + MountingType.ToString();
        }

        #endregion  

    }
}
