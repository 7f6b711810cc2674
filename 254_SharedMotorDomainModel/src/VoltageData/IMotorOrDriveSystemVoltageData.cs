using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.VoltageData
{
    /// <summary>
    /// Unlike IMotorOrDriveSystemVoltageInformation, the operational and fluctuation voltages here
    /// are non-nullable, and the motor series id is always present.
    /// </summary>
    public interface IMotorOrDriveSystemVoltageData
    {
        bool VoltageDataIsForDriveSystem { get; }
        double VoltageForOperationalDataAndCurves { get; }
        bool HasSupplyFluctuations { get; }
        double VoltageForCurveWithFluctuations { get; }

        double DriveSystemVoltage { get; }
        /// <summary>
        /// The Stf variants are nullable while the base voltages are not.
        /// </summary>
        double? DriveSystemVoltageWithStf { get; }

        double MotorTerminalVoltage { get; }
        double? MotorTerminalVoltageWithStf { get; }

        double DcLinkVoltage { get; }

        int MotorSeriesId { get; }

        /// <summary>
        /// Returns the one selected frequency converter series or the assumed one for dimensioning in order of priority
        /// Selected from the operationalData (first) or from Dialog
        /// or if none available -> the assumed for dimensioning in the operationalData.
        /// If it is not available as well -> calculate an assumed one.
        /// </summary>
        ConverterSeriesInfo AssumedOrSelectedFreqConvSeriesInfo { get; }
    }
}
