using System.Reflection;

namespace Shared.Database.Infrastructure.Enums.Extensions
{
    /// <summary>
    /// Converts enums of this assembly to and from their database strings through caches built once
    /// at type load.
    /// </summary>
    public static class DbStringEnumExtension
    {
        private static readonly IDictionary<Type, DbStringCache> DbStringCaches;

        static DbStringEnumExtension()
        {
            DbStringCaches = new Dictionary<Type, DbStringCache>();
            // Only public enums of this assembly are scanned; enums elsewhere have no cache.
            var assembly = Assembly.GetExecutingAssembly();
            var enums = assembly.GetExportedTypes().Where(e => e.IsEnum);
            foreach (var type in enums)
            {
                var isFlags = type.GetCustomAttribute<FlagsAttribute>() != null;
                var dbStringCache = new DbStringCache(isFlags);
                var isOkay = true;
                foreach (var value in type.GetEnumValues())
                {
                    var name = value.ToString();
                    var field = type.GetField(name!);
                    var attribute = field?.GetCustomAttribute<DbStringAttribute>();
                    // One unmarked value excludes the whole enum, so every conversion for it
                    // throws KeyNotFoundException.
                    if (attribute == null)
                    {
                        // The enum is missing the DbString attribute for at least one value
                        isOkay = false;
                        break;
                    }

                    dbStringCache.Add(value, attribute?.DbString!);
                }

                if (isOkay)
                {
                    DbStringCaches.Add(type, dbStringCache);
                }
            }
        }

        /// <summary>
        /// Extension method that converts an enum to a database string.
        /// </summary>
        /// <typeparam name="T">Type of the enum.</typeparam>
        /// <param name="input">Enum value that should be converted.</param>
        /// <returns>String which represents the enum.</returns>
        public static string ToDbString<T>(this T input)
            where T : Enum
        {
            // Uses the runtime type of input, which equals T for any boxed enum value.
            return DbStringCaches[input.GetType()].ToDbString(input);
        }

        /// <summary>
        /// Extension method that converts an enum into a list of database string(s).
        /// For non-flag enums, the list only contains a single string.
        /// For flag enums, the list contains a string for each flag.
        /// </summary>
        /// <typeparam name="T">Type of the enum.</typeparam>
        /// <param name="input">Enum value that should be converted.</param>
        /// <returns>List of strings representing the enum.</returns>
        public static IList<string> ToDbStringList<T>(this T input)
            where T : Enum
        {
            return DbStringCaches[input.GetType()].ToDbStringList(input);
        }

        /// <summary>
        /// Generic method that converts a string into the specified enum type.
        /// </summary>
        /// <typeparam name="T">Type to convert the string into.</typeparam>
        /// <param name="input">String that should be converted into the enum.</param>
        /// <returns>Enum parsed from the string.</returns>
        public static T? ToEnum<T>(this string? input)
            where T : Enum
        {
            return DbStringCaches[typeof(T)].ToEnum<T>(input);
        }

        public static List<TOutEnum> ToEnumList<TInEnum, TOutEnum>(this TInEnum input)
            where TInEnum : struct, Enum
            where TOutEnum : struct, Enum
        {
            List<TOutEnum> result = new List<TOutEnum>();
            // Each database string must match a TOutEnum member name, case-insensitive; strings
            // with no match are dropped silently.
            foreach (string? str in ToDbStringList(input))
            {
                if (Enum.TryParse(str, true, out TOutEnum outEnum))
                {
                    result.Add(outEnum);
                }
            }

            return result;
        }
    }
}
