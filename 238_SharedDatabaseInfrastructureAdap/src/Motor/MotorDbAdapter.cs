/*
 * Answers catalogue queries for motors, gearboxes, gearbox adapters, mechanical brakes and their
 * option tables. It reads from a main EF Core context and from a second context reached through
 * _dbEncryptedContextProvider. Each public method opens its own short-lived context, builds a
 * no-tracking LINQ query filtered with the SizerDbFunctions matching helpers, and maps the rows to
 * domain objects through the ToSizerObject or ToSizerEnum extensions. Motor lookups go to an
 * IMotorQueries handler that GetMotorQueries picks from the MotorSolution, so motion-control and
 * standard motors are read by separate query classes from separate tables. Gearbox lookups share
 * private helpers that load motor-gearbox-adapter combinations, group them by gearbox key and
 * flatten them into matching order numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.Motor;
using Shared.Database.Infrastructure.Enums;
using Shared.Database.Infrastructure.Enums.Extensions;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces.Database;
using Siemens.Sizer.Significance;
using OrderNumberOperations = Shared.Common.DomainModel.Commons.OrderNumberOperations;

namespace Shared.Database.Infrastructure.Adapters.Motor
{
    /// <summary>
    /// Besides the two providers and the short-options repository built in the constructor, no
    /// state is kept between calls. Most input guards return an empty collection, an empty tuple or
    /// null instead of throwing.
    /// </summary>
    public class MotorDbAdapter : IDBAdapterForMotors
    {
        /// <summary>
        /// Source of the main context; each method asks it for a context and disposes that context
        /// at the end of its using block.
        /// </summary>
        private readonly IDbContextProvider<SizerContext> _dbContextProvider;
        /// <summary>
        /// Used only by GetThermalParameter4Motor and GetGearboxThermalParameter, which read the
        /// motor and gearbox thermal parameter tables.
        /// </summary>
        private readonly IDbContextProvider<SizerDtbeContext> _dbEncryptedContextProvider;
        /// <summary>
        /// Reduces the short options of a full gearbox or adapter order number before they are
        /// compared with MatchShortOptionsExactly in the gearbox and adapter lookups.
        /// </summary>
        private readonly ShortOptionsRepository _shortOptionsRepository;

        /// <summary>
        /// internal initialization of the motor series, if no motor series is provided by the application yet
        /// </summary>
        private const int MotorSeriesIdUndefined = -1;


        /// <summary>
        /// Stores both providers; the short-options repository gets the main provider, so it reads
        /// the same database as the gearbox queries.
        /// </summary>
        public MotorDbAdapter(IDbContextProvider<SizerContext> dbContextProvider, IDbContextProvider<SizerDtbeContext> dbEncryptedContextProvider)
        {
            _dbContextProvider = dbContextProvider;
            _dbEncryptedContextProvider = dbEncryptedContextProvider;
            _shortOptionsRepository = new ShortOptionsRepository(dbContextProvider);
        }

        /// <summary>
        /// Variant with no fixed winding connection and no order-number map; it forwards the supply
        /// system, whereas the overload below forwards null for it.
        /// </summary>
        public IReadOnlyList<MotorProductData> GetRelevantMotors(IMotorOrDriveSystemVoltageInformation voltageInfo, ProductFilterSettings filterSettings, MotorDimensioningSpecifications dimSpecs, MotorPortfolioSelectionSettings portfolioSettings, StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            return GetRelevantMotorCombinations(voltageInfo, null, null, filterSettings, dimSpecs, portfolioSettings, standardSupplySystem, cancelToken);
        }

        /// <summary>
        /// Fixes the motor connection but forwards no supply system and no order-number map. Both
        /// overloads end in GetRelevantMotorCombinations, which returns an empty list when there is
        /// no portfolio.
        /// </summary>
        public IReadOnlyList<MotorProductData> GetRelevantMotors(IMotorOrDriveSystemVoltageInformation voltageInfo, Connection motorConnection, ProductFilterSettings filterSettings, MotorDimensioningSpecifications dimSpecs, MotorPortfolioSelectionSettings portfolioSettings, CancellationToken cancelToken)
        {
            return GetRelevantMotorCombinations(voltageInfo, motorConnection, null, filterSettings, dimSpecs, portfolioSettings, null, cancelToken);
        }

        /// <summary>
        /// Passes a map of order numbers to match as matchOrderNumbers. Unlike the two
        /// GetRelevantMotors overloads, it returns an empty list at once when the voltage info or
        /// the dimensioning specs are null, before any context is opened.
        /// </summary>
        public List<MotorProductData> GetRelevantGearedMotors(IMotorOrDriveSystemVoltageInformation voltageInfo, IReadOnlyDictionary<string, List<string>> matchOrderNumbers, ProductFilterSettings filterSettings, MotorDimensioningSpecifications dimSpecs, MotorPortfolioSelectionSettings portfolioSettings, StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            List<MotorProductData> motorProductDataList = new List<MotorProductData>();
            if (voltageInfo == null)
            {
                return motorProductDataList;
            }
            if (dimSpecs == null)
            {
                return motorProductDataList;
            }

            return GetRelevantMotorCombinations(voltageInfo, null, matchOrderNumbers, filterSettings, dimSpecs,
                portfolioSettings, standardSupplySystem, cancelToken);
        }

        /// <summary>
        /// The four GetMotorByConditions overloads differ in how the voltage is given: either as a
        /// plain voltage with an optional converter series id, or as an
        /// IMotorOrDriveSystemVoltageInformation object. This overload passes no connection and the
        /// default StandardSupplySystem value. Cancellation is checked once, before the lookup.
        /// </summary>
        public MotorProductData GetMotorByConditions(MotorBaseTypeId motorBaseTypeId, double voltageForOperationalDataAndCurves, int? fcSeriesId, MotorDimensioningSpecifications motorDimensioningSpecifications, MotorSolution motorSolution, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return GetMotorByConditionsInternal(motorBaseTypeId, motorSolution, voltageForOperationalDataAndCurves, null, fcSeriesId, motorDimensioningSpecifications, default(StandardSupplySystem), cancelToken);
        }

        /// <summary>
        /// Same as the overload above, but forwards the connection and supply system chosen by the
        /// caller.
        /// </summary>
        public MotorProductData GetMotorByConditions(MotorBaseTypeId motorBaseTypeId, double voltageForOperationalDataAndCurves, Connection motorConnection, int? fcSeriesId, MotorDimensioningSpecifications motorDimensioningSpecifications, MotorSolution motorSolution, StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return GetMotorByConditionsInternal(motorBaseTypeId, motorSolution, voltageForOperationalDataAndCurves, motorConnection, fcSeriesId, motorDimensioningSpecifications, standardSupplySystem, cancelToken);
        }

        /// <summary>
        /// Voltage-info variant: the handler receives the object whole, together with a null
        /// connection and the default supply system.
        /// </summary>
        public MotorProductData GetMotorByConditions(MotorBaseTypeId motorBaseTypeId, IMotorOrDriveSystemVoltageInformation motorVoltageInfo, MotorDimensioningSpecifications motorDimensioningSpecifications, MotorSolution motorSolution, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return GetMotorByConditionsInternal(motorBaseTypeId, motorSolution, null, motorVoltageInfo, motorDimensioningSpecifications, default(StandardSupplySystem), cancelToken);
        }

        /// <summary>
        /// Voltage-info variant that also forwards the caller's connection and supply system.
        /// </summary>
        public MotorProductData GetMotorByConditions(MotorBaseTypeId motorBaseTypeId, Connection motorConnection, IMotorOrDriveSystemVoltageInformation motorVoltageInfo, MotorDimensioningSpecifications motorDimensioningSpecifications, MotorSolution motorSolution, StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return GetMotorByConditionsInternal(motorBaseTypeId, motorSolution, motorConnection, motorVoltageInfo, motorDimensioningSpecifications, standardSupplySystem, cancelToken);
        }

        /// <summary>
        /// Picks the voltage by the VoltageDataIsForDriveSystem flag. Drive-system data use
        /// DriveSystemVoltage with no converter series id; otherwise TerminalVoltage is used
        /// together with FreqConvSeriesId. Both paths use the plain-voltage internal overload with
        /// no connection. motorOrDriveSystemVoltage must not be null, because the flag is read
        /// without a check.
        /// </summary>
        public MotorProductData GetDriveSystemMotorByConditions(MotorBaseTypeId motorBaseTypeId, IMotorOrDriveSystemVoltageInformation motorOrDriveSystemVoltage, MotorDimensioningSpecifications motorDimensioningSpecifications, MotorSolution motorSolution, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            if (motorOrDriveSystemVoltage.VoltageDataIsForDriveSystem)
            {
                return GetMotorByConditionsInternal(motorBaseTypeId, motorSolution, motorOrDriveSystemVoltage.DriveSystemVoltage, null, null, motorDimensioningSpecifications, default(StandardSupplySystem), cancelToken);
            }

            return GetMotorByConditionsInternal(motorBaseTypeId, motorSolution, motorOrDriveSystemVoltage.TerminalVoltage, null, motorOrDriveSystemVoltage.FreqConvSeriesId, motorDimensioningSpecifications, default(StandardSupplySystem), cancelToken);
        }

        /// <summary>
        /// Returns null for an empty order number or for a MotorSolution that has no query handler.
        /// Otherwise the handler matches the order number and short options and receives the
        /// dimensioning specs, the optional terminal voltage and the converter series id.
        /// </summary>
        public MotorOperationalData GetMotorOperationalDataWithMatchingOrderNumber(string matchOrderNumber, string shortOptions, MotorDimensioningSpecifications dimSpecs, MotorSolution motorSolution, double? terminalVoltage, int? fcSeriesId)
        {
            if (string.IsNullOrEmpty(matchOrderNumber))
            {
                return null;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var queryHandler = GetMotorQueries(motorSolution);
                if (queryHandler == null)
                {
                    return null;
                }
                return queryHandler.GetMatchingOperationalData(context, matchOrderNumber, shortOptions, dimSpecs, terminalVoltage, fcSeriesId);
            }
        }

        /// <summary>
        /// Tries the motion-control tables first and falls back to the standard tables only when
        /// that lookup returns null. A base type present in both is therefore answered from
        /// motion-control data. Both lookups share one context.
        /// </summary>
        public MotorBasicData GetMotorBasicData(MotorBaseTypeId motorBaseTypeId, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var motorBasicData = new MotionControlMotorQueries().GetMotorBasicData(context, motorBaseTypeId, cancelToken);
                if (motorBasicData != null)
                {
                    return motorBasicData;
                }

                return new StandardMotorQueries().GetMotorBasicData(context, motorBaseTypeId, cancelToken);
            }
        }

        /// <summary>
        /// Null when neither table knows the base type; otherwise the motor type's IsTreatedAsServo
        /// result. The lookup runs without cancellation.
        /// </summary>
        public bool? GetMotorIsTreatedAsServo(MotorBaseTypeId motorBaseTypeId)
        {
            MotorBasicData basicData = GetMotorBasicData(motorBaseTypeId, CancellationToken.None);
            return basicData?.Type.IsTreatedAsServo();
        }

        /// <summary>
        /// Returns an empty list for an empty order number, null settings, or a portfolio
        /// MotorSolution that has no handler.
        /// </summary>
        public List<MotorProductData> GetMotorsWithMatchingOrderNumber(string matchOrderNumber, MotorPortfolioSelectionSettings portfolioSettings, CancellationToken cancelToken)
        {
            List<MotorProductData> motorProductDataList = new List<MotorProductData>();
            if (string.IsNullOrEmpty(matchOrderNumber))
            {
                return motorProductDataList;
            }
            if (portfolioSettings == null)
            {
                return motorProductDataList;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var queryHandler = GetMotorQueries(portfolioSettings.MotorSolution);
                if (queryHandler == null)
                {
                    return motorProductDataList;
                }
                return queryHandler.GetMotorsWithMatchingOrderNumber(context, matchOrderNumber, portfolioSettings, cancelToken);
            }
        }

        /// <summary>
        /// CommonQueries receives the open context and builds the returned list before the context
        /// is disposed.
        /// </summary>
        public List<SeriesInformation> GetDistinctMotorSeriesInformation()
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                return Common.CommonQueries.GetDistinctMotorSeriesInformation(context);
            }
        }

        public List<SeriesInformation> GetDistinctGearboxSeriesInformation()
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                return Common.CommonQueries.GetDistinctGearboxSeriesInformation(context);
            }
        }

        /// <summary>
        /// Uses the same two-table order as GetMotorBasicData and returns null for a null base type
        /// id. Motion-control products are checked with Any first; because Any has already shown
        /// that a row exists, the int FirstOrDefault there is not the fallback 0 of an empty
        /// sequence.
        /// </summary>
        public int? GetMotorSeriesIdByMotorBaseTypeId(MotorBaseTypeId motorBaseTypeId)
        {
            if (motorBaseTypeId == null)
            {
                return null;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                IQueryable<McMotorProductDb> motionControlMotorBaseTypeIdQuery = context.McMotorProducts.AsNoTracking<McMotorProductDb>();
                motionControlMotorBaseTypeIdQuery = MotionControlMotorQueries.McQueryMotorBaseTypeId(motionControlMotorBaseTypeIdQuery, motorBaseTypeId.ProductId.OrderNumber, motorBaseTypeId.ProductId.ShortOptions);
                // If a base type matches several products with different series, only the first
                // distinct series id is returned.
                if (motionControlMotorBaseTypeIdQuery.Any<McMotorProductDb>())
                {
                    return motionControlMotorBaseTypeIdQuery.Select<McMotorProductDb, int>(x => x.Basic.SeriesId).Distinct<int>().FirstOrDefault<int>();
                }

                // query standard motor product adding filters
                IQueryable<StdMotorProductDb> stdMotorBaseTypeIdQuery = StandardMotorQueries.StdQueryMotorBaseTypeId(context.StdMotorProducts.AsNoTracking<StdMotorProductDb>(), motorBaseTypeId.ProductId.OrderNumber, motorBaseTypeId.ProductId.ShortOptions);
                // With no standard match either, FirstOrDefault yields null as the series ID.
                return stdMotorBaseTypeIdQuery.Select<StdMotorProductDb, int?>(x => (int?)x.Basic.SeriesId).Distinct<int?>().FirstOrDefault<int?>();
            }
        }

        /// <summary>
        /// Mirrors GetMotorSeriesIdByMotorBaseTypeId but reads the technology column and converts
        /// it from the database enum with ToSizerEnum. A base type that neither table knows gives
        /// null.
        /// </summary>
        public MotorTechnology? GetMotorTechnologyByMotorBaseTypeId(MotorBaseTypeId motorBaseTypeId)
        {
            if (motorBaseTypeId == null)
            {
                return null;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                // query motion control motor product adding filters
                MotorTechnologyDb? technology;
                IQueryable<McMotorProductDb> motionControlMotorBaseTypeIdQuery = context.McMotorProducts.AsNoTracking<McMotorProductDb>();
                motionControlMotorBaseTypeIdQuery = MotionControlMotorQueries.McQueryMotorBaseTypeId(motionControlMotorBaseTypeIdQuery, motorBaseTypeId.ProductId.OrderNumber, motorBaseTypeId.ProductId.ShortOptions);
                if (motionControlMotorBaseTypeIdQuery.Any<McMotorProductDb>())
                {
                    technology = motionControlMotorBaseTypeIdQuery.Select<McMotorProductDb, MotorTechnologyDb>(x => x.Basic.Technology).Distinct<MotorTechnologyDb>().FirstOrDefault<MotorTechnologyDb>();
                }
                else
                {
                    // query standard motor product adding filters
                    IQueryable<StdMotorProductDb> stdMotorBaseTypeIdQuery = context.StdMotorProducts.AsNoTracking<StdMotorProductDb>();
                    stdMotorBaseTypeIdQuery = StandardMotorQueries.StdQueryMotorBaseTypeId(stdMotorBaseTypeIdQuery, motorBaseTypeId.ProductId.OrderNumber, motorBaseTypeId.ProductId.ShortOptions);
                    // The nullable cast makes FirstOrDefault return null rather than the enum's
                    // default value when no standard product matches; that null then passes
                    // through as an empty result.
                    technology = stdMotorBaseTypeIdQuery.Select<StdMotorProductDb, MotorTechnologyDb?>(x => (MotorTechnologyDb?)x.Basic.Technology).Distinct<MotorTechnologyDb?>().FirstOrDefault<MotorTechnologyDb?>();
                }
                MotorTechnologyDb? technologyDb = technology;
                return technologyDb.HasValue ? new MotorTechnology?(technologyDb.GetValueOrDefault().ToSizerEnum()) : new MotorTechnology?();
            }
        }

        /// <summary>
        /// Returns null for an empty order number or an unsupported MotorSolution. Of the handler's
        /// (ProductId, series id) pair, only the product id is returned.
        /// </summary>
        public ProductId FindMotorMatchingOrderNumberAndShortOptions(string matchOrderNumber, string matchShortOptions, MotorSolution motorSolution)
        {
            if (string.IsNullOrEmpty(matchOrderNumber))
            {
                return null;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var queryHandler = GetMotorQueries(motorSolution);
                if (queryHandler == null)
                {
                    return null;
                }
                return queryHandler.FindMotorBaseTypeMatchingOrderNumberAndShortOptions(context, matchOrderNumber, matchShortOptions, motorSolution).Item1;
            }
        }

        /// <summary>
        /// Passes the order number to the handler as given and keeps the series id. An unsupported
        /// MotorSolution gives (null, MotorSeriesIdUndefined), so the series part of that result is
        /// -1.
        /// </summary>
        public (ProductId, int) FindMotorMatchingOrderNumberAndShortOptionsWithSeriesId(string matchOrderNumber, string matchShortOptions, MotorSolution motorSolution)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var queryHandler = GetMotorQueries(motorSolution);
                if (queryHandler == null)
                {
                    return (null, MotorSeriesIdUndefined);
                }
                return queryHandler.FindMotorBaseTypeMatchingOrderNumberAndShortOptions(context, matchOrderNumber, matchShortOptions, motorSolution);
            }
        }

        /// <summary>
        /// Both the order number and the short options must be non-null, otherwise an empty list
        /// comes back. A row matches when MatchOrderNumbersWithDot accepts its order number and
        /// MatchShortOptionsExtended accepts its short options, with the row's exclusion options
        /// also taken into account.
        /// </summary>
        public List<AuxCurrentConsumption> GetAuxCurrentConsumptionsForMotor(string orderNumber, string shortOptions)
        {
            List<AuxCurrentConsumption> list = new List<AuxCurrentConsumption>();
            if (orderNumber == null || shortOptions == null)
            {
                return list;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                foreach (MotorAuxCurrentConsumptionDb dbValues in context.MotorAuxCurrentConsumptions.AsNoTracking<MotorAuxCurrentConsumptionDb>().Where<MotorAuxCurrentConsumptionDb>(x =>
                        SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) &&
                        SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, x.ShortOptionsExcl)))
                {
                    // A missing rated current stays null; the maximum current is cast to SZDouble
                    // directly.
                    SZDouble? ratedCurrent = dbValues.RatedCurrent.HasValue ? new SZDouble?((SZDouble)dbValues.RatedCurrent.Value) : new SZDouble?();
                    list.Add(new AuxCurrentConsumption(dbValues.Type.ToDbString(), ratedCurrent, (SZDouble)dbValues.MaxCurrent));
                }
                return list;
            }
        }

        /// <summary>
        /// Returns null for a null order number or an unsupported MotorSolution. The handler
        /// searches for an alternative using the frequency, the voltage and the OptimizedFor goal.
        /// </summary>
        public MotorProductData GetAlternativeMotor(string orderNumber, string shortOptions, int motorFrequency, double voltageForOperationalDataAndCurves, MotorSolution motorSolution, OptimizedFor optimizedFor)
        {
            if (orderNumber == null)
            {
                return null;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var queryHandler = GetMotorQueries(motorSolution);
                if (queryHandler == null)
                {
                    return null;
                }
                return queryHandler.GetAlternativeMotor(context, orderNumber, shortOptions, motorFrequency, voltageForOperationalDataAndCurves, optimizedFor);
            }
        }

        /// <summary>
        /// Works in two steps. First it loads the distinct order numbers of the current map table
        /// and tests each one in memory with MatchOrderNumbersWithDot. Then it queries the map rows
        /// with a Contains over the matching order numbers. The short-option test uses an empty
        /// exclusion string.
        /// </summary>
        public List<CurrentPointInCurrentMap> GetCurrentMap4Motor(
            string orderNumber, string shortOptions, Connection connection, int frequency, int? fcSeriesId)
        {
            List<string> matchingOrderNumbers;
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var allOrderNumbers = context.CharacteristicMapCurrents.AsNoTracking().Select(x => x.OrderNumber).Distinct();
                matchingOrderNumbers = new List<string>();
                // Enumerating allOrderNumbers runs the distinct query, so every stored order
                // number is brought to the client once per call.
                foreach (var currentOrderNumber in allOrderNumbers)
                {
                    if (SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, currentOrderNumber))
                    {
                        matchingOrderNumbers.Add(currentOrderNumber);
                    }
                }
                // Frequency must match exactly, and the connection is compared in its database
                // enum form.
                var query = context.CharacteristicMapCurrents.AsNoTracking()
                    .Where(x => matchingOrderNumbers.Contains(x.OrderNumber))
                    .Where(x => x.Frequency == frequency)
                    .Where(x => x.Connection == connection.ToDbEnum());
                // When a converter series is given, rows bound to that series and rows with no
                // series both qualify. With fcSeriesId null, no series filter is applied and rows
                // of every series remain.
                if (fcSeriesId != null)
                {
                    query = query.Where(x => x.FreqConvSeriesId == null || x.FreqConvSeriesId == fcSeriesId);
                }
                query = query.Where(x => SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, string.Empty));
                // Each remaining row becomes one point of voltage, speed, torque and current. The
                // list has no defined order and may be empty.
                return query.Select(x => new CurrentPointInCurrentMap(x.Voltage, x.Speed, x.Torque, x.Current)).ToList();
            }
        }

        /// <summary>
        /// The option lookups come in pairs over one table each: the Available methods project
        /// AvailableValue and the Default methods project DefaultValue, each converted with
        /// ToSizerEnum and de-duplicated. For cooling methods, an empty series id list yields an
        /// empty result.
        /// </summary>
        public IReadOnlyList<CoolingMethod> GetAvailableCoolingMethods(IReadOnlyList<int> motorSeriesIds)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {

                return context.MotorCoolingMethods.AsNoTracking()
                    .Where(x => motorSeriesIds.Contains(x.SeriesId))
                    .Select(x => x.AvailableValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
            }
        }

        public IReadOnlyList<CoolingMethod> GetDefaultCoolingMethods(IReadOnlyList<int> motorSeriesIds)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {

                return context.MotorCoolingMethods.AsNoTracking()
                    .Where(x => motorSeriesIds.Contains(x.SeriesId))
                    .Select(x => x.DefaultValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
            }
        }

        /// <summary>
        /// Unlike its default counterpart below, this method takes the pole and speed rows from
        /// MotorQueries.QueryPoleSpeedFrequencyData, which applies the series ids and the supply
        /// system itself.
        /// </summary>
        public IReadOnlyList<PoleSpeedFrequencySelection> GetAvailablePoleSpeedFrequencies(IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                return MotorQueries.QueryPoleSpeedFrequencyData(context, motorSeriesIds, supplySystem)
                    .Select(x => x.AvailableValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
            }
        }

        public IReadOnlyList<PoleSpeedFrequencySelection> GetDefaultPoleSpeedFrequencies(IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {

                // Filters MotorPolesSpeed directly by series id and by the supply-system predicate
                // from MotorQueries.
                return context.MotorPolesSpeed.AsNoTracking()
                    .Where(x => motorSeriesIds.Contains(x.SeriesId))
                    .Where(MotorQueries.GetSupplySystemPredicate<MotorPolesSpeedsDb>(supplySystem))
                    .Select(x => x.DefaultValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
            }
        }

        /// <summary>
        /// Winding options also depend on the motor frequency, which must match exactly. For
        /// example, motorFrequency 50 keeps only rows stored for 50, alongside the series and
        /// supply-system filters.
        /// </summary>
        public IReadOnlyList<WindingsSelection> GetAvailableWindings(IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem, int motorFrequency)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                return context.MotorVoltageConnections.AsNoTracking()
                    .Where(x => motorSeriesIds.Contains(x.SeriesId) && x.MotorFrequency == motorFrequency)
                    .Where(MotorQueries.GetSupplySystemPredicate<MotorVoltagesConnectionsDb>(supplySystem))
                    .Select(x => x.AvailableValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
            }
        }

        public IReadOnlyList<WindingsSelection> GetDefaultWindings(IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem, int motorFrequency)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {

                // Same filters as GetAvailableWindings, but projecting DefaultValue.
                return context.MotorVoltageConnections.AsNoTracking()
                    .Where(x => motorSeriesIds.Contains(x.SeriesId) && x.MotorFrequency == motorFrequency)
                    .Where(MotorQueries.GetSupplySystemPredicate<MotorVoltagesConnectionsDb>(supplySystem))
                    .Select(x => x.DefaultValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
            }
        }

        public IReadOnlyList<EfficiencyClass> GetAvailableEfficiencyClasses(IReadOnlyList<int> motorSeriesIds)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                List<EfficiencyClass> result = context.MotorEnergyEfficiency.AsNoTracking()
                    .Where(x => motorSeriesIds.Contains(x.SeriesId))
                    .Select(x => x.AvailableValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
                // EfficiencyClass.Any is inserted at index 0 after the query, so an empty series
                // list or a query with no matching rows still returns a list holding only Any.
                result.Insert(0, EfficiencyClass.Any);
                return result;
            }
        }

        public IReadOnlyList<EfficiencyClass> GetDefaultEfficiencyClasses(IReadOnlyList<int> motorSeriesIds)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {

                List<EfficiencyClass> result = context.MotorEnergyEfficiency.AsNoTracking()
                    .Where(x => motorSeriesIds.Contains(x.SeriesId))
                    .Select(x => x.DefaultValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
                // Any is added only when no default was found; when defaults exist, the list holds
                // just those. This differs from GetAvailableEfficiencyClasses, which always puts
                // Any first.
                if (result.Count == 0)
                {
                    result.Add(EfficiencyClass.Any);
                }

                return result;
            }
        }

        /// <summary>
        /// Lubricant options are keyed by gearbox series ids rather than motor series ids.
        /// </summary>
        public IReadOnlyList<GearLubricant> GetAvailableGearLubricants(IReadOnlyList<int> gearBoxSeriesIds)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                return context.GearLubrications.AsNoTracking()
                    .Where(x => gearBoxSeriesIds.Contains(x.SeriesId))
                    .Select(x => x.AvailableValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
            }
        }

        public IReadOnlyList<GearLubricant> GetDefaultGearLubricants(IReadOnlyList<int> gearBoxSeriesIds)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {

                return context.GearLubrications.AsNoTracking()
                    .Where(x => gearBoxSeriesIds.Contains(x.SeriesId))
                    .Select(x => x.DefaultValue.ToSizerEnum())
                    .Distinct()
                    .ToList();
            }
        }

        public DriveSystemComponentsInfo GetDriveSystemComponentsInfo(string orderNoSystem)
        {
            // OrderNumberOperations splits the system order number into its order number and short
            // options; the first component row matching both is converted with ToSizerObject.
            OrderNumberOperations orderNoSystemOp = new OrderNumberOperations(orderNoSystem);
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                return context.DriveSystemComponents.AsNoTracking()
                    .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNoSystemOp.GetOrderNumber(), x.OrderNumberSystem)
                                && SizerDbFunctions.MatchShortOptionsExtended(orderNoSystemOp.GetShortOptionsAsString(), x.ShortOptionsSystem, string.Empty))
                    .FirstOrDefault().ToSizerObject();
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null product id; this is the only explicit argument
        /// exception in the class. It uses the same two-step order-number matching as
        /// GetCurrentMap4Motor, but against MotorThermalParameter in the context from
        /// _dbEncryptedContextProvider.
        /// </summary>
        public MotorThermalParameterData GetThermalParameter4Motor(ProductId productId)
        {
            List<string> matchingOrderNumbers;
            if (productId == null)
            {
                throw new ArgumentNullException(nameof(productId));
            }

            using (SizerDtbeContext context = _dbEncryptedContextProvider.GetDbContext())
            {
                var allOrderNumbers = context.MotorThermalParameter.AsNoTracking().Select(x => x.OrderNumber).Distinct();
                matchingOrderNumbers = new List<string>();
                foreach (var currentOrderNumber in allOrderNumbers)
                {
                    if (SizerDbFunctions.MatchOrderNumbersWithDot(productId.OrderNumber, currentOrderNumber))
                    {
                        matchingOrderNumbers.Add(currentOrderNumber);
                    }
                }
                // Of the rows whose order number matched, the first one that
                // MatchShortOptionsExtended accepts, with an empty exclusion string, is converted.
                return context.MotorThermalParameter.AsNoTracking().Where(x => matchingOrderNumbers.Contains(x.OrderNumber)
                        && SizerDbFunctions.MatchShortOptionsExtended(productId.ShortOptions, x.ShortOptions, string.Empty))
                    .FirstOrDefault().ToSizerObject();
            }
        }

        /// <summary>
        /// Looks up systemic data for one motor on one gearbox. The gearbox id must be equal, the
        /// reference voltage must be equal under IsDoubleEqual, and the motor order number and
        /// short options must match. The converter series and the lubricant narrow the set further.
        /// </summary>
        public SystemicDataAtGearboxOutput GetMotorGearBoxCombinationData(string orderNumber, string shortOptions,
            string gearBoxId, int? fcSeriesId, double referenceVoltage, GearLubricant? gearLubricant)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var query = context.MotorGearboxCombinationData.AsNoTracking()
                    .Where(x => string.Equals(x.GearboxId, gearBoxId)
                                && SizerDbFunctions.IsDoubleEqual(x.ReferenceVoltage, referenceVoltage)
                                && SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber)
                                && SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, string.Empty));
                // As in GetCurrentMap4Motor, a given converter series admits rows of that series
                // and rows with no series.
                if (fcSeriesId != null)
                {
                    query = query.Where(x => x.FreqConvSeriesId == null || x.FreqConvSeriesId == fcSeriesId);
                }
                // A null gearLubricant becomes the enum's default value through GetValueOrDefault
                // before conversion, so the lubricant filter still runs. Rows with no lubricant
                // type pass for any request; rows with one must equal the expected value.
                var expectedLubricantTypeInDb = gearLubricant.GetValueOrDefault().ToDbEnum();
                query = query.Where(x => (x.LubricantType == null && x.LubricantType == null) ||
                                         (x.LubricantType != null && x.LubricantType == expectedLubricantTypeInDb));
                // The whole filtered set is loaded with ToList before the first element is taken.
                return query.ToList().FirstOrDefault().ToSizerObject();
            }
        }

        /// <summary>
        /// Needs portfolio settings and both parts of the dimensioning specs, otherwise returns an
        /// empty list. Gearboxes come from GetGearboxProducts with the ratio and output torque
        /// bounds. All their combinations are fetched in one coupling-filtered query and grouped by
        /// gearbox key. Each gearbox is then returned with its matching motor data and thermal
        /// parameters.
        /// </summary>
        public List<GearBoxProductData> GetRelevantGearboxes(ProductFilterSettings productFilterSettings,
            GearedDimensioningSpecifications dimensioningSpecifications, MotorPortfolioSelectionSettings portfolioSettings,
            double minRatio, double maxRatio, double? minOutputTorque, double? maxOutputTorque)
        {
            List<GearBoxProductData> gearBoxProductDataList = new List<GearBoxProductData>();
            if (portfolioSettings == null || dimensioningSpecifications?.MotorDimSpecs == null || dimensioningSpecifications?.GearedSpecificDimSpecs == null)
            {
                return gearBoxProductDataList;
            }            
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                List<GearboxDb> gearboxList = GetGearboxProducts(context, productFilterSettings, dimensioningSpecifications, portfolioSettings, minRatio, maxRatio, minOutputTorque, maxOutputTorque);
                if (gearboxList is null || gearboxList.Count <= 0)
                {
                    return gearBoxProductDataList;
                }

                // Loading the combinations for all ids at once avoids one combination query per
                // gearbox; the dictionary then hands each gearbox its own list.
                List<int> gearBoxIds = gearboxList.Select(x => x.Id).ToList();
                Dictionary<int, List<MotorGearboxAdapterCombinationDb>> gearboxIdUniqueCombinationsList = MakeDictionaryGearboxKey2Combinations(
                    GetMotorGearboxAdapterCombinations(context, gearBoxIds, portfolioSettings.GearboxPortfolio.Coupling));
                foreach (var gearboxDetails in gearboxList)
                {
                    List<GearBoxMatchingData> matchingDataList = new List<GearBoxMatchingData>();
                    // A gearbox with no combinations is still returned, with an empty matching
                    // list. GetGearBoxesWithMatchingOrderNumber, by contrast, drops such
                    // gearboxes.
                    if (gearboxIdUniqueCombinationsList.TryGetValue(gearboxDetails.Id, out List<MotorGearboxAdapterCombinationDb> combinations))
                    {
                        matchingDataList = CollectMatchingDataFromCombinations(combinations);
                    }

                    // The thermal lookup opens a context from the second provider for each
                    // gearbox. It uses the mounting position from the geared specs and the
                    // lubricant from the motor specs.
                    GearboxThermalParameterData thermalParameter =
                        GetGearboxThermalParameter(gearboxDetails.General.GearboxId,
                            dimensioningSpecifications.GearedSpecificDimSpecs.MountingPosition, dimensioningSpecifications.MotorDimSpecs.GearLubricantType);

                    GearBoxProductData gearBoxProductData = new GearBoxProductData(
                        gearboxDetails.General.ToSizerObject(), gearboxDetails.Mechanical.ToSizerObject(),
                        matchingDataList, gearboxDetails.WormEfficiency.ToSizerObject(),
                        gearboxDetails.Planetary.ToSizerObject(), thermalParameter);
                    gearBoxProductDataList.Add(gearBoxProductData);
                }

                return gearBoxProductDataList;
            }
        }

        /// <summary>
        /// Uses the same selection and matching as GetRelevantGearboxes, but with no ratio or
        /// torque bounds. Only general, mechanical and matching data are returned, with no worm
        /// efficiency, planetary or thermal data, so no second-provider context is opened.
        /// </summary>
        public List<GearBoxProductWithReducedData> GetRelevantGearboxesWithReducedData(ProductFilterSettings productFilterSettings, GearedDimensioningSpecifications dimensioningSpecifications, MotorPortfolioSelectionSettings portfolioSettings)
        {
            var retGearBoxProductDataList = new List<GearBoxProductWithReducedData>();
            if (portfolioSettings == null || dimensioningSpecifications?.MotorDimSpecs == null || dimensioningSpecifications?.GearedSpecificDimSpecs == null)
            {
                return retGearBoxProductDataList;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                List<GearboxDb> gearboxList = GetGearboxProducts(context, productFilterSettings, dimensioningSpecifications, portfolioSettings, null, null, null, null);
                if (gearboxList == null || gearboxList.Count <= 0)
                {
                    return retGearBoxProductDataList;
                }

                List<int> gearBoxIds = gearboxList.Select(x => x.Id).ToList();
                Dictionary<int, List<MotorGearboxAdapterCombinationDb>> gearboxIdUniqueCombinationsList = MakeDictionaryGearboxKey2Combinations(
                    GetMotorGearboxAdapterCombinations(context, gearBoxIds, portfolioSettings.GearboxPortfolio.Coupling));
                foreach (var gearboxDetails in gearboxList)
                {
                    var matchingData = new List<GearBoxMatchingData>();
                    if (gearboxIdUniqueCombinationsList.TryGetValue(gearboxDetails.Id, out var combinations))
                    {
                        matchingData = CollectMatchingDataFromCombinations(combinations);
                    }

                    var productData = new GearBoxProductWithReducedData(
                        gearboxDetails.General.ToSizerObject(),
                        gearboxDetails.Mechanical.ToSizerObject(),
                        matchingData);
                    retGearBoxProductDataList.Add(productData);
                }

                return retGearBoxProductDataList;
            }
        }

        /// <summary>
        /// Resolves the gearbox through GetGearboxByFullOrderNoInternal, which opens its own
        /// context; the context here is then used for the combination rows. Matching data come from
        /// all combinations of the gearbox with no coupling filter. Thermal data come from the
        /// given mounting position and lubricant.
        /// </summary>
        public GearBoxProductData GetGearBoxByFullOrderNo(string fullOrderNo, MountingPositions mountingPosition, GearLubricant? gearLubricant)
        {
            if (string.IsNullOrEmpty(fullOrderNo))
            {
                return null;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                GearboxDb foundItem = GetGearboxByFullOrderNoInternal(fullOrderNo, gearLubricant);
                if (foundItem == null)
                {
                    return null;
                }
                List<GearBoxMatchingData> matchingDataList = CollectMatchingData4GearboxId(context, foundItem?.Id);
                GearboxThermalParameterData gearboxThermalParameter =
                    GetGearboxThermalParameter(foundItem.General.GearboxId, mountingPosition, gearLubricant);
                return new GearBoxProductData(foundItem?.General.ToSizerObject(), foundItem?.Mechanical.ToSizerObject(),
                    matchingDataList, foundItem?.WormEfficiency.ToSizerObject(), foundItem?.Planetary.ToSizerObject(),
                    gearboxThermalParameter);
            }
        }

        /// <summary>
        /// Returns only the general data, or null when the order number is empty or no gearbox
        /// matches.
        /// </summary>
        public GearBoxGeneralData GetGearBoxGeneralData(string fullOrderNo, GearLubricant? gearLubricant)
        {
            if (string.IsNullOrEmpty(fullOrderNo))
            {
                return null;
            }
            using (_dbContextProvider.GetDbContext())
            {
                GearboxDb foundItem = GetGearboxByFullOrderNoInternal(fullOrderNo, gearLubricant);
                return foundItem?.General.ToSizerObject();
            }
        }

        /// <summary>
        /// Both parts come from a single lookup; a missing gearbox gives (null, null).
        /// </summary>
        public (GearBoxGeneralData GearBoxGeneralData, GearBoxMechanicalData GearBoxMechanicalData)
            GetGearBoxGeneralAndMechanicalData(string fullOrderNo, GearLubricant? gearLubricant)
        {
            if (string.IsNullOrEmpty(fullOrderNo))
            {
                return (null, null);
            }
            using (_dbContextProvider.GetDbContext())
            {
                GearboxDb foundItem = GetGearboxByFullOrderNoInternal(fullOrderNo, gearLubricant);
                return (foundItem?.General.ToSizerObject(),
                    foundItem?.Mechanical.ToSizerObject());
            }
        }

        /// <summary>
        /// Gearboxes are matched with MatchOrderNumbersWithQuestionMark and loaded whole, including
        /// their adapter combinations. Each one is then filtered in memory by category, lubricant
        /// and available couplings, and the ones that remain get matching and thermal data.
        /// motorPortfolioSelectionSettings must not be null, because its GearboxPortfolio is read
        /// directly.
        /// </summary>
        public List<GearBoxProductData> GetGearBoxesWithMatchingOrderNumber(string orderNumber, MotorPortfolioSelectionSettings motorPortfolioSelectionSettings, MountingPositions mountingPosition, GearLubricant? gearLubricant, CancellationToken cancelToken)
        {
            List<GearBoxProductData> gearBoxProductDataList = new List<GearBoxProductData>();
            if (string.IsNullOrEmpty(orderNumber))
            {
                return gearBoxProductDataList;
            }
            if (motorPortfolioSelectionSettings.GearboxPortfolio == null)
            {
                return gearBoxProductDataList;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var gearboxList = context.Gearboxes.AsNoTracking().Include(x => x.MotorGearboxAdapterCombinations)
                    .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.General.OrderNumber)).ToList();
                // Cancellation is checked after the load and once more after the loop, but not
                // inside the loop.
                cancelToken.ThrowIfCancellationRequested();
                foreach (var gearboxDetails in gearboxList)
                {
                    // The Komplett category is compared as Standard; any other selected category
                    // must equal the category of the gearbox type. For example, a portfolio set to
                    // Komplett keeps the gearboxes whose type converts to Standard.
                    GearboxCategory enumGbCat = motorPortfolioSelectionSettings.GearboxPortfolio.GearboxCategory == GearboxCategory.Komplett ? GearboxCategory.Standard : motorPortfolioSelectionSettings.GearboxPortfolio.GearboxCategory;
                    // select all gear boxes
                    // and select all SD2 gear boxes if Gear_SD2 is selected
                    if (gearboxDetails.General.TypeId.ToSizerObject().ConvertType2Category() != enumGbCat)
                    {
                        // skip any other gearbox
                        continue;
                    }
                    // filter by lubricant type
                    if (gearLubricant != null)
                    {
                        // A gearbox with no stored lubricant type is kept whatever lubricant was
                        // requested.
                        var enumLt = gearboxDetails.General.LubricantType;
                        if (enumLt != null)
                        {
                            var newGearLubricant = gearLubricant.Value.ToDbEnum();
                            if (enumLt != newGearLubricant)
                            {
                                // skip value different of selected value
                                continue;
                            }
                        }
                    }

                    // This runs one combination query per gearbox, filtered by the portfolio's
                    // coupling; a gearbox left with no combinations is dropped.
                    List<MotorGearboxAdapterCombinationDb> combinations = GetMotorGearboxAdapterCombinations(context, gearboxDetails.Id, motorPortfolioSelectionSettings.GearboxPortfolio.Coupling);
                    if (combinations.Count == 0)
                    {
                        continue;
                    }
                    List<GearBoxMatchingData> matchingDataList = CollectMatchingDataFromCombinations(combinations);
                    GearboxThermalParameterData thermalParameter =
                        GetGearboxThermalParameter(gearboxDetails.General.GearboxId, mountingPosition, gearLubricant);

                    GearBoxProductData gearBoxProductData = new GearBoxProductData(
                        gearboxDetails.General.ToSizerObject(), gearboxDetails.Mechanical.ToSizerObject(),
                        matchingDataList, gearboxDetails.WormEfficiency.ToSizerObject(),
                        gearboxDetails.Planetary.ToSizerObject(), thermalParameter);
                    gearBoxProductDataList.Add(gearBoxProductData);
                }

                cancelToken.ThrowIfCancellationRequested();
                return gearBoxProductDataList;
            }
        }

        /// <summary>
        /// Variant for adapter-geared selections. The category filter applies only when
        /// isLvAfeAmbPlugin is true, and Komplett is not mapped to Standard. Matching data come
        /// from every combination of the gearbox with no coupling filter, and a gearbox with no
        /// combinations is kept with an empty list.
        /// </summary>
        public List<GearBoxProductData> GetGearBoxesWithMatchingOrderNumber4AdapterGeared(string orderNumber, MotorPortfolioSelectionSettings motorPortfolioSelectionSettings, MountingPositions mountingPosition, GearLubricant? gearLubricant, CancellationToken cancelToken)
        {
            List<GearBoxProductData> gearBoxProductDataList = new List<GearBoxProductData>();
            if (string.IsNullOrEmpty(orderNumber))
            {
                return gearBoxProductDataList;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var gearboxList = context.Gearboxes.AsNoTracking().Include(x => x.MotorGearboxAdapterCombinations)
                    .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.General.OrderNumber)).ToList();
                cancelToken.ThrowIfCancellationRequested();
                foreach (var gearboxDetails in gearboxList)
                {
                    // isLvAfeAmbPlugin is true for null settings or for a MotorSolution that
                    // reports IsLowVoltage; otherwise gearboxes of every category pass.
                    var isLvAfeAmbPlugin = (motorPortfolioSelectionSettings == null) || motorPortfolioSelectionSettings.MotorSolution.IsLowVoltage();
                    if (isLvAfeAmbPlugin && gearboxDetails.General.TypeId.ToSizerObject().ConvertType2Category() != motorPortfolioSelectionSettings?.GearboxPortfolio.GearboxCategory)
                    {
                        // skip any other gearbox
                        continue;
                    }
                    // Same lubricant rule as GetGearBoxesWithMatchingOrderNumber: only a stored
                    // type that differs from the requested one excludes the gearbox.
                    if (gearLubricant != null)
                    {
                        var enumLt = gearboxDetails.General.LubricantType;
                        if (enumLt != null)
                        {
                            var newGearLubricant = gearLubricant.Value.ToDbEnum();
                            if (enumLt != newGearLubricant)
                            {
                                // skip value different of selected value
                                continue;
                            }
                        }
                    }
                    List<GearBoxMatchingData> matchingDataList = CollectMatchingData4GearboxId(context, gearboxDetails.Id);
                    GearboxThermalParameterData thermalParameter =
                        GetGearboxThermalParameter(gearboxDetails.General.GearboxId, mountingPosition, gearLubricant);

                    GearBoxProductData gearBoxProductData = new GearBoxProductData(
                        gearboxDetails.General.ToSizerObject(), gearboxDetails.Mechanical.ToSizerObject(),
                        matchingDataList, gearboxDetails.WormEfficiency.ToSizerObject(),
                        gearboxDetails.Planetary.ToSizerObject(), thermalParameter);
                    gearBoxProductDataList.Add(gearBoxProductData);
                }

                cancelToken.ThrowIfCancellationRequested();
                return gearBoxProductDataList;
            }
        }

        public (string, string) GetGearboxMatchingOrderNumberAndShortOptions(string matchOrderNumber, List<string> matchShortOptions)
        {
            // The short options are joined with single spaces, for example ["A1", "B2"] becomes
            // "A1 B2", and then checked with MatchShortOptionsBasic against each gearbox. No match
            // yields two empty strings rather than nulls.
            string shortOptionString = String.Join(" ", matchShortOptions.ToArray());
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var gbOptionFilter = context.Gearboxes.AsNoTracking().Where(x =>
                    SizerDbFunctions.MatchOrderNumbersWithDot(x.General.OrderNumber, matchOrderNumber) &&
                    SizerDbFunctions.MatchShortOptionsBasic(shortOptionString, x.General.ShortOptions)).FirstOrDefault();
                if (gbOptionFilter == null)
                {
                    return (string.Empty, string.Empty);
                }
                return (gbOptionFilter.General.OrderNumber, gbOptionFilter.General.ShortOptions);
            }
        }

        /// <summary>
        /// Returns a dictionary for Gearbox to Adapter list relationships.
        /// Key   : string of GearboxID (strong type is string)
        /// Value : list of GearBoxAdapterProductData-s (i.e. all Adapters belonging to the GearboxID,
        ///         with their corresponding thermal parameter)
        /// </summary>
        public Dictionary<string, List<GearBoxAdapterProductData>> GetGearboxAdaptersMatchingToGearboxIDs(List<string> gearboxIDs, CancellationToken cancelToken)
        {
            Dictionary<string, List<GearBoxAdapterProductData>> retDict = new Dictionary<string, List<GearBoxAdapterProductData>>();
            // A null or empty id list returns an empty dictionary without touching the database.
            if (gearboxIDs == null || gearboxIDs.Count == 0)
            {
                return retDict;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                // based on the given gearboxIDs we are collecting all adapters (unique combination including as well default or not default flag)
                // All adapter combinations are selected first and filtered afterwards on the adapter list
                var motorGearboxAdapterCombinations = context.MotorGearboxAdapterCombinations.AsNoTracking()
                    .Where(x => x.AdapterId != null && (x.ConnectionType == GearboxConnectionTypeDb.AdapterOneProduct || x.ConnectionType == GearboxConnectionTypeDb.AdapterTwoProducts)).ToList();
                
                cancelToken.ThrowIfCancellationRequested();
                // Filter Query DB
                // we are collecting additional adapter info from gearboxAdapter combination
                HashSet<string> ids = gearboxIDs.ToHashSet();
                var gearboxAdapterCombinationsFiltered = context.GearboxAdapterCombinations.AsNoTracking()
                    .Where(x => ids.Contains(x.GearboxId)).ToList();
                
                cancelToken.ThrowIfCancellationRequested();
                // we select all adapter ids referencing to a valid combination (to prevent additional adpaters which are not valid by using GearboxAdapter Combinations)
                // This must be done, to prevent to add an adapter after lubricant change, which may effect the hole unique combination
                var adapterIds = gearboxAdapterCombinationsFiltered
                    .Where(x => motorGearboxAdapterCombinations
                        .Any(y => (y.GearboxId == x.GearboxId || y.GearboxId == null) && y.AdapterId == x.AdapterId))
                    .Select(x => x.AdapterFKey).Distinct().ToList();
                
                cancelToken.ThrowIfCancellationRequested();
                //Query all adapter from database (gearBoxAdapters)
                List<GearboxAdapterDb> gearBoxAdapters = context.GearboxAdapters.AsNoTracking()
                    .Where(s => adapterIds.Contains(s.Id)).ToList();
                
                cancelToken.ThrowIfCancellationRequested();
                // Distinct keeps Dictionary.Add from throwing on repeated ids; for example, ["A",
                // "A", "B"] gives the keys A and B. Each requested id gets an entry, which may be
                // an empty list.
                foreach (var gearboxId in gearboxIDs.Distinct())
                {
                    // Each gearbox-adapter row supplies the adapter key and its TorqueM1, which
                    // later goes into the adapter's mechanical data.
                    var adapterInformationQuery = gearboxAdapterCombinationsFiltered.Where(x => x.GearboxId == gearboxId)
                        .Select(x => new ValueTuple<int, double?>(x.AdapterFKey, x.TorqueM1));
                    List<(int, double?)> adapterInformation = adapterInformationQuery.ToList();
                    
                    List<GearBoxAdapterProductData> gearBoxAdapterProductDataList = new List<GearBoxAdapterProductData>();
                    foreach (var adapterInfoDetails in adapterInformation)
                    {
                        var gearBoxAdapter = gearBoxAdapters.FirstOrDefault(s => s.Id == adapterInfoDetails.Item1);
                        // An adapter key that failed the validity check was not loaded and is
                        // skipped here.
                        if (gearBoxAdapter == null)
                        {
                            continue;
                        }
                        // The matching motors for this adapter are the combinations with the same
                        // adapter key on this gearbox or on no gearbox.
                        var adapterMatchingData = motorGearboxAdapterCombinations
                            .Where(x => (x.GearboxId == gearboxId || x.GearboxId == null) && 
                                        x.AdapterFKey == adapterInfoDetails.Item1);
                        
                        var gearBoxAdapterMatchingData = new List<GearBoxAdapterMatchingData>();
                        foreach (var adapterCombi in adapterMatchingData)
                        {
                            if (!string.IsNullOrEmpty(adapterCombi.OrderNumber))
                            {
                                // Rows with no order number are dropped; missing short options
                                // become an empty string and a missing default flag becomes false.
                                gearBoxAdapterMatchingData.Add(new GearBoxAdapterMatchingData(adapterCombi.OrderNumber, adapterCombi.ShortOptions ?? string.Empty, adapterCombi.IsDefaultAdapter.GetValueOrDefault()));
                            }
                        }

                        gearBoxAdapterProductDataList.Add(new GearBoxAdapterProductData(gearBoxAdapter.General.ToSizerObject(), gearBoxAdapter.Mechanical.ToSizerObject(adapterInfoDetails.Item2), gearBoxAdapterMatchingData));
                    }
                    retDict.Add(gearboxId, gearBoxAdapterProductDataList);
                }

                cancelToken.ThrowIfCancellationRequested();
                return retDict;
            }
        }

        /// <summary>
        /// The adapter's full order number is split, its short options are reduced by the
        /// repository, and the adapter is found with MatchShortOptionsExactly. Returns null when
        /// the order number is empty or nothing matches. The gearbox order number is optional and
        /// serves only to find the gearbox-adapter row that supplies TorqueM1.
        /// </summary>
        public GearBoxAdapterProductData GetGearBoxAdapterByFullOrderNo(string adapterFullOrderNumber, string gearboxFullOrderNumber)
        {
            if (string.IsNullOrEmpty(adapterFullOrderNumber))
            {
                return null;
            }

            OrderNumberOperations
                adapterOrderNo = new OrderNumberOperations(adapterFullOrderNumber);
            var orderNumberAdapter = adapterOrderNo.GetOrderNumber();
            var relevantAdapterOptions = _shortOptionsRepository.FilterAdapterBaseTypeOptionsFrom(adapterOrderNo.GetShortOptions());

            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var adapter = context.GearboxAdapters.AsNoTracking().Where(x =>
                        SizerDbFunctions.MatchOrderNumbersWithDot(x.General.OrderNumber, orderNumberAdapter) && SizerDbFunctions.MatchShortOptionsExactly(relevantAdapterOptions, x.General.ShortOptions))
                    .FirstOrDefault();
                if (adapter == null)
                {
                    return null;
                }
                GearboxDb gearbox = null;
                if (!string.IsNullOrEmpty(gearboxFullOrderNumber))
                {
                    OrderNumberOperations
                        gearboxOrderNo = new OrderNumberOperations(gearboxFullOrderNumber);
                    var orderNumberGearbox = gearboxOrderNo.GetOrderNumber();
                    var relevantGearboxOptions = _shortOptionsRepository.FilterGearboxBaseTypeOptionsFrom(gearboxOrderNo.GetShortOptions(), orderNumberGearbox);

                    gearbox = context.Gearboxes.Where(x =>
                        SizerDbFunctions.MatchOrderNumbersWithDot(x.General.OrderNumber, orderNumberGearbox) && SizerDbFunctions.MatchShortOptionsExactly(relevantGearboxOptions, x.General.ShortOptions)).FirstOrDefault();
                }

                // With no gearbox, or no gearbox-adapter row, combi stays null and the mechanical
                // data receive a null torque.
                GearboxAdapterCombinationDb combi = null;
                if (gearbox != null)
                {
                    combi = context.GearboxAdapterCombinations.AsNoTracking().Where(x => x.GearboxFKey == gearbox.Id && x.AdapterFKey == adapter.Id).FirstOrDefault();
                }
                // The matching data cover every motor combination of the adapter on any gearbox,
                // whichever gearbox was given.
                var combinations = context.MotorGearboxAdapterCombinations.AsNoTracking().Where(x => x.AdapterFKey == adapter.Id);
                var matchingData = new List<GearBoxAdapterMatchingData>();

                foreach (var item in combinations)
                {
                    if (!string.IsNullOrEmpty(item.OrderNumber))
                    {
                        matchingData.Add(new GearBoxAdapterMatchingData(item.OrderNumber, item.ShortOptions ?? string.Empty, item.IsDefaultAdapter.GetValueOrDefault()));
                    }
                }
                return new GearBoxAdapterProductData(adapter.General.ToSizerObject(),
                    adapter.Mechanical.ToSizerObject(combi?.TorqueM1), matchingData);
            }
        }


        /// <summary>
        /// Looks the adapter up by its exact AdapterId rather than an order number; the mechanical
        /// data always get a null torque, since no gearbox is involved.
        /// </summary>
        public GearBoxAdapterProductData GetGearBoxAdapterByAdapterId(string adapterId)
        {
            if (string.IsNullOrEmpty(adapterId))
            {
                return null;
            }

            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var adapter = context.GearboxAdapters.AsNoTracking().Where(x =>
                        x.General.AdapterId == adapterId)
                    .FirstOrDefault();
                if (adapter == null)
                {
                    return null;
                }

                var combinations = context.MotorGearboxAdapterCombinations.AsNoTracking().Where(x => x.AdapterFKey == adapter.Id);
                var matchingData = new List<GearBoxAdapterMatchingData>();

                foreach (var item in combinations)
                {
                    if (!string.IsNullOrEmpty(item.OrderNumber))
                    {
                        matchingData.Add(new GearBoxAdapterMatchingData(item.OrderNumber, item.ShortOptions ?? string.Empty, item.IsDefaultAdapter.GetValueOrDefault()));
                    }
                }
                return new GearBoxAdapterProductData(adapter.General.ToSizerObject(),
                    adapter.Mechanical.ToSizerObject(null), matchingData);
            }
        }

        public List<MechanicalBrakeProductData> GetAllMechanicalBrakes()
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                // Loads every brake with its motor combinations included and converts each one; an
                // empty table gives an empty list.
                var mechanicalBrakesList = context.MechanicalBrakes.AsNoTracking().Include(x => x.MotorBrakeCombinations)
                    .ToList();
                var dataList = new List<MechanicalBrakeProductData>();
                if (mechanicalBrakesList != null)
                {
                    foreach (var brake in mechanicalBrakesList)
                    {
                        dataList.Add(brake.ToSizerObject());
                    }
                }

                return dataList;
            }
        }

        /// <summary>
        /// Finds the motor-brake combinations that match the motor's order number and short
        /// options, then loads each combination's brake by BrakeId in a separate query. A brake
        /// named by several matching combinations is added once per combination, and a BrakeId with
        /// no brake row is skipped.
        /// </summary>
        public List<MechanicalBrakeProductData> GetMatchingBrakesForMotor(string motorOrderNumber,
            string motorShortOptions)
        {
            var mechanicalBrakesList = new List<MechanicalBrakeProductData>();
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var combinations = context.MotorBrakeCombinations.AsNoTracking().Where(x =>
                    SizerDbFunctions.MatchOrderNumbersWithDot(motorOrderNumber, x.OrderNumber) &&
                    SizerDbFunctions.MatchShortOptionsExtended(motorShortOptions, x.ShortOptions, string.Empty));
                foreach (var motorBrakeCombinationDb in combinations)
                {
                    var brakeDb = context.MechanicalBrakes.AsNoTracking().Where(x => x.BrakeId == motorBrakeCombinationDb.BrakeId).Include(x => x.MotorBrakeCombinations)
                        .FirstOrDefault();
                    if (brakeDb != null)
                    {
                        mechanicalBrakesList.Add(brakeDb.ToSizerObject());
                    }
                }

                return mechanicalBrakesList;
            }
        }

        /// <summary>
        /// Returns null for a null id. Otherwise returns the first brake with exactly that id, with
        /// its combinations included, or null if there is none.
        /// </summary>
        public MechanicalBrakeProductData GetMechanicalBrakeById(string brakeId)
        {
            if (brakeId == null)
            {
                return null;
            }

            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                return context.MechanicalBrakes.AsNoTracking().Where(x => x.BrakeId == brakeId).Include(x => x.MotorBrakeCombinations)
                    .Select(x => x.ToSizerObject()).FirstOrDefault();
            }
        }

        /// <summary>
        /// Collects base type ids from motion-control products first, then from standard products,
        /// both matched with MatchOrderNumbersWithQuestionMark. Each row is turned into product
        /// data with no voltage or specs and a Delta connection, and only DataId.MotorBaseTypeId is
        /// read from it. No de-duplication is done across the two tables.
        /// </summary>
        public List<MotorBaseTypeId> GetMotorBaseTypeIdsForMatchingOrderNumber(string matchOrderNumber)
        {
            List<MotorBaseTypeId> motorBaseTypeIds = new List<MotorBaseTypeId>();
            if (string.IsNullOrEmpty(matchOrderNumber))
            {
                return motorBaseTypeIds;
            }
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                foreach (var mcDb in context.McMotorProducts.AsNoTracking().Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber)))
                {
                    motorBaseTypeIds.Add(MotorCommonMethods.MakeMotorProductData(mcDb, null, null, null, null, null, Connection.Delta).DataId.MotorBaseTypeId);
                }

                foreach (var stdDb in context.StdMotorProducts.AsNoTracking().Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber)))
                {
                    motorBaseTypeIds.Add(MotorCommonMethods.MakeMotorProductData(stdDb, null, null, null, null, null, Connection.Delta).DataId.MotorBaseTypeId);
                }

                return motorBaseTypeIds;
            }
        }

        /// <summary>
        /// Shared by the plain-voltage overloads: it picks the handler for the MotorSolution,
        /// returns null if there is none, and otherwise lets the handler find the product within
        /// one context.
        /// </summary>
        private MotorProductData GetMotorByConditionsInternal(MotorBaseTypeId motorBaseTypeId,
            MotorSolution motorSolution, double? terminalVoltage, Connection? motorConnection, int? fcSeriesId,
            MotorDimensioningSpecifications dimSpecs, StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var queryHandler = GetMotorQueries(motorSolution);
                if (queryHandler == null)
                {
                    return null;
                }
                return queryHandler.GetMotorByConditions(context, motorBaseTypeId, terminalVoltage, motorConnection, fcSeriesId, dimSpecs, standardSupplySystem, cancelToken);
            }
        }

        /// <summary>
        /// Counterpart for callers holding a voltage-info object; the handler receives that object
        /// instead of a single voltage and a series id.
        /// </summary>
        private MotorProductData GetMotorByConditionsInternal(MotorBaseTypeId motorBaseTypeId,
            MotorSolution motorSolution, Connection? motorConnection, IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
            MotorDimensioningSpecifications dimSpecs, StandardSupplySystem standardSupplySystem, CancellationToken cancelToken)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var queryHandler = GetMotorQueries(motorSolution);
                if (queryHandler == null)
                {
                    return null;
                }
                return queryHandler.GetMotorByConditions(context, motorBaseTypeId, motorConnection, motorVoltageInfo, dimSpecs, standardSupplySystem, cancelToken);
            }
        }

        /// <summary>
        /// Opens its own context and returns an untracked entity. The full order number is split,
        /// its short options are reduced by FilterGearboxBaseTypeOptionsFrom, and the reduced
        /// options must then match the stored short options exactly.
        /// </summary>
        internal GearboxDb GetGearboxByFullOrderNoInternal(string fullOrderNo, GearLubricant? gearLubricant)
        {
            if (string.IsNullOrEmpty(fullOrderNo))
            {
                return null;
            }
            OrderNumberOperations
                gearboxOrderNo = new OrderNumberOperations(fullOrderNo);
            var orderNumberGearbox = gearboxOrderNo.GetOrderNumber();
            var relevantGearboxOptions = _shortOptionsRepository.FilterGearboxBaseTypeOptionsFrom(gearboxOrderNo.GetShortOptions(), orderNumberGearbox);

            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var query = context.Gearboxes.AsNoTracking().Where(x =>
                            SizerDbFunctions.MatchOrderNumbersWithDot(x.General.OrderNumber, orderNumberGearbox) &&
                            SizerDbFunctions.MatchShortOptionsExactly(relevantGearboxOptions, x.General.ShortOptions));
                // The lubricant filter applies only when a lubricant is given; rows with no
                // lubricant type match any requested lubricant.
                if (gearLubricant != null)
                {
                    var expectedLubricantTypeInDb = gearLubricant.Value.ToDbEnum();
                    query = query.Where(x => (x.General.LubricantType == null && x.General.LubricantType == null) ||
                                             (x.General.LubricantType != null && x.General.LubricantType == expectedLubricantTypeInDb));
                }
                return query.FirstOrDefault();
            }
        }

        /// <summary>
        /// Reads GearboxThermalParameter from the second provider's context. Returns null for a
        /// null context, an empty gearbox id, or no matching row. A row with no mounting position
        /// fits any position. The lubricant rule is the one in GetMotorGearBoxCombinationData,
        /// including the default enum value used for a null lubricant.
        /// </summary>
        internal GearboxThermalParameterData GetGearboxThermalParameter(string gearboxId, MountingPositions mountingPosition, GearLubricant? gearLubricant)
        {
            using (SizerDtbeContext context = _dbEncryptedContextProvider.GetDbContext())
            {
                if (context == null)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(gearboxId))
                {
                    return null;
                }
                var query1 = context.GearboxThermalParameter.AsNoTracking()
                    .Where(x => x.GearboxId == gearboxId)
                    .Where(x => x.MountingPosition == null || x.MountingPosition == mountingPosition.ToDbValue());
                var expectedLubricantTypeInDb = gearLubricant.GetValueOrDefault().ToDbEnum();
                var query2 = query1.Where(x => (x.LubricantType == null && x.LubricantType == null) ||
                                               (x.LubricantType != null && x.LubricantType == expectedLubricantTypeInDb));
                var item = query2.FirstOrDefault();
                return item?.ToSizerObject();
            }
        }

        /// <summary>
        /// Returns an empty list for a null context or id. Otherwise takes every combination whose
        /// gearbox key equals the id, with no coupling filter, and flattens them through
        /// CollectMatchingDataFromCombinations.
        /// </summary>
        private static List<GearBoxMatchingData> CollectMatchingData4GearboxId(SizerContext context, int? gearboxId)
        {
            if (context == null)
            {
                return new List<GearBoxMatchingData>();
            }
            if (gearboxId == null)
            {
                return new List<GearBoxMatchingData>();
            }

            List<MotorGearboxAdapterCombinationDb> combinations = context.MotorGearboxAdapterCombinations.Where(x => x.GearboxFKey == gearboxId).ToList();
            return CollectMatchingDataFromCombinations(combinations);
        }

        /// <summary>
        /// Keeps only combinations that have an order number and turns null short options into an
        /// empty string. Duplicates are kept, and the output order follows the input.
        /// </summary>
        private static List<GearBoxMatchingData> CollectMatchingDataFromCombinations(List<MotorGearboxAdapterCombinationDb> combinations)
        {
            List<GearBoxMatchingData> matchingDataList = new List<GearBoxMatchingData>();
            if (combinations == null)
            {
                return matchingDataList;
            }
            foreach (var unique in combinations)
            {
                if (!string.IsNullOrEmpty(unique.OrderNumber))
                {
                    matchingDataList.Add(new GearBoxMatchingData(unique.OrderNumber, unique.ShortOptions ?? string.Empty));
                }
            }
            return matchingDataList;
        }

        /// <summary>
        /// Groups combinations by GearboxFKey, skipping null entries and null keys. For example,
        /// combinations with keys 3, 3, 7 and null give {3: two items, 7: one item}.
        /// </summary>
        private static Dictionary<int, List<MotorGearboxAdapterCombinationDb>>
            MakeDictionaryGearboxKey2Combinations(List<MotorGearboxAdapterCombinationDb>
                motorAdapterCombinationsList)
        {
            Dictionary<int, List<MotorGearboxAdapterCombinationDb>> retDict = new Dictionary<int, List<MotorGearboxAdapterCombinationDb>>();
            if (motorAdapterCombinationsList == null)
            {
                return retDict;
            }

            foreach (MotorGearboxAdapterCombinationDb combination in motorAdapterCombinationsList)
            {
                if (combination?.GearboxFKey == null)
                {
                    // Potential adapter combination without gearbox key, filtered out.
                    continue;
                }

                if (retDict.TryGetValue(combination.GearboxFKey.Value, out _))
                {
                    retDict[combination.GearboxFKey.Value].Add(combination);
                }
                else
                {
                    retDict.Add(combination.GearboxFKey.Value, new List<MotorGearboxAdapterCombinationDb> { combination });
                }
            }

            return retDict;
        }


        /// <summary>
        /// Bulk form: fetches all combinations whose gearbox key is in gearBoxIds, then applies the
        /// coupling filter from MotorQueries.QueryGearBoxCoupling.
        /// </summary>
        private static List<MotorGearboxAdapterCombinationDb>
            GetMotorGearboxAdapterCombinations(SizerContext context, List<int> gearBoxIds,
                GearboxCoupling gbCoupling)
        {
            return MotorQueries.QueryGearBoxCoupling(
                    context.MotorGearboxAdapterCombinations.AsNoTracking().Where(x => x.GearboxFKey != null && gearBoxIds.Contains(x.GearboxFKey.Value)),
                    gbCoupling)
                .ToList();
        }

        /// <summary>
        /// Single-gearbox form of the same query, called once per gearbox by
        /// GetGearBoxesWithMatchingOrderNumber.
        /// </summary>
        private static List<MotorGearboxAdapterCombinationDb>
            GetMotorGearboxAdapterCombinations(SizerContext context, int gearBoxId,
                GearboxCoupling gbCoupling)
        {
            var queryFullListGearbox = context.MotorGearboxAdapterCombinations.AsNoTracking().Where(x => x.GearboxFKey != null && x.GearboxFKey.Value == gearBoxId);

            var queryGearCoupling = MotorQueries.QueryGearBoxCoupling(queryFullListGearbox, gbCoupling);

            return queryGearCoupling.ToList();
        }

        /// <summary>
        /// Builds the gearbox query in a fixed order: series, explosion protection, the optional
        /// ratio and torque bounds, dimensioning specs, and finally the product filter, then loads
        /// it with one ToList. Returns an empty list for a null context or an empty Gearboxes
        /// table, the latter checked with a separate Any query. portfolioSettings must not be null;
        /// both callers check it first.
        /// </summary>
        private static List<GearboxDb> GetGearboxProducts(SizerContext context, ProductFilterSettings productFilterSettings, GearedDimensioningSpecifications dimensioningSpecifications, MotorPortfolioSelectionSettings portfolioSettings, double? minRatio, double? maxRatio, double? minOutputTorque, double? maxOutputTorque)
        {
            if (context == null)
            {
                return new List<GearboxDb>();
            }
            if (!context.Gearboxes.Any())
            {
                return new List<GearboxDb>();
            }
            var queryFullListGearbox = context.Gearboxes.AsNoTracking().AsQueryable();
            // A null GearboxSeries list means no series filter is applied, not that no gearboxes
            // are selected.
            if (portfolioSettings.GearboxSeries != null)
            {
                queryFullListGearbox = queryFullListGearbox.Where(x => portfolioSettings.GearboxSeries.Contains(x.General.SeriesId));
            }

            var queryGearExplosionProtection = MotorQueries.QueryGearExplosionProtection(queryFullListGearbox, portfolioSettings);
            // The bounds are inclusive, and each one is skipped when null. With minRatio 5 and
            // maxRatio 20, a gearbox of ratio 5 or 20 is kept and one of ratio 20.5 is not.
            if (minRatio != null)
            {
                queryGearExplosionProtection = queryGearExplosionProtection.Where(x => x.Mechanical.Ratio >= minRatio);
            }

            if (maxRatio != null)
            {
                queryGearExplosionProtection = queryGearExplosionProtection.Where(x => x.Mechanical.Ratio <= maxRatio);
            }

            // The torque bounds apply to the continuous output torque.
            if (minOutputTorque != null)
            {
                queryGearExplosionProtection =
                    queryGearExplosionProtection.Where(x => x.Mechanical.OutputTorqueContinuous >= minOutputTorque);
            }

            if (maxOutputTorque != null)
            {
                queryGearExplosionProtection =
                    queryGearExplosionProtection.Where(x => x.Mechanical.OutputTorqueContinuous <= maxOutputTorque);
            }

            queryFullListGearbox = MotorQueries.QueryGearDimensioningSpecifications(queryGearExplosionProtection, dimensioningSpecifications);
            queryFullListGearbox = MotorQueries.QueryGearboxFilterConditions(queryFullListGearbox, productFilterSettings);
            return queryFullListGearbox.ToList();

        }

        /// <summary>
        /// Maps MotorSolution to a query handler. The five servo, spindle and torque solutions and
        /// ExtraLowVoltageBrushless use MotionControlMotorQueries; ConverterDutyMotor and
        /// MainsMotorAtConverter use StandardMotorQueries. Any other value gives null, which every
        /// caller checks before use. A new handler is created on each call.
        /// </summary>
        private IMotorQueries GetMotorQueries(MotorSolution motorSolution)
        {
            IMotorQueries queryHandler;
            switch (motorSolution)
            {
                case MotorSolution.Servo:
                    queryHandler = new MotionControlMotorQueries();
                    break;
                case MotorSolution.SpindleCompact:
                    queryHandler = new MotionControlMotorQueries();
                    break;
                case MotorSolution.SpindleBuiltIn:
                    queryHandler = new MotionControlMotorQueries();
                    break;
                case MotorSolution.TorqueComplete:
                    queryHandler = new MotionControlMotorQueries();
                    break;
                case MotorSolution.TorqueBuiltin:
                    queryHandler = new MotionControlMotorQueries();
                    break;
                case MotorSolution.ConverterDutyMotor:
                    queryHandler = new StandardMotorQueries();
                    break;
                case MotorSolution.MainsMotorAtConverter:
                    queryHandler = new StandardMotorQueries();
                    break;
                case MotorSolution.ExtraLowVoltageBrushless:
                    queryHandler = new MotionControlMotorQueries();
                    break;
                default:
                    queryHandler = null;
                    break;
            }

            return queryHandler;
        }

        /// <summary>
        /// Returns an empty list when the portfolio is null, its MotorSeries list is empty, or its
        /// MotorSolution has no handler. A null MotorSeries does not trigger the guard, because the
        /// lifted comparison with 1 is false. Otherwise the handler works in two passes on one
        /// context: first it gathers a pre-filtered set of base type ids, then it builds full
        /// product data for those ids, receiving the connection and supply system.
        /// </summary>
        private List<MotorProductData> GetRelevantMotorCombinations(IMotorOrDriveSystemVoltageInformation voltageInfo,
            Connection? motorConnection, IReadOnlyDictionary<string, List<string>> matchOrderNumbers, ProductFilterSettings filterSettings,
            MotorDimensioningSpecifications dimSpecs, MotorPortfolioSelectionSettings portfolioSettings,
            StandardSupplySystem? standardSupplySystem, CancellationToken cancelToken)
        {
            List<MotorProductData> motorProductDataList = new List<MotorProductData>();
            if (portfolioSettings == null || portfolioSettings.MotorSeries?.Count < 1)
            {
                return motorProductDataList;
            }
            var queryHandler = GetMotorQueries(portfolioSettings.MotorSolution);
            if (queryHandler == null)
            {
                return motorProductDataList;
            }

            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var motorBaseTypeIdsPreFilter = queryHandler.GetRelevantMotorBaseTypeIds(context, matchOrderNumbers, voltageInfo, filterSettings, dimSpecs, portfolioSettings);
                motorProductDataList = queryHandler.GetMotorProductsFromBaseTypeIds(context, motorBaseTypeIdsPreFilter, motorConnection, matchOrderNumbers,
                    voltageInfo, filterSettings, dimSpecs, portfolioSettings, standardSupplySystem, cancelToken);

                return motorProductDataList;
            }
        }

        /// <summary>
        /// The inputs have no guard. The first encoder row that matches the order number and the
        /// short options, with the row's exclusion options applied, is converted; the result is
        /// null when none matches.
        /// </summary>
        public MotorEncoderData GetMotorEncoderData(string orderNumber, string shortOptions)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                var motorEncoderDataDb =context.MotorEncoder.AsNoTracking()
                    .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, x.ShortOptionsExcl)).FirstOrDefault();
                return motorEncoderDataDb?.ToSizerObject();
            }
        }
    }
}
