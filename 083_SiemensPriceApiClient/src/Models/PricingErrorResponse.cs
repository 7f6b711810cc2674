/*
 * Shape of an error body: exception message and type, a general message and a stack trace.
 */
namespace Siemens.PriceApi.Client.Models;

internal class PricingErrorResponse
{
    public string ExceptionMessage { get; set; } = string.Empty;

    public string ExceptionType { get; set; } = string.Empty;

    public string Message { get; set; } = string.Empty;

    public string StackTrace { get; set; } = string.Empty;
}
