/*
 * Reads linear motor catalogue data through Entity Framework Core and turns the database rows into
 * domain product objects. The main path, GetRelevantMotors, narrows the primary sections with
 * composable query filters for secondary configuration, series, ambient limits, certificates,
 * series selection and width. For each remaining section it then loads water cooling, operational
 * data for the requested cooling method and voltage, and matching curves. The other lookups fetch
 * single primary or secondary sections, or every operational variant of order numbers that match a
 * pattern. Each public method opens its own context from the provider and disposes it before
 * returning, so no tracked state is kept between calls.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.LinearMotor;
using Shared.Database.Infrastructure.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.Interfaces.Database;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System.Linq.Expressions;
using Shared.Motor.DomainModel;


namespace Shared.Database.Infrastructure.Adapters.LinearMotor
{
    /// <summary>
    /// Database adapter for linear motors; holds only the context provider, so every call works on
    /// a fresh SizerContext.
    /// </summary>
    public class LinearMotorDbAdapter(IDbContextProvider<SizerContext> sizerContextProvider) : IDBAdapterForLinearMotors
    {
        /// <summary>
        /// The provider is the only field; contexts it hands out are owned and disposed by the
        /// calling method.
        /// </summary>
        private readonly IDbContextProvider<SizerContext> _dbContextProvider = sizerContextProvider;

        public List<SeriesInformation> GetDistinctMotorSeriesInformation()
        {
            using SizerContext dbContext = _dbContextProvider.GetDbContext();
            // The context is disposed when this method returns, so the shared query must finish
            // its work inside the call.
            return CommonQueries.GetDistinctMotorSeriesInformation(dbContext);
        }

        /// <summary>
        /// Returns one product entry per primary section that passes every filter and has suitable
        /// operational data. Sections failing the precision cooler check or lacking a
        /// voltage-compatible operational row are skipped, not reported.
        /// </summary>
        public IReadOnlyList<LinearMotorProductData> GetRelevantMotors(
            double terminalVoltage,
            ProductFilterSettings? filterSettings,
            LinearMotorDimSpecs dimSpecs, 
            MotorPortfolioSelectionSettings? portfolioSettings, CancellationToken cancelToken)
        {
            List<LinearMotorProductData> result = [];

            // With no portfolio settings, or an empty series list, nothing could match the series
            // filter, so the empty list is returned without opening a context.
            if (portfolioSettings == null || portfolioSettings.MotorSeries?.Count < 1)
            {
                return result;
            }

            using SizerContext dbContext = _dbContextProvider.GetDbContext();

            // No-tracking queries keep the context light, because the rows are only read and
            // converted.
            IQueryable<LinearMotorPrimarySectionDb> qPrimeSectionDb = dbContext.LinearMotorPrimarySections.AsNoTracking();

            // Filter: Secondary Section Configuration
            qPrimeSectionDb = QuerySecondarySectionConfig(qPrimeSectionDb, dimSpecs.SecondarySectionConfig);

            // The filters below compose into one query; nothing runs on the database until ToList
            // is called in the foreach.
            qPrimeSectionDb = QuerySeriesId(qPrimeSectionDb, portfolioSettings);

            qPrimeSectionDb = QueryAmbientOptions(qPrimeSectionDb, portfolioSettings);

            qPrimeSectionDb = QueryCertificates(qPrimeSectionDb, portfolioSettings);

            // Apply product filter settings
            qPrimeSectionDb = QuerySeriesFilter(qPrimeSectionDb, filterSettings);

            // Apply product filter settings
            qPrimeSectionDb = QueryWidthFilter(qPrimeSectionDb, filterSettings);

            // Materialising the section list first lets each section start its own follow-up
            // queries on the same context.
            foreach (LinearMotorPrimarySectionDb primarySectionDb in qPrimeSectionDb.ToList())
            {
                // Water cooling is optional per order number; a null row is allowed and passed on
                // to the product data builder.
                LinearMotorWaterCoolingDb? waterCooling = dbContext.LinearMotorWaterCooling
                    .AsNoTracking()
                    .Where(wc => wc.OrderNumber == primarySectionDb.OrderNumber)
                    .FirstOrDefault();

                // Precision cooler check
                if (!EvalPrecisionCooler(waterCooling, dimSpecs.PrecisionCoolerNeeded)) continue;

                // Query for the operational data
                IQueryable<LinearMotorPrimaryOperationalDb> qOperationalData = dbContext.LinearMotorPrimaryOperationalData.AsNoTracking();

                // Operational rows are keyed by order number and cooling method, so only the rows
                // for the requested cooling method are considered.
                qOperationalData = qOperationalData.Where(op =>
                    op.OrderNumber == primarySectionDb.OrderNumber &&
                    op.CoolingMethod == dimSpecs.CoolingMethod.ToDbEnum());

                // Apply the Sizer-Limits to filter the data
                qOperationalData = QueryPowerFilter(qOperationalData, filterSettings);

                // After the power filter, only rows whose voltage range contains the rounded
                // terminal voltage stay.
                qOperationalData = QueryOperationalDataSuitabilityConditions(qOperationalData, terminalVoltage);

                // Picks the operational row whose reference voltage is nearest to the terminal
                // voltage; the first such row wins when several share that reference voltage.
                LinearMotorPrimaryOperationalDb? opData = FindOperationalDataWithClosestVoltage(qOperationalData, terminalVoltage).FirstOrDefault();

                // Sections without any suitable operational row are dropped from the result.
                if (opData == null) continue;

                (LinearMotorCurveDb? mainCurveDb, LinearMotorCurveDb? secCurveDb) = GetCurves(dbContext, terminalVoltage, opData);

                // Create the motor data object and add it to the result list
                result.Add(
                    LinearMotorCommonMethods.MakeLinearMotorProductData(primarySectionDb, opData, waterCooling, mainCurveDb, secCurveDb)
                );
            }

            // Cancellation is checked once, after the loop, so a cancel request during the
            // per-section queries surfaces only when all sections have been processed.
            cancelToken.ThrowIfCancellationRequested();

            return result;
        }

        /// <summary>
        /// Looks up one motor by order number and builds its product data for the given voltage and
        /// cooling method. It returns null only for an empty order number or an unknown primary
        /// section; a missing operational row still yields product data with null operational data
        /// and null curves.
        /// </summary>
        public LinearMotorProductData? GetMotorByConditions(LinearMotorProductDataId dataId, double terminalVoltage, LinearMotorDimSpecs dimSpecs)
        {
            if (string.IsNullOrEmpty(dataId?.OrderNumber)) return null;

            using SizerContext dbContext = _dbContextProvider.GetDbContext();

            // Find looks the section up by its key, the order number.
            LinearMotorPrimarySectionDb? basicData = dbContext.LinearMotorPrimarySections.Find(dataId.OrderNumber);
            if (basicData == null) return null;

            IQueryable<LinearMotorPrimaryOperationalDb> qOperationalData = dbContext.LinearMotorPrimaryOperationalData
                .AsNoTracking()
                .Where(op => op.OrderNumber == dataId.OrderNumber &&
                             op.CoolingMethod == dimSpecs.CoolingMethod.ToDbEnum());

            qOperationalData = QueryOperationalDataSuitabilityConditions(qOperationalData, terminalVoltage);

            // Same nearest-reference-voltage selection as in GetRelevantMotors, but without the
            // power filter.
            LinearMotorPrimaryOperationalDb? opData = FindOperationalDataWithClosestVoltage(qOperationalData, terminalVoltage).FirstOrDefault();

            LinearMotorWaterCoolingDb? waterCooling = dbContext.LinearMotorWaterCooling
                .AsNoTracking()
                .Where(wc => wc.OrderNumber == basicData.OrderNumber)
                .FirstOrDefault();

            (LinearMotorCurveDb? mainCurveDb, LinearMotorCurveDb? secCurveDb) = GetCurves(dbContext, terminalVoltage, opData);


            return LinearMotorCommonMethods.MakeLinearMotorProductData(basicData, opData, waterCooling, mainCurveDb, secCurveDb);
        }




        /// <summary>
        /// Returns one product entry per operational row of every primary section whose order
        /// number matches the given pattern, across all cooling methods and voltages. No curves are
        /// loaded, so curve data is null in every entry.
        /// </summary>
        public List<LinearMotorProductData> GetMotorsWithMatchingOrderNumber(string? matchOrderNumber,
            MotorPortfolioSelectionSettings? motorPortfolioSelectionSettings,
            CancellationToken cancelToken)
        {
            List<LinearMotorProductData> result = [];

            // An empty pattern yields an empty list without touching the database.
            if (string.IsNullOrEmpty(matchOrderNumber)) return result;

            using SizerContext dbContext = _dbContextProvider.GetDbContext();

            IQueryable<LinearMotorPrimarySectionDb> qMotor = dbContext.LinearMotorPrimarySections
                .AsNoTracking()
                  .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.OrderNumber));

            // Checked before the primary section query is enumerated, and again after the loop.
            cancelToken.ThrowIfCancellationRequested();

            // Each matching section triggers its own operational and water cooling queries while
            // the section query is being enumerated.
            foreach (LinearMotorPrimarySectionDb basicDb in qMotor)
            {
                IQueryable<LinearMotorPrimaryOperationalDb> qOperationalData = dbContext.LinearMotorPrimaryOperationalData
                    .AsNoTracking()
                    .Where(op => op.OrderNumber == basicDb.OrderNumber);

                LinearMotorWaterCoolingDb? waterCooling = dbContext.LinearMotorWaterCooling
                    .AsNoTracking()
                    .Where(wc => wc.OrderNumber == basicDb.OrderNumber)
                    .FirstOrDefault();

                foreach (LinearMotorPrimaryOperationalDb opDataDb in qOperationalData)
                {
                    // A section with several operational rows produces several result entries
                    // sharing the same primary and water cooling data.
                    result.Add(LinearMotorCommonMethods.MakeLinearMotorProductData(basicDb, opDataDb, waterCooling, null, null));
                }
            }

            cancelToken.ThrowIfCancellationRequested();

            return result;
        }

        /// <summary>
        /// Returns the basic data of one primary section, or null when the order number is empty or
        /// unknown.
        /// </summary>
        public LinearMotorPrimaryBasicData? GetPrimarySectionsBasicData(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber)) return null;

            using SizerContext dbContext = _dbContextProvider.GetDbContext();
            LinearMotorPrimarySectionDb? linearMotorPrimarySectionDb = dbContext.LinearMotorPrimarySections
                .Find(orderNumber);

            return linearMotorPrimarySectionDb?.ToSizerObject();
        }

        /// <summary>
        /// Looks up the standard and the extension secondary section separately. Each slot is
        /// filled only when its order number is non-empty, the row exists and its type matches the
        /// slot; an extended part passed as the standard order number leaves the standard slot
        /// null.
        /// </summary>
        public (LinearMotorSecondaryData? standard, LinearMotorSecondaryData? extension) GetSecondarySections(string orderNumberStandard, string orderNumberExtension)
        {
            using SizerContext dbContext = _dbContextProvider.GetDbContext();

            LinearMotorSecondaryData? standard = null;
            if (!string.IsNullOrEmpty(orderNumberStandard))
            {
                LinearMotorSecondarySectionDb? secondaryDb = dbContext.LinearMotorSecondarySections.Find(orderNumberStandard);
                // The property pattern also rejects a null row, so a missing order number leads to
                // a null slot.
                if (secondaryDb is { SecondarySectionType: LinearMotorSecondaryTypeDb.Standard })
                {
                    standard = secondaryDb?.ToSizerObject();
                }
            }

            LinearMotorSecondaryData? extension = null;
            if (!string.IsNullOrEmpty(orderNumberExtension))
            {
                LinearMotorSecondarySectionDb? secondaryDb = dbContext.LinearMotorSecondarySections.Find(orderNumberExtension);
                if (secondaryDb is { SecondarySectionType: LinearMotorSecondaryTypeDb.Extended })
                {
                    extension = secondaryDb?.ToSizerObject();
                }
            }

            return (standard, extension);
        }


        /// <summary>
        /// Returns the series id of a primary section, or null for an empty or unknown order
        /// number.
        /// </summary>
        public int? GetSeriesIdForMotor(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber)) return null;

            using SizerContext dbContext = _dbContextProvider.GetDbContext();

            LinearMotorPrimarySectionDb? primarySection = dbContext.LinearMotorPrimarySections.Find(orderNumber);

            return primarySection?.SeriesId;
        }


        /// <summary>
        /// Looks up a secondary section by order number; an empty order number returns null before
        /// any query.
        /// </summary>
        public LinearMotorSecondaryData? GetSecondaryPartByOrderNumber(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber)) return null;

            using SizerContext dbContext = _dbContextProvider.GetDbContext();
            LinearMotorSecondarySectionDb? linearMotorSecondarySectionDb = dbContext.LinearMotorSecondarySections
                .Find(orderNumber);

            // The entity may be null here when the order number is unknown; conversion is left to
            // the common builder.
            return LinearMotorCommonMethods.MakeLinearMotorSecondaryData(linearMotorSecondarySectionDb);
        }




        // Query extensions ===============================

        private IQueryable<LinearMotorPrimaryOperationalDb> QueryPowerFilter(
            IQueryable<LinearMotorPrimaryOperationalDb> queryOperational,
            ProductFilterSettings? filterSettings)
        {
            // Filter: Power
            var powerCriterion = filterSettings?.RangeFilter?
                .FirstOrDefault(x => x.CriteriaId == "ID_Power");

            // Only the first range criterion with the power id is used; without one, the query is
            // returned unchanged.
            if (powerCriterion == null) return queryOperational;

            // Bounds are inclusive: a row is removed only if its rated power is lower than the
            // minimum or greater than the maximum, as judged by the database comparison functions.
            // With min 2 and max 5, rows rated 2 and 5 are both kept.
            if (powerCriterion.MinValue != null)
            {
                queryOperational = queryOperational.Where(x => SizerDbFunctions.IsDoubleLower(x.P_Rated, powerCriterion.MinValue.Value!.Value) == false);
            }

            if (powerCriterion.MaxValue != null)
            {
                queryOperational = queryOperational.Where(x => SizerDbFunctions.IsDoubleGreater(x.P_Rated, powerCriterion.MaxValue.Value!.Value) == false);
            }

            return queryOperational;
        }

        /// <summary>
        /// Applies the same inclusive min and max logic as the power filter, but to the primary
        /// section width.
        /// </summary>
        private IQueryable<LinearMotorPrimarySectionDb> QueryWidthFilter(IQueryable<LinearMotorPrimarySectionDb> query,
            ProductFilterSettings? filterSettings)
        {
            // Filter: Width
            var widthCriterion = filterSettings?.RangeFilter?
                .FirstOrDefault(x => x.CriteriaId == "ID_Width");

            // No width criterion means no width restriction.
            if (widthCriterion == null) return query;

            if (widthCriterion.MinValue != null)
            {
                query = query.Where(x => SizerDbFunctions.IsDoubleLower(x.Width, widthCriterion.MinValue.Value!.Value) == false);
            }

            if (widthCriterion.MaxValue != null)
            {
                query = query.Where(x => SizerDbFunctions.IsDoubleGreater(x.Width, widthCriterion.MaxValue.Value!.Value) == false);
            }

            return query;
        }

        /// <summary>
        /// Restricts sections to the series ids chosen in the product series selection criterion.
        /// </summary>
        private IQueryable<LinearMotorPrimarySectionDb> QuerySeriesFilter(IQueryable<LinearMotorPrimarySectionDb> query,
            ProductFilterSettings? filterSettings)
        {
            // Filter: Select series
            var selectCriterion = filterSettings?
                .SelectionFilter?.FirstOrDefault(x => x.CriteriaId == "ID_ProductSeries");

            // Get series ids 'as' numbers from selection item ids...
            List<string>? productSeriesStringsList = selectCriterion?.SelectedValues;
            // A missing criterion or value list leaves the query unchanged, while an existing but
            // empty list, or one where no value parses, filters out every section.
            if (productSeriesStringsList != null)
            {
                // Convert the string list to an int list
                List<int> productSeriesIdListConverted = new();
                // Values that are not integers are skipped; for example "3", "x", "7" gives the id
                // list 3 and 7.
                foreach (var s in productSeriesStringsList)
                {
                    if (int.TryParse(s, out var value)) // Convert to int
                    {
                        productSeriesIdListConverted.Add(value); // Add to the result list
                    }
                }

                // Apply filter
                query = query.Where(x => productSeriesIdListConverted.Contains(x.SeriesId));
            }

            return query;
        }



        // Static helper methods =================================

        /// <summary>
        /// Checks the precision cooling requirements for a given cooling scenario.
        /// </summary>
        /// <remarks>This evaluates whether precision cooling is needed and whether the associated water cooling system supports it.
        /// - It does not consider whether water cooling itself is sufficient
        /// - but it does account for the requirements of precision cooling.</remarks>
        /// <param name="waterCooling">The water cooling data of the motor, if any.</param>
        /// <param name="precisionCoolerNeeded">Indicates whether precision cooling is required.</param>
        public static bool EvalPrecisionCooler(LinearMotorWaterCoolingDb? waterCooling, bool precisionCoolerNeeded)
        {
            // When precision cooling is required, the check fails if the motor has no water
            // cooling row or its row does not report a precision cooler; when it is not required,
            // every motor passes.
            if (precisionCoolerNeeded)
            {
                return waterCooling?.PrecisionCoolerAvailable ?? false;
            }

            return true;
        }

        /// <summary>
        /// Only the standard-with-extension configuration narrows the query, keeping sections that
        /// name an extension secondary section; every other configuration leaves it unchanged.
        /// </summary>
        public static IQueryable<LinearMotorPrimarySectionDb> QuerySecondarySectionConfig(IQueryable<LinearMotorPrimarySectionDb> query, 
                                                                        SecondarySectionConfiguration secondaryConfig)
        {
            if (secondaryConfig == SecondarySectionConfiguration.StandardWithExtension)
            {
                return query.Where(p => string.IsNullOrEmpty(p.SecondarySectionExt) == false);
            }
            return query;
        }

        /// <summary>
        /// Keeps sections whose series id is in the portfolio series list; GetRelevantMotors
        /// returns early when settings are null or that list is empty.
        /// </summary>
        public static IQueryable<LinearMotorPrimarySectionDb> QuerySeriesId(IQueryable<LinearMotorPrimarySectionDb> query,
                                                                        MotorPortfolioSelectionSettings? settings)
        {
            return query.Where(p => settings.MotorSeries.Contains(p.SeriesId));
        }

        /// <summary>
        /// Without ambient conditions no restriction is added.
        /// </summary>
        public static IQueryable<LinearMotorPrimarySectionDb> QueryAmbientOptions(IQueryable<LinearMotorPrimarySectionDb> query, 
                                                                        MotorPortfolioSelectionSettings? settings)
        {
            if (settings.AmbientConditions == null)
                return query;

            // A section qualifies only when both its maximum altitude and maximum temperature
            // reach or exceed the installation values; equal values pass.
            return query.Where(x => x.AltitudeMax >= settings.AmbientConditions.CommonConditions.InstallationAltitude && x.TemperatureMax >= settings.AmbientConditions.CommonConditions.AmbientTemperature);
        }

        public static IQueryable<LinearMotorPrimarySectionDb> QueryCertificates(IQueryable<LinearMotorPrimarySectionDb> query, MotorPortfolioSelectionSettings? settings) 
        {
            // Certificates are flag values: a section passes if it has no certificate data or
            // holds every requested flag. Requesting A and B accepts a section with A, B and C but
            // rejects one with only A.
            if (settings.ProductCertificates != ProductCertificates.None)
            {
                ProductCertificateDb portfolioCertificates = settings.ProductCertificates.ToDbEnum();

                query = query.Where(x => x.Certificates == null || (x.Certificates & portfolioCertificates) == portfolioCertificates);
            }

            return query;
        }

        /// <summary>
        /// A row is suitable when the rounded terminal voltage lies within its minimum and maximum
        /// voltage, both ends inclusive.
        /// </summary>
        public static IQueryable<LinearMotorPrimaryOperationalDb> QueryOperationalDataSuitabilityConditions(
                                                                                    IQueryable<LinearMotorPrimaryOperationalDb> query,
                                                                                    double terminalVoltage)
        {
            // RoundToSigDigits(3) returns a tuple; only its rounded part is used for the range
            // check.
            var roundedVoltage = terminalVoltage.RoundToSigDigits(3).rounded;

            return query.Where(op => op.VoltageMin <= roundedVoltage && op.VoltageMax >= roundedVoltage);
        }

        /// <summary>
        /// Loads the curves of the chosen operational row and splits them into a main and a
        /// secondary curve for the terminal voltage.
        /// </summary>
        private static (LinearMotorCurveDb? mainCurveDb, LinearMotorCurveDb? secCurveDb) GetCurves(
                                                        SizerContext? context,
                                                        double terminalVoltage,
                                                        LinearMotorPrimaryOperationalDb? opDataDb)
        {
            // Without operational data there is nothing to match, so both curves are null.
            if (opDataDb == null)
                return (null,null);

            // Curve combinations are matched on order number, cooling method and a tolerant
            // equality of the reference voltage, so the curves belong to exactly the selected
            // operational variant.
            var linearCurves = context.LinearMotorCurveCombinations
                                        .AsNoTracking()
                                        .Where(x => x.OrderNumber == opDataDb.OrderNumber &&
                                        x.CoolingMethod == opDataDb.CoolingMethod &&
                                        SizerDbFunctions.IsDoubleEqual(x.RefVoltage, opDataDb.RefVoltage))
                                        .Select(x => x.Curve)
                                        .ToList();

            return LinearMotorCommonMethods.GetMainAndSecondaryLinearCurves(linearCurves, terminalVoltage);
        }

        /// <summary>
        /// Finds the reference voltage nearest to the target and returns every row with that
        /// reference voltage. The input is enumerated twice, once to search and once to filter, so
        /// a query argument runs twice.
        /// </summary>
        private static IEnumerable<LinearMotorPrimaryOperationalDb> FindOperationalDataWithClosestVoltage(IEnumerable<LinearMotorPrimaryOperationalDb> opData, double voltage)
        {
            double minVoltDiff = double.MaxValue;
            var voltageToUse = 0.0;

            //Find closest in operational data
            foreach (var d in opData)
            {
                // Example: target 400 with rows at 380 and 425 gives differences 20 and 25, so 380
                // is chosen.
                var vDif = Math.Abs(d.RefVoltage - voltage);

                // Strictly lower means a later row with an equal difference does not replace the
                // earlier one.
                if (vDif.IsLower(minVoltDiff))
                {
                    voltageToUse = d.RefVoltage;
                    minVoltDiff = vDif;
                }
            }

            // The tolerant equality keeps every row sharing the chosen reference voltage, for
            // example two rows both at 380.
            return opData.Where(x => x.RefVoltage.IsEqual(voltageToUse));
        }
    }
}
