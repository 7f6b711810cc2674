/*
 * Sets the visibility and allowed values of the WinCc software option group. Execute shows the
 * group only when choose-software is selected and HasSelectedNonBasicPanel holds; otherwise it
 * returns early. It then shows the already-in-use option from the engineering-system selection and
 * sets the origin software, edition and version options from the upgrade state. After that it sets
 * delivery type and license count, and stores the up-to-date result as a group property. Each step
 * depends on the visibility set by the one before, because IsUpgrade requires the already-in-use
 * option to be visible.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class SoftwareWinCc : TriggeredAction
{
    public SoftwareWinCc(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Control";
            yield return "Periphery";
            yield return "PeripheryOutside";
            yield return "Control";
            yield return "ChooseSoftware";
            yield return "PanelMlfb";
            yield return "WinCcSelectEngineeringSystem";
            yield return "WinCcAlreadyInUse";
            yield return "WinCcCurrentSoftware";
            yield return "WinCcCurrentEdition";
            yield return "WinCcCurrentVersion";
        }
    }

    private static void AdjustAlreadyInUseOption(IGraph model)
    {
        var alreadyInUseOption = model.GetAlreadyInUseOptionWinCc();

        // Hiding this option when the engineering system is not selected also makes IsUpgrade
        // false.
        alreadyInUseOption.Visible = SelectWinCcSoftware(model);
    }

    private void AdjustDeliveryTypeAndLicenseCountOption(IGraph model)
    {
        var deliveryTypeOption = model.GetDeliveryTypeOptionWinCc();
        var licenseCountOption = model.GetLicenseCountOptionWinCc();

        // With the engineering system selected, these options show for a new purchase or for an
        // upgrade that is not up to date, and hide for an up-to-date upgrade. Without the
        // engineering system they always hide.
        bool visible = (!IsUpToDate(model) || !IsUpgrade(model)) && SelectWinCcSoftware(model);
        deliveryTypeOption.Visible = visible;
        licenseCountOption.Visible = visible;

        // The delivery type list is replaced even when the option has just been hidden: upgrade
        // delivery types for an upgrade, new ones otherwise.
        if (IsUpgrade(model))
        {
            SetAvailableValuesAndSelectValue(deliveryTypeOption, ConstantLists.Software.WinCcUpgradeDeliveryTypes);
        }
        else
        {
            SetAvailableValuesAndSelectValue(deliveryTypeOption, ConstantLists.Software.WinCcNewDeliveryTypes);
        }
    }

    private void AdjustSoftwareOptions(IGraph model)
    {
        var swOption = model.GetSoftwareOptionWinCc();
        var editionOption = model.GetEditionOptionWinCc();
        var versionOption = model.GetVersionOptionWinCc();
        bool upgrade = IsUpgrade(model);

        swOption.Visible = upgrade;
        editionOption.Visible = upgrade;
        versionOption.Visible = upgrade;

        // The edition and version lists are refilled from the origin software value even when
        // these options are hidden. For any value other than the two listed, including none, they
        // keep their previous lists.
        if (swOption.ValueIsEqualTo("ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWTyp.WinCCflexible"))
        {
            SetAvailableValuesAndSelectValue(editionOption, ConstantLists.Software.WinCcFlexibleEditions);
            SetAvailableValuesAndSelectValue(versionOption, ConstantLists.Software.WinCcFlexibleVersions);
        }
        else if (swOption.ValueIsEqualTo("ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWTyp.WinCCTIA"))
        {
            SetAvailableValuesAndSelectValue(editionOption, ConstantLists.Software.WinCcTiaEditions);
            SetAvailableValuesAndSelectValue(versionOption, ConstantLists.Software.WinCcTiaVersions);
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var group = model.GetSoftwareOptionGroup("WinCc");
        bool applicationPanel = model.IsChooseSoftwareSelected();
        group.Visible = HasSelectedNonBasicPanel(model) && applicationPanel;

        if (!group.Visible)
        {
            return;
        }

        AdjustAlreadyInUseOption(model);
        AdjustSoftwareOptions(model);
        AdjustDeliveryTypeAndLicenseCountOption(model);

        group.SetProperty("UpToDate", IsUpToDate(model).ToString());
    }

    private bool HasSelectedNonBasicPanel(IGraph model)
    {
        bool hasDeviceType = model.HasControlDeviceType();
        bool hasPeripheryControlDeviceType = model.HasPeripheryInsideDeviceType();
        bool hasPeripheryControlDeviceTypeOutside = model.HasPeripheryOutsideDeviceType();

        // With none of the three device types there is nothing to check, so no panel counts.
        if (!hasDeviceType && !hasPeripheryControlDeviceType && !hasPeripheryControlDeviceTypeOutside)
        {
            return false;
        }

        var panelCompositions = model.GetAllPanelCompositions(false);

        // IsBasicPanel does not take the composition, so with a control device type its result
        // applies alike to every composition. With only periphery device types, any selected panel
        // suffices.
        if (hasDeviceType)
        {
            return panelCompositions.Any(composition => HasSelectedPanel(model, composition) && !IsBasicPanel(model));
        }

        return panelCompositions.Any(composition => HasSelectedPanel(model, composition));
    }

    private static bool HasSelectedPanel(IGraph model, UserSelectionConfiguratorComposition panelComposition)
    {
        var panelMlfbOption = model.GetPanelMlfbOption(panelComposition);

        // A panel counts as selected only while its Mlfb option is both visible and filled.
        return panelMlfbOption.Visible && panelMlfbOption.HasValue;
    }

    private bool IsBasicPanel(IGraph model)
    {
        return model.HasBasicPanels(ServiceWrapper.ProductService);
    }

    private bool IsUpToDate(IGraph model)
    {
        if (!IsUpgrade(model))
        {
            return false;
        }

        var versionOption = model.GetVersionOptionWinCc();
        var editionOption = model.GetEditionOptionWinCc();
        bool hasComfortPanels = model.HasComfortPanels(ServiceWrapper.ProductService);

        bool isVersion20 = versionOption.ValueIsEqualTo("ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAVersion.V20");
        bool isBasicEdition = editionOption.ValueIsEqualTo("ConfigurationWizard.Software.WinCCV20.ESUpgrade.UrsprungsSWWinCCTIAEdition.Basic");

        // Example for an upgrade at V20: Basic edition with comfort panels gives false, while
        // Basic without comfort panels, or any other edition, gives true. Any version other than
        // V20 gives false.
        return isVersion20 && !(isBasicEdition && hasComfortPanels);
    }

    private static bool IsUpgrade(IGraph model)
    {
        var alreadyInUseOption = model.GetAlreadyInUseOptionWinCc();

        return alreadyInUseOption.Visible && alreadyInUseOption.ValueIsEqualTo(true);
    }

    private static bool SelectWinCcSoftware(IGraph model)
    {
        return model.GetSelectEngineeringSystemOptionWinCc().ValueIsEqualTo(true);
    }
}
