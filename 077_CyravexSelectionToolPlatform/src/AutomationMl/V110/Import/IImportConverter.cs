// Missing from the first commit: converts a device of a V110 AutomationML project into the solution graph (as V140's IImportConverter does for V140).
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import;

internal interface IImportConverter
{
    void ConvertDevice(IDevice automationDevice, Project tstProject);
}
