using System;
using System.Windows.Media;

namespace Desktop.Common.UI.Icons;

/// <summary>
/// The class is static and has no methods. Every member is a public static readonly field, so
/// callers can read the references it holds but never reassign them.
/// </summary>
public static class ImageProvider
{
    /// <summary>
    /// The text after component/ has to match the folder and file name under which the PNG is
    /// stored in the assembly. The Uri constructor only parses the string, so a wrong name is not
    /// caught when the field is created, only when the resource is loaded.
    /// </summary>
    public static readonly Uri DragChainUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/DragChain.png");
    /// <summary>
    /// The three chain pieces point at files whose names begin with a lower-case letter, unlike
    /// DragChain above, so the path string, not the field name, decides which file is loaded.
    /// </summary>
    public static readonly Uri ChainLeftUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/chainLeft.png");
    public static readonly Uri ChainMiddleUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/chainMiddle.png");
    public static readonly Uri ChainRightUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/chainRight.png");
    /// <summary>
    /// The seven GearboxAdapter entries share their stems with the plain Gearbox and
    /// GearboxMountingPosition entries below, except that this group spells ElectricMonorailSystem
    /// where those use ElectrifiedMonorailSystem and ElectrifiedMonorail. Each string matches its
    /// own file, so aligning the spellings means renaming the resource as well as editing the path.
    /// </summary>
    public static readonly Uri GearboxAdapterBevelUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxAdapterBevel.png");
    public static readonly Uri GearboxAdapterCoolingTowerUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxAdapterCoolingTower.png");
    public static readonly Uri GearboxAdapterElectricMonorailSystemUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxAdapterElectricMonorailSystem.png");
    public static readonly Uri GearboxAdapterHelicalUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxAdapterHelical.png");
    public static readonly Uri GearboxAdapterHelicalWormUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxAdapterHelicalWorm.png");
    public static readonly Uri GearboxAdapterParallelShaftUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxAdapterParallelShaft.png");
    public static readonly Uri GearboxAdapterWormUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxAdapterWorm.png");
    /// <summary>
    /// The seven plain Gearbox entries are split into two runs, with the GearboxMountingPosition
    /// group placed between GearboxHelical and GearboxHelicalWorm. The order has no effect on
    /// lookup, and the image block below repeats it, which keeps the two blocks easy to compare
    /// line by line.
    /// </summary>
    public static readonly Uri GearboxBevelUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxBevel.png");
    public static readonly Uri GearboxCoolingTowerUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxCoolingTower.png");
    public static readonly Uri GearboxElectrifiedMonorailSystemUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxElectrifiedMonorailSystem.png");
    public static readonly Uri GearboxHelicalUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxHelical.png");
    /// <summary>
    /// Each of the eight GearboxMountingPosition paths is named after the group prefix plus a stem.
    /// ElectrifiedMonorail here drops the System ending that GearboxElectrifiedMonorailSystem uses.
    /// </summary>
    public static readonly Uri GearboxMountingPositionBevelUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxMountingPositionBevel.png");
    public static readonly Uri GearboxMountingPositionCoolingTowerUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxMountingPositionCoolingTower.png");
    public static readonly Uri GearboxMountingPositionElectrifiedMonorailUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxMountingPositionElectrifiedMonorail.png");
    public static readonly Uri GearboxMountingPositionHelicalUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxMountingPositionHelical.png");
    public static readonly Uri GearboxMountingPositionHelicalWormUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxMountingPositionHelicalWorm.png");
    /// <summary>
    /// Missing is the one mounting-position entry without a gearbox-type stem, which makes this
    /// group eight entries against seven in each of the adapter and plain gearbox groups.
    /// </summary>
    public static readonly Uri GearboxMountingPositionMissingUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxMountingPositionMissing.png");
    public static readonly Uri GearboxMountingPositionParallelShaftUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxMountingPositionParallelShaft.png");
    public static readonly Uri GearboxMountingPositionWormUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxMountingPositionWorm.png");
    public static readonly Uri GearboxHelicalWormUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxHelicalWorm.png");
    public static readonly Uri GearboxParallelShaftUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxParallelShaft.png");
    public static readonly Uri GearboxWormUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/GearboxWorm.png");
    /// <summary>
    /// The six NextBigger and NextSmaller paths carry a 20x20 suffix that the field names leave
    /// out, so NextBiggerMotorUri resolves to NextBiggerMotor20x20.png, not NextBiggerMotor.png.
    /// </summary>
    public static readonly Uri NextBiggerGearboxRatioUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/NextBiggerGearboxRatio20x20.png");
    public static readonly Uri NextBiggerGearboxSizeUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/NextBiggerGearboxSize20x20.png");
    public static readonly Uri NextBiggerMotorUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/NextBiggerMotor20x20.png");
    public static readonly Uri NextSmallerGearboxRatioUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/NextSmallerGearboxRatio20x20.png");
    public static readonly Uri NextSmallerGearboxSizeUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/NextSmallerGearboxSize20x20.png");
    public static readonly Uri NextSmallerMotorUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/NextSmallerMotor20x20.png");
    /// <summary>
    /// NotAvailable stands alone, with no group prefix and no size suffix in its file name.
    /// </summary>
    public static readonly Uri NotAvailableUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/NotAvailable.png");
    /// <summary>
    /// Status icons offered in two sizes are told apart by 15 or 20 in the field name, which maps
    /// to a _15x15 or _20x20 file suffix; for example, StatusOk15Uri resolves to
    /// StatusOK_15x15.png. Error, Irrelevant, Ok, Unknown and Warning come in both sizes, while
    /// Info has only the 20 variant.
    /// </summary>
    public static readonly Uri StatusError15Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusError_15x15.png");
    public static readonly Uri StatusError20Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusError_20x20.png");
    /// <summary>
    /// Entries that carry a topic instead of a size, such as StatusErrorLoad or
    /// StatusWarningGearbox, point at files with no size suffix.
    /// </summary>
    public static readonly Uri StatusErrorCalculationUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusErrorCalculation.png");
    public static readonly Uri StatusErrorCompatibilityUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusErrorCompatibility.png");
    public static readonly Uri StatusErrorEnvironmentUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusErrorEnvironment.png");
    public static readonly Uri StatusErrorGearboxUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusErrorGearbox.png");
    public static readonly Uri StatusErrorLoadUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusErrorLoad.png");
    public static readonly Uri StatusErrorRadialForceUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusErrorRadialForce.png");
    public static readonly Uri StatusInfo20Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusInfo_20x20.png");
    public static readonly Uri StatusIrrelevant15Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusIrrelevant_15x15.png");
    public static readonly Uri StatusIrrelevant20Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusIrrelevant_20x20.png");
    public static readonly Uri StatusOk15Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusOK_15x15.png");
    public static readonly Uri StatusOk20Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusOK_20x20.png");
    public static readonly Uri StatusUnknown15Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusUnknown_15x15.png");
    public static readonly Uri StatusUnknown20Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusUnknown_20x20.png");
    public static readonly Uri StatusWarning15Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusWarning_15x15.png");
    public static readonly Uri StatusWarning20Uri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusWarning_20x20.png");
    public static readonly Uri StatusWarningGearboxUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusWarningGearbox.png");
    public static readonly Uri StatusWarningInertiaRatioUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusWarningInertiaRatio.png");
    public static readonly Uri StatusWarningTemperatureUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusWarningTemperature.png");
    /// <summary>
    /// StatusErrorTemperature comes after the warning entries instead of with the other StatusError
    /// topics, and its image field takes the same last position in the second block.
    /// </summary>
    public static readonly Uri StatusErrorTemperatureUri = new("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/StatusErrorTemperature.png");

