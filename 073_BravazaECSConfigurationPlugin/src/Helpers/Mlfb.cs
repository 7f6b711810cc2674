/*
 * Rewrites order-number strings into one canonical form, so that equivalent numbers written
 * differently become equal text. The primary part loses whitespace and hyphens, turns '?' into
 * '.', and is uppercased. Option codes after a -Z marker are uppercased, sorted and joined with
 * '+', and brace-enclosed operations are sorted and joined with spaces.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;


namespace Bravaza.ECS.ConfigurationPlugin.Helpers
{
    public class Mlfb
    {
        public static string NormalizeMlfb(string mlfb)
        {
            // The success flag is discarded; on failure the caller still gets the trimmed input,
            // or "" for blank input.
            TryNormalize(mlfb, out string outMlfb);
            return outMlfb;
        }

        public static bool TryNormalize(string mlfb, out string outMlfb)
        {
            if ( String.IsNullOrWhiteSpace(mlfb) )
            {
                outMlfb = "";
                return false;
            }

            // Group 1 is the lazily matched primary part, group 2 the "-Z" marker, group 3 the
            // codes up to the first '{', and group 4 the rest starting at '{'. Characters outside
            // the primary set before any -Z make the match fail.
            var match = Regex.Match(mlfb, @"^([A-Za-z0-9\s.?-]+?)(?:(-[zZ])\s*(?:([^{\s][^{]*)?(.*))?)?$");

            if ( match.Success )
            {
                string primaryPartUnNormalized = match.Groups[1].Value;
                string subsidiaryPartIndicator = match.Groups[2].Value;
                string subsidiaryPartCodesUnNormalized = match.Groups[3].Value;
                string operationsPart = match.Groups[4].Value;

                // Example: "6es7 214-1ag40-0xb0 -z b02 + a01 {x}" gives the primary part
                // "6ES72141AG400XB0", the codes "A01+B02" and the operations "{x}", for the result
                // "6ES72141AG400XB0-Z A01+B02 {x}".
                var primaryPart = Regex.Replace(primaryPartUnNormalized, "[\\s-]", "").Replace("?", ".").ToUpperInvariant();
                var subsidiaryPartIndicatorUpper = subsidiaryPartIndicator?.ToUpperInvariant();

                var subsidiaryPartCodesArray = subsidiaryPartCodesUnNormalized
                    .Split('+')
                    .Select(x => Regex.Replace(x, @"[\s]", "").ToUpperInvariant())
                    .Where(x => !String.IsNullOrEmpty(x))
                    .OrderBy(x => x)
                    .ToArray();

                var operationsPartsArray = operationsPart
                    .Replace("{", "")
                    .Split('}')
                    .Select(x => "{" + x.TrimStart() + "}")
                    .Where(x => x != "{}")
                    .OrderBy(x => x)
                    .ToArray();

                // A bare marker with nothing after it is dropped, so "abc-z" normalizes to "ABC".
                string subsidiaryPartIndicatorSorted = subsidiaryPartCodesArray.Length == 0 && operationsPartsArray.Length == 0 ? "" : subsidiaryPartIndicatorUpper;
                string subsidiaryPart = String.Join("+", subsidiaryPartCodesArray);
                string operationsPart2 = String.Join(" ", operationsPartsArray);

                string restPart = $"{subsidiaryPart} {operationsPart2}".Trim();

                string mlfbUnsorted = $"{primaryPart}{subsidiaryPartIndicatorSorted} {restPart}".Trim();

                outMlfb = mlfbUnsorted;
                return true;
            }
            else
            {
                // A non-matching input is only trimmed and reported as not normalized.
                outMlfb = mlfb.Trim();
                return false;
            }
        }

    }
}
