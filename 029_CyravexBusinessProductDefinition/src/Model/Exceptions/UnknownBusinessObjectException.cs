/*
 * Exception type holding just a message, which is passed unchanged to the base Exception.
 */
namespace Cyravex.Business.ProductDefinition.Model.Exceptions;

public class UnknownBusinessObjectException : Exception
{
    #region Constructors

    public UnknownBusinessObjectException(string message) : base(message)
    { }

    #endregion Constructors
}
