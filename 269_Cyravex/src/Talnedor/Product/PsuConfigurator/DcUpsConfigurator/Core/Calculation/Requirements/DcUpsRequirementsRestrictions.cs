/*
 * Holds, through get-only properties, the limits for DcUps requirements: a maximum current, a
 * maximum duration and each parameter's allowed predefined values. DcUpsRequirementsCalculator
 * reads one instance as the full range and returns a narrowed one.
 */
using Cyravex.Shared.Units;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements
{
    internal class DcUpsRequirementsRestrictions
    {
        public DcUpsRequirementsRestrictions(ValueWithUnit maxCurrent, ValueWithUnit maxDuration, IDictionary<DcUpsRequirementsParameter, IList<ValueWithUnit>> possiblePredefinedValues)
        {
            MaxCurrent = maxCurrent;
            MaxDuration = maxDuration;
            PossiblePredefinedValues = possiblePredefinedValues;
        }

        public ValueWithUnit MaxCurrent { get; }

        public ValueWithUnit MaxDuration { get; }

        public IDictionary<DcUpsRequirementsParameter, IList<ValueWithUnit>> PossiblePredefinedValues { get; }
    }
}
