/*
 * Carries the outcome of a motor order-list lookup: descriptive motor values plus two flags
 * telling whether data was found and whether the lookup could run. One constructor fills every
 * value. The other sets only the flags and puts neutral values in every other field. Equals
 * compares the floating values with the significance library's tolerance comparison, compares the
 * remaining fields exactly, and checks both flags. GetHashCode feeds the same fields into a
 * HashCode.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList;

public class GetMotorDataForOrderListResult : EqualityComparerBase<GetMotorDataForOrderListResult>, ICloneable<GetMotorDataForOrderListResult>
{
    /// <summary>
    /// Rated power and stall torque are nullable because the lookup passes null when the product
    /// has no operational data. Read-only properties expose them.
    /// </summary>
    private readonly SZDouble? _ratedPower;
    private readonly SZDouble? _stallTorque;

    #region constructors
    /// <summary>
    /// Creates a result holding the loaded motor data.
    /// </summary>
    public GetMotorDataForOrderListResult(Type type, MotorTechnology motorTechnology, string series, string internalMotorType, SZDouble? ratedPower, int numberOfPoles, CoolingMethod coolingMethod,
        string deviceVersion, SZDouble? stallTorque, SZDouble ratedSpeed, SZDouble shaftHeight, bool isAvailableInDb, bool isResultValid)
    {
        Type = type;
        MotorTechnology = motorTechnology;
        Series = series;
        InternalMotorType = internalMotorType;
        _ratedPower = ratedPower;
        NumberOfPoles = numberOfPoles;
        CoolingMethod = coolingMethod;
        DeviceVersion = deviceVersion;
        _stallTorque = stallTorque;
        RatedSpeed = ratedSpeed;
        ShaftHeight = shaftHeight;
        IsAvailableInDb = isAvailableInDb;
        IsResultValid = isResultValid;
    }

    /// <summary>
    /// Creates a result without motor data.
    /// </summary>
    public GetMotorDataForOrderListResult(bool isAvailableInDb, bool isResultValid)
    {
        // The enum fields are set to 0, their default member value. Type is not assigned, so it
        // also keeps its default.
        MotorTechnology = 0;
        // Text fields get empty strings rather than null, so callers always receive non-null text
        // from an empty result.
        Series = string.Empty;
        InternalMotorType = string.Empty;
        _ratedPower = null;
        NumberOfPoles = 0;
        CoolingMethod = 0;
        DeviceVersion = string.Empty;
        _stallTorque = null;
        // RatedSpeed and ShaftHeight are non-nullable, so they get zero, while rated power and
        // stall torque stay null.
        RatedSpeed = new SZDouble(0);
        ShaftHeight = new SZDouble(0);

        // The service job produces three flag combinations: (false, false) for rejected input,
        // (false, true) when the lookup ran but found nothing, and (true, true) with motor data.
        IsAvailableInDb = isAvailableInDb;
        IsResultValid = isResultValid;
    }
    #endregion

    public Type Type { get; }
    public MotorTechnology MotorTechnology { get; }
    public string Series { get; }
    public string InternalMotorType { get; }
    public SZDouble? RatedPower => _ratedPower;
    public int NumberOfPoles { get; }
    public CoolingMethod CoolingMethod { get; }
    public string DeviceVersion { get; }
    public SZDouble? StallTorque => _stallTorque;
    public SZDouble RatedSpeed { get; }

    /// <summary>
    /// State, whether requested details are available in db or not.
    /// In combination with <see cref="IsResultValid"/>, it can be used to determine why no valid results are available.
    /// </summary>
    public bool IsAvailableInDb { get; }

    /// <summary>
    /// State whether requested details are available or not. If <see cref="IsAvailableInDb"/> is true, but this value is false
    /// no valid results are available.
    /// </summary>
    public bool IsResultValid { get; }

    public SZDouble ShaftHeight { get; }

    /// <summary>
    /// Every value goes through the full constructor unchanged. A result built by the flags-only
    /// constructor therefore comes back with the same zeros, empty strings and nulls.
    /// </summary>
    public GetMotorDataForOrderListResult Clone()
    {
        return new GetMotorDataForOrderListResult(
            type: Type,
            motorTechnology: MotorTechnology,
            series: Series,
            internalMotorType: InternalMotorType,
            ratedPower: _ratedPower,
            numberOfPoles: NumberOfPoles,
            coolingMethod: CoolingMethod,
            deviceVersion: DeviceVersion,
            stallTorque: _stallTorque,
            ratedSpeed: RatedSpeed,
            shaftHeight: ShaftHeight,
            isAvailableInDb: IsAvailableInDb,
            isResultValid: IsResultValid);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GetMotorDataForOrderListResult other)
        {
            return false;
        }

        if (MotorTechnology != other.MotorTechnology)
        {
            return false;
        }

        if (Series != other.Series)
        {
            return false;
        }

        if (InternalMotorType != other.InternalMotorType)
        {
            return false;
        }

        // The significance library compares the floating values, so this check does not use exact
        // == equality.
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedPower, other.RatedPower))
        {
            return false;
        }

        if (NumberOfPoles != other.NumberOfPoles)
        {
            return false;
        }

        if (CoolingMethod != other.CoolingMethod)
        {
            return false;
        }

        if (DeviceVersion != other.DeviceVersion)
        {
            return false;
        }

        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(StallTorque, other.StallTorque))
        {
            return false;
        }

        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(RatedSpeed, other.RatedSpeed))
        {
            return false;
        }

        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(ShaftHeight, other.ShaftHeight))
        {
            return false;
        }

        if (IsAvailableInDb != other.IsAvailableInDb)
        {
            return false;
        }

        // The last flag's comparison is returned directly, because every earlier check has already
        // passed.
        return IsResultValid == other.IsResultValid;
    }

    public override int GetHashCode()
    {
        // The HashCode struct is used because there are more fields than a single HashCode.Combine
        // call accepts.
        HashCode hashCode = new HashCode();
        hashCode.Add(MotorTechnology);
        hashCode.Add(Series);
        hashCode.Add(InternalMotorType);
        hashCode.Add(RatedPower);
        hashCode.Add(NumberOfPoles);
        hashCode.Add(CoolingMethod);
        hashCode.Add(DeviceVersion);
        hashCode.Add(StallTorque);
        hashCode.Add(RatedSpeed);
        hashCode.Add(ShaftHeight);
        hashCode.Add(IsAvailableInDb);
        hashCode.Add(IsResultValid);
        return hashCode.ToHashCode();
    }
}
