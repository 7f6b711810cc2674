/*
 * Shows an info message on an ET200SP device whose maximum temperature exceeds a limit and that
 * contains analog output modules of the Derating2Channel group. The limit is 50 when
 * InstallationPosition is anything other than vertical, and 40 when it is vertical. All matching
 * modules are listed as involved objects of a single violation.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class DeratingAnalogOutput2ChannelRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public DeratingAnalogOutput2ChannelRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                throw new RuleException(this, "device is null");
            }

            string temperatureMax = device["TemperatureMax"] as string;
            // Without a TemperatureMax value the rule does nothing.
            if (string.IsNullOrEmpty(temperatureMax))
            {
                return;
            }

            // int.Parse throws on a value that is not a whole number.
            int temperature = int.Parse(temperatureMax);

            // verticalInstallation is true for any position other than the string vertical,
            // including a missing value. For example, 45 passes with no position set but continues
            // to the module check when the position is vertical.
            bool verticalInstallation = "vertical" != device["InstallationPosition"] as string;

            if (verticalInstallation && temperature <= 50)
            {
                return;
            }

            if (!verticalInstallation && temperature <= 40)
            {
                return;
            }

            List<Module> modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "AnalogOutput")).Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "Derating2Channel")).ToList();
            if (!modules.Any())
            {
                return;
            }

            var violation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = modules.OfType<object>().ToArray()
            };
            ConstraintViolations.Add(violation);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
