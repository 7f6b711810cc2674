/*
 * Adds the inherited restriction options to the general option group once, when the first
 * migration source fact holds an ET200_M device. After adding them, Then inserts an
 * OptionRulePassedFact for this rule type, and When checks for that fact so the options are not
 * added again.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Et200M
{
    /// <inheritdoc/>
    public class Et200MDeviceRestrictionOptionsRule : BaseDeviceRestrictionOptionsRule
    {
        /// <inheritdoc/>
        public override void Then()
        {
            base.Then();

            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFact == null)
            {
                throw new MigrationException("No OptionGroupsFact");
            }

            var optionGroup = ModelQueryHelper.GetIdentifiable(optionGroupsFact.OptionGroups, Ids.General_Group)
                    as OptionGroup;
            // The general group must already exist in the option groups fact; this rule never
            // creates it.
            if (optionGroup == null)
            {
                throw new MigrationException("No General_Group in OptionGroupsFact");
            }

            optionGroup.AddIdentifiable(CreateRestrictionOptions(), 99);

            // Inserted after the options are added; from then on, When returns false for this
            // rule.
            FactLocator.Insert(
                    new OptionRulePassedFact<Et200MDeviceRestrictionOptionsRule>(),
                    this);
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (FactLocator.Exists<OptionRulePassedFact<Et200MDeviceRestrictionOptionsRule>>(this))
            {
                return false;
            }

            // First() throws when there is no MigrationSourceFact, and only the first such fact is
            // inspected.
            return FactLocator.Resolve<MigrationSourceFact>(this).First().Devices
                    .Any((Device device) => device.DeviceTypeId == "ET200_M");
        }
    }
}
