namespace Cyravex;

/// <summary>
/// Provides a method for objects to validate and check their own state.
/// </summary>
public interface IValidatable
{
    /// <summary>
    /// Validates this instance.
    /// </summary>
    void Validate ();
    /// <summary>
    /// Checks the validation.
    /// </summary>
    bool IsValid();
}
