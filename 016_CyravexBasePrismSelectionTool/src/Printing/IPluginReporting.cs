/*
 * Supplies a reporting object for a given plugin instance.
 */
namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    using Cyravex.Plugin;

    public interface IPluginReporting
    {
        IReporting ReportingFor(TstPlugin pluginInstance);
    }
}
