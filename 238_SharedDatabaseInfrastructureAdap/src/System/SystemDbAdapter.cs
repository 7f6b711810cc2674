/*
 * Reads motor, converter, gearbox and successor-product data from the sizing database context and
 * turns the rows into domain objects. Each query opens its own context from the injected provider,
 * reads without change tracking, materializes the result with ToList or FirstOrDefault and
 * disposes the context before returning. The configuration lookup is the most involved path. It
 * first filters rows by motor order number and short options. It then tries every ordered choice
 * of one to three of the given accompanying order numbers against each row's three "And" slots.
 * Finally it drops rules whose excluded short options or excluded order number match the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities;
using Shared.Database.Infrastructure.Entities.System;
using Microsoft.EntityFrameworkCore;
using Shared.Axis.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Database.Infrastructure.Adapters.System
{
    public class SystemDbAdapter : IDBAdapterForSysConstr
    {
        #region Members

        /// <summary>
        /// Supplies a fresh context for each call; no context is kept open between calls.
        /// </summary>
        private readonly IDbContextProvider<SizerContext> _dbContextProvider;
        #endregion

        #region Constructors

        /// <summary>
        /// actuall constructor for runtime
        /// </summary>
        /// <param name="dbContextProvider">The database context provider.</param>
        public SystemDbAdapter(IDbContextProvider<SizerContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        #endregion


        #region Methods
        public List<MotorFreqConvSeriesIdCombination> GetAvailableMotorFreqConvCombinations()
        {
            // Delegates to the static overload so the same query can also run without an adapter
            // instance.
            return GetAvailableMotorFreqConvCombinations(_dbContextProvider);

        }

        public List<MotorGearboxSeriesIdCombination> GetAvailableMotorGearboxCombinations()
        {
            return GetAvailableMotorGearboxCombinations(_dbContextProvider);
        }

        /// <summary>
        /// Returns each distinct pair of motor series id and converter series id found in the
        /// combination table, whatever the power, shaft height or frame size of the rows.
        /// </summary>
        internal static List<MotorFreqConvSeriesIdCombination> GetAvailableMotorFreqConvCombinations(IDbContextProvider<SizerContext> dbContextProvider)
        {
            using (SizerContext context = dbContextProvider.GetDbContext())
            {
                // ToList runs the query before the using block disposes the context; a deferred
                // query returned from here would fail once enumerated.
                return context.MotorFreqConvCombinations
                                            .AsNoTracking()
                                            .Select(x => new MotorFreqConvSeriesIdCombination(x.MotorSeriesId, x.FreqConvSeriesId))
                                            .Distinct()
                                            .ToList();
            }
        }

        /// <summary>
        /// Same as the converter variant, but for motor and gearbox series pairs.
        /// </summary>
        internal static List<MotorGearboxSeriesIdCombination> GetAvailableMotorGearboxCombinations(IDbContextProvider<SizerContext> dbContextProvider)
        {
            using (SizerContext context = dbContextProvider.GetDbContext())
            {
                return context.MotorGearboxCombination
                    .AsNoTracking()
                    .Select(x => new MotorGearboxSeriesIdCombination(x.MotorSeriesId, x.GearboxSeriesId))
                    .Distinct()
                    .ToList();
            }
        }

        /// <summary>
        /// The restriction rows stored for the pair of a rotary motor series and a converter series;
        /// a null power, shaft height or frame size in a row means it applies to all.
        /// </summary>
        public List<MotorFreqConvCombinationData> GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(int motorSeriesId, int freqConvSeriesId)
        {
            // Only rows whose motor series id and converter series id both equal the arguments are
            // read.
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                // AsEnumerable moves the projection into memory, so the conversion of the nullable
                // database values to SZDouble runs on the client and not in the database query.
                return context.MotorFreqConvCombinations
                              .AsNoTracking()
                              .Where(x => x.MotorSeriesId == motorSeriesId && x.FreqConvSeriesId == freqConvSeriesId)
                              .AsEnumerable()
                              .Select(x => new MotorFreqConvCombinationData(
                                  x.MotorSeriesId,
                                  x.MotorRatedPower.HasValue ? (SZDouble?)x.MotorRatedPower.Value : null,
                                  x.MotorShaftHeight.HasValue ? (SZDouble?)x.MotorShaftHeight.Value : null,
                                  x.FreqConvSeriesId,
                                  x.FreqConvRatedPower.HasValue ? (SZDouble?)x.FreqConvRatedPower.Value : null,
                                  x.FreqConvFrameSize))
                              .Distinct()
                              .ToList();
            }
        }

        /// <summary>
        /// Returns the configuration rules that fit the given motor and accompanying order numbers,
        /// which may carry short options. An empty or null list yields no rules, because no
        /// variation of zero indices is generated.
        /// </summary>
        public List<MotorConverterConfCombination> GetMotorFreqConvConfigurationCombinations(string motorOrderNumber, string shortOptions, List<string> andOrderNumbers)
        {
            // Entries that are null or empty are removed from the caller's own list, so the
            // indices used below refer to the cleaned list.
            if (andOrderNumbers == null)
                andOrderNumbers = new List<string>();
            andOrderNumbers.RemoveAll(s => string.IsNullOrEmpty(s));

            using (SizerContext context = _dbContextProvider.GetDbContext())
            {

                List<MotorConverterConfCombination> configurableConverters = new List<MotorConverterConfCombination>();


                // This base query is only composed here; each SelectItems call adds its own
                // filters to a copy and runs it separately.
                IQueryable<MotorFreqConvConfCombinationDb> query = context.MotorFreqConvConfCombination
                    .AsNoTracking()
                    .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(motorOrderNumber, x.MotorOderNumber))

                   
                    .Where(x => SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.MotorShortOptions, string.Empty));

                // i + 1 is the number of accompanying order numbers tried together, from 1 to 3,
                // matching the three And slots of a row.
                for (int i = 0; i < 3; i++)
                {
                    // Working buffer filled by the generator; its length fixes how many indices
                    // each variation holds.
                    int[] k_Variations = new int[i + 1];

                    int[] n = Enumerable.Range(0, andOrderNumbers.Count).ToArray();

                    List<List<int>> variationsResult = new List<List<int>>();

                    // Produces every ordered selection of distinct indices. For two order numbers
                    // with i = 1 this gives [0,1] and [1,0]; with i = 2 it gives nothing, since
                    // three distinct indices cannot be chosen from two.
                    GenerateVariationsNoRepetitions(k_Variations, n, 0, variationsResult);

                    foreach (List<int> variation in variationsResult)
                    {
                        List<string> orderNumbers = new List<string>();

                        foreach (int variationIndex in variation)
                            orderNumbers.Add(andOrderNumbers[variationIndex]);

                        // Because every ordering is tried, a row matches whichever of the caller's
                        // order numbers sits in its And1 slot.
                        configurableConverters.AddRange(SelectItems(query, orderNumbers));

                    }
                }

                // Distinct removes duplicates by the equality of MotorConverterConfCombination
                // before the excluded order numbers are checked against the full cleaned list.
                configurableConverters = ConsiderAndNotRules(andOrderNumbers, configurableConverters.Distinct().ToList());

                return configurableConverters;

            }
        }

        /// <summary>
        /// Returns the first row matching the order number and whose short options fit, with the
        /// row's excluded short options taken into account. With several matches, which one is
        /// first is not fixed by any ordering.
        /// </summary>
        public SuccessorProductInfo GetSuccessorProduct(string orderNumber, string shortOptions)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                return context.SuccessorProducts
                              .AsNoTracking()
                              .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber))
                              .Where(x => SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, x.ShortOptionsExcl))
                              .FirstOrDefault().ToSizerObject();
            }
        }

        /// <summary>
        /// Consider And not rules.
        /// </summary>
        /// <param name="andOrderNumbers">order number list</param>
        /// <param name="rules">list of configured rules</param>
        /// <returns>corrected rule collection</returns>
        private List<MotorConverterConfCombination> ConsiderAndNotRules(List<string> andOrderNumbers,
            List<MotorConverterConfCombination> rules)
        {
            List<MotorConverterConfCombination> corrected = new List<MotorConverterConfCombination>();

            // Only the order-number part is compared; short options of the inputs play no part in
            // this exclusion.
            string[] args = andOrderNumbers.Select(x => SplitOrderNumber(x).Item1).ToArray();

            foreach (MotorConverterConfCombination rule in rules)
            {
                bool add = true;

                // You can use jokers(?) to exclude combinations. This is not reciprocal, because the required order number can't contain jokers.
                if (!string.IsNullOrEmpty(rule.AndNotOrderNumber))
                    foreach (string factualOrderNumber in args)
                    {
                        // The rule's value is the pattern and the input is the concrete number, so
                        // a '?' is only honoured on the rule side.
                        if (SizerDbFunctions.MatchOrderNumberListWithQuestionMark(rule.AndNotOrderNumber, factualOrderNumber))
                        {
                            add = false;
                            break;
                        }
                    }

                if (add)
                    corrected.Add(rule);
            }

            return corrected;
        }


        /// <summary>
        /// Recursively fills kArray position by position with elements of nArray and adds a copy of
        /// kArray to the result once all positions are filled. It yields all ordered selections
        /// without repeats, n!/(n−k)! of them.
        /// </summary>
        private static void GenerateVariationsNoRepetitions(int[] kArray, int[] nArray, int index, List<List<int>> result)
        {
            // Every position is filled, so the finished variation is recorded. ToList copies it
            // because kArray is overwritten by the next branch.
            if (index >= kArray.Length)
            {
                result.Add(kArray.ToList());
            }
            else
            {
                // Only elements at or after index are still unused, because earlier used elements
                // were swapped to the front.
                for (int i = index; i < nArray.Length; i++)
                {
                    kArray[index] = nArray[i];
                    // Moving the chosen element to position index takes it out of the range that
                    // deeper levels pick from.
                    Swap(ref nArray[i], ref nArray[index]); //Prevent repetitions

                    GenerateVariationsNoRepetitions(kArray, nArray, index + 1, result);

                    // Swapping back restores nArray, so the next iteration and the caller see the
                    // same order as before.
                    Swap(ref nArray[i], ref nArray[index]);
                }
            }
        }

        private static void Swap<T>(ref T v1, ref T v2)
        {
            T temp = v1;
            v1 = v2;
            v2 = temp;
        }

        /// <summary>
        /// Narrows the query to rows whose And slots hold exactly the given order numbers in this
        /// order. Empty slots are required beyond the list length. Only the first entry's short
        /// options are checked, against And1ShortOptions.
        /// </summary>
        private List<MotorConverterConfCombination> SelectItems(IQueryable<MotorFreqConvConfCombinationDb> query, List<string> andOrderNumbers)
        {

            List<string> orderNumbersToQuery = new List<string>(andOrderNumbers.Count);

            string shortOptionsToQuery = null;

            for (int i = 0; i < andOrderNumbers.Count; i++)
            {
                (string orderNumberWithoutShortOptions, string shortOptions) =
                    SplitOrderNumber(andOrderNumbers[i]);

                // Short options are split off because the order-number match and the short-option
                // match are separate filters.
                orderNumbersToQuery.Add(orderNumberWithoutShortOptions);

                //only the first has to be a converter, the others are usually something like a transformer, an EMC filter
                if (i == 0)
                {
                    shortOptionsToQuery = shortOptions;
                }
            }

            // Callers here pass 1 to 3 entries, so the default branch is not reached from this
            // class.
            switch (andOrderNumbers.Count)
            {
                case 1:
                    // With one order number, rows that need a second or third accompanying product
                    // are excluded.
                    query = query
                        .Where(x => string.IsNullOrEmpty(x.And2OrderNumber) && string.IsNullOrEmpty(x.And3OrderNumber))
                        .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumbersToQuery[0], x.And1OrderNumber))
                        .Where(x => SizerDbFunctions.MatchShortOptionsExtended(shortOptionsToQuery, x.And1ShortOptions, string.Empty));

                    break;

                case 2:
                    // With two order numbers, rows are excluded only if they need a third product.
                    query = query.Where(x => string.IsNullOrEmpty(x.And3OrderNumber))
                        .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumbersToQuery[0], x.And1OrderNumber))
                        .Where(x => SizerDbFunctions.MatchShortOptionsExtended(shortOptionsToQuery, x.And1ShortOptions, string.Empty))
                        .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumbersToQuery[1], x.And2OrderNumber));

                    break;

                case 3:
                    // With three order numbers every slot must match, so no emptiness checks are
                    // needed.
                    query = query
                        .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumbersToQuery[0], x.And1OrderNumber))
                        .Where(x => SizerDbFunctions.MatchShortOptionsExtended(shortOptionsToQuery, x.And1ShortOptions, string.Empty))
                        .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumbersToQuery[1], x.And2OrderNumber))
                        .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumbersToQuery[2], x.And3OrderNumber));

                    break;

                default:
                    throw new NotSupportedException();
            }

            // The three And order numbers are copied into a list in slot order, empty slots
            // included.
            List<MotorConverterConfCombination> items =
                query.Select(x => new MotorConverterConfCombination(x.MotorOderNumber, x.MotorShortOptions,
                        new List<string>()
                        {
                            x.And1OrderNumber,
                            x.And2OrderNumber,
                            x.And3OrderNumber
                        },
                        x.And1ShortOptions,
                        x.And1NotShortOptions,
                        x.AndNotOrderNumber,
                        x.MessageSeverity.ToSizerObject(), x.MessageText)
                )
                .Distinct()
                .ToList();

            // The excluded short options are checked against the first order number's short
            // options, the same value used for the And1 filter.
            return ConsiderAndNotShortOptions(shortOptionsToQuery, items);
        }

        /// <summary>
        /// Null or empty input gives (null, null). Otherwise the string is parsed as an article of
        /// unknown type and quantity 1, and only its order-number and short-option parts are used.
        /// </summary>
        private static (string orderNumberWithoutShortOptions, string shortOptions) SplitOrderNumber(string orderNumber)
        {
            if (string.IsNullOrEmpty(orderNumber))
            {
                return (null, null);
            }

            ArticleType unknown = ArticleType.UNKNOWN;

            ArticleWithQuantity orderNumberObj = new ArticleWithQuantity(orderNumber, unknown, 1, null);

            return (orderNumberObj.OrderNumberWithoutShortOptions, orderNumberObj.ShortOptions);
        }

        /// <summary>
        /// Keeps a rule when it names no excluded short option, or when the given short options do
        /// not match the excluded one.
        /// </summary>
        private static List<MotorConverterConfCombination> ConsiderAndNotShortOptions(string shortOptions,
            List<MotorConverterConfCombination> rules)
        {
            List<MotorConverterConfCombination> corrected = new List<MotorConverterConfCombination>();

            foreach (MotorConverterConfCombination rule in rules)
            {
                if (string.IsNullOrEmpty(rule.And1NotShortOption) ||
                    !SizerDbFunctions.MatchShortOptionsExtended(shortOptions, rule.And1NotShortOption, string.Empty))
                    corrected.Add(rule);
            }

            return corrected;
        }

        /// <summary>
        /// Returns the engine id of the first combination row for this series id, or null when no
        /// row exists.
        /// </summary>
        public int? GetConfigEngineIdFromSeriesId(int seriesId)
        {
            using (SizerContext context = _dbContextProvider.GetDbContext())
            {
                Shared.Database.Infrastructure.Entities.System.ConfigEngineSeriesIdCombinationDb combination =
                    context.ConfigEngineSeriesIdCombination.AsNoTracking()
                                       .FirstOrDefault(x => x.SeriesId == seriesId);

                return combination?.EngineId;
            }
        }


        #endregion
    }
}
