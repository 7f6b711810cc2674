/*
 * Supplies fuzzy dimensioning specification data, returning one result for each efficiency class
 * that is passed in.
 */
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainModel.MagicFuzzyDimensioningSpecifications
{
    public interface IMagicFuzzyDimensioningSpecificationsData
    {
        MagicFuzzyDimensioningSpecificationData GetFuzzyDimensioningSpecificationData(EfficiencyClass dimSpecEfficiencyClass);
    }
}
