/*
 * Builds one device filter result for a 5SU device from its MLFB and a cabinet temperature. The
 * constructor reads every property once from the product data of the Pmd5SU group. Most values
 * come from BaseDeviceData lookups by PmdName. Rated currents and the pole count come from a
 * DeviceData5SU instance shared by all objects of the class. GetCsv and GetCsvHeader add eight
 * columns after the base columns, in the same order, so a header and a row from this type line up
 * column for column.
 */
using System.Text;
using System.Xml.Serialization;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Base5SUFilterResult : BaseDeviceFilterResult
    {
        /// <summary>
        /// Created once for the type and shared by every instance; the constructor uses it for the
        /// two rated currents and the pole count.
        /// </summary>
        protected static readonly DeviceData5SU m_DeviceData5SU = new DeviceData5SU();

        public override bool IsShortCircuitProtection => true;
        public override bool IsOverloadProtection => true;
        /// <summary>
        /// Always false for this type, unlike the starter result, where it depends on the width of
        /// the overload current range.
        /// </summary>
        public override bool HasSettableOverloadProtection { get { return false; } }
        public TrippingCharacteristicClass TripClass { get; set; }
        public int AmbientTemperatureMax { get; set; }
        public int BreakingCapacityIcuIec60947 { get; set; }
        public int BreakingCapacityIcnEn60898 { get; set; }
        /// <summary>
        /// Holds the temperature passed to the constructor, which is the same value used for both
        /// rated current lookups.
        /// </summary>
        public int CabinetTemperature { get; set; }
        public ResidualCurrentTypeRcbo ResidualCurrentType { get; set; }
        public SwitchOffCharactersticRcbo SwitchOffCharactersticRcbo { get; set; }
        public double FaultCurrent { get; set; }
        public int Width { get; set; }
        public Poles Poles { get; set; }
        public Base5SUFilterResult(string mlfb, int temperature) : base(mlfb: mlfb, productGroup: PmdProductGroup.Pmd5SU, deviceCount: 1)
        {
            this.Voltage = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.VoltageAC);
            // Both rated current lookups use the cabinet temperature and differ only in the last
            // flag: false here, and true for RatedCurrentForTemperature on the next line.
            this.RatedCurrent = m_DeviceData5SU.GetRatedCurrent(ProductGroup, mlfb, temperature, false);
            this.RatedCurrentForTemperature = m_DeviceData5SU.GetRatedCurrent(ProductGroup, mlfb, temperature, true);
            this.NumberOfPoles = m_DeviceData5SU.GetNumberOfPoles(mlfb);
            
            // Four is the value kept if the lookup leaves the ref variable unchanged; the bool
            // result of the call is not checked here, unlike the trip class lookup in the 5SY
            // result.
            Poles tmpPoles = Poles.Four;
            // PmdProductGroup.Pmd5SU and the Mlfb property hold the same values as ProductGroup
            // and mlfb here, because the base constructor has already stored them.
            BaseDeviceData.GetNamedEnumFromPmd(PmdProductGroup.Pmd5SU, Mlfb, PmdName.PoleDesign, ref tmpPoles);
            this.Poles = tmpPoles;
            this.CabinetTemperature = temperature;
            this.BreakingCapacityIcuIec60947 = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.ShortCircuitBreakingCapacityIcuIec60947);
            // Copies the IEC 60947 value into the base BreakingCapacityIcu, so code that only sees
            // BaseDeviceFilterResult still gets a breaking capacity.
            this.BreakingCapacityIcu = this.BreakingCapacityIcuIec60947;
            this.BreakingCapacityIcnEn60898 = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.ShortCircuitBreakingCapacityIcnEn60898);

            TrippingCharacteristicClass tmpTrippingCharacteristicClass = TrippingCharacteristicClass.None;
            BaseDeviceData.GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.TrippingCharacteristic, ref tmpTrippingCharacteristicClass);
            this.TripClass = tmpTrippingCharacteristicClass;

            this.AmbientTemperatureMax = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.AmbientTemperatureMax);

            ResidualCurrentTypeRcbo tmpResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.None;
            BaseDeviceData.GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.ResidualCurrentType, ref tmpResidualCurrentTypeRcbo);
            this.ResidualCurrentType = tmpResidualCurrentTypeRcbo;
            
            this.FaultCurrent = BaseDeviceData.GetNamedDoubleFromPmd(ProductGroup, mlfb, PmdName.TripFaultCurrent);
            
            // Instantaneous is the starting value passed by ref and is kept if the lookup leaves
            // the variable unchanged.
            SwitchOffCharactersticRcbo tmpSwitchOffCharactersticRcbo = SwitchOffCharactersticRcbo.Instantaneous;
            BaseDeviceData.GetNamedEnumFromPmd(PmdProductGroup.Pmd5SU, Mlfb, PmdName.SwitchOffCharacteristicRcbo, ref tmpSwitchOffCharactersticRcbo);
            this.SwitchOffCharactersticRcbo = tmpSwitchOffCharactersticRcbo;

            this.Width = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.Width);
        }

        public override StringBuilder GetCsv()
        {
            // The base columns come first, and the eight appended here follow the order of
            // GetCsvHeader; Voltage appears again after the base Voltage column, as it does in the
            // header.
            StringBuilder stringBuilder = base.GetCsv();
            DeviceFilterUtilities.AddSeperatedItem(Voltage, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(Poles, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(BreakingCapacityIcuIec60947, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(BreakingCapacityIcnEn60898, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(TripClass, ref stringBuilder);
            // The residual current type is read again from the product data instead of taken from
            // the ResidualCurrentType property, so a value assigned to that property after
            // construction does not reach the row.
            ResidualCurrentTypeRcbo tmpResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.None;
            BaseDeviceData.GetNamedEnumFromPmd(PmdProductGroup.Pmd5SU, Mlfb, PmdName.ResidualCurrentType, ref tmpResidualCurrentTypeRcbo);
            DeviceFilterUtilities.AddSeperatedItem(tmpResidualCurrentTypeRcbo, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(FaultCurrent, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(AmbientTemperatureMax, ref stringBuilder);
            return stringBuilder;
        }

        public override StringBuilder GetCsvHeader()
        {
            StringBuilder csv = base.GetCsvHeader();
            DeviceFilterUtilities.AddSeperatedItem("Voltage" + " (device property)", ref csv);
            // This label pairs with the Poles value, which is written second among the appended
            // columns in GetCsv.
            DeviceFilterUtilities.AddSeperatedItem("Phase Connect" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Breaking capacity Icu Iec60947" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Breaking capacity Icn En60898" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Tripping class" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("ResidualCurrentType" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Fault current" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("AmbientTemperatureMax" + " (device property)", ref csv);
            return csv;
        }

        public override string ToString()
        {
            // Uses the current culture's default number formatting, unlike the base CSV columns,
            // which format doubles with the invariant culture; for example a rated current of 0.5
            // may print as 0,5.
            return "Debug 5SU" + ": "
                            + Mlfb + ", "
                            + "U=" + Voltage.ToString() + ", "
                            + "In=" + RatedCurrent.ToString() + ", "
                            + "Icu_Iec60947=" + BreakingCapacityIcuIec60947.ToString() + ", "
                            + "TripClass=" + TripClass.ToString()
                            ;
        }
        
    }
}
