/*
 * Raises a warning for S7-1500 drive controller devices where a slot holds too many articles from
 * the "SinamicLicense" article group. When selects devices by DeviceTypeId. For each selected
 * device, OnDeviceSelected walks its unplugged racks and their slots, counting license articles
 * with GetLicenseCount.
 */
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S71500_Drive_Controller
{
    public class MaxAmountSinamicLicenseRule : BaseDeviceRule
    {
        /// <summary>
        /// The comparison below is strictly greater-than: 12 license articles in a slot pass, 13
        /// raise a violation.
        /// </summary>
        private const int MaxAllowedLicenses = 12;
        public MaxAmountSinamicLicenseRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(Device device)
        {
            var racks = device.GetArticlesUnplugged<Rack>(SolutionGraph).ToList();
            foreach (var rack in racks)
            {
                var slots = rack.GetSlots(SolutionGraph, false);
                foreach (var slot in slots)
                {
                    if (GetLicenseCount(slot) > MaxAllowedLicenses)
                    {
                        // A violation is added per offending slot, so a device with two over-limit
                        // slots gets two entries.
                        ConstraintViolations.Add(new RuleConstraintViolation(device, this));
                    }
                }
            }
        }

        private int GetLicenseCount(Slot slot)
        {
            // Counts every article the slot reports through GetArticlesAll whose Mlfb belongs to
            // the "SinamicLicense" group; an empty slot counts 0.
            return slot.GetArticlesAll(SolutionGraph)
                .Where(IsSinamicLicense).Count();
        }

        private bool IsSinamicLicense(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "SinamicLicense");
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_1500_Drive_Controller" == d.DeviceTypeId);
        }
    }
}
