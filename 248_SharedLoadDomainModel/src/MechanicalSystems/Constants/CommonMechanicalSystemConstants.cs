/*
 * Holds the shared string constants for mechanical systems: the type identifiers, embedded XAML
 * image resource names built from one common root, and a tooltip format template. Everything is
 * compile-time or set once at type initialization, so callers only read values.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Constants
{
    public static class CommonMechanicalSystemConstants
    {
        /// <summary>
        /// Identifiers are matched as exact strings; the first four contain spaces while the rest
        /// are PascalCase without spaces, so the two groups cannot be interchanged.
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
        public const string MechanicsTypeSpindleWithLoadPoints = "SpindleWithLoadPoints";
        public const string MechanicsTypeTravellingTrolley = "TravellingTrolley";
        public const string MechanicsTypeRotaryTable = "RotaryTable";
        public const string MechanicsTypeLinearFeeder = "LinearFeeder";


        /// <summary>
        /// The root ends with a dot, so each image name is appended directly, and the escaped
        /// backslash becomes one literal backslash.
        /// </summary>
        private const string MechanicsXamlImageRoot = "Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\\XamlImages.";

        /// <summary>
        /// These are static readonly rather than const, so each value is built from the root when
        /// the class is initialized; with verbatim strings, backslashes would stay literal.
        /// </summary>
        public static readonly string MechanicsXamlImageFeedDrive = $@"{MechanicsXamlImageRoot}FeedDrive.xaml";
        public static readonly string MechanicsXamlImageBallScrew = $@"{MechanicsXamlImageRoot}BallScrew.xaml";
        public static readonly string MechanicsXamlImageHoistDrive = $@"{MechanicsXamlImageRoot}HoistDrive.xaml";
        public static readonly string MechanicsXamlImageRackAndPinion = $@"{MechanicsXamlImageRoot}RackAndPinion.xaml";
        public static readonly string MechanicsXamlImageBeltConveyor = $@"{MechanicsXamlImageRoot}BeltConveyor.xaml";
        public static readonly string MechanicsXamlImageChainConveyor = $@"{MechanicsXamlImageRoot}ChainConveyor.xaml";
        public static readonly string MechanicsXamlImageRollerConveyor = $@"{MechanicsXamlImageRoot}RollerConveyor.xaml";
        public static readonly string MechanicsXamlImageSkidConveyor = $@"{MechanicsXamlImageRoot}SkidConveyor.xaml";
        public static readonly string MechanicsXamlImageTravellingTrolley = $@"{MechanicsXamlImageRoot}TravellingTrolley.xaml";
        public static readonly string MechanicsXamlImageRotaryTable = $@"{MechanicsXamlImageRoot}RotaryTable.xaml";
        /// <summary>
        /// Rotary table has a second, tilted image, while the load-cycle, constant-load and
        /// characteristic types have none here.
        /// </summary>
        public static readonly string MechanicsXamlImageRotaryTableTilted = $@"{MechanicsXamlImageRoot}RotaryTableTilted.xaml";
        public static readonly string MechanicsXamlImageLinearFeeder = $@"{MechanicsXamlImageRoot}LinearFeeder.xaml";
        public static readonly string MechanicsXamlImageSpindleWithLoadPoints = $@"{MechanicsXamlImageRoot}SpindleWithLoadPoints.xaml";

        /// <summary>
        /// The doubled braces become single placeholders, giving a composite format: for example,
        /// string.Format with "Speed", 0, 10, "m/s" yields "Speed", then "Min:\t0 m/s", then
        /// "Max:\t10 m/s" on separate lines.
        /// </summary>
        public static readonly string InfoToolTipTemplate = $"{{0}}\nMin:\t{{1}} {{3}}\nMax:\t{{2}} {{3}}";

    }
}
