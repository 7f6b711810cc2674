// Missing from the first commit: converts a device of the solution into the V140 AutomationML model (the device export converters implement it).
using System.Collections.Generic;
using Cyravex.Aml.Apc.V140.Interface;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140;

internal interface IExportConverter
{
    IDevice CreateDevice(Cyravex.Business.SelectionTool.Model.Device device);

    IEnumerable<IDeviceItem> GetDeviceItems(Cyravex.Business.SelectionTool.Model.Device device);
}
