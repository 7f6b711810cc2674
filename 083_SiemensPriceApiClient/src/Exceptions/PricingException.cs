/*
 * Exception type that carries only a message, for pricing failures.
 */
namespace Siemens.PriceApi.Client.Exceptions;

internal class PricingException : Exception
{
    public PricingException(string message) : base(message)
    {
    }
}
