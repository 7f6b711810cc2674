/*
 * Derives from Cable and adds no members, so it carries only Mlfb.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    internal class CableSet : Cable
    {
    }
}
