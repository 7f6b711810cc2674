/*
 * Carries a drive system's supply voltage and, optionally, the reduced voltage under supply
 * fluctuations, behind the voltage-data interface shared with motors. It can be built from both
 * voltages directly, or from a supply voltage plus a fluctuation percentage. Members that apply
 * only to a motor, or not to a drive system, throw InvalidOperationException instead of returning
 * a value. Equality and hashing use the drive-system flag, the operational voltage and the
 * fluctuation voltage.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;

namespace Shared.Motor.DomainModel.VoltageData
{
    public class DriveSystemVoltageData : EqualityComparerBase<DriveSystemVoltageData>, IMotorOrDriveSystemVoltageData, ICloneable<DriveSystemVoltageData>
    {
        public DriveSystemVoltageData(double driveSystemVoltage, double? driveSystemVoltageWithStf)
        {
            DriveSystemVoltage = driveSystemVoltage;
            DriveSystemVoltageWithStf = driveSystemVoltageWithStf;
        }

        public DriveSystemVoltageData(double permanentDivergentSupplyVoltage, bool hasSupplyFluctuations, double supplyFluctuationsPercent)
        {
            DriveSystemVoltage = permanentDivergentSupplyVoltage;
            // The fluctuation voltage is the supply voltage lowered by the given percentage; for
            // example, 400 V with 10 % gives 400 * 90 / 100 = 360 V. Without fluctuations the
            // percentage is ignored and the value is null.
            DriveSystemVoltageWithStf = hasSupplyFluctuations ? permanentDivergentSupplyVoltage * (100 - supplyFluctuationsPercent) / 100 : null;
        }
        public double VoltageForOperationalDataAndCurves => DriveSystemVoltage;
        public bool HasSupplyFluctuations => DriveSystemVoltageWithStf != null;
        /// <summary>
        /// Falls back to 0 when there are no fluctuations, so a 0 here cannot be told apart from no
        /// fluctuations without checking HasSupplyFluctuations.
        /// </summary>
        public double VoltageForCurveWithFluctuations => DriveSystemVoltageWithStf ?? 0;
        public bool VoltageDataIsForDriveSystem { get => true; }
        public double DriveSystemVoltage { get; }
        public double? DriveSystemVoltageWithStf { get; }
        public double MotorTerminalVoltage => throw new InvalidOperationException("MotorTerminalVoltage: access denied for non drive system");
        public double? MotorTerminalVoltageWithStf => throw new InvalidOperationException("MotorTerminalVoltageWithStf: access denied for non drive system");
        public double DcLinkVoltage => throw new InvalidOperationException("DcLinkVoltage: access denied for drive system");
        public int MotorSeriesId => throw new InvalidOperationException("MotorSeriesId: access denied for drive system");
        public ConverterSeriesInfo AssumedOrSelectedFreqConvSeriesInfo => throw new InvalidOperationException("AssumedOrSelectedFreqConvSeriesInfo: access denied for drive system");

        #region ICloneable
        public DriveSystemVoltageData Clone()
        {
            // All state is held in value types, so the clone shares no state with the original.
            return new DriveSystemVoltageData(DriveSystemVoltage, DriveSystemVoltageWithStf);
        }

        #endregion
        #region Equals, HashCode

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not DriveSystemVoltageData driveSystemVoltageData)
            {
                return false;
            }

            if (this.VoltageDataIsForDriveSystem != driveSystemVoltageData.VoltageDataIsForDriveSystem)
            {
                return false;
            }
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.VoltageForOperationalDataAndCurves, driveSystemVoltageData.VoltageForOperationalDataAndCurves))
            {
                return false;
            }
            // This compares the 0 fallback rather than the nullable field. An instance without
            // fluctuations therefore equals one whose fluctuation voltage compares equal to 0.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.VoltageForCurveWithFluctuations, driveSystemVoltageData.VoltageForCurveWithFluctuations))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.VoltageDataIsForDriveSystem, this.VoltageForOperationalDataAndCurves, this.VoltageForCurveWithFluctuations);
        }

        #endregion
    }
}
