/*
 * Has the same fields as ImageDb; only the type distinguishes topology images from product images.
 */
namespace Shared.Database.Infrastructure.Entities.Images;

public class TopologyImageDb : ImageDb
{
}
