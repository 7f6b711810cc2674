/*
 * Reports an error for an ET200 AL device that has more than one interface module plugged in its
 * racks. Modules are counted by membership in article group Interfacemodule. At a count of two or
 * more, a violation naming the device is added, and both the device and its graph are retracted
 * from the facts.
 */
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    public class MaxOneInterfaceModuleRule : BaseDeviceRuleEt200Al
    {
        #region Constructor

        public MaxOneInterfaceModuleRule()
        {
            RuleType = "Error";
        }

        #endregion

        #region Protected Methods

        protected override void OnDeviceSelected(Model.ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var interfaceModules = device.GetArticlesPluggedInRacks<Model.Module>(deviceGraph)
                .Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"));

            // A count of one or zero adds nothing here.
            if (interfaceModules > 1)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }

        #endregion
    }
}
