/*
 * Source-generated regular expressions used by IsSupply to classify article numbers.
 */
using System.Text.RegularExpressions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace VeldeVia.SelectionTool.Product.Calculation.Electric.Components
{
    internal partial class IsSupply
    {
        /// <summary>
        /// Matches "3VA1", or "3VA2" followed by any character except 7.
        /// </summary>
        [GeneratedRegex(@"3VA1|3VA2[^7]")]
        private static partial Regex S828DControllerWithInfeedPattern();


        [GeneratedRegex(@"3VA27")]
        private static partial Regex Breaker3VA27Pattern();


        [GeneratedRegex(@"3VA[56]")]
        private static partial Regex Breaker3VA5Or6Pattern();
    }
}
