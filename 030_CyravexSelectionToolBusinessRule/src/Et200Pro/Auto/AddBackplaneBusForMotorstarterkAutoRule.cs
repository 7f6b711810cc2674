/*
 * Adds missing accessories to certain modules of ET200_PRO devices and then rebuilds each changed
 * device. When runs the base check first and then filters devices on the ET200_PRO type id.
 * OnDeviceSelected stores each matched device graph as a RuleConstraint in WhenResults, and Then
 * works on the graphs returned by GetWhenResultObjects. Each of three module groups gets one fixed
 * accessory article, added only when the module lacks it, so a repeated run adds no duplicates.
 * Then ends by inserting a RackExistsFact and a pass fact for this rule.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto
{
    public class AddBackplaneBusForMotorstarterkAutoRule : BaseDeviceAutoRule
    {
        public override void Then()
        {
            base.Then();


            // New accessories go into the global solution graph, not into the per-device graph, so
            // a missing global graph aborts the whole run before any device is touched.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (null == solutionGraph)
            {
                throw new System.NullReferenceException("solutionGraph");
            }
            
            //Füge an alle Motorabgängen ohne Rückwandbus einen Rückwandbus hinzu
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var buildNewDevice = false;
                var device = GetDevice(deviceGraph);

                // The module list is read once per device and shared by the three loops below.
                var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

                //Direktstarter oder Wendestarter

                foreach (var module in modules.Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb,"DirectStarter") || ProductService.IsMemberOfArticleGroup(m.Mlfb, "ReverseStarter") || ProductService.IsMemberOfArticleGroup(m.Mlfb, "DisconnectionModule") || (ProductService.IsMemberOfArticleGroup(m.Mlfb, "RepairSwitch") && !ProductService.IsMemberOfArticleGroup(m.Mlfb, "RepairSwitchSaftyLocal"))))
                {
                    // RepairSwitch modules that are also in RepairSwitchSaftyLocal are left out
                    // here, because the third loop gives them a different accessory. All returns
                    // true for an empty accessory list, so a module with no accessories always
                    // gets one.
                    if (module.GetAccessories(deviceGraph).All(a => a.Mlfb != "3RK1922-2BA00"))
                    {
                        var accessory = SolutionFactory.CreateAccessory("3RK1922-2BA00");
                        // Each accessory this rule adds is marked with CreatedByAutoRule set to
                        // True.
                        accessory.AddProperty("CreatedByAutoRule", System.Boolean.TrueString);
                        module.Add(accessory, solutionGraph);
                        buildNewDevice = true;    
                    }
                }
               
                //FU module
                foreach (var module in modules.Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "FrequencyConverter")))
                {
                    if (module.GetAccessories(deviceGraph).All(a => a.Mlfb != "6SL3260-2TA00-0AA0"))
                    {
                        var accessory = SolutionFactory.CreateAccessory("6SL3260-2TA00-0AA0");
                        accessory.AddProperty("CreatedByAutoRule", System.Boolean.TrueString);
                        module.Add(accessory, solutionGraph);
                        buildNewDevice = true;
                    }
                }

                //RSM/LE module
                foreach (var module in modules.Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "RepairSwitchSaftyLocal")))
                {
                    if (module.GetAccessories(deviceGraph).All(a => a.Mlfb != "3RK1922-2BA01"))
                    {
                        var accessory = SolutionFactory.CreateAccessory("3RK1922-2BA01");
                        accessory.AddProperty("CreatedByAutoRule", System.Boolean.TrueString);
                        module.Add(accessory, solutionGraph);
                        buildNewDevice = true;
                    }
                }
               

                // The device subgraph is replaced only when at least one accessory was added to
                // this device; otherwise the device is left as it is.
                if (buildNewDevice)
                {
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
            }

            // Both facts are inserted after the loop, even when no device matched or nothing was
            // added.
            FactLocator.Insert(new RackExistsFact(), this);
            FactLocator.Insert(new RulePassedFact<AddBackplaneBusForMotorstarterkAutoRule>(), this);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
