/*
 * One product line in a request body; LineId is the key that response items are matched back by.
 */
namespace Siemens.PriceApi.Client.Models.Mall.Request;

public class MallProduct
{
    public string? Article { get; set; }

    public string? LineId { get; set; }

    public int Quantity { get; set; }

    public string? Spa { get; set; }
}
