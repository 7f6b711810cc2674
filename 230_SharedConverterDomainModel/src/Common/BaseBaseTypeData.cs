/*
 * Holds the immutable data shared by every converter base type, from series and order number
 * through rated power, dimensioning state and fieldbus list. The protected constructor only stores
 * its arguments, so subclasses such as ConverterBaseTypeData pass the common values up and keep
 * their own fields. Equals and GetHashCode cover all twelve properties, and derived types extend
 * them by calling the base versions first. Clone is left abstract, so each concrete type decides
 * how it copies itself.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.Common
{
    public abstract class BaseBaseTypeData : EqualityComparerBase<BaseBaseTypeData>, ICloneable<BaseBaseTypeData>
    {
        #region Properties

        public string Series { get; }
        public int SeriesId { get; }
        public string SeriesDescription { get; }
        public string OrderNumber { get; }
        public string FrameSize { get; }
        public CoolingMethod CoolingMethod { get; }
        public SZDouble RatedPower { get; }
        public bool ProductAvailableInDatabase { get; }
        public DimensioningStatusBase DimensioningStatus { get; }
        public DimensioningResults DimensioningResults { get; }
        public bool IsLowVoltageSupplySystem { get; }
        public IReadOnlyList<TechnologyFieldbus> FieldBus { get; }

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
        /// <param name="ratedPower">Rated power of the converter.</param>
        protected BaseBaseTypeData(
            string series,
            int seriesId,
            string seriesDescription,
            string orderNumber,
            string frameSize,
            CoolingMethod coolingMethod,
            SZDouble ratedPower,
            bool productAvailableInDatabase,
            DimensioningStatusBase dimensioningStatus,
            DimensioningResults dimensioningResults,
            bool isLowVoltageSupplySystem,
            IReadOnlyList<TechnologyFieldbus> fieldBus)
        {
            // Values are stored as given with no null or range checks, and FieldBus keeps the
            // caller's list reference rather than a copy.
            Series = series;
            SeriesId = seriesId;
            SeriesDescription = seriesDescription;
            OrderNumber = orderNumber;
            CoolingMethod = coolingMethod;
            RatedPower = ratedPower;
            ProductAvailableInDatabase = productAvailableInDatabase;
            FrameSize = frameSize;
            DimensioningStatus = dimensioningStatus;
            DimensioningResults = dimensioningResults;
            IsLowVoltageSupplySystem = isLowVoltageSupplySystem;
            FieldBus = fieldBus;
        }

        #endregion Constructor

        #region Overrides

        // ReSharper disable once BaseObjectGetHashCodeCallInGetHashCode
        public override int GetHashCode()
        {
            // HashCode.Combine takes at most eight values, so the twelve properties are fed one by
            // one into a HashCode instance instead.
            HashCode hash = new HashCode();
            hash.Add(Series);
            hash.Add(SeriesId);
            hash.Add(SeriesDescription);
            hash.Add(OrderNumber);
            hash.Add(CoolingMethod);
            hash.Add(RatedPower);
            hash.Add(ProductAvailableInDatabase);
            hash.Add(FrameSize);
            hash.Add(DimensioningStatus);
            hash.Add(DimensioningResults);
            hash.Add(IsLowVoltageSupplySystem);
            // FieldBus is first reduced with GetEnumerableHashCode so its content feeds the hash;
            // adding the list object itself would use the list's own GetHashCode, while Equals
            // compares the lists through SequenceEqualSafe.
            hash.Add(FieldBus.GetEnumerableHashCode());
            return hash.ToHashCode();
        }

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

            // Any BaseBaseTypeData subclass passes this test, so at this level two different
            // subtypes with equal shared fields compare equal; subclasses add their own checks on
            // top, as ConverterBaseTypeData does.
            if (obj is not BaseBaseTypeData otherBaseBaseTypeData)
            {
                return false;
            }

            // Strings use string.Equals, so two null strings count as equal; RatedPower goes
            // through Double.IsEqual rather than ==, and the two dimensioning objects through
            // ObjectsEqual. The && chain stops at the first mismatch.
            return string.Equals(Series, otherBaseBaseTypeData.Series) &&
                SeriesId == otherBaseBaseTypeData.SeriesId &&
                string.Equals(SeriesDescription, otherBaseBaseTypeData.SeriesDescription) &&
                string.Equals(OrderNumber, otherBaseBaseTypeData.OrderNumber) &&
                string.Equals(FrameSize, otherBaseBaseTypeData.FrameSize) &&
                CoolingMethod == otherBaseBaseTypeData.CoolingMethod &&
                Double.IsEqual(RatedPower, otherBaseBaseTypeData.RatedPower) &&
                ProductAvailableInDatabase == otherBaseBaseTypeData.ProductAvailableInDatabase &&
                DimensioningStatus.ObjectsEqual(otherBaseBaseTypeData.DimensioningStatus) &&
                DimensioningResults.ObjectsEqual(otherBaseBaseTypeData.DimensioningResults) &&
                IsLowVoltageSupplySystem == otherBaseBaseTypeData.IsLowVoltageSupplySystem &&
                FieldBus.SequenceEqualSafe(otherBaseBaseTypeData.FieldBus);
        }

        #endregion Overrides

        #region Functions

        /// <summary>
        /// Every concrete converter type must return its own copy typed as BaseBaseTypeData, which
        /// is what ICloneable&lt;BaseBaseTypeData&gt; requires.
        /// </summary>
        public abstract BaseBaseTypeData Clone();

        #endregion Functions
    }
}
