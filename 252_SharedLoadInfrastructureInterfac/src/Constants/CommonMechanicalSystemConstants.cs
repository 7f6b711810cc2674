/*
 * Shared string constants that name mechanical system and load-definition kinds, build resource
 * paths to their XAML pictures, and give a tooltip format for value ranges. Type names are const,
 * while image paths are static readonly fields built by interpolating one private root prefix, so
 * changing that prefix moves every path at once.
 */
namespace Shared.Load.Infrastructure.Interfaces.Constants
{
    public static class CommonMechanicalSystemConstants
    {
        /// <summary>
        /// The four load-definition names contain spaces, while the mechanism names from FeedDrive
        /// on are single PascalCase words, so callers must match each text exactly as written;
        /// these four have no image path below.
        /// </summary>
        public const string MechanicsTypeLoadCycle = "Load cycle";
        public const string MechanicsTypeLoadCycleImport = "Load cycle import";
        public const string MechanicsTypeConstantLoad = "Constant load";
        public const string MechanicsTypeLoadCharacteristic = "Load characteristic";
        public const string MechanicsTypeFeedDrive = "FeedDrive";
        public const string MechanicsTypeBallScrew = "BallScrew";
        public const string MechanicsTypeHoistDrive = "HoistDrive";
        public const string MechanicsTypeRackAndPinion = "RackAndPinion";
        public const string MechanicsTypeBeltConveyor = "BeltConveyor";
        public const string MechanicsTypeChainConveyor = "ChainConveyor";
        public const string MechanicsTypeRollerConveyor = "RollerConveyor";
        public const string MechanicsTypeSkidConveyor = "SkidConveyor";
        public const string MechanicsTypeTravellingTrolley = "TravellingTrolley";
        public const string MechanicsTypeRotaryTable = "RotaryTable";
        public const string MechanicsTypeLinearFeeder = "LinearFeeder";

        /// <summary>
        /// Prefix shared by every image path, ending in a dot so the file name follows directly,
        /// e.g. the feed drive path ends in "XamlImages.FeedDrive.xaml".
        /// </summary>
        private const string MechanicsXamlImageRoot = "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.";
        public static readonly string MechanicsXamlImageFeedDrive = $"{MechanicsXamlImageRoot}FeedDrive.xaml";
        public static readonly string MechanicsXamlImageBallScrew = $"{MechanicsXamlImageRoot}BallScrew.xaml";
        public static readonly string MechanicsXamlImageHoistDrive = $"{MechanicsXamlImageRoot}HoistDrive.xaml";
        public static readonly string MechanicsXamlImageRackAndPinion = $"{MechanicsXamlImageRoot}RackAndPinion.xaml";
        public static readonly string MechanicsXamlImageBeltConveyor = $"{MechanicsXamlImageRoot}BeltConveyor.xaml";
        public static readonly string MechanicsXamlImageChainConveyor = $"{MechanicsXamlImageRoot}ChainConveyor.xaml";
        public static readonly string MechanicsXamlImageRollerConveyor = $"{MechanicsXamlImageRoot}RollerConveyor.xaml";
        public static readonly string MechanicsXamlImageSkidConveyor = $"{MechanicsXamlImageRoot}SkidConveyor.xaml";
        public static readonly string MechanicsXamlImageTravellingTrolley = $"{MechanicsXamlImageRoot}TravellingTrolley.xaml";
        public static readonly string MechanicsXamlImageRotaryTable = $"{MechanicsXamlImageRoot}RotaryTable.xaml";
        /// <summary>
        /// Rotary table is the only mechanism here with a second, tilted picture.
        /// </summary>
        public static readonly string MechanicsXamlImageRotaryTableTilted = $"{MechanicsXamlImageRoot}RotaryTableTilted.xaml";
        public static readonly string MechanicsXamlImageLinearFeeder = $"{MechanicsXamlImageRoot}LinearFeeder.xaml";

        /// <summary>
        /// Composite format string: argument 0 is the title line, 1 and 2 the minimum and maximum,
        /// and 3 a suffix repeated after both, so string.Format(InfoToolTipTemplate, "Speed",
        /// 0.012, 60000, "rpm") gives Speed, then tab-indented lines Min: 0.012 rpm and Max: 60000
        /// rpm.
        /// </summary>
        public static readonly string InfoToolTipTemplate = "{0}\nMin:\t{1} {3}\nMax:\t{2} {3}";
    }
}
