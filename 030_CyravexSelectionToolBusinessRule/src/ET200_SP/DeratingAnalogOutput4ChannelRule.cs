/*
 * Adds an acknowledgeable Info notice to an ET200_SP device when two things hold: its
 * TemperatureMax exceeds a position-dependent limit, and it holds articles that are in both the
 * AnalogOutput and the Derating4Channel article groups. When first defers to the base class and
 * then filters devices by type. OnDeviceSelected reads two device properties, filters the device's
 * articles and records one violation for the device, naming every matching module.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class DeratingAnalogOutput4ChannelRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public DeratingAnalogOutput4ChannelRule()
        {
            this.RuleType = RuleTypes.Info;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                throw new RuleException(this, "device is null");
            }

            // A missing, non-string or empty TemperatureMax skips the device; a non-empty value
            // must parse as an integer, since int.Parse is used.
            if (!(device["TemperatureMax"] is string temperature) || string.IsNullOrEmpty(temperature))
            {
                return;
            }

            var temperaturOperatingAmbient = int.Parse(temperature);
            // isVertical is true unless InstallationPosition is exactly the string "vertical"
            // (case-sensitive), so an absent property also gives true.
            var isVertical = !(device["InstallationPosition"] is string installationPosition && string.Equals(installationPosition, "vertical"));

            // Example: with isVertical true, a TemperatureMax of 30 returns here and 31 goes on;
            // with isVertical false, the cut-off is 20.
            if (isVertical && temperaturOperatingAmbient <= 30)
            {
                return;
            }

            if (!isVertical && temperaturOperatingAmbient <= 20)
            {
                return;
            }

            // An article must be in both groups to count; articles come from
            // GetArticlesAllWithOrderOnly rather than from the rack-plugged lookup.
            var analogOuputs = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph)
                .Where(m => this.ProductService.IsMemberOfArticleGroup(m.Mlfb, "AnalogOutput"))
                .Where(m => this.ProductService.IsMemberOfArticleGroup(m.Mlfb, "Derating4Channel"))
                .ToList();

            if (!analogOuputs.Any())
            {
                return;
            }

            var violation = new RuleConstraintViolation()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = analogOuputs.OfType<object>().ToArray()
            };

            this.ConstraintViolations.Add(violation);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
