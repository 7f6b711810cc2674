/*
 * Holds a drive system's supply voltage and its optional voltage under supply fluctuations,
 * exposed through the voltage-information interface that MotorVoltageInformation also implements.
 * Motor-specific members, including the lookup of voltage data for dimensioning, throw
 * InvalidOperationException when used. Unlike DriveSystemVoltageData, the fluctuation voltage
 * stays null when absent instead of reading as 0.
 */
using Shared.Common.DomainModel;
using System;

namespace Shared.Motor.DomainModel.VoltageData
{
    public class DriveSystemVoltageInformation : Common.DomainModel.Commons.EqualityComparerBase<DriveSystemVoltageInformation>, ICloneable<DriveSystemVoltageInformation>, IMotorOrDriveSystemVoltageInformation
    {
        public double DriveSystemVoltage { get; }

        public double? DriveSystemVoltageWithStf { get; }
        public double? TerminalVoltage => throw new InvalidOperationException("TerminalVoltage: access denied for non drive system");
        public int? FreqConvSeriesId => throw new InvalidOperationException("FreqConvSeriesId: access denied for non drive system");
        public System.Collections.Generic.IReadOnlyList<MotorVoltageData> PossibleMotorVoltageData => throw new InvalidOperationException("PossibleMotorVoltageData: access denied for non drive system");
        public MotorVoltageData GetVoltageDataForDimensioning(int? operationalDataFreqConvSeriesId,
            System.Collections.Generic.IReadOnlyList<Common.DomainModel.Commons.ConverterSeriesInfo> selectedFcSeriesInPortfolio)
            => throw new InvalidOperationException("GetVoltageDataForDimensioning: access denied for non drive system");

        public DriveSystemVoltageInformation(double driveSystemVoltage, double? driveSystemVoltageWithStf)
        {
            DriveSystemVoltage = driveSystemVoltage;
            DriveSystemVoltageWithStf = driveSystemVoltageWithStf;
        }

        public double? VoltageForOperationalDataAndCurves => DriveSystemVoltage;
        public double? VoltageForCurveWithFluctuations => DriveSystemVoltageWithStf;
        public bool VoltageDataIsForDriveSystem { get => true; }

        #region ICloneable
        public DriveSystemVoltageInformation Clone()
        {
            // Both members are value types, so the clone shares no state with the original.
            return new DriveSystemVoltageInformation(DriveSystemVoltage, DriveSystemVoltageWithStf);
        }

        #endregion
        #region Equals, HashCode

        public override bool Equals(object? obj)
        {
            // The type pattern rejects null and any object that is not a
            // DriveSystemVoltageInformation, but it lets instances of derived classes through.
            if (obj is not DriveSystemVoltageInformation driveSystemVoltageInformation)
            {
                return false;
            }
            if (ReferenceEquals(this, driveSystemVoltageInformation))
            {
                return true;
            }
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.DriveSystemVoltage, driveSystemVoltageInformation.DriveSystemVoltage))
            {
                return false;
            }
            // Both fluctuation voltages are passed as nullable values, so IsEqual decides how a
            // null is matched.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.DriveSystemVoltageWithStf, driveSystemVoltageInformation.DriveSystemVoltageWithStf))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Combines the same raw values that Equals compares, including the nullable one.
            return HashCode.Combine(this.DriveSystemVoltage, this.DriveSystemVoltageWithStf);
        }
        #endregion
    }
}
