/*
 * Immutable answer for the adapter-geared motor order list: gearbox type and short type, ratio,
 * adapter type, a gearbox short description and a series description, plus two flags. The full
 * constructor is used when gearbox and adapter data were found. The flags-only constructor builds
 * the empty outcomes, with empty strings and a ratio of 0.0. Clone passes every member to the full
 * constructor. Equals compares all eight members and GetHashCode combines the same eight.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;

namespace Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList
{
    public class GetAdapterGearedMotorDataForOrderListResult : EqualityComparerBase<GetAdapterGearedMotorDataForOrderListResult>, ICloneable<GetAdapterGearedMotorDataForOrderListResult>
    {
        /// <summary>
        /// The full constructor is used for the found case. The service job passes true for both
        /// flags here.
        /// </summary>
        public GetAdapterGearedMotorDataForOrderListResult(String gearboxType, String gearboxTypeShort, Double gearboxRatio, String adapterType, String gearboxShortDescription, String gearboxSeriesDescription, Boolean isAvailableInDb, Boolean isResultValid)
        {
            this.GearboxShortDescription = gearboxShortDescription;
            this.GearboxType = gearboxType;
            this.GearboxTypeShort = gearboxTypeShort;
            this.GearboxRatio = gearboxRatio;
            this.AdapterType = adapterType;
            GearboxSeriesDescription = gearboxSeriesDescription;
            IsAvailableInDb = isAvailableInDb;
            IsResultValid = isResultValid;
        }

        /// <summary>
        /// GearboxShortDescription is not assigned here and stays null, while the other strings
        /// become empty. Equals still handles this through string.Equals.
        /// </summary>
        public GetAdapterGearedMotorDataForOrderListResult(Boolean isAvailableInDb, Boolean isResultValid)
        {
            GearboxType = string.Empty;
            GearboxTypeShort = string.Empty;
            GearboxRatio = 0.0;
            AdapterType = string.Empty;
            IsAvailableInDb = isAvailableInDb;
            IsResultValid = isResultValid;
            GearboxSeriesDescription = string.Empty;
        }

        public String GearboxType { get; }

        public String GearboxTypeShort { get; }

        public Double GearboxRatio { get; }

        public String AdapterType { get; }

        /// <summary>
        /// The job sets this to false in both failure results and to true only when gearbox and
        /// adapter data were both found.
        /// </summary>
        public Boolean IsAvailableInDb { get;  }

        /// <summary>
        /// The job passes false only when the input check fails. A request that was valid but found
        /// no data still gives true here, with IsAvailableInDb false.
        /// </summary>
        public Boolean IsResultValid { get;  }
        public string GearboxShortDescription { get; }
        public string GearboxSeriesDescription { get; }

        public GetAdapterGearedMotorDataForOrderListResult Clone()
        {
            // Every member is a string, a double or a bool, so passing them through gives an
            // equal, independent instance.
            return new GetAdapterGearedMotorDataForOrderListResult(GearboxType, GearboxTypeShort, GearboxRatio, AdapterType, GearboxShortDescription, GearboxSeriesDescription,
            IsAvailableInDb, IsResultValid);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetAdapterGearedMotorDataForOrderListResult other)
            {
                return false;
            }

            // string.Equals here is an ordinal, case-sensitive comparison that treats two nulls as
            // equal.
            if (!string.Equals(this.GearboxType, other.GearboxType))
            {
                return false;
            }

            if (!string.Equals(this.GearboxTypeShort, other.GearboxTypeShort))
            {
                return false;
            }

            // The ratio goes through the significance-based double comparison instead of exact
            // equality.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.GearboxRatio, other.GearboxRatio))
            {
                return false;
            }

            if (!string.Equals(this.AdapterType, other.AdapterType))
            {
                return false;
            }

            if (!string.Equals(this.GearboxShortDescription, other.GearboxShortDescription))
            {
                return false;
            }

            if (!string.Equals(this.GearboxSeriesDescription, other.GearboxSeriesDescription))
            {
                return false;
            }

            if (this.IsAvailableInDb != other.IsAvailableInDb)
            {
                return false;
            }

            if (this.IsResultValid != other.IsResultValid)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes the same eight members that Equals compares.
            return HashCode.Combine(this.GearboxType, this.GearboxTypeShort, this.GearboxRatio, this.AdapterType, this.GearboxShortDescription, this.GearboxSeriesDescription, this.IsAvailableInDb, this.IsResultValid);
        }
    }
}
