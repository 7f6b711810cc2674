/*
 * Exception type that only carries a message, passed unchanged to Exception.
 */
namespace Cyravex.Business.ProductDefinition.Model.Exceptions;

public class OperandAmbiguityException : Exception
{
    #region Constructors

    public OperandAmbiguityException(string message) : base(message)
    { }

    #endregion Constructors
}