    /// <summary>
    /// Each image field passes the Uri field with the same stem to a BitmapImage and is typed as
    /// the abstract ImageSource, so it can go straight into Image.Source or a binding. Every reader
    /// gets the same instance; code that needs a separate object can build a new BitmapImage from
    /// the public Uri field instead. If any of these constructors throws, the runtime reports it as
    /// a TypeInitializationException, and every later access to any field of the class throws
    /// again, so one failing path makes the whole icon set unavailable.
    /// </summary>
    public static readonly ImageSource DragChainImage = new System.Windows.Media.Imaging.BitmapImage(DragChainUri);
    public static readonly ImageSource ChainLeftImage = new System.Windows.Media.Imaging.BitmapImage(ChainLeftUri);
    public static readonly ImageSource ChainMiddleImage = new System.Windows.Media.Imaging.BitmapImage(ChainMiddleUri);
    public static readonly ImageSource ChainRightImage = new System.Windows.Media.Imaging.BitmapImage(ChainRightUri);
    public static readonly ImageSource GearboxAdapterBevelImage = new System.Windows.Media.Imaging.BitmapImage(GearboxAdapterBevelUri);
    public static readonly ImageSource GearboxAdapterCoolingTowerImage = new System.Windows.Media.Imaging.BitmapImage(GearboxAdapterCoolingTowerUri);
    public static readonly ImageSource GearboxAdapterElectricMonorailSystemImage = new System.Windows.Media.Imaging.BitmapImage(GearboxAdapterElectricMonorailSystemUri);
    public static readonly ImageSource GearboxAdapterHelicalImage = new System.Windows.Media.Imaging.BitmapImage(GearboxAdapterHelicalUri);
    public static readonly ImageSource GearboxAdapterHelicalWormImage = new System.Windows.Media.Imaging.BitmapImage(GearboxAdapterHelicalWormUri);
    public static readonly ImageSource GearboxAdapterParallelShaftImage = new System.Windows.Media.Imaging.BitmapImage(GearboxAdapterParallelShaftUri);
    public static readonly ImageSource GearboxAdapterWormImage = new System.Windows.Media.Imaging.BitmapImage(GearboxAdapterWormUri);
    public static readonly ImageSource GearboxBevelImage = new System.Windows.Media.Imaging.BitmapImage(GearboxBevelUri);
    public static readonly ImageSource GearboxCoolingTowerImage = new System.Windows.Media.Imaging.BitmapImage(GearboxCoolingTowerUri);
    public static readonly ImageSource GearboxElectrifiedMonorailSystemImage = new System.Windows.Media.Imaging.BitmapImage(GearboxElectrifiedMonorailSystemUri);
    public static readonly ImageSource GearboxHelicalImage = new System.Windows.Media.Imaging.BitmapImage(GearboxHelicalUri);
    public static readonly ImageSource GearboxMountingPositionBevelImage = new System.Windows.Media.Imaging.BitmapImage(GearboxMountingPositionBevelUri);
    public static readonly ImageSource GearboxMountingPositionCoolingTowerImage = new System.Windows.Media.Imaging.BitmapImage(GearboxMountingPositionCoolingTowerUri);
    public static readonly ImageSource GearboxMountingPositionElectrifiedMonorailImage = new System.Windows.Media.Imaging.BitmapImage(GearboxMountingPositionElectrifiedMonorailUri);
    public static readonly ImageSource GearboxMountingPositionHelicalImage = new System.Windows.Media.Imaging.BitmapImage(GearboxMountingPositionHelicalUri);
    public static readonly ImageSource GearboxMountingPositionHelicalWormImage = new System.Windows.Media.Imaging.BitmapImage(GearboxMountingPositionHelicalWormUri);
    public static readonly ImageSource GearboxMountingPositionMissingImage = new System.Windows.Media.Imaging.BitmapImage(GearboxMountingPositionMissingUri);
    public static readonly ImageSource GearboxMountingPositionParallelShaftImage = new System.Windows.Media.Imaging.BitmapImage(GearboxMountingPositionParallelShaftUri);
    public static readonly ImageSource GearboxMountingPositionWormImage = new System.Windows.Media.Imaging.BitmapImage(GearboxMountingPositionWormUri);
    public static readonly ImageSource GearboxHelicalWormImage = new System.Windows.Media.Imaging.BitmapImage(GearboxHelicalWormUri);
    public static readonly ImageSource GearboxParallelShaftImage = new System.Windows.Media.Imaging.BitmapImage(GearboxParallelShaftUri);
    public static readonly ImageSource GearboxWormImage = new System.Windows.Media.Imaging.BitmapImage(GearboxWormUri);
    /// <summary>
    /// These six images load the files with the 20x20 suffix named in their Uri fields, even though
    /// no field name shows that suffix.
    /// </summary>
    public static readonly ImageSource NextBiggerGearboxRatioImage = new System.Windows.Media.Imaging.BitmapImage(NextBiggerGearboxRatioUri);
    public static readonly ImageSource NextBiggerGearboxSizeImage = new System.Windows.Media.Imaging.BitmapImage(NextBiggerGearboxSizeUri);
    public static readonly ImageSource NextBiggerMotorImage = new System.Windows.Media.Imaging.BitmapImage(NextBiggerMotorUri);
    public static readonly ImageSource NextSmallerGearboxRatioImage = new System.Windows.Media.Imaging.BitmapImage(NextSmallerGearboxRatioUri);
    public static readonly ImageSource NextSmallerGearboxSizeImage = new System.Windows.Media.Imaging.BitmapImage(NextSmallerGearboxSizeUri);
    public static readonly ImageSource NextSmallerMotorImage = new System.Windows.Media.Imaging.BitmapImage(NextSmallerMotorUri);
    public static readonly ImageSource NotAvailableImage = new System.Windows.Media.Imaging.BitmapImage(NotAvailableUri);
    /// <summary>
    /// The 15 and 20 variants of a status are separate BitmapImage instances read from separate
    /// files; neither is derived by scaling the other.
    /// </summary>
    public static readonly ImageSource StatusError15Image = new System.Windows.Media.Imaging.BitmapImage(StatusError15Uri);
    public static readonly ImageSource StatusError20Image = new System.Windows.Media.Imaging.BitmapImage(StatusError20Uri);
    public static readonly ImageSource StatusErrorCalculationImage = new System.Windows.Media.Imaging.BitmapImage(StatusErrorCalculationUri);
    public static readonly ImageSource StatusErrorCompatibilityImage = new System.Windows.Media.Imaging.BitmapImage(StatusErrorCompatibilityUri);
    public static readonly ImageSource StatusErrorEnvironmentImage = new System.Windows.Media.Imaging.BitmapImage(StatusErrorEnvironmentUri);
    public static readonly ImageSource StatusErrorGearboxImage = new System.Windows.Media.Imaging.BitmapImage(StatusErrorGearboxUri);
    public static readonly ImageSource StatusErrorLoadImage = new System.Windows.Media.Imaging.BitmapImage(StatusErrorLoadUri);
    public static readonly ImageSource StatusErrorRadialForceImage = new System.Windows.Media.Imaging.BitmapImage(StatusErrorRadialForceUri);
    /// <summary>
    /// Info exists only as a 20 variant, so there is no StatusInfo15Image to choose.
    /// </summary>
    public static readonly ImageSource StatusInfo20Image = new System.Windows.Media.Imaging.BitmapImage(StatusInfo20Uri);
    public static readonly ImageSource StatusIrrelevant15Image = new System.Windows.Media.Imaging.BitmapImage(StatusIrrelevant15Uri);
    public static readonly ImageSource StatusIrrelevant20Image = new System.Windows.Media.Imaging.BitmapImage(StatusIrrelevant20Uri);
    public static readonly ImageSource StatusOk15Image = new System.Windows.Media.Imaging.BitmapImage(StatusOk15Uri);
    public static readonly ImageSource StatusOk20Image = new System.Windows.Media.Imaging.BitmapImage(StatusOk20Uri);
    public static readonly ImageSource StatusUnknown15Image = new System.Windows.Media.Imaging.BitmapImage(StatusUnknown15Uri);
    public static readonly ImageSource StatusUnknown20Image = new System.Windows.Media.Imaging.BitmapImage(StatusUnknown20Uri);
    public static readonly ImageSource StatusWarning15Image = new System.Windows.Media.Imaging.BitmapImage(StatusWarning15Uri);
    public static readonly ImageSource StatusWarning20Image = new System.Windows.Media.Imaging.BitmapImage(StatusWarning20Uri);
    public static readonly ImageSource StatusWarningGearboxImage = new System.Windows.Media.Imaging.BitmapImage(StatusWarningGearboxUri);
    public static readonly ImageSource StatusWarningInertiaRatioImage = new System.Windows.Media.Imaging.BitmapImage(StatusWarningInertiaRatioUri);
    public static readonly ImageSource StatusWarningTemperatureImage = new System.Windows.Media.Imaging.BitmapImage(StatusWarningTemperatureUri);
    /// <summary>
    /// This is the last initializer of the type. A new icon needs its Uri field in the first block
    /// and its image field anywhere after that Uri, because an image initializer that runs before
    /// its Uri has been assigned reads null.
    /// </summary>
    public static readonly ImageSource StatusErrorTemperatureImage = new System.Windows.Media.Imaging.BitmapImage(StatusErrorTemperatureUri);
}
