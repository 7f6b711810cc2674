/*
 * Supplies axis-level motor data for a motor with no catalog entry, built once the motor is fully
 * configured. It stores the selection flag, product data, series id and rated power. The
 * series-combination query gives back the stored series id and rated power. The order-number query
 * turns the product data's order number into an order number and short-options pair. The Siemens
 * flag decides whether that order number is split and stripped of hyphens or passed on unchanged.
 * Cloning deep-copies the product data through its own Clone. Equality compares all four stored
 * values.
 */
using HydraForSizerApi;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;
using Siemens.Sizer.Significance;
using System;
using System.Threading;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    /// <summary>
    /// Stellt m Rahmen der Spannungslagenberechnung für Achen Daten zur Verfügung.
    /// </summary>
    /// <remarks>
    /// Diese Klasse wird für die Überprüfung auf Nullzustand verwendet und kann erst angelegt bzw. gefüllt werden, wenn der Motor
    /// vollständig ausgelegt ist und konfiguriert ist.
    /// </remarks>
    public class AlienMotorDataProviderForAxis(
        bool motorSelected,
        AlienMotorProductData motorProductData,
        int seriesId,
        SZDouble? ratedPower) : EqualityComparerBase<AlienMotorDataProviderForAxis>, IMotorDataProviderForAxis, ICloneable<IMotorDataProviderForAxis>
    {
        /// <see cref="IMotorDataProviderForAxis.MotorSelected"/>
        public bool MotorSelected { get; } = motorSelected;

        /// <see cref="IMotorDataProviderForAxis.MotorProductData"/>
        public AlienMotorProductData? MotorProductData { get; } = motorProductData;

        /// <summary>
        /// SeriesId and RatedPower are private; they leave the object only through
        /// GetMotorDataForSeriesCombination and take part in equality and hashing.
        /// </summary>
        private int SeriesId { get; } = seriesId;

        private SZDouble? RatedPower { get; } = ratedPower;


        /// <see cref="ICloneable{TObject}.Clone()"/>
        public new IMotorDataProviderForAxis Clone()
            => new AlienMotorDataProviderForAxis(MotorSelected, MotorProductData!.Clone(), SeriesId, RatedPower);

        /// <summary>
        /// The shaft height is always null and the cancellation token is never used, because every
        /// value comes from the constructor.
        /// </summary>
        public (int? seriesId, SZDouble? ratedPower, SZDouble? shaftHeight) GetMotorDataForSeriesCombination
            (CancellationToken cancelToken) => new(SeriesId, RatedPower, default(SZDouble?));

        public IOrderNumberWithShortOptions GetMotorOrderNumberWithShortOptions()
        {
            // When no motor is selected, both parts come back empty and MotorProductData is never
            // read, so it is only dereferenced after this check.
            if (!MotorSelected)
            {
                return new OrderNumberWithShortOptions(string.Empty, string.Empty);
            }

            // The comparison with true sends both a null and a false IsSiemens to the else branch,
            // where the order number is taken as an opaque string.
            if (MotorProductData!.OrderData.IsSiemens == true)
            {
                // The third element of the split result is discarded. Only the order number and
                // the short options are used.
                var (orderNumber, shortOptions, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(MotorProductData.OrderData.OrderNumber);
                // Hyphens are removed only from the order-number part; the short options stay as
                // the split returned them.
                return new OrderNumberWithShortOptions(ArticleWithQuantity.RemoveHyphens(orderNumber), shortOptions);
            }
            else
            {
                return new OrderNumberWithShortOptions(MotorProductData.OrderData.OrderNumber, string.Empty);
            }
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is null)
                return false;

            if (obj is not AlienMotorDataProviderForAxis other)
                return false;

            if (MotorSelected != other.MotorSelected)
                return false;

            // Product data is compared through its own Equals, so this class does not decide what
            // makes two product data sets equal.
            if (!MotorProductData!.Equals(other.MotorProductData))
                return false;

            if (SeriesId != other.SeriesId)
                return false;

            // Rated power, which may be null, is compared with Compare.Double.IsEqual rather than
            // the == operator.
            if (!Compare.Double.IsEqual(RatedPower, other.RatedPower))
                return false;

            return true;
        }

        public override int GetHashCode() => HashCode.Combine(MotorSelected, MotorProductData, SeriesId, RatedPower);
    }
}
