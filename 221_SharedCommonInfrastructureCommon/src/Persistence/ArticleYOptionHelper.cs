/*
 * Splits the plain order number from trailing Y options of the form {Ynn:value}, and builds such
 * options. Parsing puts a newline before each option start so that each option sits on its own
 * line, then reads the key and value of each line with a second expression.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Shared.Common.Infrastructure.Commons.Persistence
{
    public static class ArticleYOptionHelper
    {
        public static bool TryParseYOption(string input, out Dictionary<string, string> parseResult,
            out string orderNumberWithoutYOptions)
        {
            var yOptionsPresent = false;
            parseResult = new Dictionary<string, string>();
            
            // The plain order number is everything before the first '{', with trailing spaces
            // removed.
            orderNumberWithoutYOptions = input.Split('{').FirstOrDefault()?.TrimEnd(' ') ?? input;

            var regex1 = new Regex(@"(?'toReplace'{[Y][0-9]{2}:[ ]?)");
            // For "ABC {Y01:X}{Y02: Y}" this gives "ABC \n{Y01:X}\n{Y02: Y}", and the cut below
            // leaves "{Y01:X}\n{Y02: Y}", parsed as Y01=X and Y02=Y.
            input = regex1.Replace(input, match => { return "\n" + match.Groups["toReplace"].Value; });
            if (input.IndexOf('\n') > -1)
            {
                input = input[input.IndexOf('\n')..].Trim('\n');
            }

            Regex regex = new Regex(@"{(?'key'[Y][0-9]{2}):[ ]?(?'value'(?:(?!\n).)+)(?'end'})");
            var matches = regex.Matches(input);


            for (int i = 0; i < matches.Count; i++)
            {
                var groups = matches[i].Groups;
                if (groups.Count > 2)
                {
                    // A repeated key makes Dictionary.Add throw ArgumentException.
                    parseResult.Add(groups["key"].Value, groups["value"].Value.Trim());
                    yOptionsPresent = true;
                }
            }

            return yOptionsPresent;
        }

        public static string AppendYOption(string orderNumber, string yKey, string yValue)
        {
            var stringBuilder = new StringBuilder(orderNumber);
            // Produces orderNumber{yKey:yValue} with no space; for example "ABC", "Y01", "X" gives
            // "ABC{Y01:X}", which the parser above accepts.
            stringBuilder.Append($$"""{{{yKey}}:{{yValue}}}""");
            return stringBuilder.ToString();
        }
    }
}
