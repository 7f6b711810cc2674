namespace Cyravex.Shared.Units;

/// <summary>
/// Raised when values of incompatible units are combined, compared or converted.
/// </summary>
public class UnitException : Exception
{
    public UnitException(string message) : base(message)
    {
    }
}
