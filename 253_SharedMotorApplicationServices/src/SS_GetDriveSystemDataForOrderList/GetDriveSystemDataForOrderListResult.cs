/*
 * Holds the motor and gearbox details returned by the order-list lookup, plus two flags that tell
 * whether the data was found and whether the result can be used. One constructor takes every
 * value. The other takes only the two flags and fills the remaining members with placeholders, and
 * the service job uses it for every failure. Members never change after construction, and Clone
 * passes them all to the full constructor. Equals and GetHashCode cover all thirteen members in
 * the same order.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList
{
    /// <summary>
    /// System service result's class of
    ///  <see cref="SS_GetDriveSystemDataForOrderList" />.
    /// </summary>
    public class GetDriveSystemDataForOrderListResult : EqualityComparerBase<GetDriveSystemDataForOrderListResult>, ICloneable<GetDriveSystemDataForOrderListResult>
    {
        #region Constructors

        /// <summary>
        /// Used when both the motor and the gearbox were found, and the service job passes true for
        /// both flags here. A null rated power or a null service factor is accepted.
        /// </summary>
        public GetDriveSystemDataForOrderListResult(MotorTechnology motorTechnology,
                                                    string motorSeries,
                                                    SZDouble? motorRatedPower,
                                                    int motorNumberOfPoles,
                                                    CoolingMethod motorCoolingMethod,
                                                    InverterMounting inverterMounting,
                                                    SpeedRange speedRange,
                                                    string gearboxType,
                                                    string gearboxTypeShort,
                                                    double gearboxRatio,
                                                    double? gearboxServiceFactor,
                                                    bool isAvailableInDb,
                                                    bool isResultValid)
        {
            MotorTechnology = motorTechnology;
            MotorSeries = motorSeries;
            MotorRatedPower = motorRatedPower;
            MotorNumberOfPoles = motorNumberOfPoles;
            MotorCoolingMethod = motorCoolingMethod;
            InverterMounting = inverterMounting;
            SpeedRange = speedRange;
            GearboxType = gearboxType;
            GearboxTypeShort = gearboxTypeShort;
            GearboxRatio = gearboxRatio;
            GearboxServiceFactor = gearboxServiceFactor;
            IsAvailableInDb = isAvailableInDb;
            IsResultValid = isResultValid;
        }

        /// <summary>
        /// Some placeholders look like real values, such as CoolingMethod.SelfVentilated and
        /// SpeedRange.Any, so read IsResultValid and IsAvailableInDb before trusting any other
        /// member of a result.
        /// </summary>
        public GetDriveSystemDataForOrderListResult(bool isAvailableInDb,
                                                    bool isResultValid)
        {
            MotorTechnology = MotorTechnology.UNKNOWN;
            // Strings become empty rather than null, so readers can use them without null checks.
            MotorSeries = string.Empty;
            // Rated power and service factor stay null to show that no value exists, while
            // GearboxRatio is set to 0 instead.
            MotorRatedPower = null;
            MotorNumberOfPoles = 0;
            MotorCoolingMethod = CoolingMethod.SelfVentilated;
            InverterMounting = InverterMounting.Unknown;
            SpeedRange = SpeedRange.Any;
            GearboxType = string.Empty;
            GearboxTypeShort = string.Empty;
            GearboxRatio = 0;
            GearboxServiceFactor = null;
            IsResultValid = isResultValid;
            IsAvailableInDb = isAvailableInDb;
        }

        #endregion Constructors

        #region Properties

        public MotorTechnology MotorTechnology { get; }
        public string MotorSeries { get; }
        /// <summary>
        /// Null when the motor's operational data is missing, as filled in by the service job.
        /// </summary>
        public SZDouble? MotorRatedPower { get; }
        public int MotorNumberOfPoles { get; }
        public CoolingMethod MotorCoolingMethod { get; }
        public InverterMounting InverterMounting { get; }
        public SpeedRange SpeedRange { get; }
        public string GearboxType { get; }
        public string GearboxTypeShort { get; }
        public double GearboxRatio { get; }
        /// <summary>
        /// Null in placeholder results; on success it holds whatever CalculateServiceFactor
        /// returned, which can also be null.
        /// </summary>
        public double? GearboxServiceFactor { get; }
        /// <summary>
        /// The service job sets this together with IsResultValid: both false for every failure and
        /// both true on success.
        /// </summary>
        public bool IsAvailableInDb { get; }
        public bool IsResultValid { get; }
        #endregion Properties

        /// <summary>
        ///     Forces the clone of the service's results
        /// </summary>
        public GetDriveSystemDataForOrderListResult Clone()
        {
            // Every member goes straight to the full constructor, so the copy holds the same
            // strings and values as the original.
            return new GetDriveSystemDataForOrderListResult(MotorTechnology, MotorSeries, MotorRatedPower, MotorNumberOfPoles, MotorCoolingMethod, InverterMounting, SpeedRange,
                GearboxType, GearboxTypeShort, GearboxRatio, GearboxServiceFactor, IsAvailableInDb, IsResultValid
               );
        }

        /// <summary>
        ///     Compare the given object with present object.
        /// </summary>
        /// <param name="obj"></param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetDriveSystemDataForOrderListResult other))
            {
                return false;
            }

            // Enums, ints, bools and strings are compared with ==, which compares strings
            // ordinally by content.
            if (MotorTechnology != other.MotorTechnology)
            {
                return false;
            }

            if (MotorSeries != other.MotorSeries)
            {
                return false;
            }

            // Rated power, ratio and service factor use IsEqual instead of ==, and this includes
            // the nullable values.
            if (!MotorRatedPower.IsEqual(other.MotorRatedPower))
            {
                return false;
            }

            if (MotorNumberOfPoles != other.MotorNumberOfPoles)
            {
                return false;
            }

            if (MotorCoolingMethod != other.MotorCoolingMethod)
            {
                return false;
            }

            if (InverterMounting != other.InverterMounting)
            {
                return false;
            }

            if (SpeedRange != other.SpeedRange)
            {
                return false;
            }

            if (GearboxType != other.GearboxType)
            {
                return false;
            }

            if (GearboxTypeShort != other.GearboxTypeShort)
            {
                return false;
            }

            if (!GearboxRatio.IsEqual(other.GearboxRatio))
            {
                return false;
            }

            if (!GearboxServiceFactor.IsEqual(other.GearboxServiceFactor))
            {
                return false;
            }

            if (IsAvailableInDb != other.IsAvailableInDb)
            {
                return false;
            }

            if (IsResultValid != other.IsResultValid)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A hash code for this object.
        /// </summary>
        /// <returns>An int</returns>
        public override int GetHashCode()
        {
            // Adds all thirteen members in the same order in which Equals checks them.
            var hashCode = new HashCode();
            hashCode.Add(MotorTechnology);
            hashCode.Add(MotorSeries);
            hashCode.Add(MotorRatedPower);
            hashCode.Add(MotorNumberOfPoles);
            hashCode.Add(MotorCoolingMethod);
            hashCode.Add(InverterMounting);
            hashCode.Add(SpeedRange);
            hashCode.Add(GearboxType);
            hashCode.Add(GearboxTypeShort);
            hashCode.Add(GearboxRatio);
            hashCode.Add(GearboxServiceFactor);
            hashCode.Add(IsAvailableInDb);
            hashCode.Add(IsResultValid);
            return hashCode.ToHashCode();
        }
    }
}
