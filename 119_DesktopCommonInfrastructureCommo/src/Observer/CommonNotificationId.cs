// The portfolio notification codes that 100's PortfolioChangeSetHandlers raises on an axis id (missing from the first commit).
namespace Desktop.Common.Infrastructure.Commons;

/// <summary>
/// Portfolio notification codes of an axis. The numbers are the ones its listeners register for: motor ambient
/// conditions 20101 (101 AmbientConditionsController, 175 motor brokers), gear 20102 and motor solution 20105
/// (101 InstallMotorGearboxController), converter ambient conditions 20106 (converter brokers), possible solutions
/// 20111 (101 PossibleSolutionsController), line module 20112 (096 axis voltage broker), motor and converter
/// preselection 20113 and 20116 (motor and converter controllers and brokers), motor family reset 20114 (motor UI
/// controllers), DC-link voltage 20115, supply voltage level 20117 (101 VoltageLevelController); the others are
/// 119's <see cref="Observer.AxisNotifications"/> codes.
/// </summary>
public sealed class CommonNotificationId
{
    public static readonly CommonNotificationId AxisAmbientConditions4MotorChanged = new(20101);
    public static readonly CommonNotificationId AxisGearBoxChanged = new(20102);
    public static readonly CommonNotificationId AxisTechnologyConfigurationChanged = new((int)Observer.AxisNotifications.TechnologyChanged);
    public static readonly CommonNotificationId AxisInstallationConditionsChanged = new((int)Observer.AxisNotifications.RegulatedPowerSupplyChanged);
    public static readonly CommonNotificationId AxisMotionControlChanged = new(20105);
    public static readonly CommonNotificationId AxisAmbientConditions4ConverterChanged = new(20106);
    public static readonly CommonNotificationId AxisMainsDataChanged = new((int)Observer.AxisNotifications.SupplySystemChanged);
    public static readonly CommonNotificationId AxisProductCertificatesChanged = new(20108);
    public static readonly CommonNotificationId AxisCountryPreselectionChanged = new((int)Observer.AxisNotifications.CountryPreselectionChanged);
    public static readonly CommonNotificationId AxisSafetyFunctionChanged = new((int)Observer.AxisNotifications.SafetyChanged);
    public static readonly CommonNotificationId AxisPossibleSolutionChanged = new(20111);
    public static readonly CommonNotificationId AxisLineModuleChanged = new(20112);
    public static readonly CommonNotificationId AxisPortfolioPreSelectionChanged = new(20113);
    public static readonly CommonNotificationId AxisMotorFamilyHasBeenReset = new(20114);
    public static readonly CommonNotificationId AxisDcLinkVoltageChanged = new(20115);
    public static readonly CommonNotificationId AxisFrequencyConverterPreselectionChanged = new(20116);
    public static readonly CommonNotificationId AxisSupplyVoltageLevelChanged = new(20117);

    /// <summary>No listener in the tree registers for it yet: the next free code of the block.</summary>
    public static readonly CommonNotificationId AxisDcLinkVoltageStatusChanged = new(20118);

    private CommonNotificationId(int numericValue)
    {
        NumericValue = numericValue;
    }

    /// <summary>The code as the change observer registers and reports it.</summary>
    public int NumericValue { get; }
}
