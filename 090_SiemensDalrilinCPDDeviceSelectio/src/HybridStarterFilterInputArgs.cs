/*
 * Carries the motor and starter inputs for a hybrid starter device search on top of the standard
 * inputs, and renders them as a CSV row, a matching CSV header and a one-line debug string. GetCsv
 * and GetCsvHeader each start from the base class output and append their own columns in the same
 * fixed order, so column i of a row lines up with header label i.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using System.Globalization;
using System.Text;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class HybridStarterFilterInputArgs : StandardInputArgs
    {
        public MotorOperatingMode OperatingMode { get; set; }
        public double MotorStartingFactor { get; set; }
        public double MotorStartupTime { get; set; }
        public double MotorServiceFactor { get; set; }
        public double CurrentInRunningApp { get; set; }
        public double RmsMotorCurrent { get; set; }
        public double MaxThermalCurrent { get; set; }
        public int SwitchCyclesPerHour { get; set; }
        public double MotorOnPerCycleInPercent { get; set; }
        public StartType StartType { get; set; }
        public bool FailSafe { get; set; }
        public double ElectricalPower { get; set; }
        /// <summary>
        /// Typed as Enum rather than a specific enum, so any enum value can be stored here; the
        /// constructor starts it at TrippingCharacteristicClass.B, and ToString copes with null
        /// through the null-conditional call.
        /// </summary>
        public Enum TrippingClass { get; set; }
        public int CableLength { get; set; }
        public MountingPosition MountingPosition { get; set; }

        public HybridStarterFilterInputArgs() : base()
        {
            TrippingClass = TrippingCharacteristicClass.B;
        }

        public override StringBuilder GetCsv()
        {
            // Base columns come first, and every value appended below must have its label appended
            // at the same position in GetCsvHeader, or the columns shift against the header.
            var sb = base.GetCsv();
            DeviceFilterUtilities.AddSeperatedItem(OperatingMode, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(MotorStartingFactor, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(MotorStartupTime, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(MotorServiceFactor, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(CurrentInRunningApp, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(RmsMotorCurrent, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(MaxThermalCurrent, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(SwitchCyclesPerHour, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(MotorOnPerCycleInPercent, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(StartType, ref sb);
            DeviceFilterUtilities.AddSeperatedItem(FailSafe, ref sb);
            // Only this value is converted with the invariant culture here, so its decimal
            // separator is a period whatever the current culture, e.g. 7.5 stays "7.5" rather than
            // "7,5".
            DeviceFilterUtilities.AddSeperatedItem(ElectricalPower.ToString(CultureInfo.InvariantCulture), ref sb);
            DeviceFilterUtilities.AddSeperatedItem(TrippingClass, ref sb);


            return sb;
        }

        public override StringBuilder GetCsvHeader()
        {
            var sb = base.GetCsvHeader();
            // Thirteen labels, in the same order as the thirteen values GetCsv appends after the
            // base columns.
            DeviceFilterUtilities.AddSeperatedItem("Operating mode (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Starting factor of motor (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Startup time of motor(input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Service factor of motor(input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Actual current inapp (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("RMS current (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("max thermal current (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Switching cycles/h (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Motor on per cycle % (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Start type (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Fail safe (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("Electrical power (input)", ref sb);
            DeviceFilterUtilities.AddSeperatedItem("trip class (input)", ref sb);

            return sb;
        }
        public override string ToString()
        {
            // The doubles here use the default ToString, so they follow the current culture,
            // unlike the invariant-formatted power in GetCsv; a null TrippingClass leaves nothing
            // after "TripClass=".
            return base.ToString() + ", OpMode=" + OperatingMode.ToString() + ", StartFactor=" + MotorStartingFactor.ToString() + ", StartTime=" + MotorStartupTime.ToString() + ", Cycles/h="
            + SwitchCyclesPerHour.ToString() + ", DutyCycle=" + MotorOnPerCycleInPercent.ToString() + ", StartType==" + StartType.ToString() + ", iAct=" + CurrentInRunningApp.ToString() + ", iRMS=" + RmsMotorCurrent.ToString()
            + ", iMaxTherm=" + MaxThermalCurrent.ToString() + ", Safe=" + FailSafe.ToString() + ", Pel=" + ElectricalPower.ToString() + ", TripClass=" + TrippingClass?.ToString();
        }


    }
}
