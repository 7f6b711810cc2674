/*
 * Warns when an ET200_PRO device has fewer Reader accessories than Rfid modules plugged into its
 * racks. Devices with no device object, or with no Rfid module, are skipped.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
   public class RfidNoAccessoriesRule : BaseDeviceRuleEt200Pro
    {
       public RfidNoAccessoriesRule()
       {
           RuleType = "Warning";
       }

       protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
       {
           var assignedDevice = GetDevice(deviceGraph);
           if (null == assignedDevice)
           {
               return;
           }

           var relevantModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(assignedDevice, "Rfid", deviceGraph, ProductService).ToList();
            
           if (!relevantModules.Any())
           {
               return;
           }

           // Readers are counted across the whole device, not per module. Three Rfid modules with
           // two readers anywhere in the device give a warning; three readers give none.
           var accessories = assignedDevice.GetArticlesAllWithOrderOnly<Accessory>(deviceGraph, false).Count(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "Reader"));
           // One violation is recorded per device, however large the shortfall.
           if (accessories < relevantModules.Count)
           {
               ConstraintViolations.Add(new RuleConstraintViolation { Object = assignedDevice, Rule = this });
           }
       }

       public override bool When()
       {
           if(!base.When()) return false;
            
           return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
