/*
 * Raises an acknowledgeable Info for an S7_1500 device when one of its racks has no module from
 * the "PowerSupply" article group in any slot. OnDeviceSelected checks the racks in turn and stops
 * at the first rack without one. That rack is named as the involved object, so a device gets at
 * most one notice.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model;
    using Rule;
    using Cyravex.Business.Rules;

    public class NoPowerSupplyRule : BaseDeviceRuleS71500, IAcknowledgeableRule
    {
        #region Public Constructors

        public NoPowerSupplyRule()
        {
            this.RuleType = "Info";
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
            // A rack passes as soon as one article in any slot is a power supply. A rack with no
            // slots, or with empty slots only, fails the test and triggers the notice.
            foreach (var rack in racks)
                if (!rack.GetSlots(deviceGraph).Any(slot => slot.GetArticlesAll(deviceGraph).Any(article=>ProductService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply"))))
                {
                    this.ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { rack }
                    });

                    return;
                }
        }

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        #endregion Protected Methods
    }
}
