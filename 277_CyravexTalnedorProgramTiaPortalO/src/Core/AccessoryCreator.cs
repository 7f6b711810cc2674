/*
 * Adds accessories to the devices of the service wrapper's local solution graph from
 * per-device-type option dictionaries. For each device type the matching devices are found, then
 * each option either triggers base unit optimization or is turned into an order number and article
 * group that pick an accessory for every suitable module, with power supplies added as modules on
 * the device. A second pass gives each module of ET200_PRO devices that still has no accessory one
 * connection module or plug set. All changes are written into the graph passed down, which is the
 * wrapper's local graph.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core
{
    public class AccessoryCreator
    {
        #region Fields

        private readonly ServiceWrapper _serviceWrapper;

        #endregion

        #region Constructors

        public AccessoryCreator(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }
        #endregion

        #region Methods

        public void AddAccessoriesToLocalSolutionGraph()
        {
            var deviceOptions = _serviceWrapper.SelectedDeviceTypeAccessories;
            var solutionGraph = _serviceWrapper.LocalSolutionGraph;

            // Options run first so that the ET200_PRO pass, which skips any module already holding
            // an accessory, does not add a connection module next to one chosen from the options.
            ProcessAccessories(deviceOptions, solutionGraph);
            AddEt200ProConnectionModules(solutionGraph);
        }

        private void AddEt200ProConnectionModules(ISolutionGraph solutionGraph)
        {
            var devices = solutionGraph.GetIdentifiables<Device>().Where(p => p.DeviceTypeId == "ET200_PRO").ToList();

            foreach (var device in devices)
            {
                var modules = device.GetArticlesAllWithOrderOnly<Business.SelectionTool.Model.Module>(solutionGraph);
                AddConnectionModules(solutionGraph, modules);
            }
        }

        /// <summary>
        /// For each Module among the articles, adds at most one accessory: non-Module articles are
        /// skipped, and so are modules that already own an accessory in the article group named by
        /// type, which keeps repeated runs from adding duplicates.
        /// </summary>
        private void AddAccessoryToDevice(ISolutionGraph solutionGraph, string type, string optionValue, IEnumerable<Article> modules, string accessoryMlfb)
        {
         
            foreach (var article in modules)
            {
                var module = article as Business.SelectionTool.Model.Module;

                if (module == null)
                {
                    continue;
                }

                if (module.GetAccessories(solutionGraph).Any(p => _serviceWrapper.ProductService.IsMemberOfArticleGroup(p.Mlfb, type)))
                {
                    continue;
                }
                
                var accessory = GetAccessory(accessoryMlfb, optionValue, module);

                if (accessory == null)
                {
                    continue;
                }

                article.Add(accessory, solutionGraph);

                // Only bus adapters also get network interfaces and ports set on the new
                // accessory.
                if (type == "BusAdapter")
                {
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, solutionGraph, _serviceWrapper.ProductService);
                }
            }
        }

        /// <summary>
        /// A power supply is added as a module on the device when none of its modules is a power
        /// supply; every other type attaches an accessory to each module the filter for that type
        /// returns.
        /// </summary>
        private void AddAccessoryToDevices(ISolutionGraph solutionGraph, IEnumerable<Device> devices, Key type, string accessoryMlfb, string optionValue)
        {
            foreach (var device in devices)
            {
                var modules = AccessoryCreationHelper.GetCorrectModules(type.Name, device, solutionGraph, GetFilter(type.Name));

                if (type.Name == "PowerSupply")
                {
                    AddPowerSupply(solutionGraph, modules, accessoryMlfb, device);
                    continue;
                }

                AddAccessoryToDevice(solutionGraph, type.Name, optionValue, modules, accessoryMlfb);
            }
        }

        /// <summary>
        /// Each module without any accessory gets one candidate from its accessory type reader,
        /// preferring the first that passes the connection module filter and falling back to the
        /// first plug set; a module with no candidate of either kind is left alone.
        /// </summary>
        private void AddConnectionModules(ISolutionGraph solutionGraph, IEnumerable<Article> modules)
        {
            foreach (var article in modules)
            {
                if (article.GetAccessories(solutionGraph).Any())
                {
                    continue;
                }
                
                var getAccessories = _serviceWrapper.AccessoryTypeService.GetAccessoryTypeReader(article.Mlfb).GetArticles().Select(p => new Accessory(p.Mlfb));
                // The Select result is not an array, so this materializes the candidates once and
                // both filters work on the same Accessory objects.
                var accessoryArray = getAccessories as Accessory[] ?? getAccessories.ToArray();
                var filteredAccessories = _serviceWrapper.FilterConnectionModules(accessoryArray);
                var accessories = filteredAccessories.OfType<Accessory>().ToList();

                var filteredPlugSets = _serviceWrapper.FilterPlugSet(accessoryArray);
                var accessories2 = filteredPlugSets.OfType<Accessory>().ToList();

                if (accessories.Any() || accessories2.Any())
                {
                    // First cannot meet an empty list here: when accessories is empty, the
                    // condition means accessories2 has at least one item.
                    article.Add(accessories.FirstOrDefault() ?? accessories2.First(), solutionGraph);
                }
            }
        }

        private void AddPowerSupply(ISolutionGraph solutionGraph, IEnumerable<Article> modules, string accessoryMlfb, Device device)
        {
            var powerSupplies = _serviceWrapper.FilterPowerSupply(modules);

            if (powerSupplies.Any())
            {
                return;
            }
            device.Add(new Business.SelectionTool.Model.Module(accessoryMlfb), solutionGraph);
        }

        /// <summary>
        /// A non-empty mlfb must match a candidate exactly, else null is returned and the module is
        /// skipped; an empty one, as GetMlfb gives for front connectors and terminal modules, takes
        /// the first candidate in the article group named by optionValue.
        /// </summary>
        private Accessory GetAccessory(string mlfb, string optionValue, Business.SelectionTool.Model.Module module)
        {
            var accessories = _serviceWrapper.AccessoryTypeService.GetAccessoryTypeReader(module.Mlfb).GetArticles().Select(p => new Accessory(p.Mlfb))
                                             .ToList();

            if (!string.IsNullOrEmpty(mlfb))
            {
                return accessories.FirstOrDefault(p => p.Mlfb == mlfb);
            }

            return SolutionProductHelper.GetArticlesByArticleGroup(_serviceWrapper.ProductService, accessories, optionValue).OfType<Accessory>().FirstOrDefault();
        }

        /// <summary>
        /// Memory cards go only on modules FilterCpus keeps and bus adapters only on those
        /// FilterIms keeps; every other type uses all ordered modules.
        /// </summary>
        private Func<IEnumerable<Business.SelectionTool.Model.Module>, IEnumerable<Article>> GetFilter(string optionType)
        {
            switch (optionType)
            {
                case "MemoryCard":
                    return modules => _serviceWrapper.FilterCpus(modules);
                case "BusAdapter":
                    return modules => _serviceWrapper.FilterIms(modules);
                default:
                    return modules => modules;
            }
        }

        private int GetLoadGroupCount(IDictionary<Key, string> dictionary, string name)
        {
            return TranslationHelper.TranslateLoadGroupCount(GetValue(dictionary, name));
        }

        private PlugType GetPlugType(IDictionary<Key, string> dictionary, string name)
        {
            return TranslationHelper.TranslatePlugType(GetValue(dictionary, name));
        }

        /// <summary>
        /// Convert.ToBoolean accepts only "True" or "False" ignoring case, so a missing option,
        /// which GetValue turns into an empty string, throws FormatException.
        /// </summary>
        private bool GetTemperatureCompensation(IDictionary<Key, string> dictionary, string name)
        {
            var value = GetValue(dictionary, name);
            return TranslateBoolString(value);
        }

        /// <summary>
        /// The four plug types and the temperature flag come from fixed option names, read from the
        /// same dictionary that holds the device type's other options.
        /// </summary>
        private BaseUnitSelection GetUserSelection(IDictionary<Key, string> dictionary)
        {
            var userSelection = new BaseUnitSelection
                                {
                                    AiPlugType = GetPlugType(dictionary, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_AIConnectionOption"),
                                    AqPlugType = GetPlugType(dictionary, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_AQConnectionOption"),
                                    DiPlugType = GetPlugType(dictionary, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DIConnectionOption"),
                                    DqPlugType = GetPlugType(dictionary, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DQConnectionOption"),
                                    TemperatureCompensation = GetTemperatureCompensation(dictionary, "AccessoryPage_ET200SPAccessory_BaseUnitsOption_TemperatureCompensation")
                                };

            return userSelection;
        }

        /// <summary>
        /// Keys are matched by Name alone; a missing name gives an empty string, and two keys with
        /// the same Name make SingleOrDefault throw.
        /// </summary>
        private string GetValue(IDictionary<Key, string> dictionary, string optionName)
        {
            var setting = dictionary.Keys.SingleOrDefault(p => p.Name == optionName);

            if (setting == null)
            {
                return string.Empty;
            }

            if (dictionary.TryGetValue(setting, out var result))
            {
                return result;
            }

            return string.Empty;
        }

        private void OptimizeBaseUnitsForDeviceByUserSelection(IDictionary<Key, string> dictionary, IEnumerable<Device> devices, ISolutionGraph solutionGraph)
        {
            var userSelection = GetUserSelection(dictionary);

            foreach (var device in devices)
            {
                // The null-conditional calls mean nothing is added when the wrapper or its
                // optimization service is missing.
                _serviceWrapper?.BaseUnitOptimizationService?.AddBaseUnitBySelectionStructure(userSelection, device, solutionGraph);
            }
        }

        private void ProcessAccessories(IDictionary<string, Dictionary<Key, string>> deviceOptions, ISolutionGraph solutionGraph)
        {
            foreach (var deviceOption in deviceOptions)
            {
                var devices = AccessoryCreationHelper.GetLocalDevices(deviceOption, solutionGraph);
                ProcessAccessoriesForDeviceType(solutionGraph, deviceOption, devices);
            }
        }

        private void ProcessAccessoriesForDeviceType(ISolutionGraph solutionGraph, KeyValuePair<string, Dictionary<Key, string>> deviceOption, ICollection<Device> devices)
        {
            // The first key with the base unit prefix runs the optimization once for all devices
            // of this type, reading every base unit setting from the whole dictionary rather than
            // from that pair.
            var hasOptimized = false;

            foreach (var pair in deviceOption.Value)
            {
                var key = pair.Key;

                if (key.Prefix == "AccessoryPage_ET200SPAccessory_BaseUnitsOption" && hasOptimized == false)
                {
                    OptimizeBaseUnitsForDeviceByUserSelection(deviceOption.Value, devices, solutionGraph);
                    hasOptimized = true;
                    
                    continue;
                }
                
                // The option value serves twice: as a fixed order number unless GetMlfb blanks it,
                // and as the article group name GetAccessory falls back to.
                var accessoryMlfb = AccessoryCreationHelper.GetMlfb(pair.Value, key.Name, solutionGraph);
                AddAccessoryToDevices(solutionGraph, devices, key, accessoryMlfb, pair.Value);
            }
        }

        private bool TranslateBoolString(string value)
        {
            return Convert.ToBoolean(value);
        }

        #endregion
    }
}
