using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;
using Significance = Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Normal implementation of <see cref="VoltageData.IMotorOrDriveSystemVoltageData"/>
    /// </summary>
    public class MotorVoltageData : EqualityComparerBase<MotorVoltageData>, VoltageData.IMotorOrDriveSystemVoltageData, ICloneable<MotorVoltageData>
    {
        /// <summary>
        /// Value for an undefined motor series id
        /// </summary>
        public const int SeriesIdUndefined = -1;

        /// <summary>
        /// Null means no supply fluctuation is known; HasSupplyFluctuations depends on this being
        /// null rather than zero.
        /// </summary>
        private readonly double? terminalVoltageWithStf;

        /// <summary>
        /// Creates the instance if no <see cref="MotorSeriesId"/> is assigned.
        /// </summary>
        /// <param name="motorTerminalVoltage">Motor terminal voltage in [V]</param>
        /// <param name="dcLinkVoltage">Dc link voltage in [V]</param>
        public MotorVoltageData(double motorTerminalVoltage, double dcLinkVoltage)
        {
            MotorTerminalVoltage = motorTerminalVoltage;
            DcLinkVoltage = dcLinkVoltage;
            // Without a series id the instance is marked undefined, so it never equals one made
            // with a real id because Equals compares the id exactly.
            MotorSeriesId = SeriesIdUndefined;
            terminalVoltageWithStf = null;
            AssumedOrSelectedFreqConvSeriesInfo = null;
        }

        /// <summary>
        /// Creates the instance with a motorSeriesId. If the motorSeriesId is >= 0 the creator asserts that <paramref name="motorTerminalVoltage"/> >= category MinVoltage
        /// </summary>
        /// <param name="motorSeriesId">Id of the selected motor</param>
        /// <param name="motorTerminalVoltage">Motor terminal voltage in [V]</param>
        /// <param name="dcLinkVoltage">Dc link voltage</param>
        public MotorVoltageData(int motorSeriesId, double motorTerminalVoltage, double dcLinkVoltage)
        {
            MotorSeriesId = motorSeriesId;
            MotorTerminalVoltage = motorTerminalVoltage;
            DcLinkVoltage = dcLinkVoltage;
            terminalVoltageWithStf = null;
            AssumedOrSelectedFreqConvSeriesInfo = null;
        }

        /// <summary>
        /// Creates an instance out of the given <see cref="CalculatedVoltages"/>. If <paramref name="calculatedVoltages"/> is null the property
        /// MotorTerminalVoltage will be 0 and DcLinkVoltage will be 0. Usefull for initializing the UI
        /// </summary>
        /// <param name="calculatedVoltages">The calculated voltages</param>
        public MotorVoltageData(CalculatedVoltages calculatedVoltages)
        {
            // A null input gives 0 V for terminal and dc link voltage and null for the fluctuation
            // voltage, so HasSupplyFluctuations is false for such an instance.
            MotorTerminalVoltage = calculatedVoltages?.TerminalVoltage ?? 0;
            terminalVoltageWithStf = calculatedVoltages?.TerminalVoltageWithStf;
            DcLinkVoltage = calculatedVoltages?.DcLinkVoltage ?? 0;
            // Same value as SeriesIdUndefined, so this instance also counts as having no motor
            // series.
            MotorSeriesId = -1;
            AssumedOrSelectedFreqConvSeriesInfo = calculatedVoltages?.ConverterSeriesInfo;
        }

        /// <summary>
        /// Only for internal usage!
        /// The work of <see cref="IMotorVoltageDataFactory.CreateMotorVoltageData" /> is delegated by the method
        /// <see cref="UiMotor.CreateMotorVoltageData" /> and the values for the parameters are provided by <see cref="MotorVoltageAndVoltageEffectsHelper" />.
        /// </summary>
        /// <param name="motorSeriesId"> Motor series id of the selected motor with defined selected voltage tuple, if assigned</param>
        /// <param name="motorTerminalVoltage">Motor terminal voltage in [V]. For <paramref name="motorSeriesId"/> &gt;= 0 asserted that  motorTerminalVoltage &gt;= category MinVoltage</param>
        /// <param name="motorTerminalVoltageWithStf">Motor terminal voltage in [V] with supply fluctuation</param>
        /// <param name="dcLinkVoltage">Dc link voltage in [V]</param>
        /// <param name="assumedFcSeriesInfo">Assumed converter series as part of the assumed voltage tuple</param>
        public MotorVoltageData(int motorSeriesId, double motorTerminalVoltage, double? motorTerminalVoltageWithStf, double dcLinkVoltage,
            ConverterSeriesInfo assumedFcSeriesInfo)
        {
            MotorTerminalVoltage = motorTerminalVoltage;
            terminalVoltageWithStf = motorTerminalVoltageWithStf;
            MotorSeriesId = motorSeriesId;
            DcLinkVoltage = dcLinkVoltage;
            AssumedOrSelectedFreqConvSeriesInfo = assumedFcSeriesInfo;
        }

        /// <summary>
        /// Creates a clone out of <paramref name="motorVoltageData"/>
        /// </summary>
        /// <param name="motorVoltageData">voltage data </param>
        public MotorVoltageData(MotorVoltageData motorVoltageData)
        {
            // Copying needs a source; a null input throws here instead of failing on the first
            // property read.
            if(motorVoltageData is null)
            {
                throw new ArgumentNullException(nameof(motorVoltageData));
            }

            MotorSeriesId = motorVoltageData.MotorSeriesId;
            MotorTerminalVoltage = motorVoltageData.MotorTerminalVoltage;
            // The fluctuation voltage is read through the public property, which returns the
            // private field unchanged, so null stays null in the copy.
            terminalVoltageWithStf = motorVoltageData.MotorTerminalVoltageWithStf;
            DcLinkVoltage = motorVoltageData.DcLinkVoltage;
            AssumedOrSelectedFreqConvSeriesInfo = motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo;
        }

        /// <inherit />
        public double VoltageForOperationalDataAndCurves => MotorTerminalVoltage;

        /// <inherit />
        public bool HasSupplyFluctuations => MotorTerminalVoltageWithStf != null;

        /// <inherit />
        public double VoltageForCurveWithFluctuations => MotorTerminalVoltageWithStf.GetValueOrDefault();

        /// <inherit />
        public bool VoltageDataIsForDriveSystem => false;

        /// <inherit />
        public double DriveSystemVoltage => throw new InvalidOperationException("DriveSystemVoltage: access denied for non drive system");

        /// <inherit />
        public double? DriveSystemVoltageWithStf { get; }

        /// <inherit />
        public double MotorTerminalVoltage { get; }

        /// <inherit />
        public double? MotorTerminalVoltageWithStf => terminalVoltageWithStf;

        /// <inherit />
        public double DcLinkVoltage { get; }

        /// <inherit />
        public int MotorSeriesId { get; }

        /// <inherit />
        public ConverterSeriesInfo AssumedOrSelectedFreqConvSeriesInfo { get; }

        /// <inherit />
        public MotorVoltageData Clone()
        {
            // Delegates to the copy constructor so the clone and that constructor always copy the
            // same set of fields.
            return new MotorVoltageData(this);
        }

        /// <inherit />
        public override bool Equals(object obj)
        {
            // Null is rejected before the reference check; ReferenceEquals with null would be
            // false anyway, so the result is the same either way.
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is MotorVoltageData otherMotorVoltageData))
            {
                return false;
            }

            // The series id is an int and is compared exactly, unlike the voltages, which are
            // compared within the Significance tolerance.
            if (MotorSeriesId != otherMotorVoltageData.MotorSeriesId)
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(MotorTerminalVoltage, otherMotorVoltageData.MotorTerminalVoltage))
            {
                return false;
            }

            // The nullable overload is used here because the fluctuation voltage may be absent on
            // either side.
            if (!Significance.Compare.Double.IsEqual(MotorTerminalVoltageWithStf, otherMotorVoltageData.MotorTerminalVoltageWithStf))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(DcLinkVoltage, otherMotorVoltageData.DcLinkVoltage))
            {
                return false;
            }

            // The converter series info is compared with its own Equals; null on both sides counts
            // as equal.
            if (!EqualityComparer<ConverterSeriesInfo>.Default.Equals(AssumedOrSelectedFreqConvSeriesInfo, otherMotorVoltageData.AssumedOrSelectedFreqConvSeriesInfo))
            {
                return false;
            }

            return true;
        }

        /// <inherit />
        public override int GetHashCode()
        {
            // Exact doubles are hashed while Equals uses a tolerance, so instances equal within
            // tolerance may hash differently.
            return HashCode.Combine(MotorSeriesId, MotorTerminalVoltage, MotorTerminalVoltageWithStf, DcLinkVoltage, AssumedOrSelectedFreqConvSeriesInfo);
        }

        /// <inherit />
        public void Trace(int level)
        {
            // The prefix built here is one tab per level, e.g. level 2 gives two tabs; it is built
            // but not written anywhere in this method.
            string prefix = "";
            for (int i = 0; i < level; i++)
            {
                prefix += "\t";
            }
        }
    }
}
