/*
 * Hides article option values of one option whose article fails a test. It does this by setting a
 * named bool property to false through reflection and recording each change in the change tracker.
 * The property filter looks up the article's base-product property value for its MLFB and compares
 * it, using the property's unit, with a given value. The regex filter tests the MLFB directly.
 * Values that pass are left as they are and never set back to true. Both filters use the graph and
 * base product service given at construction.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Business.ProductDefinition.Helper
{
    internal class ArticleOptionFilter
    {
        private readonly IBaseProductService _baseProductService;
        private readonly IProductDefinitionGraph _graph;

        public ArticleOptionFilter(IProductDefinitionGraph graph, IBaseProductService baseProductService)
        {
            _graph = graph;
            _baseProductService = baseProductService;
        }

        public void FilterByProperty(ActionExpressionChangeTracker changeTracker, Expression expression, ArticleOption articleOption, string filterPropertyName, object valueToCompareTo)
        {
            // Without a comparator nothing is filtered and nothing is recorded.
            if (expression.Comparator == null)
                return;

            var optionValues = _graph.GetOptionValues(articleOption).OfType<ArticleOptionValue>();

            string propertyId = expression.PropertyKey;
            // The unit is looked up once per call, because all values are compared on the same
            // property.
            Unit unit = _baseProductService.GetUnit(propertyId);
            foreach (var artOptField in optionValues)
            {
                string mlfb = _graph.GetArticle(artOptField).Mlfb;
                if (!MatchesFilter(_baseProductService.GetPropertyValueById(mlfb, propertyId, true), expression.Comparator.Value, valueToCompareTo, unit))
                {
                    // filterPropertyName must name a public, settable bool property of the value's
                    // runtime type. It is looked up again for each value that fails.
                    var property = artOptField.GetType().GetProperty(filterPropertyName);
                    object oldValue = property.GetValue(artOptField);
                    property.SetValue(artOptField, false);
                    // The old value is stored as an invariant-culture string, and the new value is
                    // always the string "False".
                    changeTracker.RegisterChange(artOptField, filterPropertyName, Convert.ToString(oldValue, System.Globalization.CultureInfo.InvariantCulture), false.ToString());
                }
            }
        }
        public void FilterByRegex(ActionExpressionChangeTracker changeTracker, Expression expression, ArticleOption articleOption, string filterPropertyName, object rightValue)
        {
            string regexString = rightValue as string;
            // A right value that is not a string means no filtering takes place.
            if (regexString == null)
                return;
            // The pattern is case-sensitive and unanchored, so a value is kept if the pattern
            // occurs anywhere in its MLFB.
            Regex regex = new Regex(regexString);
            var optionValues = _graph.GetOptionValues(articleOption).OfType<ArticleOptionValue>();
            foreach (var artOptField in optionValues)
            {
                string mlfb = _graph.GetArticle(artOptField).Mlfb;
                if (!regex.IsMatch(mlfb))
                {
                    var property = artOptField.GetType().GetProperty(filterPropertyName);
                    object oldValue = property.GetValue(artOptField);
                    property.SetValue(artOptField, false);
                    changeTracker.RegisterChange(artOptField, filterPropertyName, Convert.ToString(oldValue, System.Globalization.CultureInfo.InvariantCulture), false.ToString());
                }
            }
        }

        private static bool MatchesFilter(ValueWithUnit articlePropertyValue, CompareOperators comp, object valueToCompareTo, Unit unit)
        {
            // A true result keeps the value; a false result makes the caller hide it.
            return new ProductDefinitionValueComparer(articlePropertyValue, comp, valueToCompareTo, unit).Result;
        }
    }
}
