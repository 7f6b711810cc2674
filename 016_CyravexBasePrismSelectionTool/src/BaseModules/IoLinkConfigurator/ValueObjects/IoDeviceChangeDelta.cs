/*
 * Collects the outcome of an IO-Link comparison: modules to remove and devices to add.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ValueObjects;

public class IoDeviceChangeDelta
{
    /// <summary>
    /// Both lists are created on first add; until then the public properties return empty sequences
    /// instead of null.
    /// </summary>
    private IList<Module>? _articlesToRemove;
    private IList<IoLinkDevice>?  _devicesToAdd;

    public IEnumerable<Module> ArticlesToRemove => _articlesToRemove ?? [];

    public IEnumerable<IoLinkDevice> DevicesToAdd => _devicesToAdd ?? [];

    public void AddArticleToRemove(Module module)
    {
        // A null module is rejected with ArgumentNullException, as is a null device in AddDevice.
        ArgumentNullException.ThrowIfNull(module);

         _articlesToRemove ??= [];
        _articlesToRemove.Add(module);
    }

    public void AddDevice(IoLinkDevice device)
    {
        ArgumentNullException.ThrowIfNull(device);

        _devicesToAdd ??= [];
        _devicesToAdd.Add(device);
    }
}
