/*
 * Contract for looking up program modules, by device, extensible group or article number, plus
 * single-module, assistant and exclusion lookups.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Windows.SelectionTool;

public interface IProductApplicationService
{
    IEnumerable<ProgramModule> GetModules(Device device, ISolutionGraph solutionGraph);

    IEnumerable<ProgramModule> GetModules(ExtensibleGroup extensibleGroup, ISolutionGraph solutionGraph);

    /// <summary>
    /// Returns plain strings rather than ProgramModule objects, and leaves out device types unless
    /// the flag is set.
    /// </summary>
    IEnumerable<string> GetModules(string articleNumber, bool inclusivDeviceType = false);

    string GetModule(string applicationModuleType, Device device, ISolutionGraph solutionGraph);

    string GetAssistentModule(DeviceFamily deviceFamily);

    IEnumerable<ProgramModule> GetModuleExclusions(string mlfb);
}
