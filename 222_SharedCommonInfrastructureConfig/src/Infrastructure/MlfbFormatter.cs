using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;


namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure
{
    /// <summary>
    /// Holds an order number as its base digits plus a set of short options, and converts between
    /// this form and the text form.
    /// </summary>
    internal class MlfbFormatter
    {
        public string Digits { get; set; } = string.Empty;
        public ISet<string> ShortOptions { get; set; } = new HashSet<string>();

        /// <summary>
        /// The base order number is 16 characters long, positions 0 to 15, and anything after that
        /// is short options.
        /// </summary>
        private const int BaseMlfbLength = 16;

        public MlfbFormatter()
        { }

        public MlfbFormatter(string input)
        {
            // Only the first two parts are used, so text after a second separator is dropped.
            var inputSplit = input.Split(GetSeparator(input), StringSplitOptions.None);
            Digits = inputSplit[0];
            if (inputSplit.Length <= 1)
            {
                return;
            }

            var shortOptionsSplit = inputSplit[1].Split(new[] { '+', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var shortOption in shortOptionsSplit)
            {
                ShortOptions.Add(shortOption);
            }
        }

        public override string ToString()
        {
            var result = new StringBuilder(Digits);

            var shortOptionsList = ShortOptions.Where(x => !string.IsNullOrEmpty(x)).ToList();
            if (shortOptionsList.Any())
            {
                // Sorting makes the output stable whatever order the set was filled in, so {B23,
                // A1C} is written as "A1C+B23".
                var combinedShortOptions = shortOptionsList.OrderBy(x => x).
                    Aggregate((x1, x2) => x1 + "+" + x2);
                if (!string.IsNullOrEmpty(combinedShortOptions))
                {
                    result.Append(GetSeparatorNeededForShortOptions());
                    result.Append(combinedShortOptions);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Return used separator in the OrderNumber. Return an empty separator if orderNumber is empty
        /// </summary>
        /// <returns>The OrderNumber separator</returns>
        private static string GetSeparator(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            // "-Z " is checked first because it also contains the plain space separator.
            return input.Contains("-Z ") ? "-Z " : " ";
        }

        /// <summary>
        /// This function will calculated the separated needed for short option part of the order number
        /// - If ShortOptions don't exist, there is no need for a separator
        /// - If all ShortOptions are of Ana type, Ana can be connected without extra separator
        /// - All other ShortOptions need the -Z separator
        /// </summary>
        /// <returns>The separator of the short options part of the order number</returns>
        private string GetSeparatorNeededForShortOptions()
        {
            if (ShortOptions.Count <= 0)
            {
                return string.Empty;
            }

            if (!AreAllShortOptionsOfTypeAna(ShortOptions))
            {
                // Any option that is not letter, digit, letter forces "-Z ". For example {A1B}
                // gives "… A1B", but {A1B, 123} gives "…-Z 123+A1B".
                return "-Z ";
            }

            return " ";
        }

        internal static bool AreAllShortOptionsOfTypeAna(IEnumerable<string> shortOptions)
        {
            if (shortOptions == null)
            {
                throw new ArgumentNullException(nameof(shortOptions));
            }

            var regex = new Regex(@"^[A-Za-z][0-9][A-Za-z]$");
            foreach (var shortOption in shortOptions)
            {
                // Trim lets padded values such as " A1B " still match the pattern.
                if (!regex.IsMatch(shortOption.Trim()))
                {
                    return false;
                }
            }

            //Empty input is also accepted AnaType
            return true;
        }

        /// <summary>
        /// If a  change in the base type order number was done. The primary order number needs the post order number data of the base type
        /// The input is then 'overloaded' with the short option data of the primary order number
        /// </summary>
        /// <param name="actualConfig"></param>
        /// <param name="oldOrderNumber"></param>
        /// <param name="newBaseTypeOrderNumber"></param>
        /// <returns></returns>
        public static string MergePrimaryOrderNumberWithBaseType(IActualConfigData actualConfig, string oldOrderNumber, string newBaseTypeOrderNumber)
        {
            // Starts from the old base part, then overwrites it one character at a time with the
            // new base type, so oldOrderNumber must have at least as many characters as are
            // written.
            var mlfbBuilder = new StringBuilder(
                oldOrderNumber.Split(GetSeparator(oldOrderNumber), StringSplitOptions.None).FirstOrDefault());
            var shortOptionList = ExtractShortOptionsFromOrderNumber(oldOrderNumber);
            var shortOptionSeparator = GetSeparator(oldOrderNumber);

            //Without a config definition the old short options are kept unchanged
            if (actualConfig != null)
            {
                //Remove all non rendered options of the config definition to remove parameters from the default base type of the order number
                var oldShortOptions = ExtractShortOptionsFromOrderNumber(oldOrderNumber);
                var nonRenderedValues = GetAllNonRenderedShortOptionChoiceValues(actualConfig);
                // Hidden options of the definition are removed first so defaults left over from
                // the old base type do not carry across.
                oldShortOptions.RemoveAll(nonRenderedValues.Contains);

                //Remove all configured short optiones in the base part of the new ordernumber
                shortOptionList = ExtractShortOptionsFromOrderNumber(newBaseTypeOrderNumber);
                shortOptionSeparator = GetSeparator(newBaseTypeOrderNumber);
                // Options already present in the new base type are removed from the old list to
                // avoid writing them twice.
                oldShortOptions.RemoveAll(shortOptionList.Contains);

                //Merge the remaining short options together
                shortOptionList.AddRange(oldShortOptions);
            }

            var filterChar = new char[] { '.', '?' };

            // Take over the base type characters except the '.' and '?' placeholders
            for (var i = 0; i < newBaseTypeOrderNumber.Length; i++)
            {
                var c = newBaseTypeOrderNumber[i];
                if (!filterChar.Contains(c))
                {
                    // A '.' or '?' in the new base type keeps the old character at that position,
                    // so "6ES7.??" keeps positions 4 to 6 from the old number.
                    mlfbBuilder[i] = c;
                }
                // Stops after index 15 so only the 16 base characters are copied.
                if (i >= 15)
                {
                    break;
                }
            }

            // When short options are merged, the separator comes from the new base type, so a base
            // type that contains "-Z " forces "-Z " in the merged result.
            mlfbBuilder.Append(CreateShortOptionString(shortOptionList, shortOptionSeparator));

            return mlfbBuilder.ToString();
        }

        /// <summary>
        /// This function extract the remaining parameters of the order number, so everything apart from the base mlfb (first 16 digits)
        /// - 0AB-0013+123
        /// - 0AB-0013+B23 +AA1
        /// - 0AB-0013+B23 -Z AA1+BB2
        /// </summary>
        /// <param name="orderNumber">The input order number from which the short options should be extracted</param>
        /// <returns>The ordernumber split into its short option list</returns>
        private static List<string> ExtractShortOptionsFromOrderNumber(string orderNumber)
        {
            var splitShortOptionList = new List<string>();

            if (orderNumber.Length > BaseMlfbLength)
            {
                //almost everytime the separater is ' '. ' -' is special case and should be handled seperatly
                var shortOptionsAndExtensions = orderNumber.Split(GetSeparator(orderNumber), StringSplitOptions.None).Skip(1).ToList();

                // If the separator split gives one part, it is split again on '+', and then on '
                // '. Only one of these splits is applied.
                if (shortOptionsAndExtensions.Count == 1)
                {
                    shortOptionsAndExtensions = shortOptionsAndExtensions[0].Split('+').ToList();
                }
                if (shortOptionsAndExtensions.Count == 1)
                {
                    shortOptionsAndExtensions = shortOptionsAndExtensions[0].Split(' ').ToList();
                }

                splitShortOptionList.AddRange(shortOptionsAndExtensions);
            }
            return splitShortOptionList;
        }

        /// <summary>
        /// Find all hidden ShortOptions in the current Primary OrderNumber
        /// </summary>
        /// <param name="actualConfig">Actual primary configuration based on parameter settings.</param>
        /// <returns>List of short option which should not be displayed in the ordernumber</returns>
        private static List<string> GetAllNonRenderedShortOptionChoiceValues(IActualConfigData actualConfig)
        {
            return actualConfig.ConfigDef.PrimaryOrderNumber.Options.Where(option =>
                (option.RenderType == RenderType.None) &&
                (option.Output == OutputType.ShortOption))
                .SelectMany(option => option.Choices)
                .Select(choice => choice.Value)
                .Where(value => !string.IsNullOrEmpty(value))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Helper method to concatenate a list of short options with a certain separator at the front. If the list is empty, return empty string
        /// </summary>
        /// <param name="shortOptions">List of short options as string</param>
        /// <param name="separator">The required separator at the front of concatenated short options string</param>
        /// <returns>Concatenated short options with separator at front</returns>
        private static string CreateShortOptionString(List<string> shortOptions, string separator)
        {
            if (shortOptions.Count == 0)
            {
                return string.Empty;
            }
            return separator + string.Join('+', shortOptions);
        }

        /// <summary>
        /// Used to check if base type and primary order number are of the same product family.
        /// </summary>
        /// <param name="primaryOrderNumber">Full primary order number.</param>
        /// <param name="baseTypeOrderNumber">Base type order number</param>
        /// <returns>TRUE: If both MLFB are of same family, FALSE otherwise.</returns>
        public static bool CheckProductFamily(string primaryOrderNumber, string baseTypeOrderNumber)
        {
            // Both numbers must have a full 16-character base, and the family is taken to be the
            // first 4 characters.
            if (string.IsNullOrWhiteSpace(primaryOrderNumber)
                || string.IsNullOrWhiteSpace(baseTypeOrderNumber)
                || primaryOrderNumber.Length < BaseMlfbLength
                || baseTypeOrderNumber.Length < BaseMlfbLength)
            {
                return false;
            }

            return primaryOrderNumber.Substring(0, 4).Equals(baseTypeOrderNumber.Substring(0, 4));
        }

        /// <summary>
        /// Change a part of MLFB of this formatter
        /// </summary>
        /// <param name="mlfbPart">A part of a MLFB</param>
        /// <param name="position">Begin position to be changed</param>
        /// <param name="length">Length of the part</param>
        public void ChangeMlfbPart(string mlfbPart, int position, int length)
        {
            var result = new StringBuilder();
            // Position is 1-based, so ChangeMlfbPart("X", 3, 1) on "ABCDE" gives "ABXDE". It
            // throws if the range falls outside Digits.
            result.Append(Digits.Substring(0, position - 1));
            result.Append(mlfbPart);
            result.Append(Digits.Substring(position - 1 + length));

            Digits = result.ToString();
        }
    }
}
