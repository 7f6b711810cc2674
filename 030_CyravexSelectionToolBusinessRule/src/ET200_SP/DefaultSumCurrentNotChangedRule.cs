/*
 * Shows an info message on an ET200SP device that has digital output modules where none of the
 * checked ones has a SumCurrent differing from its default. OnDeviceSelected gets the default from
 * the SumCurrent item of the device type's article property filter and compares it with the value
 * stored on the module. It raises one violation on the device only if at least one digital output
 * module was seen and no difference was found.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;
using System;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// Regel wird aktiviert, wenn das SumCurrent keiner Digitalbaugruppe vom Default abweicht.
    /// </summary>
    public class DefaultSumCurrentNotChangedRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        private const string SumCurrentDescription = "SumCurrent.Description";

        public DefaultSumCurrentNotChangedRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var defaultValueIsUsed = false;
            var digitalOutputModulePluggedIn = false;

            Device device = GetDevice(deviceGraph);
            var digitalOutputModules = device
                .GetArticlesAllWithOrderOnly<Module>(deviceGraph)
                .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput"));

            foreach (Module module in digitalOutputModules)
            {
                digitalOutputModulePluggedIn = true;

                // The null-conditional chain leaves filteredProperties null when no filter exists
                // for the device type, and the property lookup then yields null too.
                var filteredProperties = ArticlePropertyFilterFactory
                    .GetArticlePropertyFilter(device.DeviceTypeId)?
                    .GetFilteredPropertyItems(module, SolutionGraph, ProductService,
                        FactLocator.ResolveGlobal<IEquipmentIdentifierService>());

                var property = filteredProperties?.PropertyGridItems.FirstOrDefault(x => x.Description == SumCurrentDescription);
                // A missing SumCurrent item stops the whole loop, not just this module. Modules
                // seen so far still count, so if they showed no difference the violation is
                // raised.
                if (property == null)
                {
                    break;
                }

                var defaultValue = Convert.ToDouble(property.DefaultValue, CultureInfo.InvariantCulture);
                // A module without a stored SumCurrent string counts as 0.0. For example, a
                // default of 4 with no stored value differs by 4, which suppresses the violation.
                var sumCurrent = Convert.ToDouble(module["SumCurrent"] as string ?? "0.0", CultureInfo.InvariantCulture);

                // Any difference larger than double.Epsilon sets defaultValueIsUsed, which keeps
                // the violation from being raised.
                if (Math.Abs(sumCurrent - defaultValue) > double.Epsilon)
                {
                    defaultValueIsUsed = true;
                }
            }

            if (!defaultValueIsUsed && digitalOutputModulePluggedIn)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
