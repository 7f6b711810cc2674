/*
 * Computes the maximum motor and regenerative currents a drive system's converter can deliver. The
 * converter's product record is looked up by order number through the adapter and cached. Its max
 * current and max regenerative current are then scaled by one derating factor. That factor
 * multiplies three curve factors, for ambient temperature with altitude, line voltage and pulse
 * frequency. Each factor is 1 when its curve is absent and 0 when the curve lookup fails. Equality
 * and hashing use the four settings. Clone deep-copies AmbientConditions and does not carry the
 * cache over.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.Enums;
using System;
using System.Linq;
using System.Threading;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    public class ConverterDimensioningCalculatorForDriveSystem : EqualityComparerBase<ConverterDimensioningCalculatorForDriveSystem>,
        IConverterDimensioningCalculator, ICloneable<IConverterDimensioningCalculator>
    {
        #region Public Properties

        /// <summary>
        /// Used only for the product lookup and left out of Equals and GetHashCode.
        /// </summary>
        private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }

        public double PermanentlyDivergentSupplyVoltage { get; }
        public AmbientConditions AmbientConditions { get; }
        public PulseFrequency PulseFrequency { get; }
        public string InverterOrderNumber { get; }

        #endregion

        #region Private Members

        // Caches
        private FreqConvProductData _fcProductData;

        #endregion

        #region Constructor, Init

        public ConverterDimensioningCalculatorForDriveSystem(
            IDBAdapterForFreqConv dbAdapterForConverter,
            double permanentlyDivergentSupplyVoltage,
            AmbientConditions ambientConditions,
            PulseFrequency pulseFrequency,
            string inverterOrderNumber
            )
        {

            DbAdapterForFreqConv = dbAdapterForConverter;
            PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
            AmbientConditions = ambientConditions;
            PulseFrequency = pulseFrequency;
            InverterOrderNumber = inverterOrderNumber;
            _fcProductData = null;
        }

        #endregion

        #region IConverterDimensioningCalculator implementation
        /// <summary>
        /// Always returns three nulls and does not consult the product data.
        /// </summary>
        public (double? motorCurrent, double? maxMotorCurrent, double? maxMotorRegenerativeCurrent) GetCurrents(
            CancellationToken cancelToken)
        {
            return (null, null, null);
        }

        /// <summary>
        /// Passes ControlCabinet explicitly, so only the order number and the lookup decide whether
        /// currents are returned. For example, MaxCurrent 100 with a derating factor of 0.9 gives
        /// 90. If MaxRegenerativeCurrent is null, the regenerative peak is also 90.
        /// </summary>
        public (double? maxMotorCurrent, double? maxMotorRegenerativeCurrent) GetMaximumCurrents(CancellationToken cancelToken)
        {
            var converterProductData = GetConverterProductData(InverterMounting.ControlCabinet);

            if (converterProductData == null)
            {
                return (null, null);
            }

            var deratingFactor = GetDeratingFactor(converterProductData.DeratingCurveData);

            // PeakCurrent departs from Converter.MaxCurrent
            var maximumPeakCurrent = converterProductData.ElectricalData.MaxCurrent.Value * deratingFactor;

            // Falls back to MaxCurrent when no separate regenerative limit exists, so both results
            // then share one base value.
            var peakCurrentAvailableRegenerative =
                converterProductData.ElectricalData.MaxRegenerativeCurrent ?? converterProductData.ElectricalData.MaxCurrent;

            // maxRegenerativeCurrent departs from Converter.MaxRegenerativeCurrent resp. from Converter.MaxCurrent if MaxRegenerativeCurrent = null
            var maximumRegenerativePeakCurrent = peakCurrentAvailableRegenerative.Value * deratingFactor;

            // A zero derating factor yields (0, 0) rather than nulls, so callers can tell a failed
            // curve lookup from a missing converter.
            return (maximumPeakCurrent, maximumRegenerativePeakCurrent);
        }

        /// <summary>
        /// AmbientConditions is cloned while the adapter reference is shared, so later changes to
        /// the clone's conditions cannot affect this instance.
        /// </summary>
        public IConverterDimensioningCalculator Clone()
        {
            return new ConverterDimensioningCalculatorForDriveSystem(
                DbAdapterForFreqConv,
                PermanentlyDivergentSupplyVoltage,
                AmbientConditions.Clone(),
                PulseFrequency,
                InverterOrderNumber
                );
        }

        /// <summary>
        /// Compares the four settings, delegating AmbientConditions to its own Equals. The adapter
        /// and the cache are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj is not ConverterDimensioningCalculatorForDriveSystem other)
            {
                return false;
            }

            if (!PermanentlyDivergentSupplyVoltage.IsEqual(other.PermanentlyDivergentSupplyVoltage))
            {
                return false;
            }

            if (!AmbientConditions.Equals(other.AmbientConditions))
            {
                return false;
            }

            if (PulseFrequency != other.PulseFrequency)
            {
                return false;
            }

            if (!string.Equals(InverterOrderNumber, other.InverterOrderNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the same four settings used by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var tmp = new HashCode();
            tmp.Add(PermanentlyDivergentSupplyVoltage);
            tmp.Add(AmbientConditions);
            tmp.Add(PulseFrequency);
            tmp.Add(InverterOrderNumber);
            return tmp.ToHashCode();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns null for any mounting other than ControlCabinet or when no order number is set.
        /// A null adapter result is not cached, so the lookup is retried on each call.
        /// </summary>
        private FreqConvProductData GetConverterProductData(InverterMounting inverterMountingToUse)
        {
            if (inverterMountingToUse != InverterMounting.ControlCabinet)
            {
                return null;
            }

            if (string.IsNullOrEmpty(InverterOrderNumber))
            {
                return null;
            }

            if (_fcProductData == null)
            {
                _fcProductData = DbAdapterForFreqConv.GetConverter(InverterOrderNumber);
            }

            return _fcProductData;
        }

        /// <summary>
        /// Returns 1 when the converter has no derating curve data at all.
        /// </summary>
        private double GetDeratingFactor(DeratingCurveData deratingCurveData)
        {
            if (deratingCurveData == null)
            {
                return 1;
            }

            // Starts at 1 and is replaced only when an ambient curve exists. The second value of
            // the returned tuple is discarded.
            var deratingFactorCurrentAmbientTemperature = 1.0;

            if (deratingCurveData.AmbientConditionFactorCurrent != null)
            {
                (deratingFactorCurrentAmbientTemperature, _) = Curve3D.GetDeratingFactorOrZero(
                    deratingCurveData.AmbientConditionFactorCurrent,
                    AmbientConditions.AmbientTemperature,
                    AmbientConditions.InstallationAltitude);
            }

            var deratingFactorSupplyVoltage = 1.0;
            // The supply voltage is used as the x value for both arguments of TryGetYFromX. A
            // failed lookup sets the factor to 0, which zeroes the whole product.
            if (deratingCurveData.LineVoltageFactorCurrent != null &&
                !(new Curve2D(deratingCurveData.LineVoltageFactorCurrent, 1.0, 1.0)).TryGetYFromX(PermanentlyDivergentSupplyVoltage,
                    PermanentlyDivergentSupplyVoltage, out deratingFactorSupplyVoltage))
            {
                deratingFactorSupplyVoltage = 0;
            }

            var deratingFactorPulseFrequency = 1.0;
            if (deratingCurveData.PulseFrequencyFactorMaxCurrent != null)
            {
                var deratingCurvePulseFrequencyMaximumCurrent = new Curve2D(
                    deratingCurveData.PulseFrequencyFactorMaxCurrent, 1.0, 1.0);
                // A pulse frequency that does not convert to a number is looked up at 0.
                var pulseFrequency = PulseFrequency.GetPulseFrequencyFromEnum() ?? 0;
                if (!deratingCurvePulseFrequencyMaximumCurrent.TryGetYFromX(pulseFrequency, pulseFrequency, out deratingFactorPulseFrequency))
                {
                    deratingFactorPulseFrequency = 0;
                }
            }

            // For example, 0.95 × 1.0 × 0.8 gives 0.76, and any single zero factor makes the
            // result 0.
            return deratingFactorCurrentAmbientTemperature * deratingFactorSupplyVoltage * deratingFactorPulseFrequency;
        }

        #endregion
    }
}
