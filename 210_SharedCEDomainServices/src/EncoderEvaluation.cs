/*
 * Answers encoder limits for the configured product: the maximum encoder counts overall, for DQ
 * and per axis, and whether DriveCliq encoders are allowed. Each query first checks for an order
 * number and returns the defaults (3, true) without one. Otherwise it asks the configurator for a
 * control unit order number in the configuration consequences. If one is found, the limits come
 * from that control unit's database record; if not, they come from the product's base order number
 * and short options. Database records are cached per instance, keyed by the order number and
 * options pair.
 */
using System;
using System.Threading;
using Shared.Cable.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.CE.DomainServices;

public sealed class EncoderEvaluation : IEncoderEvaluation, ICloneable<IEncoderEvaluation>, IEquatable<EncoderEvaluation>
{
    /// <summary>
	/// Create an instance of EncoderEvaluation so that it can test the encoder behaviour
	/// </summary>
	/// <param name="dbAdapter">
	/// Takes the instance of database to get the required info.
	/// </param>
	public EncoderEvaluation(IDBAdapterForControlElectronics dbAdapter, IConfigurator configurator, ConfigurationEngineServiceInput input)
    {
        // Null when the input or its order numbers are null; OrderNumberOperations then splits it
        // into the base order number and short options, which are joined with single spaces.
        ExactOrderNumber = input?.OrderNumbers4PrimaryProduct?.PrimaryOrderNumber;
        OrderNumberOperations orderNumberOperations = new(ExactOrderNumber);
        OrderNumber = orderNumberOperations.GetOrderNumber();
        ShortOptions = string.Join(' ', orderNumberOperations.GetShortOptions());
        _db = dbAdapter;
        _configurator = configurator;
        _input = input;
        // Each instance owns its cache, so clones and new instances start empty.
        _objectCache = new TimeBasedObjectCache<CacheKey, MaxEncoderCounts>(20);
    }

    public string OrderNumber { get; }

    public string ShortOptions { get; }

    private string ExactOrderNumber { get; }

    /// <summary>
    /// The selector picks one field from the cached database record, for example EncoderCount for
    /// MaxCount. The default is used only when there is no order number; the control unit lookup
    /// runs the configurator on every call and is not cached.
    /// </summary>
    private int GetDataFromDbOrDefault(Func<MaxEncoderCounts, int> dataSelector, int defaultNumber)
    {
        if (string.IsNullOrEmpty(ExactOrderNumber))
        {
            return defaultNumber;
        }
        // A control unit found in the consequences takes precedence over the product's own order
        // number.
        var cuOrderNumber = GetCuOrderNumberFromConsequence();
        if (!string.IsNullOrEmpty(cuOrderNumber))
        {
            // The key pairs the control unit order number with empty options, matching the
            // arguments of the database query it caches.
            var cacheKey = new CacheKey(cuOrderNumber, string.Empty);
            var CuMaxEncFromDB = _objectCache.GetOrCreate(
                cacheKey,
                () => _db.GetMaxEncoderCount(cuOrderNumber, string.Empty)
            );
            return dataSelector(CuMaxEncFromDB);
        }
        else
        {
            var cacheKey = new CacheKey(OrderNumber, ShortOptions);
            var selectedOrderMaxEncFromDB = _objectCache.GetOrCreate(
                cacheKey,
                () => _db.GetMaxEncoderCount(OrderNumber, ShortOptions)
            );
            return dataSelector(selectedOrderMaxEncFromDB);
        }
    }
    /// <summary>
    /// Follows the same path as GetDataFromDbOrDefault but reads the DriveCliq flag, which defaults
    /// to true.
    /// </summary>
    private bool GetDriveCliqEncoderAllowed()
    {
        if (string.IsNullOrEmpty(ExactOrderNumber))
        {
            return DefaultDriveCliqEncoderAllowed;
        }
        var cuOrderNumber = GetCuOrderNumberFromConsequence();
        if (!string.IsNullOrEmpty(cuOrderNumber))
        {
            var cacheKey = new CacheKey(cuOrderNumber, string.Empty);
            var CuMaxEncFromDB = _objectCache.GetOrCreate(
                cacheKey,
                () => _db.GetMaxEncoderCount(cuOrderNumber, string.Empty)
            );
            return CuMaxEncFromDB.DriveCliqEncoderAllowed;
        }
        else
        {
            var cacheKey = new CacheKey(OrderNumber, ShortOptions);
            var selectedOrderMaxEncFromDB = _objectCache.GetOrCreate(
                cacheKey,
                () => _db.GetMaxEncoderCount(OrderNumber, ShortOptions)
            );
            return selectedOrderMaxEncFromDB.DriveCliqEncoderAllowed;
        }
    }

