/*
 * Adds nothing to ImageDb; the type alone separates product images from topology images.
 */
namespace Shared.Database.Infrastructure.Entities.Images;

public class ProductImageDb : ImageDb
{
}
