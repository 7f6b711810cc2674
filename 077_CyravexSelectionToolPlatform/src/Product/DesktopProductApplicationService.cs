/*
 * Returns the program modules that apply to a device in the desktop application by joining the
 * modules of the device's plugin device type with attached plugin modules that select that device
 * type. The base ProductApplicationService gets an empty set of program module providers, and this
 * class keeps its own reference to the plugin repository for these lookups.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.Product
{
    internal class DesktopProductApplicationService : ProductApplicationService
    {
        private readonly IPluginRepository _pluginRepository;

        public DesktopProductApplicationService(IApplicationDatabaseService databaseService, IProductService productService,
            IPluginRepository pluginRepository, IFeatureService featureService, IPluginDeviceAnalyzer pluginDeviceAnalyzer, IGroupService groupService,
            ISolutionGraph graph, IGraphAccessorFactory graphAccessorFactory, IGraphAccessorServices graphAccessorServices, IApplicationMode applicationMode)
            : base(databaseService, productService, pluginRepository, featureService, pluginDeviceAnalyzer, groupService, graph, graphAccessorFactory,
                graphAccessorServices, Enumerable.Empty<IPluginProgramModulesProvider>(), applicationMode)
        {
            _pluginRepository = pluginRepository;
        }

        public override IEnumerable<ProgramModule> GetPluginProgramModules(IReadOnlyDevice readonlyDevice)
        {
            // The as-cast gives null when the repository's device type is not a PluginDeviceType,
            // and then only the attached modules are returned.
            var deviceType = _pluginRepository.GetPluginDeviceType(readonlyDevice.DeviceType.DeviceTypeId) as PluginDeviceType;
            var programModules = deviceType == null ? Enumerable.Empty<ProgramModule>() : deviceType.ProgramModules;

            // ToList runs the device-type filter once over all repository modules, so later
            // enumeration of the result does not filter them again.
            var deviceModules = _pluginRepository.GetAllModules().OfType<AttachedPluginDeviceModule>()
                .Where(m => IsIncludedForDeviceType(m, readonlyDevice)).ToList();

            return programModules.Concat(deviceModules);
        }

        /// <summary>
        /// DeviceTypes is read as a blacklist or a whitelist. For a device of type T, a blacklist
        /// of {T, U} excludes the module and a whitelist of {T, U} includes it. An empty blacklist
        /// includes every device and an empty whitelist includes none.
        /// </summary>
        private bool IsIncludedForDeviceType(AttachedPluginDeviceModule module, IReadOnlyDevice device)
        {
            return module.DeviceTypesIsBlacklist
                ? module.DeviceTypes.All(d => d.DeviceTypeId != device.DeviceType.DeviceTypeId)
                : module.DeviceTypes.Any(d => d.DeviceTypeId == device.DeviceType.DeviceTypeId);
        }
    }
}
