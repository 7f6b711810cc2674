/*
 * Carries the outcome of a motor module lookup by order number: series, description, rated power
 * and load type. Two flags tell apart an invalid request, a record that was not found and a record
 * that was found. Results are immutable and compare by value through Equals and GetHashCode. Clone
 * rebuilds a copy through whichever constructor matches the flags.
 */
namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleData4OrderList;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

/// <summary>
///     Represents the result of the GetMotorModuleData4OrderList service.
/// </summary>
public class GetMotorModuleData4OrderListResult : EqualityComparerBase<GetMotorModuleData4OrderListResult>, ICloneable<GetMotorModuleData4OrderListResult>
{
    /// <summary>
    /// Used when a record was found, so both flags are set to true; the data values themselves may
    /// still be null.
    /// </summary>
    public GetMotorModuleData4OrderListResult(string? series,
                                              string? seriesDescription,
                                              SZDouble? ratedPower,
                                              LoadType? loadType)
    {
        Series               = series;
        SeriesDescription    = seriesDescription;
        this.RatedPower      = ratedPower;
        this.LoadType        = loadType;
        this.IsAvailableInDb = true;
        this.IsResultValid   = true;
    }

    /// <summary>
    /// Used for outcomes without data: the lookup service builds (false, false) for a missing order
    /// number and (false, true) for an order number not in the database.
    /// </summary>
    public GetMotorModuleData4OrderListResult(bool isAvailableInDb, bool isResultValid)
    {
        Series               = null;
        SeriesDescription    = null;
        this.RatedPower      = null;
        this.LoadType        = null;
        this.IsAvailableInDb = isAvailableInDb;
        this.IsResultValid   = isResultValid;
    }


    public string? Series            { get; }
    public string? SeriesDescription { get; }
    public SZDouble? RatedPower       { get; }
    public LoadType? LoadType         { get; }

    public bool IsAvailableInDb { get; }
    public bool IsResultValid   { get; }

    /// <summary>
    ///     Determines whether the specified object is equal to the current result.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Objects of any other type are unequal; the as cast also accepts subclasses.
        var other = obj as GetMotorModuleData4OrderListResult;
        if (other == null)
        {
            return false;
        }

        if (Series != other.Series)
        {
            return false;
        }

        if (SeriesDescription != other.SeriesDescription)
        {
            return false;
        }

        // Rated power is compared through Double.IsEqual from the imported significance namespace
        // instead of the != used for the strings.
        if (!Double.IsEqual(RatedPower, other.RatedPower))
        {
            return false;
        }

        // The static object Equals handles null load types on either side, so two missing load
        // types match.
        if (!Equals(LoadType, other.LoadType))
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
    ///     Computes the hash code of the current result.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(Series, SeriesDescription, RatedPower, LoadType, IsAvailableInDb, IsResultValid);
    }

    /// <summary>
    ///     Clones the current result.
    /// </summary>
    public GetMotorModuleData4OrderListResult Clone()
    {
        // Only a valid, available result goes through the data constructor. Any other flag pair is
        // copied with its data left null, which matches the source because that constructor never
        // sets data.
        return IsResultValid && IsAvailableInDb
                   ? new GetMotorModuleData4OrderListResult(Series,
                                                            SeriesDescription,
                                                            RatedPower,
                                                            LoadType)
                   : new GetMotorModuleData4OrderListResult(IsAvailableInDb,
                                                            IsResultValid);
    }
}
