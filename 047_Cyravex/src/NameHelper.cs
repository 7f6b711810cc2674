using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex
{
    public static class NameHelper
    {
        #region Static Fields

        private const int MinCopyCounter = 2;
        private const string BaseFormat = "{0}_{1}";

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns baseName if it is free, otherwise "baseName - copyIdentifier", otherwise that
        /// name followed by the lowest free counter from 2 upward, for example "A - Copy (2)".
        /// </summary>
        public static string CreateName(string baseName, string copyIdentifier, IEnumerable<string> existingNames)
        {
            if (string.IsNullOrEmpty(baseName)) throw new ArgumentNullException("baseName");
            if (existingNames == null) throw new ArgumentNullException("existingNames");

            var existing = existingNames.ToList();

            if (existing.All(n => n != baseName)) return baseName;

            var baseNameCopy = string.Format("{0} - {1}", baseName, copyIdentifier);
            if (existing.All(n => n != baseNameCopy)) return baseNameCopy;

            var re = new Regex(string.Format(@"{0} \([0-9]+\)$", Regex.Escape(baseNameCopy)));
            existing = existing.Where(n => re.IsMatch(n)).ToList();

            // With no numbered copies yet, numbering starts at MinCopyCounter.
            if (!existing.Any()) return string.Format("{0} ({1})", baseNameCopy, MinCopyCounter);

            var counter = GetCopyCounters(existing).ToList();
            counter.Sort();
            // Counters 2, 3, 5 give 4, and counters 3, 4 give 2. With no gap, as with 2 and 3, the
            // highest counter plus one (4) is used.
            var gapSearchResult = FindGap(counter);
            if (-1 != gapSearchResult) return string.Format("{0} ({1})", baseNameCopy, gapSearchResult);
            gapSearchResult = counter.Last() + 1;
            return string.Format("{0} ({1})", baseNameCopy, gapSearchResult);
        }

        /// <summary>
        ///     Determines a unique name which either has no suffix at all, or has a suffix so that it does not equal the name
        ///     of an existing element.
        ///     The suffix is added by the format, e.g. name_1, name_2, name_3, ...
        /// </summary>
        /// <param name="baseName">Determines the Base Name which should be used. If it is empty, an empty string is returned.</param>
        /// <param name="format">Determines the format of the name; the default format is used if it is invalid.</param>
        /// <param name="existingNames">Determines the names which are already taken.</param>
        /// <param name="firstItemWithIndex">Determines whether a suffix is added even if the base name is not taken.</param>
        /// <returns>A unique name.</returns>
        public static string CreateUniqueName(string baseName, string format, IEnumerable<string> existingNames, bool firstItemWithIndex = false)
        {
            // This runs before the blank check, so with no existing names a blank baseName is
            // returned unchanged. A null existingNames throws from Any, and the sequence is
            // enumerated again on every check and loop pass.
            if (!firstItemWithIndex && !existingNames.Any()) return baseName;
            if (string.IsNullOrWhiteSpace(baseName)) return string.Empty;
            // Only checks that {0} and {1} appear. Any other placeholder, such as {2}, makes
            // string.Format throw FormatException.
            if (!IsFormatValid(format)) format = BaseFormat;
            if (!firstItemWithIndex && !existingNames.Any(baseName.Equals)) return baseName;

            const int StartValue = 1;

            // Suffixes start at 1 and step up until one is free: with name_1 and name_2 taken, the
            // result is name_3.
            var i = StartValue;
            var result = string.Format(format, baseName, i);
            while (existingNames.Any(result.Equals))
            {
                i++;
                result = string.Format(format, baseName, i);
            }
            return result;
        }

        #endregion

        #region Methods

        private static string EscapeParentheses(string text)
        {
            var builder = new System.Text.StringBuilder();
            foreach (var c in text)
            {
                if ('(' == c || ')' == c) builder.Append('\\');
                builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Expects counters in ascending order. Returns the first missing value from 2 upward, or
        /// -1 when there is no gap. Duplicates are passed over.
        /// </summary>
        private static int FindGap(IEnumerable<int> numbers)
        {
            if (numbers == null) throw new ArgumentNullException("numbers");

            var previous = 2;
            var index = 0;
            foreach (var number in numbers)
            {
                if (index == 0 && number > MinCopyCounter) return MinCopyCounter;
                if (number > previous + 1) return previous + 1;
                previous = number;
                index++;
            }
            return -1;
        }

        private static int GetCopyCounter(string name)
        {
            var numberPart = GetNumberPart(name);
            if (string.IsNullOrEmpty(numberPart)) return -1;
            return NumberPartToInt32(numberPart);
        }

        private static IEnumerable<int> GetCopyCounters(IEnumerable<string> names)
        {
            foreach (var name in names)
            {
                var counter = GetCopyCounter(name);
                // -1 marks names without a trailing number in parentheses.
                if (-1 != counter) yield return counter;
            }
        }

        private static string GetNumberPart(string name)
        {
            var regex = new Regex(@"\([0-9]+\)$");
            var match = regex.Match(name);
            if (!match.Success) return string.Empty;
            return match.Value;
        }

        private static bool IsFormatValid(string format)
        {
            if (string.IsNullOrWhiteSpace(format)) return false;
            return format.Contains("{0}") && format.Contains("{1}");
        }

        private static int NumberPartToInt32(string numberPart)
        {
            // Strips the enclosing parentheses, so "(12)" gives 12. Digits beyond the Int32 range
            // make Convert.ToInt32 throw OverflowException.
            return Convert.ToInt32(numberPart.Substring(1, numberPart.Length - 2));
        }

        #endregion
    }
}
