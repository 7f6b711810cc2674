/*
 * Holds the selection data of one protection device that is not part of a motor feeder: breaking
 * capacity, short-circuit trip current, let-through energy and the overload setting range. All of
 * these are passed in at construction under the Sinamics protection product group. The constructor
 * derives three capability flags from the numbers. GetCsv and GetCsvHeader extend the base CSV row
 * and header with six matching columns in the same order.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Globalization;
using System.Text;

#nullable enable

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    // Represents circuit breaker or PI device without motor feeder
    public class BaseGenericProtectionFilterResult : BaseDeviceFilterResult
    {
        #region Properties

        public bool IsShortCircuitProtection { get; set; }

        public bool IsOverloadProtection { get; set; }

        public bool HasSettableOverloadProtection { get; set; }

        public int BreakingCapacity { get; set; }

        public double ShortCircuitTripCurrent { get; set; }

        public int LetThroughEnergy { get; set; }

        public double OverloadCurrentMin { get; set; }

        public double OverloadCurrentMax { get; set; }

        public double FactorI2ToIr { get; set; }

        #endregion

        #region Constructors

        public BaseGenericProtectionFilterResult(string mlfb, double ratedCurrent, int breakingCapacity, double shortCircuitTripCurrent, int letThroughEnergy, double overloadCurrentMin, double overloadCurrentMax, double factorI2ToIr)
            : base(PmdProductGroup.PmdSinamicsProtDev, mlfb)
        {
            this.RatedCurrent = ratedCurrent;
            this.BreakingCapacity = breakingCapacity;
            this.ShortCircuitTripCurrent = shortCircuitTripCurrent;
            this.LetThroughEnergy = letThroughEnergy;
            this.OverloadCurrentMin = overloadCurrentMin;
            this.OverloadCurrentMax = overloadCurrentMax;
            this.FactorI2ToIr = factorI2ToIr;

            // A breaking capacity of 0 means no short-circuit protection; any positive value, e.g.
            // 50, sets the flag.
            this.IsShortCircuitProtection = this.BreakingCapacity > 0;
            // Examples: a range of 0.63 to 1.0 gives overload protection that is settable; 10 to
            // 10 gives fixed overload protection; a minimum of 0 gives no overload protection. The
            // flags are computed only here, so assigning the other setters later does not refresh
            // them.
            this.IsOverloadProtection = this.OverloadCurrentMin > 0;
            this.HasSettableOverloadProtection = this.OverloadCurrentMin < this.OverloadCurrentMax;
        }
        #endregion

        public override StringBuilder GetCsv()
        {
            StringBuilder builder = base.GetCsv();
            DeviceFilterUtilities.AddSeperatedItem(this.BreakingCapacity, ref builder);
            // Doubles are formatted with the invariant culture so the decimal separator is a point
            // whatever the current culture; the int columns are passed as they are.
            DeviceFilterUtilities.AddSeperatedItem(this.ShortCircuitTripCurrent.ToString(CultureInfo.InvariantCulture), ref builder);
            DeviceFilterUtilities.AddSeperatedItem(this.LetThroughEnergy, ref builder);
            DeviceFilterUtilities.AddSeperatedItem(this.OverloadCurrentMin.ToString(CultureInfo.InvariantCulture), ref builder);
            DeviceFilterUtilities.AddSeperatedItem(this.OverloadCurrentMax.ToString(CultureInfo.InvariantCulture), ref builder);
            DeviceFilterUtilities.AddSeperatedItem(this.FactorI2ToIr.ToString(CultureInfo.InvariantCulture), ref builder);

            return builder;
        }

        public override StringBuilder GetCsvHeader()
        {
            StringBuilder builder = base.GetCsvHeader();
            // Column names follow the same order as the values in GetCsv, so changing one requires
            // changing the other.
            DeviceFilterUtilities.AddSeperatedItem("Breaking capacity (device property)", ref builder);
            DeviceFilterUtilities.AddSeperatedItem("Short Circuit Trip Current (device property)", ref builder);
            DeviceFilterUtilities.AddSeperatedItem("LetThrough Energy (device property)", ref builder);
            DeviceFilterUtilities.AddSeperatedItem("Overload current setting Min (device property)", ref builder);
            DeviceFilterUtilities.AddSeperatedItem("Overload current setting Max (device property)", ref builder);
            DeviceFilterUtilities.AddSeperatedItem("Factor I2 to Ir (device property)", ref builder);
            return builder;
        }

        public override string ToString()
        {
            // Debug text; unlike the CSV columns added here, it also shows the rated current and
            // the number of poles.
            return $"Debug GenericProtDev: {Mlfb}, In={RatedCurrent}, Poles={NumberOfPoles}, Ic={BreakingCapacity}, Ii={ShortCircuitTripCurrent}, I2t={LetThroughEnergy}, OverloadRange={OverloadCurrentMin}-{OverloadCurrentMax}, I2toIr={FactorI2ToIr}";
        }

    }
}
