/*
 * Tests one technical property of an article against a stored filter value. The constructor
 * normalizes the filter value through ParseValue. IsSatisfied looks up the article property under
 * the key in _pmdTak and normalizes it the same way. It then chooses a numeric comparison, a
 * boolean equality or a case-insensitive text match, and the text match has a yes/ja rule for
 * empty text.
 */
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.SmartFilters
{
    public class SmartFilterCriterion : ISmartFilterCriterion
    {
        /// <summary>
        /// Builds a criterion with a null string-unit value and Equal comparison, which IsSatisfied
        /// handles as the text case.
        /// </summary>
        public SmartFilterCriterion(string pmdTak, string name, string comment) : this(pmdTak, name, comment, ValueWithUnit.CreateNull(Unit.String), ComparisonType.Equal)
        {
        }

        public SmartFilterCriterion(string pmdTak, string name, string comment, ValueWithUnit value, ComparisonType comparisonType = ComparisonType.Equal)
        {
            _pmdTak = pmdTak;

            Name    = name;
            Comment = comment;

            Value = ParseValue(value);
            ComparisonType = comparisonType;
        }

        /// <summary>
        /// Leaves non-string units unchanged. A string value is replaced by its Unit.Number form
        /// only when TryConvertTo succeeds, so numeric text can be compared as a number.
        /// </summary>
        private static ValueWithUnit ParseValue(ValueWithUnit value)
        {
            if (value.Unit != Unit.String)
            {
                return value;
            }

            return value.TryConvertTo(Unit.Number, out var numberValueWithUnit) ? numberValueWithUnit : value;
        }

        public string Name { get; set; }
        public string Comment { get; set; }


        public ComparisonType ComparisonType { get; }

        public ValueWithUnit Value { get; }

        #region implementation of ISmartFilterCriterion

        public bool IsSatisfied(IDictionary<string, ValueWithUnit> articleTechnicalProperties)
        {
            // An article that lacks the property never satisfies the criterion, and no exception
            // is thrown.
            if (!articleTechnicalProperties.ContainsKey(_pmdTak))
            {
                return false;
            }

            // The article value passes through the same parsing, so numeric text on both sides
            // ends up comparable as numbers.
            var valueFromArticle = ParseValue(articleTechnicalProperties[_pmdTak]);

            if (Value.Unit.IsNumberUnit())
            {
                switch (ComparisonType)
                {
                    case ComparisonType.Equal:
                        // The filter value is the left operand. With filter 10 and GreaterThan, an
                        // article value of 7 gives 10 > 7, which is true.
                        return Value == valueFromArticle;
                    case ComparisonType.GreaterThan:
                        return Value > valueFromArticle;
                    case ComparisonType.GreaterThanOrEqual:
                        return Value >= valueFromArticle;
                    case ComparisonType.LessThan:
                        return Value < valueFromArticle;
                    case ComparisonType.LessThanOrEqual:
                        return Value <= valueFromArticle;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // The bool unit is detected by reference identity with Unit.Bool.
            if (ReferenceEquals(Value.Unit, Unit.Bool))
            {
                return Value.AsBool() == valueFromArticle.AsBool();
            }

            // The filter text is lowercased only, while the article text is also trimmed.
            var valueFromFilterToStringLower = Value.AsDisplayValue(null, false).ToLower();
            var valueFromArticleToStringLower = valueFromArticle.AsDisplayValue(null, false).Trim().ToLower();

            // An empty filter text matches only articles whose value reads "ja" or "yes".
            if (string.IsNullOrEmpty(valueFromFilterToStringLower))
            {
                return valueFromArticleToStringLower == "ja" || valueFromArticleToStringLower == "yes";
            }
            // An empty article text matches only when the filter text is "yes" or "ja".
            if (string.IsNullOrEmpty(valueFromArticleToStringLower))
            {
                return valueFromFilterToStringLower == "yes" || valueFromFilterToStringLower == "ja";
            }

            return valueFromArticleToStringLower == valueFromFilterToStringLower;
        }

        /// <summary>
        /// Key under which the article's technical property is looked up.
        /// </summary>
        private readonly string _pmdTak;

        #endregion
    }
}
