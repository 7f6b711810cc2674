/*
 * Works out the capacity and licence state of one controller device in a solution graph, and adds
 * or removes its software articles. Limits come from the data provider, keyed by the order number
 * (Mlfb) of the CPU article. Current usage is the sum of ProposedOrderQuantity over the articles
 * under the device. Connected axis counts are asked of the data provider for each AxisType. The
 * adding methods create articles through the product service and put them into the "Software" or
 * "CncSoftware" container, copying the device's IsOrder flag. AddBaseCountSoftware asks
 * GetLicensesToAdd which licence articles one limit type needs, then adds one article for each
 * needed unit.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.CncSoftware;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.Structure;
using Math = System.Math;
using SinumerikContainerHelper = Cyravex.Talnedor.Product.Sinumerik.Core.Helper.ArticleContainerHelper;
using ModelContainerHelper = Cyravex.Business.SelectionTool.Model.Helper.ArticleContainerHelper;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules
{
    internal sealed class SinumerikOneDevice : SinumerikBaseDevice, ISinumerikOneDevice
    {
        private readonly Device _device;
        private readonly ISolutionGraph _graph;
        private readonly ISinumerikOneDataProvider _dataProvider;
        private readonly IProductService _productService;
        private readonly IGenericJsonLoader _loader;
        /// <summary>
        /// Built last in the constructor from this instance, after the fields above are assigned.
        /// Questions about motion-control axis credits are passed to it.
        /// </summary>
        private readonly AxisCreditsLimits _axisCreditsLimits;

        public SinumerikOneDevice(Device device, ISolutionGraph graph, ISinumerikOneDataProvider dataProvider, IProductService productService, IGenericJsonLoader loader)
            : base(device, graph, dataProvider)
        {
            _device = device;
            _graph = graph;
            _dataProvider = dataProvider;
            _productService = productService;
            _loader = loader;
            _axisCreditsLimits = new AxisCreditsLimits(this);
        }

        /// <summary>
        /// First removes every article in the CNC software container whose Mlfb is not allowed for
        /// the current CPU and variant. If any allowed article is left, it stays and nothing is
        /// added. Example: with 2 existing and 1 faulty, 2 &gt; 1 and the method returns. With 1
        /// existing that is faulty, 1 &gt; 1 is false, so the new accessory is created and added.
        /// </summary>
        public override void AddOrReplaceCncAccessory(string accessoryMlfb)
        {
            var cncContainer = SinumerikContainerHelper.GetOrCreateContainer(_graph, _device, "CncSoftware");
            var existingCncAccessories = _graph.GetDirectChildren<Article>(cncContainer).ToList();
            var allowedMlfbs = GetAllowedCncSoftware();
            var faultyCncAccessories = existingCncAccessories.Where(e => !allowedMlfbs.Contains(e.Mlfb)).ToList();
            // Removal happens before the early return, so faulty articles are dropped even when no
            // new one is added.
            _graph.Remove(faultyCncAccessories);
            if (existingCncAccessories.Count > faultyCncAccessories.Count)
                return;

            // The new article takes the device's IsOrder flag, and its network interfaces and
            // ports are set only after it is in the graph.
            var accessory = SolutionProductHelper.CreateArticle(accessoryMlfb, _productService, _device.DeviceTypeId);
            accessory.IsOrder = _device.IsOrder;
            ModelContainerHelper.AddArticles(_graph, cncContainer, new[] { accessory }, true);
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, _graph, _productService);
        }

        public override int GetBasePosAxisCount()
        {
            // Three base axes plus the summed quantities of both additional-axis licences.
            // Example: 2 interpolation and 1 positioning licence give 3 + 2 + 1 = 6. The base 3 is
            // added even when the device has no articles, unlike GetBaseAxisCount.
            return 3 + GetAdditionalNcInterpolationAxisAndSpindleCount() + GetAdditionalNcPositioningAxisAndAuxiliarySpindleCount();
        }

        public override int GetBaseMachiningChannels()
        {
            // A device with no articles under it reports 0 base channels. Otherwise the value is
            // fixed by the data provider and does not depend on the CPU.
            return _device.GetArticlesAll<Article>(_graph).Any() ? _dataProvider.BaseMachiningChannels() : 0;
        }

        public override int GetBaseModeGroups()
        {
            return _device.GetArticlesAll<Article>(_graph).Any() ? _dataProvider.BaseModeGroups() : 0;
        }

        public override int GetMaxAxesCount()
        {
            var cpu = GetCpu();
            // The maximum depends on the CPU article's Mlfb. Without a CPU the result is 0.
            return cpu == null ? 0 : _dataProvider.MaxAxesTotal(cpu.Mlfb);
        }

        public override int GetMaxInterpolationAxisCount()
        {
            var cpu = GetCpu();
            // Returns 0 when there is no CPU or the data provider is null. The next getters follow
            // the same pattern.
            return cpu == null ? 0 : _dataProvider?.MaxInterpolationAxis(cpu.Mlfb) ?? 0;
        }

        public override int GetMaxPositioningAxisCount()
        {
            var cpu = GetCpu();
            return cpu == null ? 0 : _dataProvider?.MaxPositioningAxis(cpu.Mlfb) ?? 0;
        }

        public override int GetMaxPlcAuxiliaryAxisCount()
        {
            var cpu = GetCpu();
            return cpu == null ? 0 : _dataProvider?.MaxPlcAuxiliaryAxis(cpu.Mlfb) ?? 0;
        }

        public override int GetMaxMachiningChannelsCount()
        {
            var cpu = GetCpu();
            return cpu == null ? 0 : _dataProvider?.MaxMachiningChannels(cpu.Mlfb) ?? 0;
        }

        public override int GetMaxModeGroupCount()
        {
            var cpu = GetCpu();
            return cpu == null ? 0 : _dataProvider?.MaxModeGroups(cpu.Mlfb) ?? 0;
        }

        public override double GetMaxExtensionCncRam()
        {
            var cpu = GetCpu();
            // The maximum extension RAM is the number of extensions allowed times the size of one
            // extension. Example: 4 extensions of size 2 give 8, in the provider's units.
            return cpu == null || _dataProvider == null ? 0 : _dataProvider.MaxExtensionCncRamCount(cpu.Mlfb) * _dataProvider.CncRamExtensionSize(cpu.Mlfb);
        }

        public override double GetMaxExtensionPlcRam()
        {
            var cpu = GetCpu();
            return cpu == null || _dataProvider == null ? 0 : _dataProvider.MaxExtensionPlcRamCount(cpu.Mlfb) * _dataProvider.PlcRamExtensionSize(cpu.Mlfb);
        }

        /// <summary>
        /// Available = maximum − connected − configured, with no lower bound. Example: 10 − 4 − 3 =
        /// 3. An overbooked device gives a negative number.
        /// </summary>
        public override int CalculateAvailableAxesAndSpindlesCount()
        {
            var remainingMaxAxes = GetMaxAxesCount();
            var connectedAxes = GetConnectedAxesAndSpindlesCount();
            var configuredAxesAndSpindles = GetConfiguredAxesAndSpindlesCount();
            return remainingMaxAxes - connectedAxes - configuredAxesAndSpindles;
        }

        /// <summary>
        /// Counts only the four NC axis kinds against the interpolation-axis maximum. PLC and
        /// external auxiliary axes are not counted here.
        /// </summary>
        public override int CalculateAvailableNcAxesAndSpindlesCount()
        {
            var remainingMaxNcAxes = GetMaxInterpolationAxisCount();
            var connectedNcAxes = _dataProvider.ConnectedAxisCount(_device, AxisType.FeedAxis)
                                  + _dataProvider.ConnectedAxisCount(_device, AxisType.NcSpindleAxis)
                                  + _dataProvider.ConnectedAxisCount(_device, AxisType.NcAuxiliarySpindleAxis)
                                  + _dataProvider.ConnectedAxisCount(_device, AxisType.NcPositionAxisAxis);
            var configuredNcAxes = GetConfiguredNcInterpolationAxesAndSpindlesCount() + GetConfiguredNcPositioningAxesAndAuxiliarySpindlesCount();
            return remainingMaxNcAxes - connectedNcAxes - configuredNcAxes;
        }

        public override int GetConnectedNcPositioningAxesAndAuxiliarySpindles()
        {
            return _dataProvider.ConnectedAxisCount(_device, AxisType.NcAuxiliarySpindleAxis) + _dataProvider.ConnectedAxisCount(_device, AxisType.NcPositionAxisAxis);
        }

        public override int GetConnectedNcInterpolationAxesAndSpindles()
        {
            return _dataProvider.ConnectedAxisCount(_device, AxisType.FeedAxis) + _dataProvider.ConnectedAxisCount(_device, AxisType.NcSpindleAxis);
        }

        public override int GetMaxAxisMotionControlCredits()
        {
            // The credit budget is read through the JSON loader for the CPU Mlfb.
            return BasicDeviceTypeHelper.GetMaxAxisMotionControlResources(_loader, GetCpuMlfb());
        }

        public override int GetAdditionalNcInterpolationAxisAndSpindleCount()
        {
            // The licence Mlfb comes from the CNC software filter of the current CNC software. The
            // quantities of all matching articles under the device are summed, so several articles
            // or larger quantities add up. The next getters use the same pattern, each with its
            // own licence Mlfb.
            var softwareMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalAxis;
            return _device.GetArticlesAll<Article>(_graph).Where(a => a.Mlfb == softwareMlfb).Sum(a => a.ProposedOrderQuantity);
        }

        public override bool GetMultiAxisAvailable()
        {
            var softwareMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).MultiAxisPackageSoftwareMlfb;
            // Only checks whether the package article is present. Its quantity does not matter.
            return _device.GetArticlesAll<Article>(_graph).Any(a => a.Mlfb == softwareMlfb);
        }

        public override int GetAdditionalModeGroups()
        {
            var softwareMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalBAG;
            return _device.GetArticlesAll<Article>(_graph).Where(a => a.Mlfb == softwareMlfb).Sum(a => a.ProposedOrderQuantity);
        }

        public override int GetAdditionalMachiningChannels()
        {
            var softwareMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalChannel;
            return _device.GetArticlesAll<Article>(_graph).Where(a => a.Mlfb == softwareMlfb).Sum(a => a.ProposedOrderQuantity);
        }

        public override int GetAdditionalNcPositioningAxisAndAuxiliarySpindleCount()
        {
            var softwareMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalPosAxis;
            return _device.GetArticlesAll<Article>(_graph).Where(a => a.Mlfb == softwareMlfb).Sum(a => a.ProposedOrderQuantity);
        }

        public override double GetAdditionalCncRam()
        {
            var cpu = GetCpu();
            if (cpu == null)
                return 0;
            var ramExtensionMlfb = _dataProvider.CncRamExtensionMlfb(cpu.Mlfb);
            var size = _dataProvider.CncRamExtensionSize(cpu.Mlfb);
            // Extension RAM = summed quantity of extension articles × size of one extension.
            // Example: a total quantity of 3 at size 0.5 gives 1.5.
            return GetAllArticlesByMlfb(ramExtensionMlfb).Sum(a => a.ProposedOrderQuantity) * size;
        }

        public override double GetAdditionalPlcRam()
        {
            var cpu = GetCpu();
            if (cpu == null)
                return 0;
            var ramExtensionMlfb = _dataProvider.PlcRamExtensionMlfb(cpu.Mlfb);
            var size = _dataProvider.PlcRamExtensionSize(cpu.Mlfb);
            return GetAllArticlesByMlfb(ramExtensionMlfb).Sum(a => a.ProposedOrderQuantity) * size;
        }

        public override int GetAvailablePlcS71500AxisCount(int creditsPerAxis)
        {
            // Both S7-1500 axis limits depend on the credits per axis given by the caller, and
            // AxisCreditsLimits computes them.
            return _axisCreditsLimits.SpaceLeftForMotionControlAxis(creditsPerAxis);
        }

        public override int GetConnectedPlcS71500PositionAxisCount()
        {
            return _dataProvider.ConnectedAxisCount(_device, AxisType.PositionAxis);
        }

        public override int GetConnectedPlcS71500SynchronousAxisCount()
        {
            return _dataProvider.ConnectedAxisCount(_device, AxisType.SynchronizingAxisAxis);
        }

        public override int GetConnectedPlcS71500RotationAxisCount()
        {
            return _dataProvider.ConnectedAxisCount(_device, AxisType.RotationAxis);
        }

        public override int GetMaxPlcS71500AxisCount(int creditsPerAxis)
        {
            return _axisCreditsLimits.GetMaxAxisForMotionControlCredits(creditsPerAxis);
        }

        public override int GetBaseAxisCount()
        {
            // Three base axes once the device holds any article, otherwise 0.
            return _device.GetArticlesAll<Article>(_graph).Any() ? 3 : 0;
        }

        public override int GetSelectedSafetyIntegratedLicensesCount()
        {
            // The safety licence Mlfb is asked of the data provider for each article the filter
            // tests.
            return _device.GetArticlesAll<Article>(_graph).Where(a => a.Mlfb == _dataProvider.GetIntegratedSafetyAxisLicenseMlfb()).Sum(a => a.ProposedOrderQuantity);
        }

        public override List<Article> GetArticleList(string containerType)
        {
            // Gathers the direct article children of every container of the given type and merges
            // them into one list. The result is empty when no container matches.
            return _graph.GetDirectChildren<ArticleContainer>(_device).Where(c => c.ContainerType == containerType).ToList().SelectMany(c => _graph.GetDirectChildren<Article>(c)).ToList();
        }

        public override ISafetyIntegratedSoftwareInfo GetSafetyIntegratedSoftwareInfo()
        {
            return new SafetyIntegratedSoftwareInfo(_device, _dataProvider, _graph);
        }

        public override IMultiAxesSoftwareInfo GetMultiAxesSoftwareInfo()
        {
            return new MultiAxesSoftwareInfo(_device, _dataProvider, _graph);
        }

        /// <summary>
        /// Does nothing when the device has no Software container. Only direct children whose Mlfb
        /// is among the given ones are removed, and the graph is changed in a single Remove call.
        /// </summary>
        public void RemoveSoftwareAccessory(IEnumerable<string> mlfbs)
        {
            var softwareContainer = SinumerikContainerHelper.GetContainer(_graph, _device, "Software");
            if (softwareContainer == null)
                return;

            var articles = _graph.GetDirectChildren<Article>(softwareContainer).ToList().Where(e => mlfbs.Contains(e.Mlfb)).ToList();
            _graph.Remove(articles);
        }

        /// <summary>
        /// Never creates the Software container. Adds at most one Accessory per Mlfb. Unlike
        /// AddArticleToSoftwareContainer, it builds the Accessory directly, without the product
        /// service and without copying IsOrder.
        /// </summary>
        public void AddSoftwareAccessory(string mlfb)
        {
            var softwareContainer = SinumerikContainerHelper.GetContainer(_graph, _device, "Software");
            if (softwareContainer == null)
                return;

            var articles = _graph.GetDirectChildren<Accessory>(softwareContainer).ToList();
            var existingArticle = articles.FirstOrDefault(e => e.Mlfb == mlfb);
            if (existingArticle == null)
            {
                existingArticle = new Accessory(mlfb);
                ModelContainerHelper.AddArticles(_graph, softwareContainer, new Article[] { existingArticle }, true);
            }
        }

        public override int GetConnectedAxesAndSpindlesCount()
        {
            // The total of all six connected kinds: NC interpolation, NC positioning, the three
            // S7-1500 kinds and external PLC auxiliary axes.
            return GetConnectedNcInterpolationAxesAndSpindles()
                   + GetConnectedNcPositioningAxesAndAuxiliarySpindles()
                   + GetConnectedPlcS71500PositionAxisCount()
                   + GetConnectedPlcS71500RotationAxisCount()
                   + GetConnectedPlcS71500SynchronousAxisCount()
                   + GetConnectedExternalPlcAuxiliaryAxesCount();
        }

        public override List<SoftwareGrouping> GetSoftwareGroupings()
        {
            return _dataProvider.GetSoftwareGroupings(GetCpuMlfb());
        }

        /// <summary>
        /// Returns false when there is no CPU, when nothing needs adding, or at the first entry
        /// with an empty Mlfb or a count of zero or less. Articles for entries handled before that
        /// point stay in the graph. True means every entry passed this check and all its articles
        /// were requested one at a time.
        /// </summary>
        public override bool AddBaseCountSoftware(ConfigurationLimits configurationLimit)
        {
            // Uses the data provider's groupings without a CPU argument, while
            // GetSoftwareGroupings passes the CPU Mlfb. The groupings are flattened so the per-CPU
            // maximum can be looked up by licence Mlfb.
            var groupings = _dataProvider.GetSoftwareGroupings().SelectMany(g => g.Groupings);
            var cpuMlfb = GetCpu()?.Mlfb;
            if (string.IsNullOrWhiteSpace(cpuMlfb))
                return false;

            var neededMlfbsToCreate = GetLicensesToAdd(configurationLimit, groupings, cpuMlfb);
            if (!neededMlfbsToCreate.Any())
                return false;

            foreach (var mlfbPair in neededMlfbsToCreate)
            {
                var mlfb = mlfbPair.Key;
                var count = mlfbPair.Value;
                if (string.IsNullOrWhiteSpace(mlfb) || count <= 0)
                    return false;

                for (var i = 0; i < count; i++)
                {
                    AddArticleToSoftwareContainer(mlfb);
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the smallest of three values: licences still missing for axes with safety flags,
        /// headroom to the per-CPU maximum, and that maximum itself. Example: 5 flagged axes, 2
        /// present and a maximum of 4 give min(3, 2, 4) = 2 new articles. A negative result means
        /// the loop does not run. The method returns true either way.
        /// </summary>
        public override bool AddIntegratedSafetyAxisLicenses()
        {
            var licenseMlfb = _dataProvider.GetIntegratedSafetyAxisLicenseMlfb();
            var currentLicenseMlfbCount = GetSelectedSafetyIntegratedLicensesCount();
            var axesWithSafetyFlags = _dataProvider.GetAxesWithSafetyFlagsCount((Device)Identifiable);
            var licensesPerCpu = GetMaximumValue(_dataProvider.GetSoftwareGroupings().SelectMany(g => g.Groupings), licenseMlfb);

            var missingLicenses = axesWithSafetyFlags - currentLicenseMlfbCount;
            var missingLicensesForCpuLimit = licensesPerCpu - currentLicenseMlfbCount;
            var licensesToAdd = Math.Min(Math.Min(missingLicenses, missingLicensesForCpuLimit), licensesPerCpu);
            for (var i = 0; i < licensesToAdd; i++)
            {
                AddArticleToSoftwareContainer(licenseMlfb);
            }
            return true;
        }

        public override bool TooManyAxesInBaseScope()
        {
            // True when any licence Mlfb still lacks at least one licence for the configured NC
            // axes and spindles.
            return GetMissingLicensesForNcAxesAndSpindles().Values.Any(v => v > 0);
        }

        private IEnumerable<Article> GetAllArticlesByMlfb(string extensionMlfb)
        {
            return _device.GetArticlesAll<Article>(_graph).Where(a => a.Mlfb == extensionMlfb);
        }

        private IEnumerable<string> GetAllowedCncSoftware()
        {
            // The allowed CNC software depends on both the CPU Mlfb and the selected variant. Only
            // the Mlfbs are returned.
            var filter = new FilterSoftwareModelOne(GetCpuMlfb()) { SelectedCncVariant = Variant };
            var accessoriesAsAlternatives = CncSoftwareFilterHelper.GetCncSoftwareItems(_loader, _dataProvider, filter);
            return accessoriesAsAlternatives.Select(item => item.Mlfb);
        }

        private int GetConnectedExternalPlcAuxiliaryAxesCount()
        {
            return _dataProvider.ConnectedAxisCount(_device, AxisType.ExternalPlcAuxiliaryAxis);
        }

        /// <summary>
        /// Returns a map from licence Mlfb to how many articles to add for one limit type. Any
        /// other type gives an empty map, so AddBaseCountSoftware returns false for it.
        /// </summary>
        private Dictionary<string, int> GetLicensesToAdd(ConfigurationLimits licenseType, IEnumerable<SoftwareGrouping> groupings, string cpuMlfb)
        {
            switch (licenseType)
            {
                case ConfigurationLimits.NcAxesAndSpindles:
                    return GetMissingLicensesForNcAxesAndSpindles();
                case ConfigurationLimits.ModeGroups:
                    var modeGroupLicenseMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalBAG;
                    var modeGroupLicensesPerCpu = GetMaximumValue(groupings, modeGroupLicenseMlfb);
                    // Needed = configured − base − already licensed, raised to at least 0 and
                    // capped by the per-CPU maximum. Example: 4 configured, 1 base, 1 licensed and
                    // a maximum of 3 give min(2, 3) = 2.
                    var neededModeGroupLices = Math.Min(Math.Max(0, GetConfiguredModeGroups() - GetBaseModeGroups() - GetAdditionalModeGroups()), modeGroupLicensesPerCpu);
                    return new Dictionary<string, int> { { modeGroupLicenseMlfb, neededModeGroupLices } };
                case ConfigurationLimits.MachiningChannels:
                    var channelLicenseMlfb = _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalChannel;
                    var channelLicensesPerCpu = GetMaximumValue(groupings, channelLicenseMlfb);
                    // Same calculation as for mode groups, using machining channels and the
                    // additional-channel licence.
                    var neededChannelLices = Math.Min(Math.Max(0, GetConfiguredMachiningChannels() - GetBaseMachiningChannels() - GetAdditionalMachiningChannels()), channelLicensesPerCpu);
                    return new Dictionary<string, int> { { channelLicenseMlfb, neededChannelLices } };
                case ConfigurationLimits.CncRam:
                    var cncRamExtensionMlfb = _dataProvider.CncRamExtensionMlfb(cpuMlfb);
                    var neededCncRamLicenses = GetMissingCncRamLicensesCount(cpuMlfb, cncRamExtensionMlfb);
                    // RAM licences use the CPU-specific extension Mlfb instead of the CNC software
                    // filter.
                    return new Dictionary<string, int> { { cncRamExtensionMlfb, neededCncRamLicenses } };
                case ConfigurationLimits.PlcRam:
                    var plcRamExtensionMlfb = _dataProvider.PlcRamExtensionMlfb(cpuMlfb);
                    var neededPlcRamLicenses = GetMissingPlcRamLicensesCount(cpuMlfb, plcRamExtensionMlfb);
                    return new Dictionary<string, int> { { plcRamExtensionMlfb, neededPlcRamLicenses } };
                default:
                    return new Dictionary<string, int>();
            }
        }

        private Dictionary<string, int> GetMissingLicensesForNcAxesAndSpindles()
        {
            var filter = _dataProvider.GetCncSoftwareFilter(GetCncSoftware());
            return GetMissingLicensesForNcAxesAndSpindles(filter);
        }

        private int GetMissingPlcRamLicensesCount(string cpuMlfb, string plcExtensionMlfb)
        {
            var configuredPlcRam = GetConfiguredPlcRam();
            var licenseSize = _dataProvider.PlcRamExtensionSize(cpuMlfb);
            var currentPlcRam = GetAllArticlesByMlfb(plcExtensionMlfb).Sum(a => a.ProposedOrderQuantity) * licenseSize;
            // Missing = (configured − current) / size, capped by the maximum extension / size,
            // then cut to int toward zero. Example: 10 configured, size 2 and 2 articles already
            // present (current 4) give (10 − 4) / 2 = 3. The maximum of 8 gives a cap of 4, so the
            // result is 3. If configured is below current, the result is negative and
            // AddBaseCountSoftware returns false.
            return (int)Math.Min((configuredPlcRam - currentPlcRam) / licenseSize, GetMaxExtensionPlcRam() / licenseSize);
        }

        private int GetMissingCncRamLicensesCount(string cpuMlfb, string cncExtensionMlfb)
        {
            var configuredCncRam = GetConfiguredCncRam();
            var licenseSize = _dataProvider.CncRamExtensionSize(cpuMlfb);
            var currentCncRam = GetAllArticlesByMlfb(cncExtensionMlfb).Sum(a => a.ProposedOrderQuantity) * licenseSize;
            // Same calculation as for PLC RAM, using the CNC RAM values and extension articles.
            return (int)Math.Min((configuredCncRam - currentCncRam) / licenseSize, GetMaxExtensionCncRam() / licenseSize);
        }

        public override bool AddPrerequisiteSoftware(string mlfb)
        {
            // Returns false when looking up the container or creating or adding the article throws
            // an exception.
            return AddArticleToSoftwareContainer(mlfb);
        }

        private bool AddArticleToSoftwareContainer(string mlfb)
        {
            try
            {
                // Creates the Software container if it is missing. Every call adds a new article,
                // even when one with the same Mlfb is already there, which is how
                // AddBaseCountSoftware builds up its quantities.
                var container = SinumerikContainerHelper.GetOrCreateContainer(_graph, _device, "Software");
                var article = SolutionProductHelper.CreateArticle(mlfb, _productService, _device.DeviceTypeId);
                article.IsOrder = _device.IsOrder;
                ModelContainerHelper.AddArticles(_graph, container, new[] { article }, true);
            }
            catch
            {
                // Any exception is swallowed and reported only as false.
                return false;
            }
            return true;
        }
    }
}
