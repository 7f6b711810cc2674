/*
 * Comparison operators covering equality, ordering, null checks, property value, set membership
 * and regex; Equal is zero.
 */
namespace Cyravex.Business.ProductDefinition.Model
{
    public enum CompareOperators
    {
        Equal,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        IsNotNull,
        IsNull,
        NotEqual,
        PropertyValue,
        IsIn,
        Regex
    }
}
