/*
 * Outcome kinds of a rule match: constraint, constraint violation or conformity.
 */
namespace Cyravex.Rule
{
    public enum WhenResultType
    {
        Constraint,
        ConstraintViolation,
        Conformity,
    }
}
