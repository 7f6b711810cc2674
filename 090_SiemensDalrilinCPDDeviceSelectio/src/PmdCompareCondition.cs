/*
 * Lists the comparisons a filter criterion can apply: equality, ordering, containment, ranges and
 * prefix matches, plus None and Custom.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public enum PmdCompareCondition
    {
        None,
        Equal,
        NotEqual,
        Greater,
        GreaterOrEqual,
        SmallestOfGreaterOrEqual,
        GreatestOfSmallerOrEqual,
        Smaller,
        SmallerOrEqual,
        Contains,
        NotContains,
        InRange,
        EmptyOrNoDataOrEqual,
        StartsWith,
        Custom
    }
}
