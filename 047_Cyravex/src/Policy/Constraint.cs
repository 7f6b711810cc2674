namespace Cyravex.Policy
{
    /// <summary>
    /// A constraint of a policy (kinds: see <see cref="Constants.Constraint" />).
    /// </summary>
    public class Constraint
    {
    }

    /// <summary>
    /// A violation of a policy constraint (kinds: see <see cref="Constants.Violation" />).
    /// </summary>
    public class ConstraintViolation
    {
    }
}
