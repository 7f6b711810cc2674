/*
 * Corrects a given rule constraint violation, returning a boolean outcome.
 */
namespace Cyravex.Rule
{
    public interface IRuleConstraintViolationCorrection
    {
        bool Correct(RuleConstraintViolation violation);
    }
}
