/*
 * Creates a 24 V device in a project. It gets a unique name from the name service, has the project
 * create the device, stamps the current sizer version on it, marks it not orderable and adds a
 * "24v" container.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.CE.PlugIn.Types.ControlElectronics24V;

public sealed class Ce24VDeviceFactory(INameService nameService, IWriteVersionInfo versionWriter) : PluginDeviceFactory
{
    public override IDevice? CreateDevice(IGroup? project, string? name)
    {
        if (project is null)
        {
            return null;
        }

        var uniqueName = nameService.CreateName(project, name);

        var device = project.CreateDevice(Ce24VDeviceType.SizerDeviceTypeId.ToString(), uniqueName);
        // If the project fails to create the device, null is returned before any defaults or
        // container are applied.
        if (device == null)
        {
            return null;
        }

        SetDefaultProperties(device);
        device.IsOrderable = false;
        device.CreateContainer("24v");

        return device;
    }

    private void SetDefaultProperties(IDevice device)
    {
        // The version is recorded against a SizerDevice built from the device id.
        versionWriter.SetCurrentSizerVersion(new SizerDevice(device.Id));
    }
}
