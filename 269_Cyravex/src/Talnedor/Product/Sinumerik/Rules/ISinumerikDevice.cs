/*
 * Device-level contract used by rules. It reports base, configured, connected, maximum and
 * available counts for axes, spindles, channels and mode groups. It also gives PLC axis counts for
 * a given credit cost per axis, CNC and PLC RAM figures, and selected software. Through its Add
 * methods it can add accessories, software and licenses.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;
internal interface ISinumerikDevice : IBusinessObject
{
    /// <summary>
    /// Variant is one of only two properties; the other is DeviceTypeId near the end, and every
    /// other member is a method.
    /// </summary>
    Variant Variant { get; }

    void AddOrReplaceCncAccessory(string accessoryMlfb);

    int GetAdditionalNcInterpolationAxisAndSpindleCount();

    int GetAdditionalModeGroups();

    int GetAdditionalMachiningChannels();

    int GetAdditionalHandlingChannels();

    int GetAdditionalNcPositioningAxisAndAuxiliarySpindleCount();

    int GetBaseAxisCount();

    int GetBasePosAxisCount();

    int GetBaseMachiningChannels();

    int GetBaseHandlingChannels();

    int GetBaseModeGroups();

    int GetConfiguredAxisCount();

    int GetConfiguredAxesAndSpindlesCount();

    int GetConfiguredMachiningChannels();

    int GetConfiguredHandlingChannels();

    int GetConfiguredModeGroups();

    int GetMaxAxesCount();

    int GetMaxAxisMotionControlCredits();

    int GetMaxPositioningAxisCount();

    int GetMaxInterpolationAxisCount();

    int GetMaxPlcAuxiliaryAxisCount();

    int CalculateAvailableAxesAndSpindlesCount();

    int CalculateAvailableNcAxesAndSpindlesCount();

    int CalculateAvailableHandlingChannelsCount();

    int CalculateAvailableMachiningChannelsCount();

    int CalculateAvailableModeGroupsCount();

    int GetMaxMachiningChannelsCount();

    int GetMaxHandlingChannelsCount();

    int GetMaxModeGroupCount();

    int GetConnectedAxesAndSpindlesCount();

    int GetConnectedNcInterpolationAxesAndSpindles();

    int GetConnectedNcPositioningAxesAndAuxiliarySpindles();

    int GetConfiguredNcInterpolationAxesAndSpindlesCount();

    int GetConfiguredNcPositioningAxesAndAuxiliarySpindlesCount();

    int GetConfiguredPlcS71500PositionAxisCount();

    int GetConfiguredPlcS71500RotationAxisCount();

    int GetConfiguredPlcS71500SynchronousAxisCount();

    int GetConnectedPlcS71500PositionAxisCount();

    int GetConnectedPlcS71500RotationAxisCount();

    int GetConnectedPlcS71500SynchronousAxisCount();

    /// <summary>
    /// Both PLC axis methods take the credits one axis costs, so callers must pass the figure for
    /// the axis kind they are counting.
    /// </summary>
    int GetMaxPlcS71500AxisCount(int creditsPerAxis);

    int GetAvailablePlcS71500AxisCount(int creditsPerAxis);

    double GetConfiguredCncRam();

    double GetMaxExtensionCncRam();

    double GetAdditionalCncRam();

    double GetConfiguredPlcRam();

    double GetMaxExtensionPlcRam();

    double GetAdditionalPlcRam();

    int GetSelectedSafetyIntegratedLicensesCount();

    IEnumerable<Article> GetSelectedSoftware();

    List<SoftwareGrouping> GetSoftwareGroupings();

    string GetCpuMlfb();

    /// <summary>
    /// The container type is a plain string, so a mistyped name is not caught at compile time.
    /// </summary>
    List<Article> GetArticleList(string containerType);

    bool TooManyAxesInBaseScope();

    /// <summary>
    /// The Add methods that return bool report an outcome to the caller, whereas
    /// AddOrReplaceCncAccessory returns nothing.
    /// </summary>
    bool AddBaseCountSoftware(ConfigurationLimits configurationLimit);

    bool AddPrerequisiteSoftware(string mlfb);

    bool AddIntegratedSafetyAxisLicenses();

    string DeviceTypeId { get; }

    /// <summary>
    /// Safety and multi-axes details are returned as info objects rather than counts.
    /// </summary>
    ISafetyIntegratedSoftwareInfo GetSafetyIntegratedSoftwareInfo();

    IMultiAxesSoftwareInfo GetMultiAxesSoftwareInfo();

    bool GetMultiAxisAvailable();
}
