/*
 * Declares a named, commented criterion with a read-only ValueWithUnit, checked by IsSatisfied
 * against a string-keyed map of article technical properties.
 */
using Cyravex.Shared.Units;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.SmartFilters
{
    public interface ISmartFilterCriterion
    {
        string Comment { get; set; }

        string Name { get; set; }

        ValueWithUnit Value { get; }

        bool IsSatisfied(IDictionary<string, ValueWithUnit> articleTechnicalProperties);
    }
}
