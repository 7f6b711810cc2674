/*
 * Provides tolerant comparison functions for doubles, order numbers and short-option strings that
 * can run both from C# and inside SQLite queries. RegisterModelDbFunctions tells EF Core to
 * translate calls to these static methods into SQL function calls of the same name.
 * RegisterSqLiteFunctions binds the same methods under those names on a SqliteConnection so SQLite
 * can execute them. Both registrations key on the method name, so they stay in step. A query needs
 * both: the model mapping for translation and the connection binding for execution.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query.SqlExpressions;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Linq;
using System.Reflection;

namespace Shared.Database.Infrastructure.Compare
{
    public static class SizerDbFunctions
    {
        /// <summary>
		/// Double values being closer than ValueDelta are assumed to be equal
		/// </summary>
		private const double ValueDelta = 1e-9;

        /// <summary>
        /// Compares double values with given precision.
        /// </summary>
        public static bool IsDoubleLower(double first, double second)
        {
            // NaN on either side makes this comparison false. Otherwise first counts as lower only
            // when second exceeds it by more than ValueDelta: 1.0 against 1.0 + 5e-10 is not
            // lower, but against 1.0 + 2e-9 it is.
            if (double.IsNaN(first) || double.IsNaN(second))
            {
                return false;
            }

            return (second - first) > ValueDelta;
        }

        /// <summary>
        /// Compares double values with given precision.
        /// </summary>
        public static bool IsDoubleGreater(double first, double second)
        {
            // Mirror of IsDoubleLower: first must exceed second by more than ValueDelta, so 1.0 +
            // 5e-10 is not greater than 1.0.
            if (double.IsNaN(first) || double.IsNaN(second))
            {
                return false;
            }

            return ((first - ValueDelta) > second);
        }

        /// <summary>
        /// Compares double values with given precision.
        /// </summary>
        public static bool IsDoubleEqual(double? first, double? second)
        {
            // Two nulls are equal, while one null against a value is not.
            if ((first == null) && (second == null))
            {
                return true;
            }

            if (first == null)
            {
                return false;
            }

            if (second == null)
            {
                return false;
            }

            // NaN is never equal to anything, not even to NaN.
            if (double.IsNaN((double)first) || double.IsNaN((double)second))
            {
                return false;
            }

            // Equal means neither lower nor greater, so values within about ValueDelta of each
            // other match; 1.0 and 1.0 + 5e-10 are equal.
            return !IsDoubleLower((double)first, (double)second) && !IsDoubleGreater((double)first, (double)second);
        }

        /// <summary>
        /// Matches order numbers, tolerating '.' in the client value and '?' in the db value.
        /// </summary>
        public static bool MatchOrderNumbersWithDot(string client, string db)
        {
            return MatchOrderNumbersTolerant(client, db);
        }

        public static bool MatchOrderNumbersWithQuestionMark(string client, string db)
        {
            // Swaps the arguments of the tolerant match, so here '?' is tolerated in the client
            // value and '.' in the db value.
            return MatchOrderNumbersTolerant(db, client);
        }

        /// <summary>
        /// Matches a '|' separated list of client order numbers, tolerating '.' in the client values and '?' in the db value.
        /// </summary>
        public static bool MatchOrderNumberListWithDot(string clientList, string db)
        {
            // A null list is treated as one empty item, which matches only an empty db value. The
            // loop returns true at the first matching item; for example, "AB.|CD1" against db
            // "CD1" matches on the second item.
            string[] split = (clientList ?? string.Empty).Split('|');

            foreach (string item in split)
            {
                if (MatchOrderNumbersTolerant(item, db))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool MatchOrderNumberListWithQuestionMark(string clientList, string db)
        {
            // Same as MatchOrderNumberListWithDot, but each item is passed as the '?'-tolerant
            // side and db as the '.'-tolerant side.
            string[] split = (clientList ?? string.Empty).Split('|');

            foreach (string item in split)
            {
                if (MatchOrderNumbersTolerant(db, item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares position by position and accepts a differing position when the first string has
        /// '.' or the second has '?' there. Null and empty count as the same, so two empty values
        /// match. Lengths must be equal, because no wildcard covers a missing character. Example:
        /// "AB." against "A?C" matches.
        /// </summary>
        private static bool MatchOrderNumbersTolerant(string orderNumberDot, string orderNumberQuestion)
        {
            if ((string.IsNullOrEmpty(orderNumberDot)) && (string.IsNullOrEmpty(orderNumberQuestion)))
            {
                return true;
            }

            if ((string.IsNullOrEmpty(orderNumberDot)) || (string.IsNullOrEmpty(orderNumberQuestion)))
            {
                return false;
            }

            if (orderNumberDot.Length != orderNumberQuestion.Length)
            {
                return false;
            }

            for (int i = 0; i < orderNumberDot.Length; i++)
            {
                if ((orderNumberDot[i] != orderNumberQuestion[i]) && (orderNumberQuestion[i] != '?') && (orderNumberDot[i] != '.'))
                {
                    return false;
                }
            }

            return true;
        }


        public static bool MatchShortOptionsBasic(string client, string db)
        {
            // An empty db value requires no options and matches any client, while a non-empty db
            // value never matches an empty client value.
            if (string.IsNullOrEmpty(db))
            {
                return true;
            }

            if (string.IsNullOrEmpty(client))
            {
                return false;
            }

            var clientOptions = OrderNumberOperations.SplitShortOptions(client);
            var dbOptions = OrderNumberOperations.SplitShortOptions(db);
            // Every option split from the db value must be present among the client's options; the
            // client may hold extra ones.
            foreach (var option in dbOptions)
            {
                if (!clientOptions.Contains(option))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool MatchShortOptionsExactly(string client, string db)
        {
            if (string.IsNullOrEmpty(client) && string.IsNullOrEmpty(db))
            {
                return true;
            }

            if (string.IsNullOrEmpty(client) || string.IsNullOrEmpty(db))
            {
                return false;
            }

            // The raw strings must have equal length before the option check, so a client value
            // with a different number of characters fails even if it contains every db option.
            if (client.Length != db.Length)
            {
                return false;
            }

            var clientOptions = OrderNumberOperations.SplitShortOptions(client);
            var dbOptions = OrderNumberOperations.SplitShortOptions(db);
            if (dbOptions.All(option => clientOptions.Contains(option)))
            {
                return true;
            }

            return false;
        }

        public static bool MatchShortOptionsExtended(string client, string db, string dbExclusions)
        {
            // Delegates to OrderNumberOperations, which holds the actual matching logic.
            return OrderNumberOperations.MatchShortOptionsExtended(client, db, dbExclusions);
        }

        internal static void RegisterSqLiteFunctions(this SqliteConnection sqLiteConn)
        {
            // A null connection is ignored and gets no functions registered.
            if (sqLiteConn == null)
            {
                return;
            }

            //The functions must be registered per each SQLite connection.

            BindFunctionWithTwoArguments<double?>(sqLiteConn, IsDoubleEqual);
            // The type argument sets how SQLite values are converted: double? for IsDoubleEqual
            // keeps NULL as null, while plain double for these two turns NULL into 0.
            BindFunctionWithTwoArguments<double>(sqLiteConn, IsDoubleGreater);
            BindFunctionWithTwoArguments<double>(sqLiteConn, IsDoubleLower);

            BindFunctionWithTwoArguments<string>(sqLiteConn, MatchOrderNumbersWithDot);
            BindFunctionWithTwoArguments<string>(sqLiteConn, MatchOrderNumbersWithQuestionMark);
            BindFunctionWithTwoArguments<string>(sqLiteConn, MatchOrderNumberListWithDot);
            BindFunctionWithTwoArguments<string>(sqLiteConn, MatchOrderNumberListWithQuestionMark);
            BindFunctionWithTwoArguments<string>(sqLiteConn, MatchShortOptionsBasic);
            BindFunctionWithTwoArguments<string>(sqLiteConn, MatchShortOptionsExactly);
            // MatchShortOptionsExtended takes a third argument, the db exclusions, so it needs the
            // three-argument binding.
            BindFunctionWithThreeArguments<string>(sqLiteConn, MatchShortOptionsExtended);
        }

        private static void BindFunctionWithTwoArguments<T>(SqliteConnection sqLiteConn, Func<T, T, bool> function)
        {
            // Registers the function in SQLite under the C# method name, the same name the EF
            // translation emits. The lambda receives SQLite's arguments as an object array and
            // converts each one, and the false flag registers the function as non-deterministic.
            sqLiteConn.CreateFunction<bool>(function.Method.Name, args => function(ConvertFromDBValue<T>(args[0]), ConvertFromDBValue<T>(args[1])), false);
        }

        private static void BindFunctionWithThreeArguments<T>(SqliteConnection sqLiteConn, Func<T, T, T, bool> function)
        {
            sqLiteConn.CreateFunction<bool>(function.Method.Name, args => function(ConvertFromDBValue<T>(args[0]), ConvertFromDBValue<T>(args[1]),ConvertFromDBValue<T>(args[2])), false);
        }

        internal static void RegisterModelDbFunctions(ModelBuilder modelBuilder)
        {
            // Each mapping turns a LINQ call of the method into a SQL function call of the same
            // name. The result is declared non-nullable, and the false flags state that a NULL
            // argument does not make the result NULL, which fits the explicit null handling in the
            // C# methods.
            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(IsDoubleEqual))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(IsDoubleEqual), args, false, new[] { false, false }, typeof(bool), null);
            });

            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(IsDoubleGreater))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(IsDoubleGreater), args, false, new[] { false, false }, typeof(bool), null);
            });

            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(IsDoubleLower))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(IsDoubleLower), args, false, new[] { false, false }, typeof(bool), null);
            });

            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(MatchOrderNumbersWithDot))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(MatchOrderNumbersWithDot), args, false, new[] { false, false }, typeof(bool), null);
            });

            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(MatchOrderNumbersWithQuestionMark))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(MatchOrderNumbersWithQuestionMark), args, false, new[] { false, false }, typeof(bool), null);
            });

            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(MatchOrderNumberListWithQuestionMark))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(MatchOrderNumberListWithQuestionMark), args, false, new[] { false, false }, typeof(bool), null);
            });

            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(MatchOrderNumberListWithDot))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(MatchOrderNumberListWithDot), args, false, new[] { false, false }, typeof(bool), null);
            });

            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(MatchShortOptionsBasic))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(MatchShortOptionsBasic), args, false, new[] { false, false }, typeof(bool), null);
            });

            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(MatchShortOptionsExactly))).HasTranslation(args =>
            {
                return new SqlFunctionExpression(nameof(MatchShortOptionsExactly), args, false, new[] { false, false }, typeof(bool), null);
            });
            
            modelBuilder.HasDbFunction(typeof(SizerDbFunctions).GetMethod(nameof(MatchShortOptionsExtended))).HasTranslation(args =>
            {
                // The nullability flag array needs one entry per argument, hence three entries
                // here.
                return new SqlFunctionExpression(nameof(MatchShortOptionsExtended), args, false, new[] { false, false, false }, typeof(bool), null);
            });
        }

        private static T ConvertFromDBValue<T>(object obj)
        {
            // NULL arrives as DBNull or null and becomes default(T): null for string and double?,
            // 0 for double. Any other value is cast directly, so its runtime type must already be
            // T.
            return (obj == null || obj == DBNull.Value) ? default(T) : (T)obj;
        }
    }
}
