/*
 * Holds the geared motor data returned for one order-list entry: motor type and technology,
 * series, internal type, rated power, poles, cooling method, device version, stall torque and
 * rated speed, plus gearbox type, ratio and service factor. Two flags report whether the data was
 * found in the database and whether the result is valid. A full constructor fills every field, and
 * a second constructor builds an empty result that carries only the two flags. Clone rebuilds the
 * object through the full constructor, and Equals and GetHashCode walk the same fields in the same
 * order.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using MotorTechnology = Shared.Common.DomainModel.Commons.Enums.MotorTechnology;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList
{
    /// <summary>
    /// GetGearedMotorDataForOrderListResult.
    /// </summary>
    public class GetGearedMotorDataForOrderListResult : EqualityComparerBase<GetGearedMotorDataForOrderListResult>, ICloneable<GetGearedMotorDataForOrderListResult>
    {
        /// <summary>
        /// Stores every value as given; the service job passes both flags as true when it builds a
        /// result from database data.
        /// </summary>
        public GetGearedMotorDataForOrderListResult(Type type, MotorTechnology motorTechnology, string motorSeries, string internalMotorType, SZDouble? motorRatedPower, int motorNumberOfPoles, CoolingMethod motorCoolingMethod, string? deviceVersion, SZDouble? motorStallTorque, SZDouble? motorRatedSpeed, string gearboxType, string gearboxTypeShort, double gearboxRatio, double? gearboxServiceFactor, bool isAvailableInDb, bool isResultValid)
        {
            Type = type;
            MotorTechnology = motorTechnology;
            MotorSeries = motorSeries;
            InternalMotorType = internalMotorType;
            _motorRatedPower = motorRatedPower;
            MotorNumberOfPoles = motorNumberOfPoles;
            MotorCoolingMethod = motorCoolingMethod;
            DeviceVersion = deviceVersion;
            _motorStallTorque = motorStallTorque;
            _motorRatedSpeed = motorRatedSpeed;
            GearboxType = gearboxType;
            GearboxTypeShort = gearboxTypeShort;
            GearboxRatio = gearboxRatio;
            _gearboxServiceFactor = gearboxServiceFactor;
            IsAvailableInDb = isAvailableInDb;
            IsResultValid = isResultValid;
        }

        /// <summary>
        /// Builds a result without product data: strings become empty, nullable quantities null and
        /// the rest default. The service job uses (false, false) for invalid input and (false,
        /// true) when the data cannot be found or calculated.
        /// </summary>
        public GetGearedMotorDataForOrderListResult(bool isAvailableInDb, bool isResultValid)
        {
            // Type is not assigned here, so it keeps its default value.
            MotorTechnology = default;
            MotorSeries = string.Empty;
            InternalMotorType = string.Empty;
            _motorRatedPower = null;
            MotorNumberOfPoles = default;
            MotorCoolingMethod = default;
            DeviceVersion = null;
            _motorStallTorque = null;
            _motorRatedSpeed = null;
            GearboxType = string.Empty;
            GearboxTypeShort = string.Empty;
            GearboxRatio = default;
            _gearboxServiceFactor = null;
            // Note the parameter order: isAvailableInDb comes first and isResultValid second.
            IsResultValid = isResultValid;
            IsAvailableInDb = isAvailableInDb;
        }

        #region Properties

        /// <summary>
        /// Gets the motor type
        /// </summary>
        public Type Type { get; }

        /// <summary>
        /// Gets the motor technology
        /// </summary>
        public MotorTechnology MotorTechnology { get; }

        /// <summary>
        /// Gets the motor series
        /// </summary>
        public string MotorSeries { get; }

        /// <summary>
        /// Gets the motor's internal type
        /// </summary>
        public string InternalMotorType { get; }

        /// <summary>
        /// The measured quantities are kept in readonly backing fields behind getter-only
        /// properties; null means that no value was supplied.
        /// </summary>
        private readonly SZDouble? _motorRatedPower;
        /// <summary>
        /// Gets the motor rated power
        /// </summary>
        public SZDouble? MotorRatedPower { get { return _motorRatedPower; } }

        /// <summary>
        /// Gets the motor's number of poles
        /// </summary>
        public int MotorNumberOfPoles { get; }

        /// <summary>
        /// Gets the motor's cooling method
        /// </summary>
        public CoolingMethod MotorCoolingMethod { get; }

        /// <summary>
        /// Gets the motor's deviceVersion
        /// </summary>
        public string? DeviceVersion { get; }

        /// <summary>
        /// For a planetary gearbox the service job fills this with the torque at the gearbox output
        /// at speed zero.
        /// </summary>
        private readonly SZDouble? _motorStallTorque;
        /// <summary>
        /// Gets the motor stall torque
        /// </summary>
        public SZDouble? MotorStallTorque { get { return _motorStallTorque; } }

        /// <summary>
        /// For a planetary gearbox this holds the rated speed at the gearbox output.
        /// </summary>
        private readonly SZDouble? _motorRatedSpeed;
        /// <summary>
        /// Gets the motor rated speed
        /// </summary>
        public SZDouble? MotorRatedSpeed { get { return _motorRatedSpeed; } }

        /// <summary>
        /// Gets the gearbox type
        /// </summary>
        public string GearboxType { get; }

        /// <summary>
        /// Gets the gearbox type short
        /// </summary>
        public string GearboxTypeShort { get; }

        /// <summary>
        /// Gets the gearbox ratio
        /// </summary>
        public double GearboxRatio { get; }

        /// <summary>
        /// Null when no service factor was supplied, as in the empty-result constructor.
        /// </summary>
        private readonly double? _gearboxServiceFactor;
        /// <summary>
        /// Gets the gearbox service factor
        /// </summary>
        public double? GearboxServiceFactor { get { return _gearboxServiceFactor; } }

        /// <summary>
        /// Gets the a value indicating whether the motor is available in db
        /// </summary>
        public bool IsAvailableInDb { get; }

        /// <summary>
        /// Gets a value indicating whether the result is valid
        /// </summary>
        public bool IsResultValid { get; }

        #endregion

        /// <inheritdoc/>
        public GetGearedMotorDataForOrderListResult Clone()
        {
            // Passes every property back through the full constructor in parameter order, so the
            // copy holds the same values, including both flags.
            return new GetGearedMotorDataForOrderListResult(Type, MotorTechnology, MotorSeries, InternalMotorType, MotorRatedPower, MotorNumberOfPoles, MotorCoolingMethod, DeviceVersion, MotorStallTorque, MotorRatedSpeed, GearboxType, GearboxTypeShort, GearboxRatio, GearboxServiceFactor, IsAvailableInDb, IsResultValid);
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Any object that is not of this type, including null, is unequal.
            if (obj is not GetGearedMotorDataForOrderListResult result)
            {
                return false;
            }

            // Properties are compared one at a time, and the first difference returns false.
            if (MotorTechnology != result.MotorTechnology)
            {
                return false;
            }

            // String == is ordinal, so a null and an empty series name differ.
            if (MotorSeries != result.MotorSeries)
            {
                return false;
            }

            if (InternalMotorType != result.InternalMotorType)
            {
                return false;
            }

            // Rated power, stall torque, rated speed, ratio and service factor are compared with
            // Compare.Double.IsEqual instead of ==; the overloads used accept the nullable values
            // as they are.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MotorRatedPower, result.MotorRatedPower))
            {
                return false;
            }

            if (MotorNumberOfPoles != result.MotorNumberOfPoles)
            {
                return false;
            }

            if (MotorCoolingMethod != result.MotorCoolingMethod)
            {
                return false;
            }

            // string.Equals with two arguments is ordinal and treats two nulls as equal.
            if (!string.Equals(DeviceVersion, result.DeviceVersion))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MotorStallTorque, result.MotorStallTorque))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MotorRatedSpeed, result.MotorRatedSpeed))
            {
                return false;
            }

            if (GearboxType != result.GearboxType)
            {
                return false;
            }

            if (GearboxTypeShort != result.GearboxTypeShort)
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(GearboxRatio, result.GearboxRatio))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(GearboxServiceFactor, result.GearboxServiceFactor))
            {
                return false;
            }

            // The flags must match too, so a not-found result never equals a found one, even when
            // the other fields hold the same default values.
            if (IsAvailableInDb != result.IsAvailableInDb)
            {
                return false;
            }

            if (IsResultValid != result.IsResultValid)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Adds the same fields that Equals checks, in the same order, to a HashCode
            // accumulator.
            var hashcode = new HashCode();
            hashcode.Add(MotorTechnology);
            hashcode.Add(MotorSeries);
            hashcode.Add(InternalMotorType);
            hashcode.Add(MotorRatedPower);
            hashcode.Add(MotorNumberOfPoles);
            hashcode.Add(MotorCoolingMethod);
            hashcode.Add(DeviceVersion);
            hashcode.Add(MotorStallTorque);
            hashcode.Add(MotorRatedSpeed);
            hashcode.Add(GearboxType);
            hashcode.Add(GearboxTypeShort);
            hashcode.Add(GearboxRatio);
            hashcode.Add(GearboxServiceFactor);
            hashcode.Add(IsAvailableInDb);
            hashcode.Add(IsResultValid);
            return hashcode.ToHashCode();
        }
    }
}
