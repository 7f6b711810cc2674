/*
 * Reads motor and converter power connections, motor–converter signal connections, DMS signal
 * connections and cable articles from the SizerContext database, and returns them as domain
 * objects. Each public method gets a fresh context from the provider inside a using block, builds
 * a query filtered with the SizerDbFunctions matchers, materializes it and converts each entity
 * with ToSizerObject before the context is disposed. Most lookups return an empty list or null at
 * once when the order number is null or empty, without opening a context. Private helpers hold the
 * shared motor, converter and encoder filters, so several public lookups stack the same conditions
 * and then add their own final filter. The adapter keeps no state between calls apart from the
 * provider.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Database.Infrastructure.Adapters.Cables;

public class CablesDbAdapter : IDBAdapterForCables
{
    /// <summary>
    /// Source of a new SizerContext for every call; no context is held in the adapter, so each
    /// method disposes the one it opened.
    /// </summary>
    private readonly IDbContextProvider<Shared.Database.Infrastructure.DbContext.SizerContext> _dbContextProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="CablesDbAdapter"/> class.
    /// </summary>
    public CablesDbAdapter(IDbContextProvider<Shared.Database.Infrastructure.DbContext.SizerContext> sizerContextProvider)
    {
        _dbContextProvider = sizerContextProvider;
    }

    #region Power
    /// <summary>
    /// Returns every motor power connection whose order number and short options match, or an empty
    /// list for a null or empty order number. The order number must have at least four characters,
    /// because Substring(0, 4) throws on a shorter string.
    /// </summary>
    public List<PowerConnectionMotor> GetPowerConnections4Motor(string orderNumber, string shortOptions)
    {
        List<PowerConnectionMotor> connections = new List<PowerConnectionMotor>();
        if (string.IsNullOrEmpty(orderNumber))
        {
            return connections;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            // Prefix compared by plain equality against the stored order number, e.g. input
            // "ABCD1234" keeps only rows whose first four characters are "ABCD", before the custom
            // matchers are evaluated.
            var first4Characters = orderNumber.Substring(0, 4);
            connections = context.PowerConnectionsMotor.AsNoTracking()
                .Where(x => x.OrderNumber.Substring(0, 4).Equals(first4Characters) &&
                    SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.OrderNumber, orderNumber) &&
                    SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, x.ShortOptionsExcluded))
                .Select(x => x.ToSizerObject()).ToList();
        }

        return connections;
    }

    /// <summary>
    /// Returns the cable tail length of the first matching motor power connection, or 0 when the
    /// order number is empty or no row with a stored tail length matches. It needs the same
    /// four-character order number as GetPowerConnections4Motor.
    /// </summary>
    public double GetPowerCableTailLength4Motor(string orderNumber, string shortOptions)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return 0;
        }

        var connection = new List<PowerConnectionMotor>();
        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            var first4Characters = orderNumber.Substring(0, 4);
            // Rows with a null CableTailLength are filtered out in the query itself, which is what
            // the null-forgiving access below relies on.
            connection = context.PowerConnectionsMotor.AsNoTracking()
                .Where(x => x.CableTailLength != null && x.OrderNumber.Substring(0, 4).Equals(first4Characters)
                && SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.OrderNumber, orderNumber)
                && SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, x.ShortOptionsExcluded))
                .Select(x => x.ToSizerObject()).ToList();
        }

        if (connection.Any())
        {
            // The query has no OrderBy, so when several rows match, the row that counts as first
            // is whatever the database returns first.
            return connection.First().CableTailLength!.Value;
        }
        return 0;
    }

    /// <summary>
    /// Finds the motor power connection for a given cable pair. A null or empty motor order number
    /// gives null. When both cable order numbers are empty it falls back to the first plain motor
    /// match. Unlike GetPowerConnections4Motor, it has no four-character prefix filter.
    /// </summary>
    public PowerConnectionMotor? GetPowerConnection4MotorFromCableOrderNumber(string orderNumberMotor, string shortOptionsMotor, string basicCableOrderNumber, string adapterCableOrderNumber)
    {
        if (string.IsNullOrEmpty(orderNumberMotor))
        {
            return null;
        }

        if (string.IsNullOrEmpty(basicCableOrderNumber) && string.IsNullOrEmpty(adapterCableOrderNumber))
        {
            return GetFirstPowerConnection4Motor(orderNumberMotor, shortOptionsMotor);
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            // The basic cable condition is applied in every case, even when only the adapter cable
            // number was given, and then the empty basic number is passed to the matcher.
            var query = context.PowerConnectionsMotor.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.OrderNumber, orderNumberMotor) &&
                    SizerDbFunctions.MatchShortOptionsExtended(shortOptionsMotor, x.ShortOptions, x.ShortOptionsExcluded) &&
                    SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.BasicCableOrderNumber, basicCableOrderNumber));
            // The adapter cable filter is added only when an adapter order number is present, so
            // callers without an adapter are not filtered on that column.
            if (!string.IsNullOrEmpty(adapterCableOrderNumber))
            {
                query = query.Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.AdapterCableOrderNumber, adapterCableOrderNumber));
            }
            // FirstOrDefault runs the query and loads at most one entity. Conversion happens only
            // when a row was found, otherwise the result is null.
            return query.FirstOrDefault()?.ToSizerObject();
        }
    }
    #endregion

    #region Converter

    /// <summary>
    /// Returns all converter power connections matching the order number and short options, or an
    /// empty list for a null or empty order number.
    /// </summary>
    public List<PowerConnectionConverter> GetPowerConnections4Converter(string orderNumber, string shortOptions)
    {
        List<PowerConnectionConverter> connections = new List<PowerConnectionConverter>();
        if (string.IsNullOrEmpty(orderNumber))
        {
            return connections;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            // The converter table is matched with string.Empty as the excluded options, whereas
            // motor rows pass their stored exclusion column.
            connections = context.PowerConnectionsFreqConv.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.OrderNumber, orderNumber) &&
                    SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, string.Empty))
                .Select(x => x.ToSizerObject()).ToList();
        }

        return connections;
    }

    /// <summary>
    /// Requires both the converter and the cable order number; if either is null or empty, it
    /// returns null without querying.
    /// </summary>
    public PowerConnectionConverter? GetPowerConnection4ConverterFromCableOrderNumber(string orderNumberConverter, string shortOptionsConverter, string cableOrderNumber)
    {
        PowerConnectionConverter? selectedConnection = null;

        if (string.IsNullOrEmpty(orderNumberConverter))
        {
            return selectedConnection;
        }

        if (string.IsNullOrEmpty(cableOrderNumber))
        {
            return selectedConnection;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            // The cable is checked with the list matcher on BasicCableOrderNumber, unlike the
            // motor lookup, which uses the single order-number matcher on its basic cable column.
            selectedConnection = context.PowerConnectionsFreqConv.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.OrderNumber, orderNumberConverter) &&
                    SizerDbFunctions.MatchShortOptionsExtended(shortOptionsConverter, x.ShortOptions, string.Empty) &&
                    SizerDbFunctions.MatchOrderNumberListWithQuestionMark(x.BasicCableOrderNumber, cableOrderNumber))
                .FirstOrDefault()?
                .ToSizerObject();
        }

        return selectedConnection;
    }

    #endregion

    /// <summary>
    /// Delegates to GetPowerConnections4Motor, so all matches are loaded and the first is taken in
    /// memory. It also inherits that method's four-character requirement and its empty-input
    /// behaviour.
    /// </summary>
    public PowerConnectionMotor? GetFirstPowerConnection4Motor(string orderNumber, string shortOptions)
    {
        return GetPowerConnections4Motor(orderNumber, shortOptions).FirstOrDefault();
    }

    #region SignalConnection Motor
    /// <summary>
    /// Returns the signal connections valid for a given motor and converter pair. Both order
    /// numbers must be non-empty, otherwise the result is an empty list.
    /// </summary>
    public List<SignalConnection> GetSignalConnections(string orderNumberMotor, string shortOptionsMotor,
        string orderNumberConverter, string shortOptionsConverter)
    {
        List<SignalConnection> connections = new List<SignalConnection>();
        if (string.IsNullOrEmpty(orderNumberMotor))
        {
            return connections;
        }

        if (string.IsNullOrEmpty(orderNumberConverter))
        {
            return connections;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            // Motor and converter filters are stacked on one IQueryable and sent to the database
            // as a single query when ToList runs.
            var query = QueryMotorMatching(context.SignalConnections.AsNoTracking(), orderNumberMotor, shortOptionsMotor);
            query = QueryConverterMatching(query, orderNumberConverter, shortOptionsConverter);

            connections = query.Select(x => x.ToSizerObject()).ToList();
        }

        return connections;
    }

    /// <summary>
    /// Same motor and converter filtering as GetSignalConnections, then it keeps the first row
    /// whose basic cable matches cableOrderNumber. cableOrderNumber itself is not checked for empty
    /// before the query.
    /// </summary>
    public SignalConnection? GetSignalConnectionFromCableOrderNumber(string orderNumberMotor, string shortOptionsMotor,
        string orderNumberConverter, string shortOptionsConverter, string cableOrderNumber)
    {
        SignalConnection? selectedConnection = null;

        if (string.IsNullOrEmpty(orderNumberMotor))
        {
            return selectedConnection;
        }

        if (string.IsNullOrEmpty(orderNumberConverter))
        {
            return selectedConnection;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            var query = QueryMotorMatching(context.SignalConnections.AsNoTracking(), orderNumberMotor, shortOptionsMotor);
            query = QueryConverterMatching(query, orderNumberConverter, shortOptionsConverter);

            selectedConnection = query.Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.BasicCable, cableOrderNumber))
                .FirstOrDefault()?
                .ToSizerObject();
        }

        return selectedConnection;
    }

    /// <summary>
    /// Same motor and converter filtering as GetSignalConnections, then it returns the first row
    /// whose connection type equals the requested type in its database form, or null.
    /// </summary>
    public SignalConnection? GetSignalConnectionOfType(string orderNumberMotor, string shortOptionsMotor,
        string orderNumberConverter, string shortOptionsConverter, SignalConnectionType connectionType)
    {
        SignalConnection? selectedConnection = null;

        if (string.IsNullOrEmpty(orderNumberMotor))
        {
            return selectedConnection;
        }

        if (string.IsNullOrEmpty(orderNumberConverter))
        {
            return selectedConnection;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            var query = QueryMotorMatching(context.SignalConnections.AsNoTracking(), orderNumberMotor, shortOptionsMotor);
            query = QueryConverterMatching(query, orderNumberConverter, shortOptionsConverter);

            selectedConnection = query.Where(x => x.ConnectionType == connectionType.ToDbEnum())
                .FirstOrDefault()?
                .ToSizerObject();
        }

        return selectedConnection;
    }

    /// <summary>
    /// Adds the motor condition: the motor order number and short options must match, and the row's
    /// motor exclusion column is passed along.
    /// </summary>
    private static IQueryable<Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDb> QueryMotorMatching(
        IQueryable<Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDb> query,
        string orderNumberMotor, string shortOptionsMotor)
    {
        return query.Where(x =>
                    SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.MotorOrderNumber, orderNumberMotor) &&
                    SizerDbFunctions.MatchShortOptionsExtended(shortOptionsMotor, x.MotorShortOptions, x.MotorShortOptionsExcluded));
    }

    /// <summary>
    /// Adds the converter condition, with string.Empty as the excluded options, in the same way as
    /// the converter power connection queries.
    /// </summary>
    private static IQueryable<Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDb> QueryConverterMatching(
        IQueryable<Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDb> query,
        string orderNumberConverter, string shortOptionsConverter)
    {
        return query.Where(x =>
            SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.FreqConvOrderNumber, orderNumberConverter) &&
            SizerDbFunctions.MatchShortOptionsExtended(shortOptionsConverter, x.FreqConvShortOptions, string.Empty));
    }
    #endregion

    #region DmsSignalConnections
    /// <summary>
    /// Lists the distinct encoder types available in the DMS signal connections for a converter. No
    /// encoder filter is applied here. A null or empty converter order number gives an empty list.
    /// </summary>
    public List<EncoderType> GetDmsEncoderTypes(string orderNumberConverter, string shortOptionsConverter)
    {
        List<EncoderType> encoderTypesSignalConnectionsDms = new List<EncoderType>();

        if (string.IsNullOrEmpty(orderNumberConverter))
        {
            return encoderTypesSignalConnectionsDms;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            var query = QueryConverterMatchingDms(context.SignalConnectionsDms.AsNoTracking(), orderNumberConverter, shortOptionsConverter);

            encoderTypesSignalConnectionsDms = query.Select(x => x.EncoderType.ToSizerEnum())
                .Distinct()
                .ToList();
        }

        return encoderTypesSignalConnectionsDms;
    }

    /// <summary>
    /// Returns DMS signal connections for a converter, limited to the selected encoder when
    /// QueryEncoderType can map it to a database value.
    /// </summary>
    public List<SignalConnection> GetSignalConnectionsForDms(EncoderType selectedEncoder, string orderNumberConverter, string shortOptionsConverter)
    {
        List<SignalConnection> connections = new List<SignalConnection>();

        if (string.IsNullOrEmpty(orderNumberConverter))
        {
            return connections;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            var query = QueryEncoderType(context.SignalConnectionsDms.AsNoTracking(), selectedEncoder);
            query = QueryConverterMatchingDms(query, orderNumberConverter, shortOptionsConverter);

            // The second Distinct runs in memory on the converted objects after the first ToList,
            // so duplicates are judged by SignalConnection's own equality.
            connections = query.Select(x => x.ToSizerObject()).ToList()
                .Distinct().ToList();
        }

        return connections;
    }

    /// <summary>
    /// Applies the encoder and converter filters, then returns the first row whose basic cable
    /// matches cableOrderNumber, or null. Only the converter order number is guarded against empty.
    /// </summary>
    public SignalConnection? GetSignalConnectionForDmsFromCableOrderNumber(EncoderType selectedEncoder,
        string orderNumberConverter, string shortOptionsConverter, string cableOrderNumber)
    {
        SignalConnection? selectedConnection = null;

        if (string.IsNullOrEmpty(orderNumberConverter))
        {
            return selectedConnection;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            var query = QueryEncoderType(context.SignalConnectionsDms.AsNoTracking(), selectedEncoder);
            query = QueryConverterMatchingDms(query, orderNumberConverter, shortOptionsConverter);

            selectedConnection = query.Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.BasicCable, cableOrderNumber))
                .FirstOrDefault()?
                .ToSizerObject();
        }

        return selectedConnection;
    }

    /// <summary>
    /// Applies the encoder and converter filters, then returns the first row of the requested
    /// connection type, or null.
    /// </summary>
    public SignalConnection? GetSignalConnectionOfTypeForDms(EncoderType selectedEncoder,
        string orderNumberConverter, string shortOptionsConverter, SignalConnectionType connectionType)
    {
        SignalConnection? selectedConnection = null;

        if (string.IsNullOrEmpty(orderNumberConverter))
        {
            return selectedConnection;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            var query = QueryEncoderType(context.SignalConnectionsDms.AsNoTracking(), selectedEncoder);
            query = QueryConverterMatchingDms(query, orderNumberConverter, shortOptionsConverter);

            selectedConnection = query.Where(x => x.ConnectionType == connectionType.ToDbEnum())
                .FirstOrDefault()?
                .ToSizerObject();
        }

        return selectedConnection;
    }

    /// <summary>
    /// Filters by encoder only when ToDbEnum yields a value. If the encoder has no database
    /// counterpart, the query is returned unchanged and every encoder type passes.
    /// </summary>
    private static IQueryable<Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDmsDb> QueryEncoderType(
        IQueryable<Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDmsDb> query,
        EncoderType encoderType)
    {
        var encoderDb = encoderType.ToDbEnum();
        if (encoderDb.HasValue)
        {
            query = query.Where(x => x.EncoderType == encoderDb.Value);
        }

        return query;
    }

    /// <summary>
    /// Same converter condition as QueryConverterMatching, kept separate because it works on the
    /// DMS entity set rather than the motor signal set.
    /// </summary>
    private static IQueryable<Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDmsDb> QueryConverterMatchingDms(
        IQueryable<Shared.Database.Infrastructure.Entities.CablesNew.SignalConnectionsDmsDb> query,
        string orderNumberConverter, string shortOptionsConverter)
    {
        return query.Where(x =>
            SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.FreqConvOrderNumber, orderNumberConverter) &&
            SizerDbFunctions.MatchShortOptionsExtended(shortOptionsConverter, x.FreqConvShortOptions, string.Empty));
    }
    #endregion

    #region Cable optionalities
    /// <summary>
    /// Returns the first basic power cable matching the order number, or null for empty input or no
    /// match. Here the input is passed as the first matcher argument and the stored number as the
    /// second, the reverse of the connection queries. Keep that order when editing, because the two
    /// arguments need not be symmetric.
    /// </summary>
    public BasePowerCable? GetBasePowerCableFromOrderNumber(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.PowerCablesBasic.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
                .FirstOrDefault()?
                .ToSizerObject();
        }
    }

    /// <summary>
    /// List form of GetBasePowerCableFromOrderNumber, with the same argument order. It returns an
    /// empty list for empty input.
    /// </summary>
    public List<BasePowerCable> GetBasePowerCablesFromOrderNumber(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return new List<BasePowerCable>();
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.PowerCablesBasic.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
                .Select(x => x.ToSizerObject()).ToList();
        }
    }

    /// <summary>
    /// Returns the first power cable extension matching the order number, or null, using the
    /// input-first argument order of the cable lookups.
    /// </summary>
    public AdapterOrExtensionCable? GetPowerCableExtensionFromOrderNumber(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.PowerCableExtensions.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
                .FirstOrDefault()?
                .ToSizerObject();
        }
    }

    /// <summary>
    /// List form of GetPowerCableExtensionFromOrderNumber, returning an empty list for empty input.
    /// </summary>
    public List<AdapterOrExtensionCable> GetPowerCableExtensionsFromOrderNumber(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return new List<AdapterOrExtensionCable>();
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.PowerCableExtensions.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
                .Select(x => x.ToSizerObject()).ToList();
        }
    }

    /// <summary>
    /// Loads every additional article. Unlike most queries here it does not call AsNoTracking, and
    /// the conversion is part of the Select.
    /// </summary>
    public List<CableAddArticle?> GetCableAdditionalArticles()
    {
        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.AdditionalArticles
                .Select(x => x.ToSizerObject()).ToList();
        }
    }

    /// <summary>
    /// Uses exact equality instead of the matcher and has no empty-input guard, so an empty order
    /// number still runs the query.
    /// </summary>
    public CableAddArticle? GetCableAdditionalArticleFromOrderNumber(string orderNumber)
    {
        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.AdditionalArticles
                .Where(x => x.OrderNumber == orderNumber)
                .Select(x => x.ToSizerObject())
                .FirstOrDefault();
        }
    }

    /// <summary>
    /// The Unknwon type returns null without querying. Any other type is compared to the article
    /// type column in its database form, and the first hit is returned.
    /// </summary>
    public CableAddArticle? GetCableAdditionalArticleOfType(CableAddArticleType type)
    {
        if (type == CableAddArticleType.Unknwon)
        {
            return null;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.AdditionalArticles.AsNoTracking()
                .Where(x => x.Type == type.ToDbEnum())
                .Select(x => x.ToSizerObject())
                .FirstOrDefault();
        }
    }

    /// <summary>
    /// Returns the first adapter cable matching the order number, or null, with input-first matcher
    /// arguments like the other cable lookups.
    /// </summary>
    public AdapterOrExtensionCable? GetAdapterCableFromOrderNumber(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.AdapterCables.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
                .FirstOrDefault()?
                .ToSizerObject();
        }
    }

    /// <summary>
    /// List form of GetAdapterCableFromOrderNumber, returning an empty list for empty input.
    /// </summary>
    public List<AdapterOrExtensionCable> GetAdapterCablesFromOrderNumber(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return new List<AdapterOrExtensionCable>();
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.AdapterCables.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
                .Select(x => x.ToSizerObject()).ToList();
        }
    }

    /// <summary>
    /// Loads every sensor module without AsNoTracking, converting each inside the Select.
    /// </summary>
    public List<SensorModule> GetSensorModules()
    {
        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.SensorModule
                .Select(x => x.ToSizerObject()).ToList();
        }
    }

    /// <summary>
    /// Exact order-number equality with no empty-input guard, returning the first converted match
    /// or null.
    /// </summary>
    public SensorModule? GetSensorModuleFromOrderNumber(string orderNumber)
    {
        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.SensorModule.AsNoTracking()
                .Where(x => x.OrderNumber == orderNumber)
                .Select(x => x.ToSizerObject())
                .FirstOrDefault();
        }
    }

    /// <summary>
    /// The Contains over orderNumbers filters all requested numbers in one query. The array has one
    /// entry per matching row, not one per input, and its order is not tied to the input order.
    /// </summary>
    public SensorModule?[] GetSensorModulesFromOrderNumber(IEnumerable<string> orderNumbers)
    {
        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.SensorModule.AsNoTracking()
                .Where(x => orderNumbers.Contains(x.OrderNumber))
                .Select(x => x.ToSizerObject())
                .ToArray();
        }
    }

    /// <summary>
    /// Matches sensor modules by their Name column against the database form of the article type.
    /// Unknwon returns null without querying.
    /// </summary>
    public SensorModule? GetSensorModuleOfType(CableAddArticleType type)
    {
        if (type == CableAddArticleType.Unknwon)
        {
            return null;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.SensorModule.AsNoTracking()
                .Where(x => x.Name == type.ToDbEnum())
                .Select(x => x.ToSizerObject())
                .FirstOrDefault();
        }
    }

    /// <summary>
    /// Returns all signal cables matching the order number with input-first matcher arguments, or
    /// an empty list for empty input.
    /// </summary>
    public List<BaseSignalCable> GetSignalCablesFromOrderNumber(string orderNumber)
    {

        if (string.IsNullOrEmpty(orderNumber))
        {
            return new List<BaseSignalCable>();
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.SignalCables.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
                .Select(x => x.ToSizerObject())
                .ToList();
        }
    }

    /// <summary>
    /// Single-result form of GetSignalCablesFromOrderNumber, returning the first match or null.
    /// </summary>
    public BaseSignalCable? GetBaseSignalCableFromOrderNumber(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            return context.SignalCables.AsNoTracking()
                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
                .FirstOrDefault()?
                .ToSizerObject();
        }
    }
    #endregion
}
