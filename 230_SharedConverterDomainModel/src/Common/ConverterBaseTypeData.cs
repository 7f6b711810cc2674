/*
 * Extends the shared base-type data with the values the converter dimensioning needs: rated and
 * max current, derating factors and a current check for the motor. It narrows the inherited
 * dimensioning status to DimensioningStatus, and its Equals and GetHashCode first apply the base
 * versions and then add the four extra values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.Common
{
    public abstract class ConverterBaseTypeData : BaseBaseTypeData
    {
        #region Properties

        public SZDouble RatedCurrent { get; }
        public SZDouble MaxCurrent { get; }
        public DeratingFactors DeratingFactors { get; }
        public ICurrentCheckForMotor CurrentCheckForMotor { get; }

        /// <summary>
        /// The base class stores the status as DimensioningStatusBase, and this property hides it
        /// with the narrower type. Since the only constructor takes a DimensioningStatus, the cast
        /// yields that object or null. A caller holding a BaseBaseTypeData reference sees the
        /// base-typed property, but both read the same object.
        /// </summary>
        public new DimensioningStatus DimensioningStatus => base.DimensioningStatus as DimensioningStatus;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Base class for all converter types
        /// </summary>
        /// <param name="series"></param>
        /// <param name="seriesId">ID of the converter series. This ID is a Reference in the Converter table.</param>
        /// <param name="orderNumber"></param>
        /// <param name="frameSize"></param>
        /// <param name="coolingMethod">Method of cooling used by the converter.</param>
        /// <param name="ratedCurrent">Rated current of the converter.</param>
        /// <param name="ratedPower">Rated power of the converter.</param>
        /// <param name="maxCurrent">Max. current allowed</param>
        protected ConverterBaseTypeData(
            string series,
            int seriesId,
            string seriesDescription,
            string orderNumber,
            string frameSize,
            CoolingMethod coolingMethod,
            SZDouble ratedCurrent,
            SZDouble ratedPower,
            SZDouble maxCurrent,
            ICurrentCheckForMotor currentCheckForMotor,
            bool productAvailableInDatabase,
            DimensioningStatus dimensioningStatus,
            DimensioningResults dimensioningResults,
            DeratingFactors deratingFactors,
            bool isLowVoltageSupplySystem,
            IReadOnlyList<TechnologyFieldbus> fieldBus)
            : base(series, seriesId, seriesDescription, orderNumber, frameSize, coolingMethod, ratedPower, productAvailableInDatabase, dimensioningStatus, dimensioningResults, isLowVoltageSupplySystem, fieldBus)
        {
            // Only the four own values are set here; everything else goes to the base constructor,
            // which stores it unchecked.
            RatedCurrent = ratedCurrent;
            MaxCurrent = maxCurrent;
            CurrentCheckForMotor = currentCheckForMotor;
            DeratingFactors = deratingFactors;
        }

        #endregion Constructor

        #region Overrides

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not ConverterBaseTypeData otherConverterBaseTypeData)
            {
                return false;
            }

            // base.Equals repeats the null, reference and type checks and compares all shared
            // fields; only then are the motor current check, both currents through Double.IsEqual
            // and the derating factors compared.
            return base.Equals(otherConverterBaseTypeData) &&
                this.CurrentCheckForMotor.ObjectsEqual(otherConverterBaseTypeData.CurrentCheckForMotor) &&
                Double.IsEqual(MaxCurrent, otherConverterBaseTypeData.MaxCurrent) &&
                Double.IsEqual(RatedCurrent, otherConverterBaseTypeData.RatedCurrent) &&
                DeratingFactors.ObjectsEqual(otherConverterBaseTypeData.DeratingFactors);
        }

        public override int GetHashCode()
        {
            // The twelve base values are folded into one int first, because HashCode.Combine
            // accepts at most eight arguments; that int plus the four own properties makes five.
            var baseHash = base.GetHashCode();

            return HashCode.Combine(baseHash, RatedCurrent, MaxCurrent, CurrentCheckForMotor, DeratingFactors);
        }

        #endregion Overrides
    }
}
