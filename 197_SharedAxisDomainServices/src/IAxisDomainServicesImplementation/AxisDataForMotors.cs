/*
 * Gives motor-related axis data for a fixed list of selected motor series, reading from a
 * portfolio database adapter. Control modes and motor and gearbox manufacturer info are fetched
 * per series id on first request and kept in three separate caches, so later calls for the same id
 * skip the database. Equality, hashing and cloning depend only on the selected series list; the
 * adapter is shared by reference and the caches belong to each instance.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public class AxisDataForMotors : EqualityComparerBase<AxisDataForMotors>, IAxisDataForMotors
{
    /// <summary>
    /// Keyed by motor series id; holds the list the adapter returned, which callers never receive
    /// directly.
    /// </summary>
    private readonly TimeBasedObjectCache<int, IList<ControlMode>>  _controlMethodCache;
    private readonly TimeBasedObjectCache<int, ManufacturerInfo>    _manufacturerCache;
    private readonly TimeBasedObjectCache<int, ManufacturerInfo>    _gearboxManufacturerCache;

    public AxisDataForMotors( IDBAdapterForPortfolioSelection dbAdapterForPortfolio, IReadOnlyList<int> selectedMotorSeries )
    {
        DbAdapterForPortfolio = dbAdapterForPortfolio;
        SelectedMotorSeries = selectedMotorSeries;
        _controlMethodCache = new TimeBasedObjectCache<int, IList<ControlMode>>();
        _manufacturerCache = new TimeBasedObjectCache<int, ManufacturerInfo>();
        _gearboxManufacturerCache = new TimeBasedObjectCache<int, ManufacturerInfo>();
    }

    private IDBAdapterForPortfolioSelection DbAdapterForPortfolio { get; }

    private IReadOnlyList<int> SelectedMotorSeries { get; }

    public bool IsOneMotorSeriesLimitedForVectorControl()
    {
        // Without an adapter no series can be checked, so the answer is false; the cached lookups
        // below do not make this check.
        if ( DbAdapterForPortfolio is null )
            return false;

        return DbAdapterForPortfolio.IsAnyMotorSeriesLimitedForVectorControl( SelectedMotorSeries );
    }

    public IReadOnlyList<ControlMode> GetSupportedControlModesForMotorSeries( int motorSeriesId )
    {
        // On a miss the adapter is queried and its result stored, so a second call for the same id
        // does not hit the database.
        if ( !_controlMethodCache.ContainsKey( motorSeriesId ) )
        {
            var controlModes = DbAdapterForPortfolio.GetSupportedControlModesForMotorSeries( motorSeriesId );

            _controlMethodCache.AddOrUpdate( motorSeriesId, controlModes );
        }
        // A fresh copy is returned so callers cannot alter the cached list.
        return new List<ControlMode>( _controlMethodCache.Get( motorSeriesId ) );
    }

    public ManufacturerInfo GetMotorSeriesManufacturerInfo( int seriesId )
    {
        // Motor lookups use this cache keyed by series id; gearbox lookups are cached separately.
        if ( !_manufacturerCache.ContainsKey( seriesId ) )
        {
            //No data stored in cache -> Get value from database
            var manufacturerInfo = DbAdapterForPortfolio.GetMotorSeriesManufacturerInfo( seriesId );

            //Store current manufacturer value in cache object 
            _manufacturerCache.AddOrUpdate( seriesId, manufacturerInfo );
        }
        return _manufacturerCache.Get( seriesId );
    }

    public ManufacturerInfo GetGearboxSeriesManufacturerInfo( int seriesId )
    {
        if ( !_gearboxManufacturerCache.ContainsKey( seriesId ) )
        {
            //No data stored in cache -> Get value from database
            var manufacturerInfo = DbAdapterForPortfolio.GetGearboxSeriesManufacturerInfo( seriesId );

            //Store current manufacturer value in cache object 
            _gearboxManufacturerCache.AddOrUpdate( seriesId, manufacturerInfo );
        }

        return _gearboxManufacturerCache.Get(seriesId);
    }

    public IAxisDataForMotors Clone( )
    {
        // The clone reuses the same adapter, copies the series list so the two instances don't
        // share it, and starts with empty caches.
        return new AxisDataForMotors( DbAdapterForPortfolio, new List<int>( SelectedMotorSeries ));
    }

    public override bool Equals(object obj)
    {
        var otherAxisDataForMotor = obj as AxisDataForMotors;

        if ( otherAxisDataForMotor is null )
            return false;
            
        if (ReferenceEquals(this, obj))
            return true;

        // Only the selected series are compared, element by element in order; the adapter and
        // cache contents don't affect equality.
        if ( !SelectedMotorSeries.SequenceEqualSafe(otherAxisDataForMotor.SelectedMotorSeries))
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the series list alone, matching what Equals compares, so equal instances give
        // equal hashes.
        return HashCode.Combine(SelectedMotorSeries.GetEnumerableHashCode());
    }
}
