/*
 * Keeps a two-way map between the values of one enum and their database strings, and converts in
 * both directions. DbStringEnumExtension fills one cache per enum type through Add and forwards
 * its extension methods here. For Flags enums, a value is written as the strings of its set flags
 * joined by '|', and read back by OR-ing the parsed parts.
 */
using System.Collections.Generic;
using System.Text;

namespace Shared.Database.Infrastructure.Enums.Extensions
{
    public class DbStringCache
    {
        private readonly bool _flags;
        private readonly IDictionary<object, string> _enumToString = new Dictionary<object, string>();
        private readonly IDictionary<string, object> _stringToEnum = new Dictionary<string, object>();

        public DbStringCache(bool flags)
        {
            _flags = flags;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated value or string, so each must be unique within one
        /// enum.
        /// </summary>
        public void Add(object enumValue, string stringValue)
        {
            _enumToString.Add(enumValue, stringValue);
            _stringToEnum.Add(stringValue, enumValue);
        }

        public string ToDbString<T>(T input)
            where T : Enum
        {
            if (_flags)
            {
                var list = ConvertFlagsEnumToDbStringList(input);

                var sb = new StringBuilder();
                var first = true;
                foreach (var item in list)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append('|');
                    }

                    sb.Append(item);
                }

                return sb.ToString();
            }

            // A value with no registered string throws KeyNotFoundException.
            return _enumToString[input];
        }

        public IList<string> ToDbStringList<T>(T input)
            where T : Enum
        {
            if (_flags)
            {
                return ConvertFlagsEnumToDbStringList(input);
            }

            return new List<string>
            {
                _enumToString[input],
            };
        }

        /// <summary>
        /// Tests every registered value with HasFlag, so a member equal to 0 always matches. For
        /// example, members 1 and 2 with input 3 give both strings.
        /// </summary>
        private IList<string> ConvertFlagsEnumToDbStringList<T>(T input)
            where T : Enum
        {
            IList<string> list = new List<string>();
            foreach (var item in _enumToString)
            {
                var val = (T)item.Key;
                if (input.HasFlag(val))
                {
                    list.Add(item.Value);
                }
            }

            return list;
        }

        public T? ToEnum<T>(string? input)
            where T : Enum
        {
            if (input == null)
            {
                // A null string gives the enum value 0, whether or not a member has that value.
                return (T)Enum.ToObject(typeof(T), 0);
            }

            if (_flags)
            {
                // For example, "A|B" with A = 1 and B = 2 gives 1 | 2 = 3. An unknown part throws
                // KeyNotFoundException.
                var values = input.Split('|', StringSplitOptions.RemoveEmptyEntries);
                int result = 0;
                foreach (string value in values)
                {
                    T output = (T)_stringToEnum[value];
                    result |= Convert.ToInt32(output);
                }

                return (T)Enum.ToObject(typeof(T), result);
            }

            return (T)_stringToEnum[input];
        }
    }
}
