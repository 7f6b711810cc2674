/*
 * Builds the single accessory page for the motor starter configuration, choosing the description
 * text by device type and passing every option in display order. Options not created in the
 * current context arrive as null, such as the fail-safe group, or the fan controls when a fan is
 * built in.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;

internal class MotorStarterPageReferer : AccessorySelectionPageReferrer<MotorStarterConfiguration>
{
    protected override IEnumerable<AccessorySelectionPage> CreateAccessoryPagesInternal(MotorStarterConfiguration configuration)
    {
        // Only the "ET200_SP_HA" device type gets its own description; any other type uses the
        // standard one.
        var descriptionReference = configuration.DeviceType == "ET200_SP_HA" ? "AccessorySelection.Et200SpHa.MotorStarter.Info" : "AccessorySelection.Et200Sp.MotorStarter.Info";

        yield return Page("AccessorySelection.Et200Sp.MotorStarter", descriptionReference, configuration,
                          configuration.FailSafeShutDownRadioButtonSelection,
                          configuration.BaseUnitTypeRadioButtonSelection,
                          configuration.BaseUnitDropdownSelection,
                          configuration.ArticlePresenter,
                          configuration.FanText,
                          configuration.FanRadioButtonSelection,
                          configuration.FanDropdownSelection,
                          configuration.AdditionalDiModuleRadioButtonSelection,
                          configuration.AdditionalDiModuleDropdownSelection,
                          configuration.AdditionalMountingRadioButtonSelection,
                          configuration.AdditionalMountingDropdownSelection);
    }
}
