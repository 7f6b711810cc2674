/*
 * Tests an article against a set of allowed value combinations. From the article's properties it
 * keeps only those whose keys are among the set's keys. It then asks the set whether any stored
 * combination is fully contained in what remains.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model.SmartFilters.MultiSmartFilter
{
    public class MultiSmartFilterCriterion : ISmartFilterCriterion
    {
        private readonly IReadOnlyCollection<string> _pmdTaks;
        private readonly PmdValueSet _satisfactionSet;

        public MultiSmartFilterCriterion(PmdValueSet satisfactionSet, string name, string comment, ValueWithUnit value)
        {
            _satisfactionSet = satisfactionSet;
            // The keys are cached once from the set; later changes to the set do not affect this
            // field.
            _pmdTaks = this._satisfactionSet.PmdTaks;
            Name = name;
            Comment = comment;
            Value = value;
        }

        public string Comment { get; set; }
        public string Name { get; set; }

        public ValueWithUnit Value { get; }

        /// <summary>
        /// Keys absent from the article are left out rather than failing. With keys A and B and an
        /// article holding only A, the result has just A.
        /// </summary>
        private IDictionary<string, ValueWithUnit> GetPropertyValues(IDictionary<string, ValueWithUnit> articleTechnicalProperties)
        {
            return _pmdTaks
                .Where(articleTechnicalProperties.ContainsKey)
                .ToDictionary(pmdTak => pmdTak, pmdTak => articleTechnicalProperties[pmdTak]);
        }

        public bool IsSatisfied(IDictionary<string, ValueWithUnit> articleTechnicalProperties)
        {
            IDictionary<string, ValueWithUnit> articlesPmdValues = GetPropertyValues(articleTechnicalProperties);
            // A stored combination that needs B cannot match an article without B. Combinations
            // that marked B as DontCare still can.
            return _satisfactionSet.ContainsSubsetOf(articlesPmdValues);
        }
    }
}
