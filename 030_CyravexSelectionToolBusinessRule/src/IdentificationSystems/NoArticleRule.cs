/*
 * Warning rule for identification devices. It reports each device of four checked types that has
 * no ordered article, unless the device's "ShowNoArticlesWarning" property turns the warning off.
 * Each checked device ends up as either a conformity or a constraint violation, never both.
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Cyravex.SelectionTool.Business.Rules.IdentificationSystems
{
    /// <summary>
    /// Checks if an identification device has no article
    /// </summary>
    public class NoArticleRule : BaseDeviceRule
    {
        /// <summary>
        /// Exact device type ids, compared case-sensitively through Contains in When.
        /// </summary>
        private static readonly IEnumerable<string> CheckedDeviceTypes =
            new List<string> { "CodeReadingSystems", "IdentCommunication", "IdentTransponder", "RfidSystems" };

        public NoArticleRule()
        {
            RuleType = "Warning";
        }

        private static bool IsValid(ISolutionGraph deviceGraph, Device device)
        {
            // Valid when any ordered article exists, or when the property converts to false. A
            // null property value converts to false, so it also counts as valid. A string such as
            // "True" converts to true, and then only the article check can pass.
            return device.GetArticlesAllWithOrderOnly<Article>(deviceGraph).Any() ||
                   (!Convert.ToBoolean(device.GetProperty("ShowNoArticlesWarning"), CultureInfo.InvariantCulture));
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            if (IsValid(deviceGraph, device))
            {
                Conformities.Add(
                    new RuleConformity
                    {
                        Object = device,
                        Rule = this
                    }
                );
            }
            else
            {
                // The device name is the only involved object, and it is the value passed along
                // with the warning.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { device.Name },
                });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d =>
            {
                // Devices of any other type get neither a conformity nor a violation from this
                // rule.
                return CheckedDeviceTypes.Contains(d.DeviceTypeId);
            });
        }
    }
}
