using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces;
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    /// <summary>
    /// Extends IMotorData4Converter with the data used for dimensioning. It declares Clone for both
    /// interface types, so an implementation must provide both.
    /// </summary>
    public interface IMotorData4ConverterDimensioning : IMotorData4Converter, ICloneable<IMotorData4Converter>, ICloneable<IMotorData4ConverterDimensioning>
    {
        /// <summary>
        /// Returns the motor order number together with its short options.
        /// </summary>
        IOrderNumberWithShortOptions GetMotorOrderNumberWithShortOptions();

        /// <param name="terminalVoltage">Input voltage for the FC converter</param>
        /// <param name="converterSeriesId">Id of the converter data series</param>
        MotorPowerDataForConverter GetPowerCurve(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, CancellationToken cancellationToken);

        /// <param name="terminalVoltage">Input voltage for the FC converter</param>
        MotorDataForFreqConvDimensioning GetMotorDataForConverterDimensioning(double terminalVoltage, int? fcSeriesId, CancellationToken cancellationToken);

        /// <summary>
        /// This method returns the motor currents for a specific terminal voltage and a converter series
        /// </summary>
        /// <param name="terminalVoltage">Input voltage for the FC converter</param>
        /// <param name="converterSeriesId">Id of the converter data series</param>
        MotorCurrentsForConverterDimensioning GetMotorCurrentsForTerminalVoltage(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the speed limits that apply for the given terminal voltage and series.
        /// </summary>
        MotorMaxSpeedDataForConverterDimensioning GetMotorMaxSpeedData(double terminalVoltage,
            int? fcSeriesId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the output frequency needed to operate the motor at a specific terminal voltage
        /// </summary>
        double? GetFrequencyAtOperationPoint(double terminalVoltage, int? converterSeriesId);

        /// <summary>
        /// Returns the output frequency needed to overload the motor at a specific terminal voltage and specific load point
        /// </summary>
        (double frequency, double power) GetFrequencyAtOverloadPoint(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId);

        /// <summary>
        /// Returns the output frequencies needed to operate the motor at additional base load points at a specific terminal voltage
        /// </summary>
        IList<(double frequency, double power)> GetFrequencyAtAdditionalBaseLoadPoints(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId);
            
        /// <summary>
        /// Returns the output frequencies needed to overload the motor at additional load points at a specific terminal voltage
        /// </summary>
        IList<(double frequency, double power)> GetFrequencyAtAdditionalOverloadPoints(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId);

        /// <summary>
        /// These three flags describe the motor itself. None of them depends on voltage or series.
        /// </summary>
        bool IsReluctanceMotor();

        bool IsSiemensMotor();

        bool HasMotorEncoder();
            
        /// <summary>
        /// Step width of the load cycle. Null means the step width is not known.
        /// </summary>
        double? GetLoadCycleDeltaT();

        /// <summary>
        /// Total duration of the load cycle. Null means the duration is not known.
        /// </summary>
        double? GetLoadCycleTotalDuration();
    }
}
