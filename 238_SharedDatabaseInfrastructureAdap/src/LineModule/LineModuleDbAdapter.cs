/*
 * Reads line module products and their related accessories from the sizer database and turns the
 * entity rows into domain product data. Each public method asks the context provider for a fresh
 * context, runs its query with no change tracking, materialises the rows and disposes the context
 * before returning. Line modules split into two paths by construction type. Combi modules are
 * joined to their combination row and three to four motor modules, while all other modules are
 * built alone, optionally with their parallel-operation rows. The private Build methods hold the
 * entity-to-domain mapping shared by both paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainModel.LineModule.ProductData.Parallel;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;
using Shared.Database.Infrastructure.Enums.Extensions;
using Siemens.Sizer.Significance;
using LineModuleType = Shared.Common.DomainModel.Commons.Enums.LineModule;

namespace Shared.Database.Infrastructure.Adapters.LineModule
{
    /// <summary>
    /// Implements the line module database interface. Query methods build results through the
    /// private Build methods and CompareProductData; the class holds no state beyond its two
    /// injected dependencies.
    /// </summary>
    public class LineModuleDbAdapter : IDBAdapterForLineModules
    {
        /// <summary>
        /// Supplies a new context per call; every method wraps it in a using so no context outlives
        /// the call that opened it.
        /// </summary>
        private readonly IDbContextProvider<SizerContext> _dbContextProvider;
        /// <summary>
        /// Decides per series id whether a product may be returned. It is consulted for the
        /// non-combi list and for single lookups by order number.
        /// </summary>
        private readonly IProductSeriesFeatureFilter _seriesFilter;

        public LineModuleDbAdapter(IDbContextProvider<SizerContext> dbContextProvider, IProductSeriesFeatureFilter seriesFilter)
        {
            _dbContextProvider = dbContextProvider;
            _seriesFilter = seriesFilter;
        }

        /// <summary>
        /// Returns either the combi list or the non-combi list, never both, sorted ascending by
        /// rated power. Example: modules rated 36, 16 and 55 come back in the order 16, 36, 55.
        /// </summary>
        public IEnumerable<BaseLineModuleProductData> GetLineModules(ProductFilterSettings productFilterSettings, bool isForCombi)
        {
            List<BaseLineModuleProductData> lineModuleProductData;
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                // Both branches fully enumerate their query into a list inside the using block,
                // which is what lets the sort below run after the context is disposed.
                if (isForCombi)
                {
                    lineModuleProductData = GetCombiProductData(context, productFilterSettings);
                }
                else
                {
                    lineModuleProductData = GetLineModuleProductData(context, productFilterSettings);
                }
            }

            // Sorting happens in memory with CompareProductData, so powers the significance
            // comparer treats as equal count as ties and keep no defined order between them.
            lineModuleProductData.Sort(CompareProductData);

            return lineModuleProductData;
        }

        /// <summary>
        /// Builds one CombiProductData per combination that an inner join can link to a filtered
        /// line module and to motor modules in slots one to three. A line module with several
        /// combination rows yields several entries.
        /// </summary>
        private List<BaseLineModuleProductData> GetCombiProductData(SizerContext context, ProductFilterSettings productFilterSettings)
        {
            List<BaseLineModuleProductData> productData = new();

            // The third argument is passed as true here, unlike the non-combi path; the query's
            // handling of it is defined in LineModuleQueries.
            var lineModuleData = LineModuleQueries.QueryProductFilterSettings(context.LineModuleProducts.AsNoTracking(), productFilterSettings, true);

            var lineModuleAndCombiCombiData = lineModuleData.Join(context.CombiCombinations, lm => lm.OrderNumber, cc => cc.OrderNumber,
                (lm, cc) => new { LineModule = lm, CombiCombinations = cc });

            // These three joins are inner joins, so a combination whose first, second or third
            // motor module order number has no motor module row is dropped from the result.
            var lineModuleAndCombiCombiAndTypeOfConstructionData = lineModuleAndCombiCombiData.Join(context.MotorModuleProducts, combined => combined.CombiCombinations.CombiMM1, mm => mm.OrderNumber,
                (combined, mm) => new { combined.LineModule, combined.CombiCombinations, MotorModule1 = mm });
            var jointTypeOfConstructionData = lineModuleAndCombiCombiAndTypeOfConstructionData.Join(context.MotorModuleProducts, combined => combined.CombiCombinations.CombiMM2, mm => mm.OrderNumber,
                (combined, mm) => new { combined.LineModule, combined.CombiCombinations, combined.MotorModule1, MotorModule2 = mm });
            var motorModul3TypeOfConstructionData = jointTypeOfConstructionData.Join(context.MotorModuleProducts, combined => combined.CombiCombinations.CombiMM3, mm => mm.OrderNumber,
                (combined, mm) => new { combined.LineModule, combined.CombiCombinations, combined.MotorModule1, combined.MotorModule2, MotorModule3 = mm });
            // The fourth slot is a lookup rather than a join, so a combination without a fourth
            // motor module is kept and carries null in MotorModule4.
            var motorModul4TypeOfConstructionData = motorModul3TypeOfConstructionData.Select(
                combined => new
                {
                    combined.LineModule,
                    combined.CombiCombinations,
                    combined.MotorModule1,
                    combined.MotorModule2,
                    combined.MotorModule3,
                    MotorModule4 = context.MotorModuleProducts.FirstOrDefault(mm => mm.OrderNumber == combined.CombiCombinations.CombiMM4)
                });

            // Enumerating here runs the whole composed query; each row is then mapped in memory.
            foreach (var result in motorModul4TypeOfConstructionData)
            {
                productData.Add(BuildCombiProductData(result.LineModule, result.CombiCombinations, result.MotorModule1, result.MotorModule2, result.MotorModule3, result.MotorModule4));
            }

            return productData;
        }

        /// <summary>
        /// Returns every non-combi line module that passes both the product filter settings and the
        /// series availability filter.
        /// </summary>
        private List<BaseLineModuleProductData> GetLineModuleProductData(SizerContext context, ProductFilterSettings productFilterSettings)
        {
            List<BaseLineModuleProductData> productData = new();

            // Combi modules are excluded in the database query, before any row reaches memory.
            var lineModuleData = LineModuleQueries.QueryProductFilterSettings(context.LineModuleProducts.AsNoTracking(), productFilterSettings).Where(x => x.TypeOfConstruction != TypeOfConstructionDb.Combi);

            foreach (var result in lineModuleData)
            {
                // The series check runs in memory per row, since IsAvailable is an ordinary method
                // call on the injected filter.
                if (_seriesFilter.IsAvailable(result.SeriesId))
                {
                    productData.Add(BuildLineModuleProductData(result));
                }
            }

            return productData;
        }

        /// <summary>
        /// Looks a module up without a supply voltage constraint.
        /// </summary>
        public BaseLineModuleProductData? GetLineModuleByOrderNumber(string orderNumber)
        {
            return GetLineModuleByOrderNumber(orderNumber, null);
        }

        /// <summary>
        /// Returns null when no row matches or when the series is unavailable. Otherwise the result
        /// is parallel-capable or plain line module data for non-combi modules, and combi data for
        /// combi modules.
        /// </summary>
        public BaseLineModuleProductData? GetLineModuleByOrderNumber(string orderNumber, double? lineVoltage)
        {
            BaseLineModuleProductData? baseLineModuleProductData;

            using var context = _dbContextProvider.GetDbContext();
            var result = context.LineModuleProducts.AsNoTracking().Where(x => x.OrderNumber == orderNumber);

            if (lineVoltage != null)
            {
                // Both bounds are strict. Example: with a range of 380 to 480, a line voltage of
                // 480 matches nothing, so null is returned, while 479 matches.
                result = result.Where(x => lineVoltage > (double)x.MinSupplyVoltage && lineVoltage < (double)x.MaxSupplyVoltage);
            }

            // If several rows share the order number and fit the voltage, only the first returned
            // by the database is used.
            var dbObject = result.FirstOrDefault();
            if (dbObject is null || !_seriesFilter.IsAvailable(dbObject.SeriesId))
            {
                return null;
            }

            // Parallel rows are looked up by the series id and product id pair. When any exist,
            // BuildLineModuleProductData returns ParallelLineModuleProductData instead of plain
            // LineModuleProductData.
            if (dbObject.TypeOfConstruction != TypeOfConstructionDb.Combi)
            {
                // Also get ParallelLineModuleData for now
                var parallelData = context.ParallelLineModules.AsNoTracking()
                                                              .Where(x => x.SeriesId == dbObject.SeriesId && x.ProductId == dbObject.ProductId)
                                                              .ToList();

                baseLineModuleProductData = BuildLineModuleProductData(dbObject, parallelData);
            }
            else
            {
                // Combi branch: the combination row is joined to motor modules one to three by
                // inner joins and to the fourth by a nullable lookup, the same shape as the list
                // query.
                var lineModuleAndCombiCombiData = context.LineModuleProducts.Join(context.CombiCombinations, lm => dbObject.OrderNumber, cc => cc.OrderNumber,
                    (lm, cc) => new { CombiCombinations = cc });

                var lineModuleAndCombiCombiQueryAndTypeOfConstructionData = lineModuleAndCombiCombiData.Join(context.MotorModuleProducts, combined => combined.CombiCombinations.CombiMM1, mm => mm.OrderNumber,
                    (combined, mm) => new { combined.CombiCombinations, MotorModule1 = mm });
                var jointTypeOfConstructionData = lineModuleAndCombiCombiQueryAndTypeOfConstructionData.Join(context.MotorModuleProducts, combined => combined.CombiCombinations.CombiMM2, mm => mm.OrderNumber,
                    (combined, mm) => new { combined.CombiCombinations, combined.MotorModule1, MotorModule2 = mm });
                var motorModul3TypeOfConstructionData = jointTypeOfConstructionData.Join(context.MotorModuleProducts, combined => combined.CombiCombinations.CombiMM3, mm => mm.OrderNumber,
                    (combined, mm) => new { combined.CombiCombinations, combined.MotorModule1, combined.MotorModule2, MotorModule3 = mm });
                var motorModul4TypeOfConstructionData = motorModul3TypeOfConstructionData.Select(
                    combined => new
                    {
                        dbObject,
                        CombiCombinationsDb = combined.CombiCombinations,
                        MotorModule1Db = combined.MotorModule1,
                        MotorModule2Db = combined.MotorModule2,
                        MotorModule3Db = combined.MotorModule3,
                        MotorModule4Db = context.MotorModuleProducts.FirstOrDefault(mm => mm.OrderNumber == combined.CombiCombinations.CombiMM4)
                    });

                // First throws when the composed query yields no row, for example when a motor
                // module in slots one to three is missing, so a combi module without a complete
                // combination raises instead of returning null.
                var combiRow = motorModul4TypeOfConstructionData.First();

                // Combi data is built without parallel rows, so parallel information is not
                // attached on this path.
                baseLineModuleProductData = BuildCombiProductData(dbObject, combiRow.CombiCombinationsDb, combiRow.MotorModule1Db, combiRow.MotorModule2Db, combiRow.MotorModule3Db, combiRow.MotorModule4Db);
            }
            return baseLineModuleProductData;
        }

        /// <summary>
        /// Order numbers are matched with the dotted matching rule and short options with the basic
        /// rule, both as database functions. When nothing matches, the builder returns null.
        /// </summary>
        public ActiveInterfaceModuleData GetActiveInterfaceModule(string orderNumber, string shortOptions)
        {
            using SizerContext context = _dbContextProvider.GetDbContext();
            var val = context.ActiveInterfaceModules.AsNoTracking().FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions));
            return BuildActiveInterfaceModuleData(val);
        }

        /// <summary>
        /// Same matching as the active interface module lookup, applied to basic line filters; the
        /// first match is mapped or null is returned.
        /// </summary>
        public BasicLineFilterData GetBasicLineFilter(string orderNumber, string shortOptions)
        {
            using SizerContext context = _dbContextProvider.GetDbContext();
            var val = context.BasicLineFilters.AsNoTracking().FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions));
            return BuildBasicLineFilterData(val);
        }

        /// <summary>
        /// Returns the raw order number of every basic line filter row, with no filtering or
        /// de-duplication.
        /// </summary>
        public IEnumerable<string> GetBasicLineFilterMlfbs()
        {
            using SizerContext context = _dbContextProvider.GetDbContext();
            var result = context.BasicLineFilters.AsNoTracking().Select(x => x.OrderNumber).ToArray();
            return result;
        }

        /// <summary>
        /// Same order number and short option matching, applied to line reactors.
        /// </summary>
        public LineReactorData GetLineReactor(string orderNumber, string shortOptions)
        {
            using SizerContext context = _dbContextProvider.GetDbContext();
            var val = context.LineReactors.AsNoTracking().FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions));
            return BuildLineReactorData(val);
        }

        /// <summary>
        /// Same order number and short option matching, applied to voltage sensing modules.
        /// </summary>
        public VoltageSensingModuleData GetVoltageSensingModule(string orderNumber, string shortOptions)
        {
            using SizerContext context = _dbContextProvider.GetDbContext();
            var val = context.VoltageSensingModuleProducts.AsNoTracking().FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions));
            return BuildVoltageSensingModuleData(val);
        }

        /// <summary>
        /// Returns null when the line module, the combination row or any of the first three motor
        /// modules is null; the fourth motor module may be null.
        /// </summary>
        private CombiProductData? BuildCombiProductData(LineModuleDb lineModuleDb, CombiCombinationsDb combiCombinationsDb, MotorModuleDb motorModule1Db, MotorModuleDb motorModule2Db, MotorModuleDb motorModule3Db, MotorModuleDb? motorModuleExDb)
        {
            if (lineModuleDb is null || combiCombinationsDb is null || motorModule1Db is null || motorModule2Db is null || motorModule3Db is null)
            {
                return null;
            }

            // Called without parallel rows, so this yields plain LineModuleProductData whose three
            // parts are copied into the combi object below.
            var baseCombiLineModuleProductData = BuildLineModuleProductData(lineModuleDb);

            var combiCombinationsData = BuildCombiCombinationsData(combiCombinationsDb, motorModule1Db, motorModule2Db, motorModule3Db, motorModuleExDb);

            var combiProductData = new CombiProductData(baseCombiLineModuleProductData.GeneralData, baseCombiLineModuleProductData.ElectricalData, baseCombiLineModuleProductData.DeratingCurveData, combiCombinationsData);
            return combiProductData;
        }

        /// <summary>
        /// Maps a line module row into general, electrical and derating data. A null row gives null
        /// despite the non-nullable return type, and the calling code reads fields only from rows
        /// it has checked.
        /// </summary>
        private BaseLineModuleProductData BuildLineModuleProductData(LineModuleDb? lineModuleDb, IEnumerable<ParallelLineModulesDb>? parallelLineModulesDb = null)
        {
            if (lineModuleDb == null)
            {
                return null!;
            }

            // Enum-like columns go through the shared ToSizerEnum and ToDbString extensions, and
            // numeric columns are cast to SZDouble.
            LineModuleGeneralData lineModuleGeneralData = new LineModuleGeneralData(
                lineModuleDb.OrderNumber,
                lineModuleDb.ShortOptions,
                lineModuleDb.SeriesName,
                lineModuleDb.SeriesId,
                lineModuleDb.ProductId,
                lineModuleDb.ProductDescription.ToSizerEnum(),
                lineModuleDb.ProductDescription.ToDbString(),
                lineModuleDb.FrameSize,
                lineModuleDb.TypeOfConstruction.ToSizerEnum(),
                lineModuleDb.CoolingMethod.ToSizerEnum(),
                new ProductDimensions(lineModuleDb.Width, lineModuleDb.Height, lineModuleDb.Depth),
                (SZDouble)lineModuleDb.MaxCableLengthShielded,
                lineModuleDb.ProductId.IdToSizerEnum(),
                lineModuleDb.DriveCliqCompatible,
                lineModuleDb.IsMoveable,
                lineModuleDb.ConnectableSides.ToSizerEnum(),
                (SZDouble)lineModuleDb.MaxAltitude, (SZDouble)lineModuleDb.MaxAmbientTemperature,
                lineModuleDb.SeriesNameShort,
                lineModuleDb.MaxParallel,
                lineModuleDb.TransformerWindings);

            LineModuleElectricalData lineModuleElectricalData = new LineModuleElectricalData(
                (SZDouble)lineModuleDb.RatedPower,
                (SZDouble)lineModuleDb.MaxPower,
                (SZDouble)lineModuleDb.DcLinkCapacity,
                lineModuleDb.DcLinkCapacity400V50Hz != null ? (SZDouble)(double)lineModuleDb.DcLinkCapacity400V50Hz : default,
                (SZDouble)lineModuleDb.ElectronicsCurrentConsumption24V,
                (SZDouble)lineModuleDb.RatedDCLinkCurrent,
                (SZDouble)(double)lineModuleDb.MinSupplyVoltage,
                lineModuleDb.DcLinkCurrentCarryingCapacity);

            // The four curve columns are converted with ToSizerCurve and passed on with the
            // null-forgiving operator, so no null check is made on them here.
            LineModuleDeratingCurveData lineModuleDeratingCurveData = new LineModuleDeratingCurveData(
                lineModuleDb.AmbientConditionFactorCurrent.ToSizerCurve()!,
                lineModuleDb.RatedPowerFactorVoltage.ToSizerCurve()!,
                lineModuleDb.MaxPowerFactorVoltage.ToSizerCurve()!,
                lineModuleDb.PowerFactorPallelLineModule.ToSizerCurve()!);

            // Only a non-empty parallel sequence switches the result type; null and empty both
            // fall through to plain line module data.
            if (parallelLineModulesDb != null && parallelLineModulesDb.Any())
            {
                // Select is lazy, so each parallel row is converted when the resulting sequence is
                // enumerated, and an unparsable separation value surfaces only then.
                var parallelLineModuleRelatedData = parallelLineModulesDb.Select(BuildParallelLineModuleRelatedData);

                return new ParallelLineModuleProductData(lineModuleGeneralData, lineModuleElectricalData, lineModuleDeratingCurveData, parallelLineModuleRelatedData);
            }

            return new LineModuleProductData(lineModuleGeneralData, lineModuleElectricalData, lineModuleDeratingCurveData);
        }

        /// <summary>
        /// Converts each motor module row into its rated current, maximum current, order number and
        /// series id. Slots one to three are required; the fourth becomes null when absent. The
        /// extension motor module limits come from the combination row.
        /// </summary>
        private CombiCombinationsData BuildCombiCombinationsData(CombiCombinationsDb combiCombinationsDb, MotorModuleDb motorModule1Db, MotorModuleDb motorModule2Db, MotorModuleDb motorModule3Db, MotorModuleDb? motorModule4Db)
        {
            // Reached only from BuildCombiProductData after the same null checks, so this guard
            // returns null only if called from elsewhere.
            if (combiCombinationsDb == null || motorModule1Db == null || motorModule2Db == null || motorModule3Db == null)
            {
                return null!;
            }

            var internalCombiMotorModuleData1 = new InternalCombiMotorModuleData(
                (SZDouble)motorModule1Db.RatedCurrent,
                (SZDouble)motorModule1Db.MaxCurrent,
                motorModule1Db.OrderNumber,
                motorModule1Db.SeriesId);

            var internalCombiMotorModuleData2 = new InternalCombiMotorModuleData(
                (SZDouble)motorModule2Db.RatedCurrent,
                (SZDouble)motorModule2Db.MaxCurrent,
                motorModule2Db.OrderNumber,
                motorModule2Db.SeriesId);

            var internalCombiMotorModuleData3 = new InternalCombiMotorModuleData(
                (SZDouble)motorModule3Db.RatedCurrent,
                (SZDouble)motorModule3Db.MaxCurrent,
                motorModule3Db.OrderNumber,
                motorModule3Db.SeriesId);

            var internalCombiMotorModuleExData1 = motorModule4Db == null ? null : new InternalCombiMotorModuleData(
                (SZDouble)motorModule4Db.RatedCurrent,
                (SZDouble)motorModule4Db.MaxCurrent,
                motorModule4Db.OrderNumber,
                motorModule4Db.SeriesId);

            CombiCombinationsData combiCombinationsData = new CombiCombinationsData(
                internalCombiMotorModuleData1, internalCombiMotorModuleData2, internalCombiMotorModuleData3,
                internalCombiMotorModuleExData1,
                combiCombinationsDb.ExtMM_MaxCurrent,
                combiCombinationsDb.ExtMM_MaxAxesCount,
                combiCombinationsDb.ExtMM_TypeOfConstruction.ToSizerEnumList());

            return combiCombinationsData;
        }

        /// <summary>
        /// Optional numeric columns stay null instead of becoming zero, so consumers can tell an
        /// unknown dimension or power from zero.
        /// </summary>
        private ActiveInterfaceModuleData? BuildActiveInterfaceModuleData(ActiveInterfaceModuleDb? activeInterfaceModuleDb)
        {
            if (activeInterfaceModuleDb == null)
            {
                return null;
            }

            var productData = new ActiveInterfaceModuleData()
            {
                OrderNumber = activeInterfaceModuleDb.OrderNumber,
                ShortOptions = activeInterfaceModuleDb.ShortOptions,
                Description = activeInterfaceModuleDb.SeriesDescription,
                ShortDescription = activeInterfaceModuleDb.SeriesShortDescription,
                ElectronicsCurrentConsumption24V = activeInterfaceModuleDb.ElectronicsCurrentConsumption24V == null ? null : (SZDouble)activeInterfaceModuleDb.ElectronicsCurrentConsumption24V,
                Width = activeInterfaceModuleDb.Width == null ? null : (SZDouble)activeInterfaceModuleDb.Width,
                Height = activeInterfaceModuleDb.Height == null ? null : (SZDouble)activeInterfaceModuleDb.Height,
                Depth = activeInterfaceModuleDb.Depth == null ? null : (SZDouble)activeInterfaceModuleDb.Depth,
                PRated = activeInterfaceModuleDb.PRated == null ? null : (SZDouble)activeInterfaceModuleDb.PRated
            };

            return productData;
        }

        /// <summary>
        /// Same null-preserving mapping as the active interface module, without a current
        /// consumption field.
        /// </summary>
        private BasicLineFilterData? BuildBasicLineFilterData(BasicLineFilterDb? basicLineFilterDb)
        {
            if (basicLineFilterDb == null)
            {
                return null;
            }

            var productData = new BasicLineFilterData()
            {
                OrderNumber = basicLineFilterDb.OrderNumber,
                ShortOptions = basicLineFilterDb.ShortOptions,
                SeriesName = basicLineFilterDb.SeriesName,
                Width = basicLineFilterDb.Width == null ? null : (SZDouble)basicLineFilterDb.Width,
                Height = basicLineFilterDb.Height == null ? null : (SZDouble)basicLineFilterDb.Height,
                Depth = basicLineFilterDb.Depth == null ? null : (SZDouble)basicLineFilterDb.Depth,
                PRated = basicLineFilterDb.PRated == null ? null : (SZDouble)basicLineFilterDb.PRated
            };

            return productData;
        }

        /// <summary>
        /// Maps line reactor rows; only the three dimensions are optional, and the comment text is
        /// copied as is.
        /// </summary>
        private LineReactorData? BuildLineReactorData(LineReactorDb? lineReactorDb)
        {
            if (lineReactorDb == null)
            {
                return null;
            }

            var productData = new LineReactorData()
            {
                OrderNumber = lineReactorDb.OrderNumber,
                ShortOptions = lineReactorDb.ShortOptions,
                SeriesName = lineReactorDb.SeriesName,
                Comment = lineReactorDb.Comment,
                Width = lineReactorDb.Width == null ? null : (SZDouble)lineReactorDb.Width,
                Height = lineReactorDb.Height == null ? null : (SZDouble)lineReactorDb.Height,
                Depth = lineReactorDb.Depth == null ? null : (SZDouble)lineReactorDb.Depth
            };

            return productData;
        }

        /// <summary>
        /// Dimensions keep their nulls, but the 24 V consumption and the DRIVE-CLiQ port current
        /// are cast directly without a null check.
        /// </summary>
        private VoltageSensingModuleData? BuildVoltageSensingModuleData(VoltageSensingModuleDb? voltageSensingModuleDb)
        {
            if (voltageSensingModuleDb == null)
            {
                return null;
            }

            var productData = new VoltageSensingModuleData()
            {
                OrderNumber = voltageSensingModuleDb.OrderNumber,
                ShortOptions = voltageSensingModuleDb.ShortOptions,
                SeriesName = voltageSensingModuleDb.SeriesName,
                Name = voltageSensingModuleDb.Name,
                Description = voltageSensingModuleDb.ProductDescription,
                ElectronicsCurrentConsumption24V = (SZDouble)voltageSensingModuleDb.ElectronicsCurrentConsumption24V,
                DriveCliqPortRatedCurrent = (SZDouble)voltageSensingModuleDb.DriveCliqPortRatedCurrent,
                Width = voltageSensingModuleDb.Width == null ? null : (SZDouble)voltageSensingModuleDb.Width,
                Height = voltageSensingModuleDb.Height == null ? null : (SZDouble)voltageSensingModuleDb.Height,
                Depth = voltageSensingModuleDb.Depth == null ? null : (SZDouble)voltageSensingModuleDb.Depth
            };

            return productData;
        }


        /// <summary>
        /// Comparison delegate used to sort by rated power. Values the significance comparer
        /// considers equal return 0, a lower first device returns -1 and anything else returns 1.
        /// Example: 16 against 36 gives -1 and 36 against 16 gives 1.
        /// </summary>
        public static int CompareProductData(BaseLineModuleProductData device1, BaseLineModuleProductData device2)
        {
            if (Siemens.Sizer.Significance.Compare.Double.IsEqual(device1.ElectricalData.RatedPower, device2.ElectricalData.RatedPower))
            {
                return 0;
            }

            return Siemens.Sizer.Significance.Compare.Double.IsLower(device1.ElectricalData.RatedPower, device2.ElectricalData.RatedPower) ? -1 : 1;
        }

        /// <summary>
        /// Groups non-combi series by name with every id seen under that name. A null or empty
        /// construction list applies no construction filter.
        /// </summary>
        public List<SeriesInformation> GetDistinctLineModuleSeriesInformation(IReadOnlyList<TypeOfConstruction>? supportedTypeOfConstructions)
        {
            using SizerContext context = _dbContextProvider.GetDbContext();
            var lineModuleProducts = context.LineModuleProducts.AsNoTracking();

            //Combi Module
            lineModuleProducts = lineModuleProducts.Where(x => x.TypeOfConstruction != TypeOfConstructionDb.Combi);

            //Supported construction types
            if (supportedTypeOfConstructions is not null && supportedTypeOfConstructions.Any())
            {
                // The construction list is translated to database enums so the Contains filter
                // below can run inside the query.
                IEnumerable<TypeOfConstructionDb> supportedTypeOfConstructionsDb = supportedTypeOfConstructions.Select(x => x.ToDbEnum());
                lineModuleProducts = lineModuleProducts.Where(x => supportedTypeOfConstructionsDb.Contains(x.TypeOfConstruction));
            }

            // Distinct runs in the database on name and id pairs, and grouping runs in memory
            // after AsEnumerable. Example: rows (A,1), (A,1), (A,2), (B,3) become A with ids 1 and
            // 2, and B with id 3.
            return lineModuleProducts
                .Select(x => new { x.SeriesName, x.SeriesId })
                .Distinct()
                .AsEnumerable()
                .GroupBy(
                    x => x.SeriesName,
                    x => x.SeriesId,
                    (series, id) => new SeriesInformation(series, id.ToList()))
                .ToList();
        }

        /// <summary>
        /// Same grouping as the non-combi variant, restricted to combi modules and with no
        /// construction filter.
        /// </summary>
        public List<SeriesInformation> GetLineModuleSeriesInformationsForCombi()
        {
            using SizerContext context = _dbContextProvider.GetDbContext();
            return context.LineModuleProducts
                .AsNoTracking()
                .Where(x => x.TypeOfConstruction == TypeOfConstructionDb.Combi)
                .Select(x => new { x.SeriesName, x.SeriesId })
                .Distinct()
                .AsEnumerable()
                .GroupBy(
                    x => x.SeriesName,
                    x => x.SeriesId,
                    (series, id) => new SeriesInformation(series, id.ToList()))
                .ToList();
        }

        /// <summary>
        /// Runs two separate aggregate queries over combi modules and reports the largest rated
        /// power and the largest maximum power, which may come from different modules.
        /// </summary>
        public (SZDouble MaximumRatedPower, SZDouble MaximumPower) GetMaximumRatedPowerAndMaxPowerFromCombis()
        {
            using SizerContext context = _dbContextProvider.GetDbContext();
            var query = context.LineModuleProducts.AsNoTracking().Where(x => x.TypeOfConstruction == TypeOfConstructionDb.Combi);
            return new(new SZDouble(query.Max(x => x.RatedPower)),
                       new SZDouble(query.Max(x => x.MaxPower)));
        }

        /// <summary>
        /// Returns the transformer winding and maximum parallel count of parallel rows that belong
        /// to the chosen non-combi modules. A null or empty construction list, or one holding only
        /// Combi, returns an empty array without touching the database.
        /// </summary>
        public ParallelLineModuleInfo[] GetDistinctParallelLineModuleInformation(LineModuleType type, IReadOnlyList<TypeOfConstruction> supportedTypeOfConstructions)
        {
            if (supportedTypeOfConstructions == null || supportedTypeOfConstructions.Count == 0 || supportedTypeOfConstructions.All(x => x == TypeOfConstruction.Combi))
            {
                return Array.Empty<ParallelLineModuleInfo>();
            }

            using var context = _dbContextProvider.GetDbContext();

            var lineModuleProducts = context.LineModuleProducts.AsNoTracking();

            //Combi Module
            lineModuleProducts = lineModuleProducts.Where(x => x.TypeOfConstruction != TypeOfConstructionDb.Combi);

            //Specific series
            if (type != LineModuleType.Irrelevant)
            {
                LineModuleTypeDb lineModuleTypeDb = type.ToDbEnum();
                lineModuleProducts = lineModuleProducts.Where(x => x.ProductDescription == lineModuleTypeDb);
            }

            //Supported construction types
            IEnumerable<TypeOfConstructionDb> supportedTypeOfConstructionsDb = supportedTypeOfConstructions.Select(x => x.ToDbEnum());
            lineModuleProducts = lineModuleProducts.Where(x => supportedTypeOfConstructionsDb.Contains(x.TypeOfConstruction));

            //Package the parallel-capable constructions in a tuple (repeatable reads make contains less complicated), as we need to filter this now in memory
            var supportedParallelConstructions = lineModuleProducts.Select(x => new Tuple<int, int>(x.SeriesId, x.ProductId)).Distinct().ToArray();

            // AsEnumerable loads every parallel row and filters it on the client against the pair
            // array.
            var result = context.ParallelLineModules.AsNoTracking().AsEnumerable().Where(x => supportedParallelConstructions.Contains(new Tuple<int, int>(x.SeriesId, x.ProductId))).ToArray();

            // No de-duplication is applied, so two parallel rows with equal windings and counts
            // give two equal entries.
            return result.Select(x => new ParallelLineModuleInfo()
            {
                TransformerWindings = x.TransformerWindings,
                MaxParallel = x.MaxParallel
            }).ToArray();
        }

        /// <summary>
        /// Parses the stored separation text into the CuSeparation enum ignoring case. Enum.Parse
        /// throws when the text names no member, so such a row stops the enumeration of the
        /// parallel data.
        /// </summary>
        private ParallelLineModuleRelatedData? BuildParallelLineModuleRelatedData(ParallelLineModulesDb parallelLineModuleDb)
        {
            if (parallelLineModuleDb == null)
            {
                return null;
            }

            CuSeparation separation = (CuSeparation)Enum.Parse(typeof(CuSeparation), parallelLineModuleDb.CuSeparation, ignoreCase: true);

            return new ParallelLineModuleRelatedData(parallelLineModuleDb.TransformerWindings, parallelLineModuleDb.MaxParallel, separation, parallelLineModuleDb.CuSupportsSinumerik, parallelLineModuleDb.SyncNecessary);
        }

        /// <summary>
        /// Blank or whitespace order numbers return false without opening a context.
        /// </summary>
        public bool HasCapacitorModuleMatch(string orderNumber)
        {
            if (string.IsNullOrWhiteSpace(orderNumber))
            {
                return false;
            }

            using SizerContext context = _dbContextProvider.GetDbContext();
            // The stored device order number is passed as the first argument and the input as the
            // second to the question mark matching rule; any matching row gives true.
            return context.CapacitorModuleLMCombi.AsNoTracking()
                                                 .Any(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.DeviceOrderNumber, orderNumber));
        }
    }
}
