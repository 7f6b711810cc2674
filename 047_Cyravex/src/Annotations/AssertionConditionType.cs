namespace Cyravex.Annotations;

/// <summary>
///     Indicates the condition parameter to the assertion method, which triggers an argument exception to be thrown.
/// </summary>
public enum AssertionConditionType
{
    /// <summary>
    /// Parameter is asserted to be true, false otherwise.
    /// </summary>
    IS_TRUE = 0,

    /// <summary>
    /// Parameter is asserted to be false, true otherwise.
    /// </summary>
    IS_FALSE = 1,

    /// <summary>
    /// Parameter is asserted to be null, no exception is thrown otherwise.
    /// </summary>
    IS_NULL = 2,

    /// <summary>
    /// Parameter is asserted to be not null, no exception is thrown otherwise.
    /// </summary>
    IS_NOT_NULL = 3
}
