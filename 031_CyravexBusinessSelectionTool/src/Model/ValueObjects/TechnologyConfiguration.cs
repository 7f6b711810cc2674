/*
 * Immutable set of an id with a count and a credit cost, both held as values with units.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public class TechnologyConfiguration
    {
        public TechnologyConfiguration(string id, ValueWithUnit count, ValueWithUnit creditCost)
        {
            Id = id;
            Count = count;
            CreditCost = creditCost;
        }


        public ValueWithUnit Count { get; }

        public ValueWithUnit CreditCost { get; }

        public string Id { get; }
    }
}
