/*
 * Sums one chosen figure over a list of article potentials and formats the total in the same way
 * as the per-article strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Shared.Units;

namespace Cyravex.Base.SelectionTool.Services.Sustainability
{
    static class ArticleGlobalWarmingPotentialListExtensions
    {
        public static string CalculateSumOf(this List<ArticleGlobalWarmingPotential> articlesPotential, Func<ArticleGlobalWarmingPotential, ValueWithUnit> selector, CultureInfo currentCulture)
        {
            var globalWarmingPotentialSum = ValueWithUnit.CreateNull(Unit.KiloGram);

            // Null figures are filtered out. If no entry has a value, the loop never runs and the
            // method returns null rather than a formatted zero.
            foreach (var potential in articlesPotential.Select(selector).Where(x => !x.IsNull))
            {
                globalWarmingPotentialSum += potential;
            }

            return globalWarmingPotentialSum.IsNull ? null : globalWarmingPotentialSum.AsUnit(Unit.KiloGram).AsDisplayValue(currentCulture, true, "F5");
        }
    }
}
