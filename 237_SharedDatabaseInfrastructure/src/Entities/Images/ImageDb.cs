/*
 * Abstract base for image records, pairing an order number, short options and short option
 * exclusions with an image id.
 */
namespace Shared.Database.Infrastructure.Entities.Images;

public abstract class ImageDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public string ShortOptionsExclusions { get; set; }
    public string ImageId { get; set; }
}
