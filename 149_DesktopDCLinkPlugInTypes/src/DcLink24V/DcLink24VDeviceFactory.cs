// Creates the DC link's 24 V supply device (191's multi-axis structure and 190's 24 V migration create it per DC link).
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.DCLink.PlugIn.Types.DcLink24V;

/// <summary>
/// Creates the non-orderable 24 V supply device of a DC link.
/// </summary>
public sealed class DcLink24VDeviceFactory(INameService nameService, IWriteVersionInfo versionWriter) : PluginDeviceFactory
{
    public override IDevice? CreateDevice(IGroup? dcLink, string? name)
    {
        if (dcLink is null)
        {
            return null;
        }

        var device = dcLink.CreateDevice(DCLink24VDeviceType.SizerDeviceTypeId.ToString(), nameService.CreateName(dcLink, name));
        if (device == null)
        {
            return null;
        }

        device.IsOrderable = false;
        versionWriter.SetCurrentSizerVersion(new SizerDevice(device.Id));
        return device;
    }
}
