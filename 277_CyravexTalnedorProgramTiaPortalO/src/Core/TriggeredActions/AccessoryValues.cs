/*
 * Fills the accessory page when a configurator is imported, basing each option on the devices
 * found in the local solution graph. Each controller or ET200 family gets its own step, which sets
 * that option's offered values and its visibility. Memory card and bus adapter lists are looked up
 * through the accessory type service from a CPU or interface module article in the solution. Front
 * plug and terminal module lists are fixed constants that are shown only when a device of that
 * type exists. The last step turns each page section's boolean on or off from the Visible flags
 * the earlier steps left behind.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions
{
    /// <summary>
    /// Reads device and article data through the inherited ServiceWrapper, and page layout through
    /// the injected connection factory.
    /// </summary>
    internal class AccessoryValues : TriggeredAction
    {
        /// <summary>
        /// Supplies the page connections: device type, section name, and the accessory options with
        /// the inspectors that resolve them.
        /// </summary>
        private readonly ConnectionFactory _factory;

        public AccessoryValues(ServiceWrapper serviceWrapper, ConnectionFactory factory) : base(serviceWrapper)
        {
            _factory = factory;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                // Importing a configurator is the only trigger name this action reports.
                yield return "ImportConfigurator";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Materialized once so the base unit step and the topic pass iterate one list instead
            // of each re-running the factory query.
            var pageConnections = _factory.GetConnections().ToList();

            SetAvailableValuesForS71500MemoryCardOption(model);
            SetAvailableValuesForS71500FrontPlugOption(model);
            SetAvailableValuesForS7300MemoryCardOption(model);
            SetAvailableValuesForS7300FrontPlugOption(model);
            SetAvailableValuesForS7400MemoryCardOption(model);
            SetAvailableValuesForS7400FrontPlugOption(model);
            SetAvailableValuesForEt200SpMemoryCardOption(model);
            SetAvailableValuesForEt200SpBusAdapterOption(model);
            // Needs the connection list because, with no ET200_SP device, it also hides every
            // option listed under the ET200_SP connection.
            SetAvailableValuesForEt200SpBaseUnitOption(model, pageConnections);
            SetAvailableValuesForEt200MpFrontPlugOption(model);
            SetAvailableValuesForEt200MFrontPlugOption(model);
            SetAvailableValuesForEt200STerminalModuleOption(model);
            SetAvailableValuesForEt200IspPowerSupplyOption(model);
            SetAvailableValuesForEt200IspTerminalModuleOption(model);

            // Must stay after all option steps: it reads the Visible flags they set to decide each
            // section's boolean.
            SetTopicVisibilities(model, pageConnections);
        }

        /// <summary>
        /// Hide the whole accessory topic, if no ET200SP device exist in complete solution.
        /// </summary>
        private void SetAvailableValuesForEt200SpBaseUnitOption(IGraph model, IEnumerable<AccessoryPageConnection> connections)
        {
            // Here the option's Value holds a bool: true when the local solution has at least one
            // ET200_SP device.
            var option = StructureHelper.GetBaseUnitOption(model);
            var etExist = GetDevices("ET200_SP").Any();
            option.Value = etExist;

            // When a device exists, visibility is left exactly as the other steps set it.
            if (!etExist)
                SetAllEt200SpOptionsInvisible(model, connections);
        }

        /// <summary>
        /// Set all ET200SP Accessory options invisible, but don't change the value.
        /// </summary>
        private void SetAllEt200SpOptionsInvisible(IGraph model, IEnumerable<AccessoryPageConnection> connections)
        {
            // SingleOrDefault throws if two connections both report ET200_SP; if none does, there
            // is nothing to hide.
            var connection = connections.SingleOrDefault(p => p.DeviceType == "ET200_SP");
            if (connection == null)
                return;

            // Each accessory's inspector resolves its option in the graph by the accessory option
            // name.
            foreach (var connector in connection.Accessories)
                connector.Inspector.GetOption(model, connector.AccessoryOptionName).Visible = false;
        }

        private IEnumerable<Article> GetArticles(string mlfb)
        {
            // A selected substitute replaces the MLFB first. A null or empty MLFB, as when no CPU
            // was found, yields an empty list without calling the service.
            mlfb = GetChangedMlfb(mlfb);
            if (string.IsNullOrEmpty(mlfb))
                return Enumerable.Empty<Article>();

            // Each reader article is wrapped as a new Article carrying only its MLFB.
            return ServiceWrapper.AccessoryTypeService.GetAccessoryTypeReader(mlfb).GetArticles().Select(article => new Article(article.Mlfb));
        }

        /// <summary>
        /// Returns only bus adapters that fit every given device article. For example, if device A
        /// allows adapters X and Y and device B allows Y and Z, the result is Y before the final
        /// filter. Unlike GetArticles, the given MLFBs are used as they are, without substitution.
        /// </summary>
        private IEnumerable<string> GetBusAdapterArticles(IEnumerable<string> mlfbs)
        {
            // if a solution contains different ET200SP, compare them, because it could be an intersection
            var list = new List<string>();
            foreach (var mlfb in mlfbs)
            {
                var articles = ServiceWrapper.AccessoryTypeService.GetAccessoryTypeReader(mlfb).GetArticles().Select(p => new Article(p.Mlfb));

                var busAdapters = SolutionProductHelper.GetArticlesByArticleGroup(ServiceWrapper.ProductService, articles, "BusAdapter").Select(p => p.Mlfb).ToList();

                // One device with no bus adapter group at all empties the whole result, since
                // nothing could fit it.
                if (!busAdapters.Any())
                    return Enumerable.Empty<string>();

                // The first pass seeds the list; later passes keep only the shared MLFBs. Because
                // an empty list returns early, the seed branch runs only once. Intersect also
                // drops duplicates.
                list = !list.Any() ? busAdapters.ToList() : list.Intersect(busAdapters).ToList();

                // No adapter is shared by the devices so far, so none can fit all devices.
                if (!list.Any())
                    return Enumerable.Empty<string>();
            }

            var articlesList = list.Select(mlfb => new Article(mlfb));

            // The intersected MLFBs pass through the service's bus adapter filter before being
            // offered.
            return ServiceWrapper.FilterBusAdapter(articlesList).Select(item => item.Mlfb);
        }

        private string GetChangedMlfb(string mlfb)
        {
            // Substitutes are keyed by the original MLFB; if several pairs match, the first one
            // wins.
            var kvpList = ServiceWrapper.SelectedSubstituteMlfbs.Where(p => p.Key == mlfb).ToList();

            if (kvpList.Any())
                return kvpList.First().Value.SubstituteMlfb;

            return mlfb;
        }

        private string GetCpuMlfb(IEnumerable<Article> articles)
        {
            // Only the first substituted CPU is used, so memory cards are offered for one CPU even
            // when the family has several. It returns null when none is found.
            var subsitutedCpus = ServiceWrapper.GetSubsitutedCpus(articles);

            return subsitutedCpus.FirstOrDefault();
        }

        private IEnumerable<string> GetMemoryCardArticles(string mlfb)
        {
            var articles = GetArticles(mlfb);
            return ServiceWrapper.FilterMemoryCards(articles).Select(item => item.Mlfb);
        }

        private void SetAvailableValuesForEt200IspPowerSupplyOption(IGraph model)
        {
            var option = StructureHelper.GetEt200IspPowerSupplyOption(model);
            var devices = GetDevices("ET200_ISP").ToList();

            // Articles of all ET200_ISP devices are pooled before filtering for power supplies.
            var articles = devices.SelectMany(device => ServiceWrapper.LocalSolutionGraph.GetArticles(device));

            var mlfbs = ServiceWrapper.FilterPowerSupply(articles).Select(p => p.Mlfb);
            // Both conditions must hold for the option to show; the values are still passed on
            // when it stays hidden.
            option.Visible = mlfbs.Any() && devices.Any();

            SetAvailableValuesAndSelectValue(option, mlfbs);
        }

        private void SetAvailableValuesForEt200IspTerminalModuleOption(IGraph model)
        {
            var option = StructureHelper.GetEt200IspTerminalModuleOption(model);
            var devices = GetDevices("ET200_ISP");

            // The fixed choices do not depend on which devices exist; only visibility follows
            // device presence.
            var availableValues = new List<string>
            {
                Constants.Import.AccessoryPage.Et200IspTerminalModuleOption.ScrewContact,
                Constants.Import.AccessoryPage.Et200IspTerminalModuleOption.SpringContact
            };

            option.Visible = devices.Any();

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        private void SetAvailableValuesForEt200MFrontPlugOption(IGraph model)
        {
            var option = StructureHelper.GetEt200MFrontPlugOption(model);
            var devices = GetDevices("ET200_M");

            var availableValues = new List<string>
            {
                Constants.Import.AccessoryPage.Et200MFrontPlugOption.ScrewContact,
                Constants.Import.AccessoryPage.Et200MFrontPlugOption.SpringContact
            };

            option.Visible = devices.Any();

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        private void SetAvailableValuesForEt200MpFrontPlugOption(IGraph model)
        {
            var option = StructureHelper.GetEt200MpFrontPlugOption(model);
            var devices = GetDevices("ET200_MP");

            var availableValues = new List<string>
            {
                Constants.Import.AccessoryPage.Et200MpFrontPlugOption.ScrewContact,
                Constants.Import.AccessoryPage.Et200MpFrontPlugOption.PushIn
            };

            option.Visible = devices.Any();

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        /// <summary>
        /// Compares DeviceTypeId as an exact string. The query is deferred, so it runs again each
        /// time it is enumerated.
        /// </summary>
        private IEnumerable<Device> GetDevices(string deviceTypeId)
        {
            return ServiceWrapper.LocalSolutionGraph.GetIdentifiables<Device>().Where(p => p.DeviceTypeId == deviceTypeId);
        }

        private void SetAvailableValuesForEt200SpBusAdapterOption(IGraph model)
        {
            var option = StructureHelper.GetEt200SpBusAdapterOption(model);
            var devices = GetDevices("ET200_SP").ToList();

            // Articles of all ET200_SP devices are pooled, and only those FilterIms keeps feed the
            // bus adapter intersection.
            var articles = devices.SelectMany(device => ServiceWrapper.LocalSolutionGraph.GetArticles(device));

            var mlfbs = ServiceWrapper.FilterIms(articles).Select(p => p.Mlfb);

            var availableValues = GetBusAdapterArticles(mlfbs);

            // With no devices the article list is empty and so are the values, so the option stays
            // hidden either way.
            var isVisible = availableValues.Any() && devices.Any();
            option.Visible = isVisible;

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        private void SetAvailableValuesForEt200SpMemoryCardOption(IGraph model)
        {
            var option = StructureHelper.GetEt200SpMemoryCardOption(model);
            // The CPU is searched among articles of ET200_SP devices only.
            var articles = ServiceWrapper.GetAllArticlesExistingInDevices(ServiceWrapper.LocalSolutionGraph, "ET200_SP").ToList();
            var cpuMlfb = GetCpuMlfb(articles);
            var memoryCardArticles = GetMemoryCardArticles(cpuMlfb);
            // No separate device check is needed here: with no device there is no CPU, GetArticles
            // returns empty, and the option hides.
            option.Visible = memoryCardArticles.Any();

            SetAvailableValuesAndSelectValue(option, memoryCardArticles);
        }

        private void SetAvailableValuesForEt200STerminalModuleOption(IGraph model)
        {
            var option = StructureHelper.GetEt200STerminalModuleOption(model);
            var devices = GetDevices("ET200_S");

            var availableValues = new List<string>
            {
                Constants.Import.AccessoryPage.Et200STerminalModuleOption.ScrewContact,
                Constants.Import.AccessoryPage.Et200STerminalModuleOption.SpringContact,
                Constants.Import.AccessoryPage.Et200STerminalModuleOption.FastConnect
            };

            option.Visible = devices.Any();

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        private void SetAvailableValuesForS71500FrontPlugOption(IGraph model)
        {
            var option = StructureHelper.GetS71500FrontPlugOption(model);
            var devices = GetDevices("S7_1500");

            var availableValues = new List<string>
            {
                Constants.Import.AccessoryPage.S71500FrontPlugOption.ScrewContact,
                Constants.Import.AccessoryPage.S71500FrontPlugOption.PushIn
            };

            option.Visible = devices.Any();

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        private void SetAvailableValuesForS71500MemoryCardOption(IGraph model)
        {
            var option = StructureHelper.GetS71500MemoryCardOption(model);
            // Same path as the ET200SP memory card, restricted to S7_1500 devices.
            var articles = ServiceWrapper.GetAllArticlesExistingInDevices(ServiceWrapper.LocalSolutionGraph, "S7_1500").ToList();
            var cpuMlfb = GetCpuMlfb(articles);
            var memoryCardArticles = GetMemoryCardArticles(cpuMlfb);
            option.Visible = memoryCardArticles.Any();

            SetAvailableValuesAndSelectValue(option, memoryCardArticles);
        }

        private void SetAvailableValuesForS7300FrontPlugOption(IGraph model)
        {
            var option = StructureHelper.GetS7300FrontPlugOption(model);
            var devices = GetDevices("S7_300");

            var availableValues = new List<string>
            {
                Constants.Import.AccessoryPage.S7300FrontPlugOption.ScrewContact,
                Constants.Import.AccessoryPage.S7300FrontPlugOption.SpringContact
            };

            option.Visible = devices.Any();

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        private void SetAvailableValuesForS7300MemoryCardOption(IGraph model)
        {
            var option = StructureHelper.GetS7300MemoryCardOption(model);
            // Same path as the ET200SP memory card, restricted to S7_300 devices.
            var articles = ServiceWrapper.GetAllArticlesExistingInDevices(ServiceWrapper.LocalSolutionGraph, "S7_300").ToList();
            var cpuMlfb = GetCpuMlfb(articles);
            var memoryCardArticles = GetMemoryCardArticles(cpuMlfb);
            option.Visible = memoryCardArticles.Any();

            SetAvailableValuesAndSelectValue(option, memoryCardArticles);
        }

        private void SetAvailableValuesForS7400FrontPlugOption(IGraph model)
        {
            var option = StructureHelper.GetS7400FrontPlugOption(model);
            var devices = GetDevices("S7_400");

            // S7_400 is the only front plug option offered three contact types, including crimp.
            var availableValues = new List<string>
            {
                Constants.Import.AccessoryPage.S7400FrontPlugOption.SpringContact,
                Constants.Import.AccessoryPage.S7400FrontPlugOption.CrimpContact,
                Constants.Import.AccessoryPage.S7400FrontPlugOption.ScrewContact
            };

            option.Visible = devices.Any();

            SetAvailableValuesAndSelectValue(option, availableValues);
        }

        private void SetAvailableValuesForS7400MemoryCardOption(IGraph model)
        {
            var option = StructureHelper.GetS7400MemoryCardOption(model);
            // Same path as the ET200SP memory card, restricted to S7_400 devices.
            var articles = ServiceWrapper.GetAllArticlesExistingInDevices(ServiceWrapper.LocalSolutionGraph, "S7_400").ToList();
            var cpuMlfb = GetCpuMlfb(articles);
            var memoryCardArticles = GetMemoryCardArticles(cpuMlfb);
            option.Visible = memoryCardArticles.Any();

            SetAvailableValuesAndSelectValue(option, memoryCardArticles);
        }

        /// <summary>
        /// Set value of topic visibility inspector (=BoolOption), if at least one of the connected accessory options is visible.
        /// </summary>
        private void SetTopicVisibilities(IGraph model, IEnumerable<AccessoryPageConnection> accessoryPageConnections)
        {
            foreach (var connection in accessoryPageConnections)
            {
                // A section with no accessories gets false, because Any over an empty list is
                // false.
                var isTopicVisible = connection.Accessories.Any(p => p.Inspector.GetOption(model, p.AccessoryOptionName).Visible);
                // The section name of the connection locates the boolean option that controls the
                // whole section.
                var boolOption = StructureHelper.GetOptionalBool(model, connection.SectionName);
                boolOption.Value = isTopicVisible;
            }
        }
    }
}
