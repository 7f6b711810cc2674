/*
 * Exposes voltage information for a motor or drive system, where the operational, fluctuation and
 * terminal voltages and the converter series id may be absent. It returns the voltage data for
 * dimensioning from an optional operational-data series id and the converter series selected in
 * the portfolio.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.VoltageData
{
    public interface IMotorOrDriveSystemVoltageInformation
    {
        bool VoltageDataIsForDriveSystem { get; }
        double? VoltageForOperationalDataAndCurves { get; }
        double? VoltageForCurveWithFluctuations { get; }

        double DriveSystemVoltage { get; }
        double? DriveSystemVoltageWithStf { get; }

        double? TerminalVoltage { get; }

        int? FreqConvSeriesId { get; }

        IReadOnlyList<MotorVoltageData> PossibleMotorVoltageData { get; }

        MotorVoltageData GetVoltageDataForDimensioning(int? operationalDataFreqConvSeriesId, IReadOnlyList<ConverterSeriesInfo> selectedFcSeriesInPortfolio);
    }
}
