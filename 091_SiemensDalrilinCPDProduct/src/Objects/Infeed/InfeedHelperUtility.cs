/*
 * Builds a numbered name for a copied load feeder. It strips any trailing index from the new
 * group's name and picks one higher than the largest index its siblings already use.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Logger;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed
{
    internal static class InfeedHelperUtility
    {
        internal static string GetNameForCopyLoadFeeder(IEnumerable<IReadOnlyGroup> groupsInInfeed, IReadOnlyGroup newGroup)
        {
            if (newGroup == null)
            {
                return null;
            }

            var name = newGroup.GetName();
            try
            {
                name = Regex.Replace(name, " ?\\([0-9]+\\)$", "");
                // For example, a copy named "Feeder (3)" becomes "Feeder". Siblings "Feeder (2)"
                // and "Feeder (5)" raise nextIndex from 2 to 3 to 6, giving "Feeder (6)". With no
                // numbered siblings the result is "Feeder (2)".
                int nextIndex = 2;
                foreach (var group in groupsInInfeed)
                {
                    var match = Regex.Match(group.GetName(), "^" + Regex.Escape(name) + " ?\\(([0-9]+)\\)");
                    if (match is { Success: true, Groups.Count: > 1 }
                        && Int32.TryParse(match.Groups[1]?.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int nameIndex)
                        && nameIndex >= nextIndex)
                    {
                        nextIndex = nameIndex + 1;
                    }
                }

                return $"{name} ({nextIndex})";
            }
            catch (SystemException ex)
            {
                // On a regex error or a null name, the name is returned as far as it had been
                // stripped.
                CPDLogger.Error(ex, "Error while generating name for copied load feeder", false, true);
                return name;
            }
        }
    }
}
