/*
 * Drives the Step7 option group. The group is shown only when a control device type exists and
 * choose-software is selected. It then sets the visibility and offered values of the software,
 * edition, version, SUS, delivery type and license count options, and finally stores an "UpToDate"
 * property on the group. Most branches depend on IsUpgrade, which reads the already-in-use option.
 * The adjust steps read values and visibility set by earlier steps in the same run, so their order
 * in Execute matters.
 */
using System.Collections.Generic;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

#nullable enable

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class SoftwareStep7 : TriggeredAction
    {
        public SoftwareStep7(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Control";
                yield return "ChooseSoftware";
                yield return "Step7AlreadyInUse";
                yield return "Step7CurrentSoftware";
                yield return "Step7CurrentEdition";
                yield return "Step7CurrentVersion";
                yield return "Step7SusExisting";
            }
        }

        private void AdjustDeliveryTypeAndLicenseCountOption(IGraph model)
        {
            var deliveryOption = SoftwareStructureHelper.GetDeliveryTypeOptionStep7(model);
            var licenseCountOption = SoftwareStructureHelper.GetLicenseCountOptionStep7(model);

            // IsUpToDate is false whenever the user is not upgrading, so this works out to the
            // negation of IsUpToDate. Not upgrading shows the options; upgrading shows them only
            // when the user is not yet up to date. Hiding them does not reset their values.
            var visible = !IsUpToDate(model) || !IsUpgrade(model);

            deliveryOption.Visible = visible;
            licenseCountOption.Visible = visible;
            if (!visible)
            {
                return;
            }

            var values = GetDeliveryTypes(model);
            SetAvailableValuesAndSelectValue(deliveryOption, values);
        }

        private void AdjustEditionOption(IGraph model)
        {
            var isUpgrade = IsUpgrade(model);
            var softwareOption = SoftwareStructureHelper.GetSoftwareOptionStep7(model);
            var editionOption = SoftwareStructureHelper.GetEditionOptionStep7(model);

            // The edition is visible only for an upgrade whose original software is neither the
            // Combo value nor the TIA value.
            editionOption.Visible = isUpgrade && !softwareOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7Combo") && !softwareOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7TIA");
            if (!editionOption.Visible)
            {
                return;
            }

            if (softwareOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7TIA"))
            {
                SetAvailableValuesAndSelectValue(editionOption, ConstantLists.Software.Step7TiaPortalEditions);
            }
            else if (softwareOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7V5"))
            {
                SetAvailableValuesAndSelectValue(editionOption, ConstantLists.Software.Step7V5Editions);
            }
        }

        private void AdjustSusOption(IGraph model)
        {
            var editionOption = SoftwareStructureHelper.GetEditionOptionStep7(model);
            var susExistingOption = SoftwareStructureHelper.GetSusExistingOptionStep7(model);

            // This reads the edition option's visibility as AdjustEditionOption set it earlier in
            // this run. A V5 Standard value left on a hidden edition option therefore does not
            // show SUS.
            susExistingOption.Visible = editionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7V5.STEP7V5Standard") && editionOption.Visible;
            if (susExistingOption.Visible)
            {
                SetAvailableValuesAndSelectValue(susExistingOption, ConstantLists.Software.Step7V5SusExists);
            }
        }

        private static void AdjustSoftwareOption(IGraph model)
        {
            var softwareOption = SoftwareStructureHelper.GetSoftwareOptionStep7(model);
            // The software option is visible only for an upgrade.
            softwareOption.Visible = IsUpgrade(model);
        }

        private void AdjustVersionOption(IGraph model)
        {
            var softwareOption = SoftwareStructureHelper.GetSoftwareOptionStep7(model);
            var editionOption = SoftwareStructureHelper.GetEditionOptionStep7(model);
            var versionOption = SoftwareStructureHelper.GetVersionOptionStep7(model);

            var isUpgrade = IsUpgrade(model);
            // The version option is first shown for any upgrade. Combo software gets the Combo
            // versions and TIA software gets all TIA upgrade versions; any other software value
            // hides the option again.
            versionOption.Visible = isUpgrade;
            if (!versionOption.Visible)
            {
                return;
            }

            if (softwareOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7Combo"))
            {
                SetAvailableValuesAndSelectValue(versionOption, ConstantLists.Software.Step7ComboVersions);
            }
            else if (softwareOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7TIA"))
            {
                SetAvailableValuesAndSelectValue(versionOption, ConstantLists.Software.Step7TiaPortalAllUpgradeVersions);
            }
            else
            {
                versionOption.Visible = false;
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var step7OptionGroup = SoftwareStructureHelper.GetSoftwareOptionGroup(model, "Step7");
            var chooseSoftwareOptionSelected = StructureHelper.IsChooseSoftwareSelected(model);
            var hasControlDeviceType = StructureHelper.HasControlDeviceType(model);
            // Both conditions must hold for the group to be visible.
            step7OptionGroup.Visible = hasControlDeviceType && chooseSoftwareOptionSelected;
            if (!step7OptionGroup.Visible)
            {
                // Returning here leaves the child options' visibility and values as earlier runs
                // left them.
                return;
            }

            // Edition must come after software, SUS after edition, and delivery type last, because
            // each step reads values or visibility set by the steps before it.
            AdjustSoftwareOption(model);
            AdjustEditionOption(model);
            AdjustVersionOption(model);
            AdjustSusOption(model);
            AdjustDeliveryTypeAndLicenseCountOption(model);

            // bool.ToString stores the text "True" or "False".
            step7OptionGroup.SetProperty("UpToDate", IsUpToDate(model).ToString(), true);
        }

        /// <summary>
        /// The checks run in order and the first match wins. Not upgrading gives the new-license
        /// types. Certain old versions give download-only or DVD-only. V5 Standard with SUS present
        /// gives download-only, and anything else gives DVD plus download. Example: an upgrade from
        /// V5 Standard with SUS "JaSUS" and an unlisted version returns DeliveryTypesOnlyDownload.
        /// </summary>
        private static IEnumerable<string> GetDeliveryTypes(IGraph model)
        {
            var versionOption = SoftwareStructureHelper.GetVersionOptionStep7(model);
            var susExistingOption = SoftwareStructureHelper.GetSusExistingOptionStep7(model);
            var editionOption = SoftwareStructureHelper.GetEditionOptionStep7(model);

            if (!IsUpgrade(model))
            {
                return ConstantLists.Software.DeliveryTypesNew;
            }

            if (versionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V18.UpgradeES.UrsprungsSWVersionTIA.Basic105"))
            {
                return ConstantLists.Software.DeliveryTypesOnlyDownload;
            }

            if (versionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V14.UpgradeES.UrsprungsSWVersionV5.LT_2006"))
            {
                return ConstantLists.Software.DeliveryTypesOnlyDvd;
            }

            if (versionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V15.UpgradeES.UrsprungsSWVersionV5.LT_V54"))
            {
                return ConstantLists.Software.DeliveryTypesOnlyDvd;
            }

            if (editionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7V5.STEP7V5Standard") && susExistingOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionV5SUSvorhanden.JaSUS"))
            {
                return ConstantLists.Software.DeliveryTypesOnlyDownload;
            }

            return ConstantLists.Software.DeliveryTypesDvdDownload;
        }

        /// <summary>
        /// Not upgrading always counts as not up to date. Only the first check requires the version
        /// option to be visible; the two later checks compare values regardless of visibility.
        /// Example: control type "S7_1200", edition STEP7Basic and version ProCurrent return true
        /// through the last line.
        /// </summary>
        private static bool IsUpToDate(IGraph model)
        {
            if (!IsUpgrade(model))
            {
                return false;
            }

            var editionOption = SoftwareStructureHelper.GetEditionOptionStep7(model);
            var versionOption = SoftwareStructureHelper.GetVersionOptionStep7(model);
            if (versionOption.Visible)
            {
                if (versionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionCombo.V182021") || versionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionTIA.ProCurrent") || versionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionTIA.BasicCurrent"))
                {
                    return true;
                }
            }

            if (editionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7TIA.STEP7Professional") && versionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionTIA.ProCurrent"))
            {
                return true;
            }

            return StructureHelper.GetSelectedControlDeviceType(model) == "S7_1200" && editionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTypSTEP7TIA.STEP7Basic") && versionOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWVersionTIA.ProCurrent");
        }

        /// <summary>
        /// Counts as an upgrade only when the already-in-use option's value equals boolean true;
        /// any other value means a new purchase.
        /// </summary>
        private static bool IsUpgrade(IGraph model)
        {
            var alreadyInUseOption = SoftwareStructureHelper.GetAlreadyInUseOptionStep7(model);
            return alreadyInUseOption.ValueIsEqualTo(true);
        }
    }
}
