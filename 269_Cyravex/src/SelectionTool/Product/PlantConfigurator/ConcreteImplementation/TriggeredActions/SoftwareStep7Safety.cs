/*
 * Sets the visibility and allowed values of the Step7Safety software option group. Execute hides
 * the whole group and stops when failsafe is not selected. Otherwise it updates the already-in-use
 * option, then the version option, then delivery type and license count, and finally records as a
 * group property whether the configuration is up to date. The order matters: IsUpgrade reads the
 * visibility set by AdjustAlreadyInUseOption, and IsUpToDate reads the version value chosen in
 * AdjustVersionOption.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class SoftwareStep7Safety : TriggeredAction
{
    public SoftwareStep7Safety(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Control";
            yield return "Failsafe";

            yield return "Step7AlreadyInUse";
            yield return "Step7CurrentSoftware";
            yield return "Step7SafetyAlreadyInUse";
            yield return "Step7SafetyCurrentVersion";
        }
    }

    /// <summary>
    /// The Safety already-in-use option follows the Step7 already-in-use value. Once it is hidden,
    /// IsUpgrade reports false whatever value the option still holds.
    /// </summary>
    private static void AdjustAlreadyInUseOption(IGraph model)
    {
        var alreadyInUseOption = model.GetAlreadyInUseOptionStep7Safety();

        bool applicable = model.GetAlreadyInUseOptionStep7().ValueIsEqualTo(true);
        alreadyInUseOption.Visible = applicable;
    }

    private static void AdjustDeliveryTypeAndLicenseCountOption(IGraph model)
    {
        bool upgrade = IsUpgrade(model);

        var deliveryTypeOption = model.GetDeliveryTypeOptionStep7Safety();
        var licenseCountOption = model.GetLicenseCountOptionStep7Safety();
        
        // IsUpToDate is already false without an upgrade, so this equals !IsUpToDate. An upgrade
        // at AdvancedCurrent hides both options; an upgrade at any other version, or no upgrade,
        // shows them.
        bool visible = !IsUpToDate(model) || !upgrade;
        deliveryTypeOption.Visible = visible;
        licenseCountOption.Visible = visible;
    }

    /// <summary>
    /// The version choices depend on the origin software picked in the Step7 software option: TIA
    /// versions, V5 versions, or the full list for any other value, including none.
    /// </summary>
    private void AdjustVersionOption(IGraph model)
    {
        var versionOption = model.GetVersionOptionStep7Safety();
        versionOption.Visible = IsUpgrade(model);
        
        // A hidden version option keeps its previous available values.
        if (!versionOption.Visible)
        {
            return;
        }

        var swOption = model.GetSoftwareOptionStep7();

        if (swOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7TIA"))
        {
            SetAvailableValuesAndSelectValue(versionOption, ConstantLists.Software.Step7SafetyTiaVersions);
        }
        else if (swOption.ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.UpgradeES.UrsprungsSWTyp.STEP7V5"))
        {
            SetAvailableValuesAndSelectValue(versionOption, ConstantLists.Software.Step7SafetyV5Versions);
        }
        else
        {
            SetAvailableValuesAndSelectValue(versionOption, ConstantLists.Software.Step7SafetyAllVersions);
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var group = model.GetSoftwareOptionGroup("Step7Safety");
        bool isFailsafeSelected = model.IsFailsafeSelected();
        group.Visible = isFailsafeSelected;

        if (!group.Visible)
        {
            return;
        }

        AdjustAlreadyInUseOption(model);
        AdjustVersionOption(model);
        AdjustDeliveryTypeAndLicenseCountOption(model);

        // Stored as "True" or "False", since bool.ToString yields those strings.
        group.SetProperty("UpToDate", IsUpToDate(model).ToString());
    }

    private static bool IsUpToDate(IGraph model)
    {
        if (!IsUpgrade(model))
        {
            return false;
        }

        return model.GetVersionOptionStep7Safety().ValueIsEqualTo("ConfigurationWizard.Software.STEP7V20.Safety.UrpsrungsSWSafetyTyp1500.AdvancedCurrent");
    }

    /// <summary>
    /// Counts as an upgrade only while the already-in-use option is visible and set.
    /// </summary>
    private static bool IsUpgrade(IGraph model)
    {
        var alreadyInUseOption = model.GetAlreadyInUseOptionStep7Safety();
        return alreadyInUseOption.Visible && alreadyInUseOption.ValueIsEqualTo(true);
    }
}
