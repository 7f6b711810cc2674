/*
 * Two memory card source values: Software as 0, Controller as 1.
 */
namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel
{
    public enum MemoryCardSource
    {
        Software,
        Controller
    }
}
