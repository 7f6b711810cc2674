/*
 * Builds one device filter result for an ET200SP starter from its MLFB, the net voltage, a cabinet
 * temperature and a fail-safe flag. The constructor reads voltage, rated currents, breaking
 * capacity and the overload current range from the starter product data. It fixes the pole count
 * at three and picks the base unit MLFBs by the fail-safe flag. The overload range decides
 * HasSettableOverloadProtection. RmsMotorCurrent, MaximalSwitchingsPerHour and MlfbFan are not set
 * here and keep their defaults until assigned from outside, yet GetCsv writes them.
 */
using System.Text;
using System.Xml.Serialization;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class BaseET200SPStarterFilterResult : BaseDeviceFilterResult
    {
        /// <summary>
        /// Shared by all starter results; in this class it is used only to choose which PmdName
        /// holds the rated current for a temperature.
        /// </summary>
        protected static readonly DeviceDataET200SPStarter m_DeviceDataET200SPStarter = new DeviceDataET200SPStarter();
        /// <summary>
        /// Backing field for OverloadCurrentMax, so the constructor can pass it directly as an out
        /// argument.
        /// </summary>
        private double m_OverloadCurrentMax = 0;

        public override bool IsShortCircuitProtection => true;
        public override bool IsOverloadProtection => true;
        /// <summary>
        /// True only when the range has a width. For example, 0.9 to 1.25 gives true, while equal
        /// minimum and maximum, including both 0, give false.
        /// </summary>
        public override bool HasSettableOverloadProtection { get { return (OverloadCurrentMax > OverloadCurrentMin); } }
        public int BreakingCapacity { get; set; }
        public double OverloadCurrentMin { get; set; }
        public double OverloadCurrentMax { get => m_OverloadCurrentMax; set => m_OverloadCurrentMax = value; }
        public double RmsMotorCurrent { get; set; }
        public int MaximalSwitchingsPerHour { get; set; }
        public string MlfbFan { get; set; }
        public string MlfbBaseUnitWithInfeed { get; set; }
        public string MlfbBaseUnitWithoutInfeed { get; set; }
        public string MlfbBaseUnitWithout500VInfeedWithFDIInfeed { get; set; }
        public BaseET200SPStarterFilterResult(string mlfb, int voltage, int temperature, bool failSafe) : base(mlfb: mlfb, productGroup: PmdProductGroup.PmdET200SPStarter, deviceCount: 1)
        {
            // Stores the device's maximum voltage, not the voltage argument; that argument only
            // selects the breaking capacity entry.
            this.Voltage = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.VoltageMax);
            // The same temperature maps to two PmdNames: the one with the flag false feeds
            // RatedCurrent, and the one with true feeds RatedCurrentForTemperature.
            PmdName tmpPmdName = m_DeviceDataET200SPStarter.GetPmdNameForRatedCurrent(temperature, false);
            this.RatedCurrent = BaseDeviceData.GetNamedDoubleFromPmd(ProductGroup, mlfb, tmpPmdName);
            tmpPmdName = m_DeviceDataET200SPStarter.GetPmdNameForRatedCurrent(temperature, true);
            this.RatedCurrentForTemperature = BaseDeviceData.GetNamedDoubleFromPmd(ProductGroup, mlfb, tmpPmdName);
            this.NumberOfPoles = 3;

            // Stays 0 for a net voltage above 500 V, since only the 400 V and 500 V entries exist;
            // for example 690 V gives 0.
            BreakingCapacity = 0;
            // Both upper bounds are inclusive: 400 V uses the 400 V entry, and 450 V or 500 V use
            // the 500 V entry.
            if (voltage <= 400)
                BreakingCapacity = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.ShortCircuitBreakingCapacityIcuAt400V);
            else if (voltage <= 500)
                BreakingCapacity = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.ShortCircuitBreakingCapacityIcuAt500V);

            // This value is replaced three lines below by the StarterET200SP lookup, so the stored
            // minimum comes from that call.
            OverloadCurrentMin = BaseDeviceData.GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.OverloadCurrentMin);
            double tmpValue;
            StarterET200SP.OverloadCurrentMin.GetValueFromCpd(mlfb, out tmpValue);
            OverloadCurrentMin = tmpValue;

            // Writes straight into the backing field through the out parameter.
            StarterET200SP.OverloadCurrentMax.GetValueFromCpd(mlfb, out m_OverloadCurrentMax);
            // The fail-safe flag chooses between the safety and standard MLFBs, both for the base
            // unit with infeed and for the one without.
            MlfbBaseUnitWithInfeed = failSafe ? DeviceDataET200SPStarter.MlfbBuNewGroupSafety : DeviceDataET200SPStarter.MlfbBuNewGroupStd;
            MlfbBaseUnitWithoutInfeed = failSafe ? DeviceDataET200SPStarter.MlfbBuContinueGroupSafety : DeviceDataET200SPStarter.MlfbBuContinueGroupStd;
            // Only fail-safe starters get this base unit; for standard starters it is null.
            MlfbBaseUnitWithout500VInfeedWithFDIInfeed = failSafe ? DeviceDataET200SPStarter.MlfbBuContinueGroupSafetyWithFDIInfeed : null;
        }
        public override StringBuilder GetCsv()
        {
            // Six columns follow the base columns, in the order of GetCsvHeader.
            StringBuilder stringBuilder = base.GetCsv();
            DeviceFilterUtilities.AddSeperatedItem(BreakingCapacity, ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(OverloadCurrentMin.ToString(System.Globalization.CultureInfo.InvariantCulture), ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(OverloadCurrentMax.ToString(System.Globalization.CultureInfo.InvariantCulture), ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(RmsMotorCurrent.ToString(System.Globalization.CultureInfo.InvariantCulture), ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(MaximalSwitchingsPerHour.ToString(System.Globalization.CultureInfo.InvariantCulture), ref stringBuilder);
            DeviceFilterUtilities.AddSeperatedItem(MlfbFan, ref stringBuilder);
            return stringBuilder;
        }

        public override StringBuilder GetCsvHeader()
        {
            StringBuilder csv = base.GetCsvHeader();
            DeviceFilterUtilities.AddSeperatedItem("Breaking capacity" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Overload Current Min" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Overload Current Max" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("Effective motor current Irms" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("maximal switchings per hour" + " (device property)", ref csv);
            DeviceFilterUtilities.AddSeperatedItem("required Fan" + " (device property)", ref csv);
            return csv;
        }

        public override string ToString()
        {
            // Numbers use the current culture's formatting here, while GetCsv formats the doubles
            // with the invariant culture.
            return "Debug ET200SPStarter" + ": "
                            + Mlfb + ", "
                            + "U=" + Voltage.ToString() + ", "
                            + "In=" + RatedCurrent.ToString() + ", "
                            + "Icu=" + BreakingCapacity.ToString() + ", "
                            + "OverloadRange=" + OverloadCurrentMin.ToString() + "-"+ OverloadCurrentMax.ToString() + ", "
                            + "Irms=" + RmsMotorCurrent.ToString() + ", "
                            + "Nmax=" + MaximalSwitchingsPerHour.ToString()
                            ;
        }

    }
}
