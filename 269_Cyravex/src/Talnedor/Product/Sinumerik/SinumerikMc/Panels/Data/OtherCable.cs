/*
 * Marks cables that are not cable sets; it adds no members to Cable.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    internal class OtherCable : Cable
    {
    }
}
