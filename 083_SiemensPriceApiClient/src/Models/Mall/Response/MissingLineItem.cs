/*
 * A line the service could not price, with its line id and an error message.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Response;

public class MissingLineItem
{
    public string LineItemId { get; set; } = string.Empty;

    public string ExceptionMessage { get; set; } = string.Empty;
}
