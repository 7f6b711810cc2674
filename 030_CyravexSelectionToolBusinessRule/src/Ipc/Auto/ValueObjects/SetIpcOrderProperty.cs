/*
 * Carries the IPC device, its graph, the module to update and its new IsOrder value from
 * OnDeviceSelected to Then in SetOrderPropertyAutoRule.
 */
using Cyravex.Business.SelectionTool.Model;


namespace Cyravex.SelectionTool.Business.Rules.Ipc.Auto.ValueObjects
{
    internal class SetIpcOrderProperty
    {
        public Device IpcDevice { get; set; }
        public ISolutionGraph DeviceGraph { get; set; }
        public Module IpcArticle { get; set; }
        public bool NewIsOrder { get; set; }
    }
}
