/*
 * Wraps a Device node from the solution graph and answers capacity and licensing questions for a
 * Sinumerik control. Configured counts come straight from the device's integer and double
 * properties. Most maximum, available and connected counts here default to zero, false or empty so
 * that subclasses can override them. The graph and data provider are used to find the device's
 * articles, its CPU article and its selected software. GetMissingLicensesForNcAxesAndSpindles
 * works out the NC axis license shortfall and splits it between a positioning-axis article and an
 * interpolation-axis article. Equality and hashing delegate to the wrapped device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Helper;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;


namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

/// <summary>
/// Subclasses must supply the four abstract "additional" counts. The license calculation subtracts
/// these from the configured-plus-connected totals, so they should report licenses already added
/// for the device.
/// </summary>
internal abstract class SinumerikBaseDevice : ISinumerikDevice

{
    private readonly Device _device;
    private readonly ISolutionGraph _graph;
    private readonly ISinumerikDataProvider _dataProvider;

    /// <summary>
    /// Property keys read from the wrapped device. The "Filter." keys are read as integers
    /// (MainAxes) or as strings (ApplicationArea, SoftwarePackage), and the
    /// Milling/Turning/Grinding values are compared against the application area string.
    /// </summary>
    private const string NCPositionAxes = "NcPositionAxes";
    private const string NCAuxiliarySpindles = "NcAuxiliarySpindles";
    private const string NCSpindles = "NcSpindles";
    private const string NCFeedAxes = "NcFeedAxes";
    private const string PositionAxes = "PositionAxes";
    private const string RotationAxes = "RotationAxes";
    private const string SynchronizationAxes = "SynchronizationAxes";
    private const string ExternalPlcAuxiliaryAxes = "ExternalPlcAuxiliaryAxes";
    private const string DriveControlledAxes = "DriveControlledAxes";
    private const string MainAxes = "Filter.MainAxes";
    private const string ApplicationArea = "Filter.ApplicationArea";
    private const string SoftwarePackage = "Filter.SoftwarePackage";
    private const string Milling = "Milling";
    private const string Turning = "Turning";
    private const string Grinding = "Grinding";
    private const string ModeGroups = "ModeGroups";
    private const string MachiningChannels = "MachiningChannels";
    private const string HandlingChannels = "HandlingChannels";

    /// <summary>
    /// Returned by GetBaseAxisCount for any device whose DeviceTypeId is "SinumerikOne", whatever
    /// its application area, but only once the device has at least one article.
    /// </summary>
    internal const int SinumerikOneBaseAxisCount = 3;
    
    public abstract int GetAdditionalNcInterpolationAxisAndSpindleCount();
    
    public abstract int GetAdditionalModeGroups();

    public abstract int GetAdditionalMachiningChannels();

    public abstract int GetAdditionalNcPositioningAxisAndAuxiliarySpindleCount();

    public SinumerikBaseDevice(Device device, ISolutionGraph graph, ISinumerikDataProvider dataProvider)
    {
        _device = device;
        _graph = graph;
        _dataProvider = dataProvider;
    }

    /// <summary>
    /// Export only when the CncSoftwareVersion property is exactly the string "Export". A missing
    /// or non-string value becomes null through "as string" and yields Default.
    /// </summary>
    public Variant Variant => _device.GetProperty("CncSoftwareVersion") as string == "Export"
        ? Variant.Export
        : Variant.Default;

    /// <summary>
    /// The order of checks matters: a device with no articles returns 0 even if it is a
    /// SinumerikOne. Otherwise a SinumerikOne returns 3. Any other type is mapped by application
    /// area: Milling gives 4, Turning and Grinding give 3, and any other value gives 0. The result
    /// is subtracted in TotalMissingAxisLicenseCount, so changing it shifts the license count.
    /// </summary>
    public virtual int GetBaseAxisCount()
    {
        if (!_device.GetArticlesAll<Article>(_graph).Any())
        {
            return 0;
        }

        if (_device.DeviceTypeId == "SinumerikOne")
        {
            return SinumerikOneBaseAxisCount;
        }

        return GetApplicationArea() switch
        {
            Milling => 4,
            Turning => 3,
            Grinding => 3,
            _ => 0
        };
    }

    public virtual int GetBasePosAxisCount()
    {
        return 0;
    }

    public virtual int GetBaseHandlingChannels()
    {
        return 0;
    }

    public virtual int GetBaseModeGroups()
    {
        return 0;
    }

    public virtual int GetBaseMachiningChannels()
    {
        return 0;
    }

    public virtual int GetAdditionalHandlingChannels()
    {
        return 0;
    }

    public virtual bool GetMultiAxisAvailable()
    {
        return false;
    }
    
    public int GetConfiguredMachiningChannels()
    {
        return _device.GetIntegerProperty(MachiningChannels);
    }

    public int GetConfiguredHandlingChannels()
    {
        return _device.GetIntegerProperty(HandlingChannels);
    }

    /// <summary>
    /// Sums the NC feed axes and NC spindles. For example, 4 feed axes and 1 spindle give 5. This
    /// feeds the interpolation side of the missing-license calculation.
    /// </summary>
    public int GetConfiguredNcInterpolationAxesAndSpindlesCount()
    {
        var configuredCount = 0;
        configuredCount += _device.GetIntegerProperty(NCFeedAxes);
        configuredCount += _device.GetIntegerProperty(NCSpindles);
        return configuredCount;
    }

    /// <summary>
    /// Sums the NC position axes and auxiliary spindles. This feeds the positioning side of the
    /// missing-license calculation.
    /// </summary>
    public int GetConfiguredNcPositioningAxesAndAuxiliarySpindlesCount()
    {
        var configuredCount = 0;
        configuredCount += _device.GetIntegerProperty(NCPositionAxes);
        configuredCount += _device.GetIntegerProperty(NCAuxiliarySpindles);
        return configuredCount;
    }

    public int GetConfiguredPlcS71500PositionAxisCount()
    {
        return _device.GetIntegerProperty(PositionAxes);
    }

    public int GetConfiguredPlcS71500RotationAxisCount()
    {
        return _device.GetIntegerProperty(RotationAxes);
    }

    public int GetConfiguredPlcS71500SynchronousAxisCount()
    {
        return _device.GetIntegerProperty(SynchronizationAxes);
    }

    public int GetConfiguredPlcAuxiliaryAxisCount()
    {
        return _device.GetIntegerProperty(ExternalPlcAuxiliaryAxes);
    }

    /// <summary>
    /// Counts axes only, with no spindles. Unlike GetConfiguredAxesAndSpindlesCount, it also
    /// includes DriveControlledAxes and Filter.MainAxes.
    /// </summary>
    public int GetConfiguredAxisCount()
    {
        var configuredCount = 0;
        configuredCount += _device.GetIntegerProperty(NCPositionAxes);
        configuredCount += _device.GetIntegerProperty(NCFeedAxes);
        configuredCount += _device.GetIntegerProperty(PositionAxes);
        configuredCount += _device.GetIntegerProperty(RotationAxes);
        configuredCount += _device.GetIntegerProperty(SynchronizationAxes);
        configuredCount += _device.GetIntegerProperty(ExternalPlcAuxiliaryAxes);
        configuredCount += _device.GetIntegerProperty(DriveControlledAxes);
        configuredCount += _device.GetIntegerProperty(MainAxes);

        return configuredCount;
    }

    /// <summary>
    /// Includes both kinds of NC spindle along with the NC and PLC axes. Unlike
    /// GetConfiguredAxisCount, it leaves out DriveControlledAxes and Filter.MainAxes.
    /// </summary>
    public int GetConfiguredAxesAndSpindlesCount()
    {
        var configuredCount = 0;
        configuredCount += _device.GetIntegerProperty(NCPositionAxes);
        configuredCount += _device.GetIntegerProperty(NCFeedAxes);
        configuredCount += _device.GetIntegerProperty(NCSpindles);
        configuredCount += _device.GetIntegerProperty(NCAuxiliarySpindles);

        configuredCount += _device.GetIntegerProperty(PositionAxes);
        configuredCount += _device.GetIntegerProperty(RotationAxes);
        configuredCount += _device.GetIntegerProperty(SynchronizationAxes);
        configuredCount += _device.GetIntegerProperty(ExternalPlcAuxiliaryAxes);

        return configuredCount;
    }

    /// <summary>
    /// The base implementation ignores the argument, so devices that support CNC accessories must
    /// override it.
    /// </summary>
    public virtual void AddOrReplaceCncAccessory(string accessoryMlfb)
    {
        // noop
    }

    public int GetConfiguredModeGroups()
    {
        return _device.GetIntegerProperty(ModeGroups);
    }

    public double GetConfiguredCncRam()
    {
        return _device.GetDoubleProperty("CncRam");
    }

    public virtual double GetMaxExtensionCncRam()
    {
        return 0;
    }

    public virtual double GetAdditionalCncRam()
    {
        return 0;
    }

    public double GetConfiguredPlcRam()
    {
        return _device.GetDoubleProperty("PlcRam");
    }

    public virtual double GetMaxExtensionPlcRam()
    {
        return 0;
    }

    public virtual double GetAdditionalPlcRam()
    {
        return 0;
    }

    public virtual int GetMaxAxesCount()
    {
        return 0;
    }

    public virtual int GetMaxAxisMotionControlCredits()
    {
        return 0;
    }

    public virtual int GetMaxPositioningAxisCount()
    {
        return 0;
    }

    public virtual int GetMaxInterpolationAxisCount()
    {
        return 0;
    }

    public virtual int GetMaxPlcAuxiliaryAxisCount()
    {
        return 0;
    }

    public virtual int GetMaxMachiningChannelsCount()
    {
        return 0;
    }

    public virtual int GetMaxHandlingChannelsCount()
    {
        return 0;
    }

    public virtual int GetMaxModeGroupCount()
    {
        return 0;
    }

    public virtual int CalculateAvailableAxesAndSpindlesCount()
    {
        return 0;
    }

    public virtual int CalculateAvailableNcAxesAndSpindlesCount()
    {
        return 0;
    }

    public virtual int CalculateAvailableNcPositioningAxesAndAuxiliarySpindlesCount()
    {
        return 0;
    }

    public virtual int CalculateAvailableHandlingChannelsCount()
    {
        return 0;
    }

    public virtual int CalculateAvailableMachiningChannelsCount()
    {
        return 0;
    }

    public virtual int CalculateAvailableModeGroupsCount()
    {
        return 0;
    }

    public Identifiable Identifiable => _device;

    /// <summary>
    /// Routes every object comparison to the IBusinessObject overload. Anything that is not an
    /// IBusinessObject is unequal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is IBusinessObject other && Equals(other);
    }

    /// <summary>
    /// Hashes the wrapped device, which stays consistent with Equals comparing wrapped devices.
    /// </summary>
    public override int GetHashCode()
    {
        return _device.GetHashCode();
    }

    /// <summary>
    /// Two wrappers are equal when they are the same instance, or when both are SinumerikBaseDevice
    /// instances whose wrapped devices are equal. The concrete subclass is not compared.
    /// </summary>
    public bool Equals(IBusinessObject? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is SinumerikBaseDevice component && _device.Equals(component._device);
    }

    public string? GetCpuMlfb()
    {
        return GetCpu()?.Mlfb;
    }

    /// <summary>
    /// Returns the first device article whose Mlfb appears in either the PPU list or the controller
    /// list of the data provider. It returns null when the device has no articles or none of them
    /// match.
    /// </summary>
    protected Article? GetCpu()
    {
        var articles = _device.GetArticlesAll<Article>(_graph).ToList();
        if (!articles.Any())
        {
            return null;
        }

        var cpus = _dataProvider.Ppus().Concat(_dataProvider.Controllers());

        return articles.FirstOrDefault(x => cpus.Any(y => y == x.Mlfb));
    }

    public virtual List<SoftwareGrouping> GetSoftwareGroupings()
    {
        return new List<SoftwareGrouping>();
    }

    /// <summary>
    /// Looks only at direct children. Only the first container with ContainerType "Software" is
    /// used, and the result is empty when there is none.
    /// </summary>
    public IEnumerable<Article> GetSelectedSoftware()
    {
        var containers = _graph.GetDirectChildren<ArticleContainer>(_device);
        var softwareContainer = containers.FirstOrDefault(c => c.ContainerType == "Software");

        return softwareContainer != null ? _graph.GetDirectChildren<Article>(softwareContainer) : [];
    }

    public virtual int GetConnectedAxesAndSpindlesCount()
    {
        return 0;
    }

    public virtual int GetConnectedNcInterpolationAxesAndSpindles()
    {
        return 0;
    }

    public virtual int GetConnectedNcPositioningAxesAndAuxiliarySpindles()
    {
        return 0;
    }

    public virtual int GetSelectedSafetyIntegratedLicensesCount()
    {
        return 0;
    }

    public virtual int GetConnectedPlcS71500PositionAxisCount()
    {
        return 0;
    }

    public virtual int GetConnectedPlcS71500RotationAxisCount()
    {
        return 0;
    }

    public virtual int GetConnectedPlcS71500SynchronousAxisCount()
    {
        return 0;
    }

    public virtual int GetMaxPlcS71500AxisCount(int creditsPerAxis)
    {
        return 0;
    }

    public virtual int GetAvailablePlcS71500AxisCount(int creditsPerAxis)
    {
        return 0;
    }

    public virtual List<Article> GetArticleList(string containerType)
    {
        return new List<Article>();
    }

    public virtual ISafetyIntegratedSoftwareInfo? GetSafetyIntegratedSoftwareInfo()
    {
        return null;
    }

    public virtual IMultiAxesSoftwareInfo? GetMultiAxesSoftwareInfo()
    {
        return null;
    }

    public string DeviceTypeId => _device.DeviceTypeId;

    public virtual bool TooManyAxesInBaseScope()
    {
        return false;
    }

    public virtual bool AddBaseCountSoftware(ConfigurationLimits configurationLimit)
    {
        return false;
    }

    public virtual bool AddPrerequisiteSoftware(string mlfb)
    {
        return false;
    }

    public virtual bool AddIntegratedSafetyAxisLicenses()
    {
        return false;
    }

    /// <summary>
    /// Returns an empty map when multi-axis is available, or when either license Mlfb on the filter
    /// is null or empty. Otherwise the shortfall M is covered first by the positioning-axis
    /// article, up to the count P of positioning axes without software, and the rest goes to the
    /// interpolation-axis article. For example, P=2 and M=5 give 2 positioning and 3 interpolation
    /// licenses. When P is at least M, the positioning article gets all of M, including {pos: 0}
    /// when M is 0. Because P is floored at 0, the three branches cover every case.
    /// </summary>
    public Dictionary<string, int> GetMissingLicensesForNcAxesAndSpindles(CncSoftwareFilter softwareFilter)
    {
        if (GetMultiAxisAvailable())
        {
            return new Dictionary<string, int>();
        }

        var result = new Dictionary<string, int>();

        var addNcPosAxisMlfb = softwareFilter.AdditionalPosAxis;
        var addNcInterpolAxisMlfb = softwareFilter.AdditionalAxis;

        if (string.IsNullOrEmpty(addNcPosAxisMlfb) || string.IsNullOrEmpty(addNcInterpolAxisMlfb))
        {
            return new Dictionary<string, int>();
        }

        var ncPositioningAxesWithoutSoftware = GetNcPositioningAxesAndAuxiliarySpindlesWithoutSoftwareCount();
        var missingAxisLicenseCount = TotalMissingAxisLicenseCount();

        if (ncPositioningAxesWithoutSoftware >= missingAxisLicenseCount)
        {
            result = new Dictionary<string, int>
            {
                {
                    addNcPosAxisMlfb, missingAxisLicenseCount
                }
            };
        }
        else if (ncPositioningAxesWithoutSoftware > 0 &&
                 ncPositioningAxesWithoutSoftware < missingAxisLicenseCount)
        {
            result.Add(addNcPosAxisMlfb, ncPositioningAxesWithoutSoftware);
            result.Add(addNcInterpolAxisMlfb, missingAxisLicenseCount - ncPositioningAxesWithoutSoftware);
        }
        else if (ncPositioningAxesWithoutSoftware == 0)
        {
            result = new Dictionary<string, int>
            {
                {
                    addNcInterpolAxisMlfb, missingAxisLicenseCount
                }
            };
        }


        return result;
    }

    public string GetCncSoftware()
    {
        // Looks for the device's "CncSoftware" container, and the absence of that container yields
        // an empty string.
        var cncSoftwareContainer = Core.Helper.ArticleContainerHelper.GetContainer(_graph, _device, "CncSoftware");
        if (cncSoftwareContainer == null)
        {
            return "";
        }

        var cncSoftware = _graph.GetDirectChildren<Article>(cncSoftwareContainer).ToList();
        // An Mlfb is returned only when exactly one article sits in the container. An empty
        // container and one with several articles both give an empty string.
        if (cncSoftware.Count == 1)
        {
            return cncSoftware[0].Mlfb;
        }

        return "";
    }

    /// <summary>
    /// Searches the items of all groupings in order, so a match in an earlier grouping wins.
    /// Returns that item's Max, or 0 when no item has the given Mlfb.
    /// </summary>
    public static int GetMaximumValue(IEnumerable<SoftwareGrouping> groupings, string softwareMlfb)
    {
        return groupings.SelectMany(g => g.Items).FirstOrDefault(s => s.Mlfb == softwareMlfb)?.Max ?? 0;
    }

    internal string GetApplicationArea()
    {
        return _device.GetStringProperty(ApplicationArea);
    }

    internal string GetSoftwarePackage()
    {
        return _device.GetStringProperty(SoftwarePackage);
    }

    /// <summary>
    /// Counts axes and spindles without a license on both sides, minus the base axes that are
    /// already included, floored at 0. For example, 5 interpolation plus 2 positioning with a base
    /// of 4 gives 3.
    /// </summary>
    private int TotalMissingAxisLicenseCount()
    {
        var ncInterpolationAxesWithoutSoftware = GetNcInterpolationAxesAndSpindlesWithoutSoftwareCount();
        var ncPositioningAxesWithoutSoftware = GetNcPositioningAxesAndAuxiliarySpindlesWithoutSoftwareCount();

        return Math.Max(0, ncInterpolationAxesWithoutSoftware + ncPositioningAxesWithoutSoftware - GetBaseAxisCount());
    }

    /// <summary>
    /// Configured plus connected positioning axes and auxiliary spindles, minus those covered by
    /// additional licenses, floored at 0. For example, 3 configured, 1 connected and 2 additional
    /// give 2.
    /// </summary>
    private int GetNcPositioningAxesAndAuxiliarySpindlesWithoutSoftwareCount()
    {
        return Math.Max(0, GetAllNcPositioningAxesAndSpindlesCount() - GetAdditionalNcPositioningAxisAndAuxiliarySpindleCount());
    }

    /// <summary>
    /// The same calculation for interpolation axes and spindles, using the subclass's additional
    /// interpolation count.
    /// </summary>
    private int GetNcInterpolationAxesAndSpindlesWithoutSoftwareCount()
    {
        return Math.Max(0, GetAllNcInterpolationAxesAndSpindlesCount() - GetAdditionalNcInterpolationAxisAndSpindleCount());
    }

    private int GetAllNcInterpolationAxesAndSpindlesCount()
    {
        return GetConfiguredNcInterpolationAxesAndSpindlesCount() + GetConnectedNcInterpolationAxesAndSpindles();
    }

    private int GetAllNcPositioningAxesAndSpindlesCount()
    {
        return GetConfiguredNcPositioningAxesAndAuxiliarySpindlesCount() + GetConnectedNcPositioningAxesAndAuxiliarySpindles();
    }
}
