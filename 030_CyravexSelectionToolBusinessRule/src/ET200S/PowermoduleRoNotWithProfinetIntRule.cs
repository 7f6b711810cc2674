/*
 * Reports an error for an ET200_S device that has a PowermoduleElectronicRo module in its racks
 * while its first plugged IM module is not in the Profinet article group.
 * ImOrCpuWithoutProfinetIsPlugged performs the interface test. OnDeviceSelected then adds the
 * violation, naming the first RO module, and retracts the device and graph.
 */
using ArticleGroupId = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class PowermoduleRoNotWithProfinetIntRule : BaseDeviceRuleEt200S
    {
        public PowermoduleRoNotWithProfinetIntRule() => RuleType = "Error";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // With no RO module plugged, the interface is never inspected.
            List<Module> modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, ArticleGroupId.PowermoduleElectronicRo, deviceGraph, ProductService).ToList();
            if (!modules.Any())
            {
                return;
            }
            // If no IM module is found, the helper returns false and no error is raised.
            if (ImOrCpuWithoutProfinetIsPlugged(device, deviceGraph))
            {
               // Only the first RO module is listed, even when several are plugged.
               ConstraintViolations.Add(new RuleConstraintViolation
               {
                   Object = device,
                   Rule = this,
                   InvolvedObjects = new object[] { modules.First() }
               });
               FactLocator.Retract(device);
               FactLocator.Retract(deviceGraph);
            }
        }

        private bool ImOrCpuWithoutProfinetIsPlugged(Device device, ISolutionGraph deviceGraph)
        {
            // The lookup asks only for the IM article group, and only the first module returned is
            // tested.
            Module imOrCpu = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, new List<string>{ArticleGroupId.IM}, deviceGraph, ProductService, true).FirstOrDefault();
            if (imOrCpu == null)
            {
                return false;
            }
            // True means the interface module lacks Profinet membership, which is the error case.
            return !ProductService.IsMemberOfArticleGroup(imOrCpu.Mlfb, ArticleGroupId.Profinet);
        }

        public override bool When() =>
            base.When() &&
            IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
