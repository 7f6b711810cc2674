/*
 * Adds the device restriction options to General_Group once, but only if the source holds an
 * S7_400 device. The OptionRulePassedFact inserted by Then keeps When false afterwards.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.S7400
{
    public class S7400DeviceRestrictionOptionsRule : BaseDeviceRestrictionOptionsRule
    {
        public override void Then()
        {
            base.Then();

            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFact == null)
            {
                throw new MigrationException("No OptionGroupsFact");
            }

            // If General_Group is missing, MigrationException stops the rule before anything is
            // added or the passed fact is inserted.
            var generalGroup = ModelQueryHelper.GetIdentifiable(optionGroupsFact.OptionGroups, Ids.General_Group) as OptionGroup;
            if (generalGroup == null)
            {
                throw new MigrationException("No General_Group in OptionGroupsFact");
            }

            generalGroup.AddIdentifiable(CreateRestrictionOptions(), 99);

            // Without this fact When would stay true, and the options would be added a second
            // time.
            FactLocator.Insert(new OptionRulePassedFact<S7400DeviceRestrictionOptionsRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (FactLocator.Exists<OptionRulePassedFact<S7400DeviceRestrictionOptionsRule>>(this))
            {
                return false;
            }

            // First throws InvalidOperationException when no MigrationSourceFact exists.
            var hasS7400 = FactLocator.Resolve<MigrationSourceFact>(this).First().Devices.Any(device => device.DeviceTypeId == "S7_400");

            return hasS7400;
        }
    }
}
