/*
 * Error rule that, for each matching device, compares the catalogue Width of every unplugged
 * non-extension rack with the width CalculationHelper computes for that rack. A rack whose
 * catalogue width is smaller than the computed one adds a violation naming the rack and carrying
 * both widths and the rack itself. Racks without a Width value are skipped. Unlike the other error
 * rules here it retracts nothing from the fact locator, so every too-narrow rack is reported.
 */
using PropNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Keys;
using Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto;
using Cyravex.Annotations;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600
{
    /// <summary>
    /// Checks if the chosen rack width is too big for the device.
    /// </summary>
    public class RackWidthExceededRule : BaseDeviceRule
    {
        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RackWidthExceededRule"/> class.
        /// </summary>
        public RackWidthExceededRule() : base()
        {
            this.RuleType = Cyravex.Rule.RuleTypes.Error;
        }
        #endregion
        #region methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Extension racks are filtered out here, so they are neither checked nor counted in
            // the fallback names below.
            var allRacks = device.GetArticlesUnplugged<Rack>(deviceGraph)
                .Where(rack => rack.RackType != "Extension");

            // The counter advances for every checked rack, not only failing ones. An unnamed third
            // rack is therefore reported as "Rack 3" even if the first two passed, and a non-empty
            // Name replaces the numbered label.
            int counter = 1;
            foreach (var rack in allRacks)
            {
                var rackWidthCalculated = CalculationHelper.CalculateRackWidth(rack, device, deviceGraph, ProductService);
                var actualRackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, PropNames.Width);

                // IsNull is tested first, so a rack with no catalogue width never counts as too
                // small.
                if (!actualRackWidth.IsNull && (actualRackWidth < rackWidthCalculated))
                {
                    var rackName = "Rack " + counter;
                    if (!string.IsNullOrEmpty(rack.Name))
                    {
                        rackName = rack.Name;
                    }

                    ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = [rackName ,actualRackWidth, rackWidthCalculated, rack]
                    });
                }

                counter++;
            }
        }

        /// <summary>
        /// Checks if the rule shall be executed.
        /// </summary>
        /// <returns>True if the business rule method Then() shall be executed.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
        }
        #endregion
    }
}
