/*
 * Gives a control unit the highest output frequency the motor needs at the terminal voltage of one
 * converter series. The series id is fixed at construction. The converter provider supplies the
 * voltage for that series, and the motor data turns that voltage into a frequency. Clone clones
 * both collaborators and keeps the series id. Equality and hashing cover all three fields.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.CE.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    public class MotorDataProviderForCu : EqualityComparerBase<MotorDataProviderForCu>, IMotorDataForControlUnit
    {
        private readonly IMotorData4Converter _motorData;
        private readonly IConverterDataProvider _converterData;
        /// <summary>
        /// A null id is passed unchanged to both the voltage lookup and the frequency calculation.
        /// </summary>
        private readonly int? _converterSeriesId;

        public MotorDataProviderForCu(IMotorData4Converter motorData, IConverterDataProvider converterData, int? converterSeriesId)
        {
            _motorData = motorData;
            _converterData = converterData;
            _converterSeriesId = converterSeriesId;
        }

        public IMotorDataForControlUnit Clone()
        {
            // Both collaborators must be non-null, since each is cloned without a null check.
            return new MotorDataProviderForCu(_motorData.Clone(), _converterData.Clone(), _converterSeriesId);
        }
        public override bool Equals(object obj)
        {
            if (obj is not MotorDataProviderForCu other)
            {
                return false;
            }
            // The type test runs first, so a null argument returns false before the reference
            // check.
            if (ReferenceEquals(this, other)) return true;

            if (!EqualityComparer<IMotorData4Converter>.Default.Equals(_motorData, other._motorData))
            {
                return false;
            }
            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(_converterData, other._converterData))
            {
                return false;
            }
            if (!_converterSeriesId.Equals(other._converterSeriesId))
            {
                return false;
            }
            return true;
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(_motorData, _converterData, _converterSeriesId);
        }
        /// <summary>
        /// Returns null when the series has no terminal voltage or the motor data gives no
        /// frequency. Otherwise it returns that frequency as an int.
        /// </summary>
        public int? GetMaxMotorOutputFrequency()
        {
            var converterTerminalVoltage = _converterData.GetVoltagesForConverterSeriesId(_converterSeriesId)?.TerminalVoltage;
            if (converterTerminalVoltage is null)
                return null;

            var freq = _motorData.GetMaximumRequiredOutputFrequency(converterTerminalVoltage.Value,  _converterSeriesId);
            if (freq is null)
                return null;

            // If the frequency is a double, Convert.ToInt32 rounds to the nearest integer and
            // sends halves to the even neighbour, so 50.5 becomes 50 and 51.5 becomes 52.
            return Convert.ToInt32(freq);
        }

    }
}
