/*
 * Filters IWLAN configurator choices: the accessory catalog tree shown for a device, and the lists
 * of access point and antenna order numbers by country, radio licence, connection type, mounting
 * and placement. FilterAccessories is the main path for accessories. It finds the device's
 * SCALANCE W article in the solution graph and derives its product line. It then chains the
 * small-parts, plug, CLP, cable, TAP104, power supply and SFP filters in a fixed order, each
 * feeding the next. The public string filters are independent and take all article data through
 * IProductService.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections.Generic;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Helper
{
    public static class IwlanFilterHelper
    {
        /// <summary>
        /// Used as a substring match: any group name containing this text counts as a radio licence
        /// group of an access point.
        /// </summary>
        private const string IwlanGroup = "IWlanGroup";

        /// <summary>
        /// Substring matched against antenna group names to find the antenna's licence group.
        /// </summary>
        private const string IwlanAntennaGroup = "IWlanAntennaGroup";

        private const string SmallPartsAccessoryCatalogName = "SmallParts";

        private const string PlugAccessoryCatalogName = "Plug";

        private const string IndustrialEthernetCableFolderName = "IndustrialEthernetCable";

        private const string DigitalInputOutputCableFolderName = "DigitalInputOutputCable";

        private const string PowerConnectingCableFolderName = "PowerConnectingCable";

        private const string SiplusFolderName = "SIPLUS";



        /// <summary>
        /// Returns a lazily filtered sequence, except that FilterPowerSupplies and FilterSfp change
        /// the children of each top-level item as soon as they are called. Both article group and
        /// property lookups run again each time the result is enumerated.
        /// </summary>
        public static IEnumerable<ICatalogItem> FilterAccessories(IEnumerable<ICatalogItem> items, Device device, ISolutionGraph graph, IProductService productService)
        {
            // Null when no article of the device belongs to a SCALANCE W group. The product line
            // then stays empty, so the small-parts filter allows no mounting set.
            var scalanceWArticle = GetScalanceWArticle(device, graph, productService);
            var deviceMlfb = "";
            var productLine = scalanceWArticle != null ? GetDeviceProductLine(scalanceWArticle.Mlfb, productService) : string.Empty;

            var filteredItems = FilterSmallParts(items, productLine, productService);
            filteredItems = FilterPlugs(filteredItems, productLine, productService);
            // The first three filters run even for W786 devices, which return early below.
            filteredItems = FilterClpModules(filteredItems, productService, scalanceWArticle);

            var scalanceGroups = scalanceWArticle != null? productService.GetArticleGroupNames(scalanceWArticle.Mlfb).ToList():[];

            // W786 devices skip the cable, TAP104, power supply and SFP filters, so those folders
            // stay visible.
            if (scalanceWArticle != null && scalanceGroups.Contains("SCALANCE_W786RJ45_W786SFP"))
            {
                return filteredItems;
            }

            // W1788 keeps only the industrial Ethernet cable folder, WXM766 keeps all three cable
            // folders, and every other SCALANCE W loses all of them. Without an article no cable
            // folder is removed here.
            if (scalanceWArticle != null)
            {
                deviceMlfb = scalanceWArticle.Mlfb;

                if (scalanceGroups.Contains("SCALANCE_W1788"))
                {
                    filteredItems = RemovePowerAndIoCableFolders(filteredItems);
                }
                else if (!scalanceGroups.Contains("SCALANCE_WXM766"))
                {   
                    filteredItems = RemoveAllCableFolders(filteredItems);
                }
            }

            // deviceMlfb is still empty when no SCALANCE W article was found, so FilterTap104 then
            // drops the accessories folder.
            filteredItems = FilterTap104(filteredItems, productService, deviceMlfb);
            filteredItems = FilterPowerSupplies(filteredItems);
            filteredItems = FilterSfp(filteredItems);
            return filteredItems;
        }

        
        /// <summary>
        /// Takes the first article of the device, in graph order, whose article groups overlap the
        /// SCALANCE W group list. Each article costs one group lookup until a match is found.
        /// </summary>
        private static Article GetScalanceWArticle(Device device, ISolutionGraph graph, IProductService productService)
        {
            var scalanceArticleGroups = GetScalanceWArticleGroups();
            var articles = graph.GetArticles(device);
            var scalanceWArticle = articles
                .FirstOrDefault(a =>
                {
                    var articleGroups = productService.GetArticleGroupNames(a.Mlfb);
                    return scalanceArticleGroups.Any(ag => articleGroups.Contains(ag));
                });

            return scalanceWArticle;
        }

        /// <summary>
        /// Group names that mark an article as a SCALANCE W device for the accessory filters.
        /// </summary>
        private static string[]GetScalanceWArticleGroups()
        {
            return
            [
                "SCALANCE_W720",
                "SCALANCE_W730",
                "SCALANCE_W740",
                "SCALANCE_W760",
                "SCALANCE_W770",
                "SCALANCE_W780",
                "SCALANCE_W1740",
                "SCALANCE_W1788",
                "SCALANCE_WXM763",
                "SCALANCE_WXM766"
            ];
        }

        /// <summary>
        /// Remove all power supply folders
        /// </summary>
        private static IEnumerable<ICatalogItem> FilterPowerSupplies(IEnumerable<ICatalogItem> items)
        {
            // Enumerating items here runs every filter chained before it. The matching children
            // are passed to Remove on the live child collection, so this changes the catalog items
            // themselves and not only the result.
            foreach (var catalogItem in items)
            {
                var children = catalogItem.Item.Children;
                var powerSuppliesFolder = children.Where(child => child.Item.Id == "PowerSupplies");

                children.Remove(powerSuppliesFolder);
            }

            // Also drops power supply folders that appear at the top level of the sequence.
            return items.Where(ci => ci.Item.Id != "PowerSupplies");
        }

        /// <summary>
        /// Remove all SFP folders
        /// </summary>
        private static IEnumerable<ICatalogItem> FilterSfp(IEnumerable<ICatalogItem> items)
        {
            // Same pattern as FilterPowerSupplies: the matching children are passed to Remove on
            // each item's child collection before the top-level filter.
            foreach (var catalogItem in items)
            {
                var children = catalogItem.Item.Children;
                var sfpFolder = children.Where(child => child.Item.Id == "MediaModulesSfp");

                children.Remove(sfpFolder);
            }

            return items.Where(ci => ci.Item.Id != "MediaModulesSfp");
        }

        private static IEnumerable<ICatalogItem> FilterTap104(IEnumerable<ICatalogItem> items, IProductService productService, string deviceMlfb)
        {
            // With no device number there is no speed to check, so the accessories folder is
            // removed.
            if (string.IsNullOrEmpty(deviceMlfb))
            {
                return items.Where(x => x.Id != "Accessories_Folder");
            }

            // Only whether either transmission rate property has any value matters, not what it
            // is. A device with a 100 Mbit or a 1000 Mbit rate keeps the folder.
            var deviceSpeed100Exist = productService.GetArticlePropertyValues(deviceMlfb,
                        "TransmissionRate100Mbit").Any();
            var deviceSpeed1000Exist = productService.GetArticlePropertyValues(deviceMlfb,
                    "TransmissionRate1000Mbit").Any();

            if (deviceSpeed100Exist || deviceSpeed1000Exist)
            {
                return items;
            }

            return items.Where(x => x.Id != "Accessories_Folder");
        }

        /// <summary>
        /// Handles possible null value which is returned when no scalance is choosen.
        /// If no scalance was chosen then it filters any item that is a CLP.
        /// If a scalance was choosen and this can use CLPs as accessories then the given items will be returned as given.
        /// </summary>
        private static IEnumerable<ICatalogItem> FilterClpModules(IEnumerable<ICatalogItem> catalogItems, IProductService productService, Article scalanceWArticle)
        {
            if (scalanceWArticle == null)
            {
                // Folders always pass. Only articles are tested against the CLP group.
                return catalogItems.Where(x => x.IsFolder || !productService.IsMemberOfArticleGroup(x.Mlfb, "CLP"));
            }

            // A device in the ClpAsAccessory group receives the sequence unchanged.
            if (productService.IsMemberOfArticleGroup(scalanceWArticle.Mlfb, "ClpAsAccessory")) {
                return catalogItems;
            }

            return catalogItems.Where(x => x.IsFolder || !productService.IsMemberOfArticleGroup(x.Mlfb, "CLP"));
        }

        private static IEnumerable<ICatalogItem> FilterSmallParts(IEnumerable<ICatalogItem> items, string productLine, IProductService productService)
        {
            // Items that are not mounting sets always pass. A mounting set passes only if the
            // product line lists it, so an empty or unknown product line removes every mounting
            // set.
            var filteredItems = items.Where(i => ShouldIncludeMontageSet(productLine, i.Id));

            // The first item's parent decides for the whole sequence, so the items are treated as
            // siblings of one folder. For WAM760 or WUM760 under SmallParts, only items whose id
            // has the SCALANCE_WXM766 group remain.
            if ((productLine == "WAM760" || productLine == "WUM760") && IsSmallPartsParentFolder(filteredItems.FirstOrDefault()))
            {
                return filteredItems.Where(i => productService.GetArticleGroupNames(i.Id).Contains("SCALANCE_WXM766"));
            }

            return filteredItems;
        }

        private static IEnumerable<ICatalogItem> FilterPlugs(IEnumerable<ICatalogItem> items, string productLine, IProductService productService)
        {
            // WAM760 and WUM760 under the Plug folder lose the SIPLUS folder and any item in the
            // CPlug or KPlug groups.
            if ((productLine == "WAM760" || productLine == "WUM760") && IsPlugParentFolder(items.FirstOrDefault()))
            {
                items = items
                      .Where(ci => ci.Item.Id != SiplusFolderName)
                      .Where(i => !productService.IsMemberOfArticleGroup(i.Id, "CPlug") && !productService.IsMemberOfArticleGroup(i.Id, "KPlug"));
            }

            // Under the industrial Ethernet cable folder, plug articles are removed for every
            // product line except WAM760 and W1780_Indoor. Folders and non-plug articles are kept.
            if (IsEthernetCablesParentFolder(items.FirstOrDefault()) && productLine != "WAM760" && productLine != "W1780_Indoor")
            {
                var plugs = items
                    .Where(i => i.IsArticle)
                    .Where(a => productService.IsMemberOfArticleGroup(a.Mlfb, PlugAccessoryCatalogName));
                // Except also removes duplicates, so an item that appears twice in the sequence is
                // returned once.
                items = items.Except(plugs);
            }

            return items;
        }

        private static IEnumerable<ICatalogItem> RemoveAllCableFolders(IEnumerable<ICatalogItem> filteredItems)
        {
            return filteredItems.Where(ci => ci.Item.Id != IndustrialEthernetCableFolderName
                   && ci.Item.Id != DigitalInputOutputCableFolderName
                   && ci.Item.Id != PowerConnectingCableFolderName);
        }

        private static IEnumerable<ICatalogItem> RemovePowerAndIoCableFolders(IEnumerable<ICatalogItem> filteredItems)
        {
            return filteredItems.Where(ci => ci.Item.Id != DigitalInputOutputCableFolderName
                   && ci.Item.Id != PowerConnectingCableFolderName);
        }

        #region private methods

        /// <summary>
        /// Null, meaning an empty sequence, yields false, and the caller then leaves the items as
        /// they are.
        /// </summary>
        private static bool IsSmallPartsParentFolder(ICatalogItem childItem)
        {
            if (childItem == null)
            {
                return false;
            }

            return childItem.ParentCatalogItem.Id == SmallPartsAccessoryCatalogName;
        }

        private static bool IsPlugParentFolder(ICatalogItem childItem)
        {
            if (childItem == null)
            {
                return false;
            }

            return childItem.ParentCatalogItem.Id == PlugAccessoryCatalogName;
        }

        private static bool IsEthernetCablesParentFolder(ICatalogItem childItem)
        {
            if (childItem == null)
            {
                return false;
            }

            return childItem.ParentCatalogItem.Id == IndustrialEthernetCableFolderName;
        }

        /// <summary>
        /// For example, "6GK5798-8MF00-0AA1" with product line "WAM760" passes because that line
        /// lists it, but with "W780_Outdoor" it is dropped if the set is one of the known mounting
        /// sets.
        /// </summary>
        private static bool ShouldIncludeMontageSet(string productLine, string id)
        {
            var isMontageSetId = IwlanConstants.MontageSets.GetMontageSets().Contains(id);
            var isMontageSetAllowed = GetMontageSetByProductLine(productLine).Any(mt => id == mt);
            return !isMontageSetId || isMontageSetAllowed;
        }

        /// <summary>
        /// Iterator: unknown, empty or null product lines yield nothing. W1780_Indoor is the only
        /// line with two mounting sets.
        /// </summary>
        public static IEnumerable<string> GetMontageSetByProductLine(string productLine)
        {
            switch (productLine)
            {
                case "W730_Cabinet":
                case "W770_Cabinet":
                case "WAM760":
                case "WUM760":
                    yield return "6GK5798-8MF00-0AA1";
                    break;
                case "W780_Outdoor":
                    yield return "6GK5798-8MG00-0AA0";
                    break;
                case "W780_Cabinet":
                case "W740_Cabinet":
                case "W780_Indoor":
                case "W740_Indoor":
                    yield return "6GK5798-8ML00-0AB3";
                    break;
                case "W1780_Indoor":
                    yield return "6GK5798-8MS00-0AA0";
                    yield return "6GK5798-8MW00-0AA0";
                    break;
            }
        }

        #endregion private methods

        #region scalance

        /// <summary>
        /// The region selection is the second-to-last character of the order number. For
        /// "6GK5798-8MF00-0AA1" that is "A", so it falls under the rest of the world. An order
        /// number shorter than two characters makes Substring throw while the result is enumerated.
        /// </summary>
        public static IEnumerable<string> FilterArticlesByIsrael(IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => mlfb.Substring(mlfb.Length - 2, 1) == "C");
        }

        public static IEnumerable<string> FilterArticlesByRow(IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => mlfb.Substring(mlfb.Length - 2, 1) == "A");
        }

        public static IEnumerable<string> FilterArticlesByUsa(IEnumerable<string> mlfbs)
        {
            return mlfbs.Where(mlfb => mlfb.Substring(mlfb.Length - 2, 1) == "B");
        }

        public static IEnumerable<string> FilterByAntennaConnectionType(IProductService productService, string deviceMlfb, IEnumerable<string> filteredAntennas)
        {
            // The device's connection type is read once. Each antenna is then compared with it.
            var deviceAntennaConnectionType = productService.GetArticlePropertyValue(deviceMlfb, "AntennaConnectionType").AsString();

            return filteredAntennas.Where(antennaMlfb => IsConnectionTypeEqualOrNone(productService, antennaMlfb, deviceAntennaConnectionType));
        }

        private static bool IsConnectionTypeEqualOrNone(IProductService productService, string antennaMlfb, string deviceAntennaConnectionType)
        {
            var antennaConnectionType = productService.GetArticlePropertyValue(antennaMlfb, "AntennaConnectionType").AsString();
            // Antennas marked "None" match any device.
            return antennaConnectionType == deviceAntennaConnectionType ||
                antennaConnectionType == "None";
        }

        public static IEnumerable<string> FilterByAntennaLicence(IProductService productService, string device, string countryIso, IEnumerable<string> antennas, Dictionary<string, List<RadioLicenceObject>> radioLicences)
        {
            // Iterator: all checks run on enumeration. An empty device, an unknown country or a
            // device without a matching licence group yields an empty sequence, not an error.
            if (string.IsNullOrEmpty(device))
            {
                yield break;
            }

            if (!radioLicences.ContainsKey(countryIso))
            {
                yield break;
            }

            var groups = productService.GetArticleGroupNames(device).Where(g => g.Contains(IwlanGroup));
            var actualRadioFilters = radioLicences[countryIso];
            // Takes the first licence entry of the country, in list order, whose group name is one
            // of the device's IWlanGroup groups. Its antenna group and filter ids then apply to
            // every antenna.
            var actualGroup = actualRadioFilters.FirstOrDefault(rl => groups.Any(group => rl.GroupName == group));

            if (actualGroup == null)
            {
                yield break;
            }

            foreach (var antenna in antennas)
            {
                var antennaGroups = productService.GetArticleGroupNames(antenna).Where(g => g.Contains(IwlanAntennaGroup));

                // An antenna must belong to the licence's antenna group and must not be restricted
                // by the licence's filter ids.
                if (!antennaGroups.Contains(actualGroup.AntennaGroupName) || RadioLicenceFilter.IsRestricted(antenna, actualGroup.FilterIds))
                {
                    continue;
                }

                yield return antenna;
            }
        }

        public static IEnumerable<string> FilterByAntennaMontageTypeIsOnlyDirect(IProductService productService, IEnumerable<string> filteredAntennas)
        {
            // Keeps only antennas that support direct mounting and neither wall nor roof mounting.
            return filteredAntennas.Where(mlfb =>
            {
                var isDirectMounting = productService.GetArticlePropertyValue(mlfb, "AntennaDirectMounting").AsBool();
                var isWallMounting = productService.GetArticlePropertyValue(mlfb, "AntennaWallMounting").AsBool();
                var isRoofMounting = productService.GetArticlePropertyValue(mlfb, "AntennaRoofMounting").AsBool();

                return isDirectMounting && !isWallMounting && !isRoofMounting;
            });
        }

        public static IEnumerable<string> FilterByApCountryGroup(IProductService productService, IEnumerable<string> accessPoints, string iso, Dictionary<string, List<RadioLicenceObject>> radioLicences)
        {
            // An ISO code without licence entries yields no access points at all.
            if (!radioLicences.ContainsKey(iso))
            {
                yield break;
            }

            var radioFilter = radioLicences[iso];

            // check if aps are valid for current license
            foreach (var apMlfb in accessPoints)
            {
                var groups = productService.GetArticleGroupNames(apMlfb).Where(g => g.Contains(IwlanGroup));
                // Each access point is matched separately, so access points from different IWLAN
                // groups can use different licence entries of the same country.
                var actualGroup = radioFilter.FirstOrDefault(rl => groups.Any(group => rl.GroupName == group));

                if (actualGroup == null || RadioLicenceFilter.IsRestricted(apMlfb, actualGroup.FilterIds))
                {
                    continue;
                }

                yield return apMlfb;
            }
        }

        public static IEnumerable<string> FilterByCountry(IEnumerable<string> mlfbs, string countryOptionValue)
        {
            // The rest of the world is checked first. IsRow is true for any value other than the
            // three named countries, including null and empty values.
            var isRow = IsRow(countryOptionValue);
            var isUsa = IsUsa(countryOptionValue);
            var isIsrael = IsIsrael(countryOptionValue);

            if (isRow)
            {
                return FilterArticlesByRow(mlfbs);
            }

            if (isUsa)
            {
                return FilterArticlesByUsa(mlfbs);
            }

            if (isIsrael)
            {
                return FilterArticlesByIsrael(mlfbs);
            }

            throw new IwlanConfiguratorException();
        }

        public static IEnumerable<string> FilterByPlacement(IProductService productService, IEnumerable<string> mlfbs, string placementOptionValue, bool needRealTime = true, bool rCoax = true, bool needEec = false)
        {
            var scalanceW1788Mlfbs = new List<string> { "6GK5766-1GE00-7TA0", "6GK5766-1GE00-3DA0" };
            // The input is materialized so the cabinet branch can subtract from the full list.
            var iniList = mlfbs.ToList();

            // filter Ip65 and above
            var ip65MlfbsAndHigher = iniList.Where(mlfb =>
            {
                // The protection class string is read as "IPxx", and characters 2 to 3 are parsed
                // as an integer. "IP65" gives 65, which passes; "IP30" gives 30, which fails. A
                // value shorter than four characters or not numeric there throws when the sequence
                // is enumerated.
                var protectionClassString = productService.GetArticlePropertyValue(mlfb, "ProtectionClass").AsString();
                var protectionClass = int.Parse(protectionClassString.Substring(2, 2));
                return protectionClass >= 60;
            });

            switch (placementOptionValue)
            {
                // Cabinet falls through to the exclusion logic below. Indoor and outdoor return
                // subsets of the IP60-and-higher articles at once.
                case "IwlanConfigurator.Placement.Cabinet":
                    break;

                case "IwlanConfigurator.Placement.Indoor":
                    return ip65MlfbsAndHigher.Where(mlfb => productService.GetArticlePropertyValue(mlfb, "IWlanProductLine").AsString() != "W780_Outdoor");

                case "IwlanConfigurator.Placement.Outdoor":
                    return ip65MlfbsAndHigher.Where(mlfb => productService.GetArticlePropertyValue(mlfb, "IWlanProductLine").AsString() == "W780_Outdoor");

                default:
                    throw new IwlanConfiguratorException("Placemnt type not found.");
            }

            // Exclusion list for the cabinet: IP60-and-higher articles except WAM760 and WUM760,
            // which stay usable in a cabinet.
            var forCabinetMlfbs = ip65MlfbsAndHigher.Where(mlfb => !IsUsableInCabinetDespiteIp65(productService, mlfb)).ToList();

            // Without real time or without RCoax, 6GK5763-1AL00-7DA0 is taken off the exclusion
            // list, so it is kept, and 6GK5766-1GE00-7DA0 is excluded. Unless EEC is needed, the
            // two W1788 numbers are passed to Add on the exclusion list as well.
            if (!needRealTime || !rCoax)
            {
                forCabinetMlfbs.Remove("6GK5763-1AL00-7DA0");
                forCabinetMlfbs.Add("6GK5766-1GE00-7DA0");

                if (!needEec)
                {
                    forCabinetMlfbs.Add(scalanceW1788Mlfbs);
                }
            }

            // get mlfbs that can not be used in cabinet
            var outOfCabinetMlfbs = iniList.Except(forCabinetMlfbs);

            return outOfCabinetMlfbs;
        }

        private static bool IsUsableInCabinetDespiteIp65(IProductService productService, string mlfb)
        {
            return productService.GetArticlePropertyValue(mlfb, "IWlanProductLine").AsString() == "WAM760" ||
                   productService.GetArticlePropertyValue(mlfb, "IWlanProductLine").AsString() == "WUM760";
        }

        /// <summary>
        /// The IWlanProductLine property takes precedence. The product line is derived from the
        /// order number only when that property is empty.
        /// </summary>
        public static string GetDeviceProductLine(string mlfb, IProductService productService)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return null;
            }

            var iWlanProductLine = productService.GetArticlePropertyValue(mlfb, "IWlanProductLine").AsString();

            if (!string.IsNullOrEmpty(iWlanProductLine))
            {
                return iWlanProductLine;
            }

            return GetProductLineFromMlfb(mlfb, productService);
        }

        /// <summary>
        /// The order number must have at least ten characters. Example "6GK5774-1FX00-0AA0":
        /// characters 4 to 5 are "77", and character 9 is "F". With a protection class other than
        /// IP65 or IP65/67 the result is "W770_Cabinet". A "G" gives Indoor, and anything else
        /// gives Outdoor.
        /// </summary>
        private static string GetProductLineFromMlfb(string mlfb, IProductService productService)
        {
            var indoor = mlfb.Substring(9, 1) == "G";
            var protectionClassName = productService.GetPropertyValueById(mlfb, "ProtectionClass").AsString();
            var cabinet = mlfb.Substring(9, 1) == "F" && (protectionClassName != "IP65" && protectionClassName != "IP65/67");
            var outdoor = !indoor && !cabinet;

            // Exactly one of the three flags is true. The null parts concatenate as empty strings,
            // leaving a single suffix.
            var concat = (indoor ? "Indoor" : null) + (cabinet ? "Cabinet" : null) + (outdoor ? "Outdoor" : null);

            return "W" + mlfb.Substring(4, 2) + "0_" + concat;
        }

        public static bool IsIsrael(string countryOptionValue)
        {
            return countryOptionValue == "Israel";
        }

        /// <summary>
        /// Null, empty and any unlisted country count as the rest of the world.
        /// </summary>
        public static bool IsRow(string countryOptionValue)
        {
            return countryOptionValue != "Bahamas, The" &&
                    countryOptionValue != "United States" &&
                    countryOptionValue != "Israel";
        }

        public static bool IsScalanceWDevice(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "ScalanceW");
        }

        public static bool IsUsa(string countryOptionValue)
        {
            return countryOptionValue == "Bahamas, The" ||
                    countryOptionValue == "United States";
        }

        /// <summary>
        /// An article without the CanMountAntennaDirectly property is treated as allowing direct
        /// mounting.
        /// </summary>
        public static bool IsDirectMountingEnabled(IProductService productService, string deviceMlfb)
        {
            var canMountAntennaDirectly = productService.GetArticlePropertyValue(deviceMlfb, "CanMountAntennaDirectly");
            return canMountAntennaDirectly.IsNull || canMountAntennaDirectly.AsBool();
        }

        #endregion scalance
    }
}