    /// <inheritdoc/>
    public int MaxCount()
    {
        return GetDataFromDbOrDefault(data => data.EncoderCount, DefaultEncoderCount);
    }
    
    /// <inheritdoc/>
    public int MaxCountForDQ()
    {
        return GetDataFromDbOrDefault(data => data.EncoderCountDQ, DefaultEncoderCount);
    }

    /// <inheritdoc/>
    public int MaxCountPerAxis()
    {
        return GetDataFromDbOrDefault(data => data.EncoderPerAxis, DefaultEncoderCount);
    }

    /// <summary>
    /// Determines whether DriveCliq encoders are allowed.
    /// </summary>
    /// <returns>
    /// True if DriveCliq encoders are allowed. Otherwise false.
    /// </returns>
    public bool DriveCliqEncoderAllowed()
    {
        return GetDriveCliqEncoderAllowed();
    }

    // ICloneable members
    public IEncoderEvaluation Clone()
    {
        // Builds from the same adapter, configurator and input, so the order numbers are
        // recomputed and the cache starts empty.
        return new EncoderEvaluation(_db, _configurator, _input);
    }

    public override bool Equals(object obj) => Equals(obj as EncoderEvaluation);

    public bool Equals(EncoderEvaluation other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other == null) return false;
        // Only the base order number and short options count. Two instances with the same values
        // are equal even if their configurators yield different control units.
        return OrderNumber == other.OrderNumber && ShortOptions == other.ShortOptions;
    }

    /// <summary>
    /// Uses the same two values as Equals, so equal instances hash alike.
    /// </summary>
    public override int GetHashCode() => System.HashCode.Combine(OrderNumber, ShortOptions);

    /// <summary>
    /// Returns an empty string when the status has no consequences, the control unit key is absent,
    /// or its value is not a non-empty string.
    /// </summary>
    private string GetCuOrderNumberFromConsequence()
    {
        // Return empty string if input or configurator is null
        if (_input == null || _configurator == null)
        {
            return string.Empty;
        }

        string cuOrderNumberfromConsequence = string.Empty;
        
        // Get configuration consequences for the primary product
        var configuration = _configurator.GetStatus(
            _input.OrderNumbers4PrimaryProduct,
            _input.ConfigContext!,
            _input.CultureInfo!,
            CancellationToken.None
        );
        
        object? cu = null;
        // When ConfigurationConsequence is null the lookup is skipped and cu stays null.
        configuration.ConfigurationConsequence?.PrimaryConsequenceDictionary.TryGetValue(
            ConfigurationConsequenceList.ControlUnit,
            out cu
        );
        
        if (cu is string cuOrderNumber && !string.IsNullOrEmpty(cuOrderNumber))
        {
            cuOrderNumberfromConsequence = cuOrderNumber;
        }
        return cuOrderNumberfromConsequence;
    }

    private const int DefaultEncoderCount = 3;
    private const bool DefaultDriveCliqEncoderAllowed = true;
    private readonly IDBAdapterForControlElectronics _db;
    private readonly IConfigurator _configurator;
    private readonly ConfigurationEngineServiceInput _input;
    private readonly TimeBasedObjectCache<CacheKey, MaxEncoderCounts> _objectCache;

    /// <summary>
    /// Record value equality lets keys built from equal strings hit the same cache entry.
    /// </summary>
    private record CacheKey(string OrderNumber, string ShortOptions);
}
