/*
 * Action operators covering assignment, arithmetic, rounding, Mlfb modification and filtering by
 * property or regex; Assign is zero.
 */
namespace Cyravex.Business.ProductDefinition.Model
{
    public enum ActionOperators
    {
        Assign,
        Addition,
        Substruction,
        Multiplication,
        Division,
        Modulo,
        RoundUp,
        RoundDown,
        RoundToNearest,
        MlfbModifier,
        FilterByProperty,
        FilterByRegex
    }
}
