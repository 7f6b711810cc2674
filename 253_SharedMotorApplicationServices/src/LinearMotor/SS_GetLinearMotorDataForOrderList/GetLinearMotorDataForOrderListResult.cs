using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList;

/// <summary>
/// Result for the service function <see cref="SS_GetLinearMotorDataForOrderList"/> 
/// </summary>
public class GetLinearMotorDataForOrderListResult : EqualityComparerBase<GetLinearMotorDataForOrderListResult>, ICloneable<GetLinearMotorDataForOrderListResult>
{

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="series">Motor series</param>
    /// <param name="version">Motor version</param>
    /// <param name="ratedForce">the rated force of the motor</param>
    /// <param name="maxForce">the max force of the motor</param>
    /// <param name="coolingMethodLinear">the cooling method of the selected motor</param>
    /// <param name="isAvailableInDb">True, if the product is available in database</param>
    /// <param name="isResultValid">True, if result is valid</param>
    public GetLinearMotorDataForOrderListResult(string series, string version, CoolingMethodLinearMotor coolingMethodLinear, double ratedForce, double maxForce, bool isAvailableInDb, bool isResultValid)
    {
        Series = series;
        Version = version;
        CoolingMethodLinear = coolingMethodLinear;
        RatedForce = ratedForce;
        MaxForce = maxForce;

        IsAvailableInDb = isAvailableInDb;
        IsResultValid = isResultValid;
    }

    /// <summary>
    /// Secondary constructor which initializes all properties with default values and only sets <see cref="IsAvailableInDb"/> and <see cref="IsResultValid"/>.
    /// </summary>
    /// <param name="isAvailableInDb"></param>
    /// <param name="isResultValid"></param>
    public GetLinearMotorDataForOrderListResult(bool isAvailableInDb, bool isResultValid)
    {
        Series = string.Empty;
        Version = string.Empty;
        CoolingMethodLinear = default(CoolingMethodLinearMotor);
        RatedForce = 0;
        MaxForce = 0;

        IsAvailableInDb = isAvailableInDb;
        IsResultValid = isResultValid;
    }

    /// <summary>
    /// Gets the motor series
    /// </summary>
    public string Series { get; }

    /// <summary>
    /// Gets the motor version
    /// </summary>
    public string Version { get; }

    /// <summary>
    /// Gets the cooling method of the linear motor
    /// </summary>
    public CoolingMethodLinearMotor CoolingMethodLinear { get; }

    /// <summary>
    /// Gets the rated force
    /// </summary>
    public double RatedForce { get; }

    /// <summary>
    /// Gets the max force
    /// </summary>
    public double MaxForce { get; }

    /// <summary>
    /// Gets the value that indicates whether the calculated result is available in DB or not.
    /// </summary>
    public bool IsAvailableInDb { get; }

    /// <summary>
    /// Gets the value that indicates whether calculated result is valid or not.
    /// If this flag is true, use <see cref="IsAvailableInDb"/> results.
    /// </summary>
    public bool IsResultValid { get; }

    /// <inheritdoc cref="ICloneable{T}.Clone"/>
    public GetLinearMotorDataForOrderListResult Clone()
    {
        // All members are immutable values or strings, so a field-by-field copy is a full clone.
        var result = new GetLinearMotorDataForOrderListResult(Series, Version, CoolingMethodLinear, RatedForce, MaxForce, IsAvailableInDb, IsResultValid);
        return result;
    }

    /// <summary>
    /// Overridden Equals operator
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object? obj)
    {
        if (this == obj) return true;
        var other = obj as GetLinearMotorDataForOrderListResult;
        if (other == null) return false;

        if (Series != other.Series) return false;
        if (Version != other.Version) return false;
        if (CoolingMethodLinear != other.CoolingMethodLinear) return false;
        // Forces are compared with a tolerance-based comparison rather than exact equality.
        if (!Double.IsEqual(RatedForce, other.RatedForce)) return false;
        if (!Double.IsEqual(MaxForce, other.MaxForce)) return false;
        if (IsAvailableInDb != other.IsAvailableInDb) return false;
        if (IsResultValid != other.IsResultValid) return false;

        return true;
    }

    /// <summary>
    /// Overridden GetHashCode operator
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(Series);
        hash.Add(Version);
        hash.Add(CoolingMethodLinear);
        // Hashing the raw doubles means two results equal within the tolerance can still have
        // different hash codes.
        hash.Add(RatedForce);
        hash.Add(MaxForce);
        hash.Add(IsAvailableInDb);
        hash.Add(IsResultValid);

        return hash.ToHashCode();
    }
}
