/*
 * Reports an error when an ET200_ISP device holds more terminal modules than its rack type allows.
 * The article number of the first unplugged rack is looked up in a fixed table of limits.
 * Terminal-module accessories plugged in racks are counted, and when the count exceeds the limit a
 * violation is raised and the device is retracted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class MaxTerminalModuleCountInRackRule : BaseDeviceRuleEt200Isp
    {
        public MaxTerminalModuleCountInRackRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            Rack rackArticle = device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault();
            // Counts accessories in the Terminalmodule group, excluding any that are also in
            // PseudoArticle.
            int terminalModuleCount = device.GetArticlesAllPluggedInRacks<Accessory>(SolutionGraph)
                                                          .Count(tm => ProductService.IsMemberOfArticleGroup(tm.Mlfb, "Terminalmodule") && !ProductService.IsMemberOfArticleGroup(tm.Mlfb, "PseudoArticle"));
            int maxTerminalModulesCount = GetMaxTerminalModulesCountFor(rackArticle?.Mlfb);
            // Zero means no limit is known. This covers an unlisted article number and also no
            // rack at all, since a null Mlfb falls to the default case.
            if (maxTerminalModulesCount == 0)
            {
                return;
            }

            // Reaching the limit exactly is allowed: a rack mapped to 6 passes with 6 terminal
            // modules and fails with 7.
            if (terminalModuleCount <= maxTerminalModulesCount)
            {
                return;
            }

            ConstraintViolations.Add(new Rule.RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }

        /// <summary>
        /// Maps rack article numbers to their terminal-module limit. Any other value, including
        /// null, gives 0.
        /// </summary>
        private int GetMaxTerminalModulesCountFor(string rackMlfb)
        {
            switch (rackMlfb)
            {
                case "6ES7390-1AE80-0AA0":
                    return 6;
                case "6ES7390-1AF30-0AA0":
                    return 7;
                case "6ES7390-1AF85-0AA0":
                    return 8;
                case "6ES7390-1AJ30-0AA0":
                    return 12;
                case "6ES7390-1AJ85-0AA0":
                    return 13;
                default:
                    return 0;
            }
        }
    }
}
