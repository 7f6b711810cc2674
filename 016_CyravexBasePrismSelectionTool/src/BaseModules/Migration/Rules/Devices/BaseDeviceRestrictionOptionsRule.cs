/*
 * Builds the header option group for additional restrictions, offered during the options phase.
 * The group holds a maximum device width, an orientation choice, and minimum and maximum
 * temperatures, added in that order. CreateRestrictionOptions first requires that the source graph
 * contains a device. It returns the group without registering it anywhere.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;

public class BaseDeviceRestrictionOptionsRule : BaseOptionsPhaseRule
{
    /// <summary>
    /// Accepts a whole number from 0 to 10000.
    /// </summary>
    private static void AddMaxWidthOption(OptionGroup restrictionOptions)
    {
        restrictionOptions.AddIdentifiable(
            MigrationFactory.CreateIntegerOption(Ids.MigrationOption_MaxDeviceWidth, "Migration.MaxDeviceWidth", minValue: 0, maxValue: 10000));
    }

    /// <summary>
    /// Horizontal is preselected, so the choice has a value even when the user never touches it.
    /// </summary>
    private static void AddOrientationOption(HeaderOptionGroup restrictionOptions)
    {
        SingleSelectionListOption orientationOption =
            MigrationFactory.CreateSingleSelectionListOption(Ids.MigrationOption_OrientationChoice, "Migration.DeviceOrientation");
        restrictionOptions.AddIdentifiable(orientationOption);

        ISelectionOption horizontalOrientationOption = MigrationFactory.CreateSelectionOption(
            Ids.MigrationOption_Orientation_Horizontal,
            "Migration.DeviceOrientationHorizontal");
        horizontalOrientationOption.IsSelected = true;
        orientationOption.AddValues(horizontalOrientationOption);

        ISelectionOption verticalOrientationOption = MigrationFactory.CreateSelectionOption(Ids.MigrationOption_Orientation_Vertical, "Migration.DeviceOrientationVertical");
        orientationOption.AddValues(verticalOrientationOption);
    }

    /// <summary>
    /// Each temperature is bounded on its own to the range -100..100.
    /// </summary>
    private static void AddTemperatureOptions(HeaderOptionGroup restrictionOptions)
    {
        restrictionOptions.AddIdentifiable(
            MigrationFactory.CreateIntegerOption(Ids.MigrationOption_TemperatureMin, "Migration.TemperatureMin", minValue: -100, maxValue: 100));
        restrictionOptions.AddIdentifiable(
            MigrationFactory.CreateIntegerOption(Ids.MigrationOption_TemperatureMax, "Migration.TemperatureMax", minValue: -100, maxValue: 100));
    }

    protected OptionGroup CreateRestrictionOptions()
    {
        // The device is read only to make sure there is a source to restrict; the options
        // themselves do not depend on it.
        Device sourceDevice = SourceSolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
        if (null == sourceDevice)
        {
            throw new MigrationException("No source device");
        }

        HeaderOptionGroup optionGroup = MigrationFactory.CreateHeaderOptionGroup(Ids.MigrationOption_OtherRestrictions_Group, "Migration.OtherRestrictions");

        // The order of these calls sets the order of the options inside the group.
        AddMaxWidthOption(optionGroup);
        AddOrientationOption(optionGroup);
        AddTemperatureOptions(optionGroup);

        return optionGroup;
    }
}
