/*
 * Selects 5SU devices for power sockets. Only inputs with tripping class B or C, residual current
 * type AC or B and an effective voltage of 400 reach the base selection, which runs with four
 * criteria: Icn, trip fault current, rated current and the panel temperature. Any other voltage
 * records a failure reason instead of selecting.
 */
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public class PowerSocketFilterInputArgs : FeederDeviceFilterInputArgs
{
    public ResidualCurrentTypeRcbo ResidualCurrentTypeRcbo { get; set; }
}

public class IecPowerSocket5SUFilter : IecBase5SUFilter
{
    public const double MaxCurrentPowerSocket5TE = 16.0;
    /// <summary>
    /// Power sockets must use devices with a 30 mA residual current rating (in mA, as the column
    /// holds it); their Icn must be at least 6 kA (in kA, as the column holds it).
    /// </summary>
    public const double FaultCurrentForPowerSockets = 30;
    public const int MinIcnForIcn = 6;

    protected override IList<string> SelectProtectionDevice(PowerSocketFilterInputArgs inputArgs,
                                                            CultureInfo culture,
                                                            out DeviceFilterLog filterLog)
    {
        IList<string> availableMlfbs = new List<string>();
        filterLog = new DeviceFilterLog(PmdProductGroup.Pmd5SU, culture);

        if (inputArgs is not null)
        {
            if (inputArgs.TrippingClass is TrippingCharacteristicClass.B ||
                inputArgs.TrippingClass is TrippingCharacteristicClass.C)
            {
                if (inputArgs.ResidualCurrentTypeRcbo == ResidualCurrentTypeRcbo.AC ||
                    inputArgs.ResidualCurrentTypeRcbo == ResidualCurrentTypeRcbo.B)
                {
                    // Filters are replaced on each call so that criteria from an earlier selection
                    // do not pile up.
                    FilterHandler.Filters = new List<IFilterCriteria>();

                    if (inputArgs.Voltage?.EffectiveVoltage != 400)
                    {
                        var voltage = inputArgs.Voltage.EffectiveVoltage;
                        // The reason carries the voltage that was given and the 5SY multi-phase
                        // maximum for the log message.
                        filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup,
                                                           "Power sockets",
                                                           voltage,
                                                           DeviceData5SY.MaximumVoltageMultiPhase);
                    }
                    else
                    {
                        FilterHandler.AddInt(PmdName.ShortCircuitBreakingCapacityIcnEn60898, PmdCompareCondition.GreaterOrEqual, MinIcnForIcn, ignore: false);
                        FilterHandler.AddDouble(PmdName.TripFaultCurrent, PmdCompareCondition.Equal, FaultCurrentForPowerSockets, ignore: false);
                        FilterHandler.AddDouble(PmdName.RatedCurrent, PmdCompareCondition.SmallerOrEqual, MaxCurrentPowerSocket5TE, ignore: false);
                        // The panel temperature is a lower bound: at 45 inside the panel, only
                        // devices whose maximum ambient temperature is 45 or more remain.
                        FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel, ignore: false);

                        // The base call hands back its own log, so the log created above is
                        // replaced on this path.
                        availableMlfbs = base.SelectProtectionDevice(inputArgs, culture, out filterLog);
                    }
                }
            }
        }

        // The list stays empty when inputs are null or any condition above fails; only the voltage
        // case leaves a reason in the log.
        return availableMlfbs;
    }
}
