/*
 * Builds one device filter result for a 5SY device from its MLFB, a cabinet temperature and a pole
 * arrangement chosen by the caller. The constructor fills all properties from the Pmd5SY product
 * data and a shared DeviceData5SY. The pole arrangement decides which voltage entry is read.
 * GetCsv and GetCsvHeader add four columns after the base columns, in matching order.
 */
using System.Text;
using System.Xml.Serialization;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class Base5SYFilterResult : BaseDeviceFilterResult
    {
        /// <summary>
        /// One instance shared by all 5SY results, used for the rated currents and the pole count.
        /// </summary>
        protected static readonly DeviceData5SY m_DeviceData5SY = new DeviceData5SY();
        public override bool IsShortCircuitProtection => true;
        public override bool IsOverloadProtection => true;
        public override bool HasSettableOverloadProtection { get { return false; } }
        public int BreakingCapacityIcuIec60947 { get; set; }
        public TrippingCharacteristicClass TripClass { get; set; }
        public int AmbientTemperatureMax { get; set; }
        public int CabinetTemperature { get; set; }
        /// <summary>
        /// Set from the constructor argument, not from the product data, so it can differ from
        /// NumberOfPoles, which is looked up by MLFB.
        /// </summary>
        public Poles Poles { get; set; }
        public Base5SYFilterResult(string mlfb, int temperature, Poles poles) : base(mlfb: mlfb, productGroup: PmdProductGroup.Pmd5SY, deviceCount: 1)
        {
            // The one-phase voltage is read first and replaced only for Three or Four poles. For
            // example, Poles.Two keeps the one-phase value, while Poles.Four reads
            // VoltageMultiPhaseAC instead.
            this.Voltage = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.VoltageOnePhaseAC);
            if ((poles == Poles.Three) || (poles == Poles.Four))
            {
                this.Voltage = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.VoltageMultiPhaseAC);
            }
            this.RatedCurrent = m_DeviceData5SY.GetRatedCurrent(ProductGroup, mlfb, temperature, false);
            this.RatedCurrentForTemperature = m_DeviceData5SY.GetRatedCurrent(ProductGroup, mlfb, temperature, true);
            this.NumberOfPoles = m_DeviceData5SY.GetNumberOfPoles(mlfb);
            this.CabinetTemperature = temperature;
            this.BreakingCapacityIcuIec60947 = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.ShortCircuitBreakingCapacityIcuIec60947);
            this.BreakingCapacityIcu = this.BreakingCapacityIcuIec60947;
            this.Poles = poles;
            TrippingCharacteristicClass tmpTrippingCharacteristicClass = TrippingCharacteristicClass.None;
            // A false return from the lookup gives None, even if the call wrote another value into
            // the ref variable.
            this.TripClass = (BaseDeviceData.GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.TrippingCharacteristic, ref tmpTrippingCharacteristicClass)) ? tmpTrippingCharacteristicClass : TrippingCharacteristicClass.None;
            this.AmbientTemperatureMax = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.AmbientTemperatureMax);
        }

        public override StringBuilder GetCsv()
        {
            // Four columns follow the base ones in the order of GetCsvHeader; Voltage is repeated
            // after the base Voltage column.
            StringBuilder stringBuilder = base.GetCsv();
            DeviceFilterUtilities.AddSeperatedItem(Voltage, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(BreakingCapacityIcuIec60947, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(TripClass, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(AmbientTemperatureMax, ref stringBuilder);
            return stringBuilder;
        }

        public override StringBuilder GetCsvHeader()
        {
            StringBuilder csv = base.GetCsvHeader();
            DeviceFilterUtilities.AddSeperatedItem("Voltage" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Breaking capacity Icu Iec60947" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Tripping class" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("AmbientTemperatureMax" + " (device property)", ref csv);
            return csv;
        }

        public override string ToString()
        {
            // Prints NumberOfPoles from the product data, not the Poles value given to the
            // constructor.
            return "Debug 5SY" + ": "
                            + Mlfb + ", "
                            + "U=" + Voltage.ToString() + ", "
                            + "In=" + RatedCurrent.ToString() + ", "
                            + "Poles=" + NumberOfPoles.ToString() + ", "
                            + "Icu_Iec60947=" + BreakingCapacityIcuIec60947.ToString() + ", "
                            + "TripClass=" + TripClass.ToString() + ", "
                            + "MaxTemp=" + AmbientTemperatureMax.ToString()
                            ;
        }
    }
}
