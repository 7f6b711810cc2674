/*
 * Read-only device view that exposes the underlying business Device, which may be null.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Plugin;

    public interface IReadOnlyDeviceImplementation : IReadOnlyDevice
    {
        Device? Device { get; }
    }
}
