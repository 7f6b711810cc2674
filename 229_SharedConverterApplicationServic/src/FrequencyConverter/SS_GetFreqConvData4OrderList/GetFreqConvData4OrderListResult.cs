/*
 * Result of the order-list lookup. It carries either catalogue data (series, description,
 * construction type, rated power, frame size) or only two status flags that say whether the
 * product was found and whether the request was valid. Each shape has its own constructor, and
 * Clone rebuilds a result through the constructor that matches its flags. Equality compares every
 * field, including both flags.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList
{
    public class GetFreqConvData4OrderListResult : EqualityComparerBase<GetFreqConvData4OrderListResult>, ICloneable<GetFreqConvData4OrderListResult>
    {
        public string Series { get; }
        public string SeriesDescription { get; }
        public TypeOfConstruction TypeOfConstruction { get; }
        public SZDouble? RatedPower { get; }
        public string FrameSize { get; }
        public bool IsAvailableInDb { get; }
        public bool IsResultValid { get; }

        /// <summary>
        /// Data constructor. Setting both flags to true marks a product that was found for a valid
        /// request.
        /// </summary>
        public GetFreqConvData4OrderListResult(string series, string seriesDescription, TypeOfConstruction typeOfConstruction, SZDouble? ratedPower, string frameSize)
        {
            Series = series;
            SeriesDescription = seriesDescription;
            TypeOfConstruction = typeOfConstruction;
            RatedPower = ratedPower;
            FrameSize = frameSize;
            IsAvailableInDb = true;
            IsResultValid = true;
        }

        /// <summary>
        /// Status-only constructor. All data fields are null, and TypeOfConstruction is not
        /// assigned, so it keeps the enum's default value. For example, (false, false) means
        /// invalid input and (false, true) means a valid request for a product not found in the
        /// database.
        /// </summary>
        public GetFreqConvData4OrderListResult(bool isAvailableInDb, bool isResultValid)
        {
            Series = null;
            SeriesDescription = null;
            RatedPower = null;
            FrameSize = null;
            IsAvailableInDb = isAvailableInDb;
            IsResultValid = isResultValid;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetFreqConvData4OrderListResult input))
            {
                return false;
            }

            // Strings are compared with !=, which is value equality, and null equals only null.
            if (Series != input.Series)
            {
                return false;
            }

            if (SeriesDescription != input.SeriesDescription)
            {
                return false;
            }

            if (TypeOfConstruction != input.TypeOfConstruction)
            {
                return false;
            }

            if (!Double.IsEqual(RatedPower, input.RatedPower))
            {
                return false;
            }

            if (FrameSize != input.FrameSize)
            {
                return false;
            }

            if (IsAvailableInDb != input.IsAvailableInDb)
            {
                return false;
            }

            return IsResultValid == input.IsResultValid;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Series, SeriesDescription, TypeOfConstruction, RatedPower, FrameSize, IsAvailableInDb, IsResultValid);
        }
        
        /// <summary>
        /// The constructor is chosen from the flags. Only a result with both flags true is copied
        /// with its data. Any other result goes through the status constructor, so a clone of one
        /// whose data fields were filled would lose them.
        /// </summary>
        public GetFreqConvData4OrderListResult Clone()
        {
            if (IsResultValid && IsAvailableInDb)
            {
                return new GetFreqConvData4OrderListResult(Series, SeriesDescription, TypeOfConstruction, RatedPower, FrameSize);
            }

            return new GetFreqConvData4OrderListResult(IsAvailableInDb, IsResultValid);
        }
    }
}
