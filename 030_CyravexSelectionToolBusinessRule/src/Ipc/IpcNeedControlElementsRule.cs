/*
 * Gives an acknowledgeable info message for devices with extension units whose IPC article needs
 * control elements but has none plugged into its racks. OnDeviceSelected queues each selected
 * device graph. Then checks each queued graph in turn.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;
using System.Linq;
namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class IpcNeedControlElementsRule : PureBaseDeviceRule, IAcknowledgeableRule
    {
        public IpcNeedControlElementsRule()
            : base()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);

                // The first ordered article that ProductService identifies as an IPC decides the
                // outcome. Without one, nothing is reported.
                var ipcDevice = device.GetArticlesAllWithOrderOnly<Article>(deviceGraph, false).FirstOrDefault(article => ProductService.IsIpc(article.Mlfb));

                if (ipcDevice == null) continue;

                // DoesIpcNeedControlElements looks only at the IPC article number, unlike the
                // support check, which also receives the device.
                var ipcMlfbSupportRow = IpcMlfbsForControlElementsHelper.DoesIpcNeedControlElements(ipcDevice.Mlfb);

                if (!ipcMlfbSupportRow) continue;

                // devicesWithRfid is true when any article plugged into a rack belongs to the
                // ControlElement group. In that case the requirement is met.
                var devicesWithRfid = device.GetArticlesAllPluggedInRacks<Article>(deviceGraph).Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ControlElement"));

                if (devicesWithRfid) continue;

                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits().Contains(d.DeviceTypeId));
        }
    }
}
