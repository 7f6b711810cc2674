/*
 * Describes a motor's voltage situation: an optional terminal voltage, an optional converter
 * series, and the list of voltage data entries the motor could be dimensioned with.
 * GetVoltageDataForDimensioning picks one entry from that list. It prefers the motor's own
 * converter series, then the series from the operational data, and finally the first entry.
 * Drive-system members throw InvalidOperationException.
 */
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.DomainModel.VoltageData
{
    public class MotorVoltageInformation : IMotorOrDriveSystemVoltageInformation
    {
        public double DriveSystemVoltage => throw new InvalidOperationException("DriveSystemVoltage: access denied for non drive system");
        public double? DriveSystemVoltageWithStf => throw new InvalidOperationException("DriveSystemVoltageWithStf: access denied for non drive system");
        public double? TerminalVoltage { get; }
        public int? FreqConvSeriesId { get; }
        public IReadOnlyList<MotorVoltageData> PossibleMotorVoltageData { get; }
        public MotorVoltageData GetVoltageDataForDimensioning(int? operationalDataFreqConvSeriesId, IReadOnlyList<ConverterSeriesInfo> selectedFcSeriesInPortfolio)
        {
            MotorVoltageData? selectedMotorVoltageData = null;

            // The motor's own series is tried only when a terminal voltage is set and that series
            // is in the selected portfolio. For example, own series 5 with portfolio series 3 and
            // 7 skips this step.
            if (this.TerminalVoltage is not null)
            {
                if (this.FreqConvSeriesId is not null)
                {
                    if (selectedFcSeriesInPortfolio.Any(x => x.SeriesId == this.FreqConvSeriesId))
                    {
                        selectedMotorVoltageData = this.PossibleMotorVoltageData.FirstOrDefault(x => x.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId == this.FreqConvSeriesId);
                    }
                }
            }

            if (selectedMotorVoltageData is null)
            {
                // Continuing the example, an operational series of 3 is in the portfolio, so the
                // first entry whose assumed or selected series is 3 is taken, if there is one.
                if (selectedFcSeriesInPortfolio.Any(x => x.SeriesId == operationalDataFreqConvSeriesId))
                {
                    selectedMotorVoltageData = this.PossibleMotorVoltageData.FirstOrDefault(x => x.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId == operationalDataFreqConvSeriesId);
                }
            }

            if (selectedMotorVoltageData is null)
            {
                // This last resort ignores the portfolio entirely. If PossibleMotorVoltageData is
                // empty, the method returns null.
                selectedMotorVoltageData = this.PossibleMotorVoltageData.FirstOrDefault();
            }

            return selectedMotorVoltageData;
        }

        public MotorVoltageInformation(double? terminalVoltage,
            int? freqConvSeriesId,
            IReadOnlyList<MotorVoltageData> possibleMotorVoltageData)
        {
            TerminalVoltage = terminalVoltage;
            FreqConvSeriesId = freqConvSeriesId;
            PossibleMotorVoltageData = possibleMotorVoltageData;
        }

        public double? VoltageForOperationalDataAndCurves => TerminalVoltage;
        public double? VoltageForCurveWithFluctuations { get; }
        public bool VoltageDataIsForDriveSystem { get => false; }
    }
}
