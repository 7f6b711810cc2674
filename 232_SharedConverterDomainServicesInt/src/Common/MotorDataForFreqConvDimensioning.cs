/*
 * Holds the motor data that frequency converter dimensioning needs as read-only values, except
 * OrderNumber, which an object initializer may still set. Equality checks all ten properties.
 * Strings, flags and the series id are compared exactly, and the SZDouble values go through the
 * IsEqual comparison. The hash combines the same ten properties.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class MotorDataForFreqConvDimensioning
    {
        /// <summary>
        /// The init accessor lets an object initializer replace the order number after the
        /// constructor has set it, for example new MotorDataForFreqConvDimensioning("A", true,
        /// true) { OrderNumber = "B" }.
        /// </summary>
        public string OrderNumber { get; init; }

        public bool? IsSiemens { get; }

        public bool MotorAvailableInDatabase { get; }

        public bool OperationalDataAvailable { get; }

        public bool MotorConnected { get; }

        public int? SeriesId { get; }

        public SZDouble? RatedPower { get; }

        public SZDouble? ShaftHeight { get; }

        public SZDouble? MotorInertia { get; }

        public SZDouble? MinimumPermissiblePulseFrequency { get; }

        /// <summary>
        /// Only the order number, the isSiemens flag and the database flag are required; the other
        /// flags default to false and the numeric values to null.
        /// </summary>
        public MotorDataForFreqConvDimensioning(string orderNumber, bool? isSiemens, bool motorAvailableInDatabase,
            bool operationalDataAvailable = false, bool motorConnected = false, int? seriesId = null, SZDouble? ratedPower = null, SZDouble? shaftHeight = null, SZDouble? motorInertia = null,
            SZDouble? minimumPermissiblePulseFrequency = null)
        {
            OrderNumber = orderNumber;
            MotorAvailableInDatabase = motorAvailableInDatabase;
            OperationalDataAvailable = operationalDataAvailable;
            MotorConnected = motorConnected;
            IsSiemens = isSiemens;
            SeriesId = seriesId;
            RatedPower = ratedPower;
            ShaftHeight = shaftHeight;
            MotorInertia = motorInertia;
            MinimumPermissiblePulseFrequency = minimumPermissiblePulseFrequency;
        }

        public override bool Equals(object obj)
        {
            // Null and any object of another type compare unequal; the pattern also gives the
            // typed reference m used below.
            if (obj is not MotorDataForFreqConvDimensioning m)
                return false;

            if (ReferenceEquals(this, m))
                return true;

            // String.Equals is ordinal and treats two null order numbers as equal.
            if (!String.Equals(this.OrderNumber, m.OrderNumber))
                return false;

            // Lifted nullable comparison: null equals only null, so a null IsSiemens never matches
            // one that is true or false.
            if (this.IsSiemens != m.IsSiemens)
                return false;

            if (this.MotorAvailableInDatabase != m.MotorAvailableInDatabase)
                return false;

            if (this.OperationalDataAvailable != m.OperationalDataAvailable)
                return false;

            if (this.MotorConnected != m.MotorConnected)
                return false;

            if (this.SeriesId != m.SeriesId)
                return false;

            if (!this.RatedPower.IsEqual(m.RatedPower))
                return false;

            if (!this.ShaftHeight.IsEqual(m.ShaftHeight))
                return false;

            if (!this.MotorInertia.IsEqual(m.MotorInertia))
                return false;

            if (!this.MinimumPermissiblePulseFrequency.IsEqual(m.MinimumPermissiblePulseFrequency))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(this.OrderNumber);
            hashCode.Add(this.IsSiemens);
            hashCode.Add(this.MotorAvailableInDatabase);
            hashCode.Add(this.OperationalDataAvailable);
            hashCode.Add(this.MotorConnected);
            hashCode.Add(this.SeriesId);
            hashCode.Add(this.RatedPower);
            hashCode.Add(this.ShaftHeight);
            hashCode.Add(this.MotorInertia);
            hashCode.Add(this.MinimumPermissiblePulseFrequency);
            return hashCode.ToHashCode();
        }
    }
}
