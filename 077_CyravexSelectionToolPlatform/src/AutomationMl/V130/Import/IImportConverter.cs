// Missing from the first commit: converts a device of a V130 AutomationML project into the solution graph (as V140's IImportConverter does for V140).
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import;

internal interface IImportConverter
{
    void ConvertDevice(IDevice automationDevice, Project tstProject);
}
