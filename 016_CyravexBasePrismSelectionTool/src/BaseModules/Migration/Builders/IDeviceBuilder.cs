/*
 * Declares a builder that returns the solution graph for a target device.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Builders
{
    internal interface IDeviceBuilder
    {
        ISolutionGraph GetTargetDeviceGraph();
    }
}
