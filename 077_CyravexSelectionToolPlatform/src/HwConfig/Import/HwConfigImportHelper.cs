/*
 * Static helpers that take hardware-configuration import devices and modules, each a bag of
 * string-keyed properties, and bring them into a solution graph. They resolve raw MLFB or GSD
 * identifiers into catalog articles and device types through the product service, and they wire
 * the Profinet and Profibus interfaces of a module to the networks in the graph. Per-device error
 * messages are gathered in Dictionary<Device, HashSet<string>> maps. These maps are filled by
 * AddErrorToDictionaryWithErrors and by rule verification, merged, and finally written to a log
 * and reported in a dialog. Resolution is layered: module MLFBs go through GetMlfbToRead, then
 * GetDeviceTypeForMlfb, then GetDeviceTypeForHwConfigImportDevice, and the resulting device types
 * feed GetImportPropertyData. The class holds no state of its own.
 */
using Cyravex.Business;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Rules;
using Cyravex.Base.Text;
using Cyravex.Business.Configuration;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Collections.Specialized;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Net;
using Cyravex.PropertyGrid;
using Cyravex.Rule;
using Cyravex.SelectionTool.Platform.Logging;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Cyravex.TstCloud.Business.Web.Models;
using Cyravex.Validation;
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Windows.Prism;
using Siemens.PriceApi.Client;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import
{
    /// <summary>
    /// Every member is static; the shared data is passed in by the caller, mainly the product
    /// service, the solution graph and the error dictionaries.
    /// </summary>
    public static class HwConfigImportHelper
    {
        #region Network

        /// <summary>
        /// Adds one message to the set for a device and creates the set on first use, so repeated
        /// identical messages for the same device collapse into one entry. General errors with an
        /// empty text become a generic device message. Module errors are prefixed, so "X" becomes
        /// "Problematic MLFB: X". Any other error type stores the value unchanged, even if it is
        /// null or empty.
        /// </summary>
        public static void AddErrorToDictionaryWithErrors(this Dictionary<Device, HashSet<string>> dictionaryWithErrors,
            Device key,
            string value,
            HwConfigImportErrorType errorType)
        {
            value = errorType switch
            {
                HwConfigImportErrorType.General => string.IsNullOrEmpty(value) ? "Device problem" : value,
                HwConfigImportErrorType.Module => string.IsNullOrEmpty(value) ? "Module problem" : "Problematic MLFB: " + value,
                _ => value,
            };
            if (dictionaryWithErrors.ContainsKey(key))
            {
                dictionaryWithErrors[key].Add(value);
            }
            else
            {
                dictionaryWithErrors[key] = new HashSet<string>() { value };
            }
        }

        /// <summary>
        /// Two independent passes over the same device. The Profinet pass runs first, then the
        /// Profibus pass, so a device that matches both gets both interfaces configured. Missing or
        /// empty addresses simply skip the connection and never raise an error.
        /// </summary>
        public static void ConnectNetwork(this HwConfigImportDevice device, Module currentModule, ISolutionGraph solutionGraph)
        {
            // The Profinet pass is entered when any property value mentions "IOSUBSYSTEM", or any
            // key of the device or of one of its master networks contains "IPADDRESS". The exact
            // "IPADDRESS" key is still needed further down.
            if (device.Properties.Values.Any(value => value != null && value.ToString().Contains("IOSUBSYSTEM")) ||
                device.Properties.Keys.Any(key => key != null && key.Contains("IPADDRESS")) ||
                device.MasterNetworks.Any(net => net.Properties.Keys.Any(key => key != null && key.Contains("IPADDRESS"))))
            {
                if (device.Properties.ContainsKey("IPADDRESS"))
                {
                    string deviceIpAdress = device.Properties["IPADDRESS"] as string;
                    // A missing "SUBNETMASK" key gives null, and the mask is then left unset.
                    string deviceSubnetMask = device.Properties.ContainsKey("SUBNETMASK") ? device.Properties["SUBNETMASK"] as string : null;
                    if (!string.IsNullOrEmpty(deviceIpAdress))
                    {
                        ConnectNetworkPortProfinet(device, currentModule, deviceIpAdress, deviceSubnetMask, solutionGraph);
                    }
                }
                else
                {
                    // With no device-level address, the first master network whose keys contain
                    // "IPADDRESS" supplies the address and the optional subnet mask instead.
                    var networkWithSpecialProperties = device.MasterNetworks.FirstOrDefault(net => net.Properties.Keys.Any(key => key != null && key.Contains("IPADDRESS")));
                    if (networkWithSpecialProperties != null && networkWithSpecialProperties.Properties.ContainsKey("IPADDRESS"))
                    {
                        string deviceIpAdress = networkWithSpecialProperties.Properties["IPADDRESS"];
                        string deviceSubnetMask = networkWithSpecialProperties.Properties.ContainsKey("SUBNETMASK") ? networkWithSpecialProperties.Properties["SUBNETMASK"] : null;
                        if (!string.IsNullOrEmpty(deviceIpAdress))
                        {
                            ConnectNetworkPortProfinet(device, currentModule, deviceIpAdress, deviceSubnetMask, solutionGraph);
                        }
                    }
                }
            }

            // Devices with neither a key containing "DPADDRESS" nor a value containing
            // "DPSUBSYSTEM" stop here, so Profibus configuration is only attempted for them.
            if (!device.Properties.Keys.Any(keys => keys != null && keys.Contains("DPADDRESS")) &&
                !device.Properties.Values.Any(value => value != null && value.ToString().Contains("DPSUBSYSTEM")))
            {
                return;
            }

            string dpAdressString;
            // A device with any key containing "MASTER" always gets DP address "2". Otherwise
            // "DPADDRESS" is read if present; when only a "DPSUBSYSTEM" value let the device past
            // the check above, the address is null and no Profibus port is configured.
            dpAdressString = device.Properties.Keys.Any(keys => keys != null && keys.Contains("MASTER")) ? "2" : device.Properties.ContainsKey("DPADDRESS") ? device.Properties["DPADDRESS"] as string : null;

            if (!string.IsNullOrEmpty(dpAdressString))
            {
                ConnectNetworkPortProfibus(device, currentModule, dpAdressString, solutionGraph);
            }
        }

        /// <summary>
        /// Uses the module's first Profibus interface and sets its address and its Master/Slave
        /// mode from the device. It then connects that interface to the first Profibus network in
        /// the graph. The address and mode are written before the network lookup, so the interface
        /// stays configured even when the graph has no Profibus network to connect to.
        /// </summary>
        public static void ConnectNetworkPortProfibus(HwConfigImportDevice device, Module currentModule, string dpAdressString,
            ISolutionGraph solutionGraph)
        {
            var networkPortControllerModule =
                currentModule.GetNetworkInterfaces(solutionGraph).FirstOrDefault(np => np.NetworkType == "Profibus");
            if (networkPortControllerModule == null)
            {
                return;
            }

            networkPortControllerModule.Address = dpAdressString;
            networkPortControllerModule.RunningMode = device.IsMaster ? "Master" : "Slave";

            var profibusNetwork = NetworkHelper.GetNetworks(solutionGraph, "Profibus").FirstOrDefault();
            if (profibusNetwork == null)
            {
                return;
            }

            NetworkHelper.Connect(solutionGraph, networkPortControllerModule, profibusNetwork);
        }

        /// <summary>
        /// The Profinet counterpart works the same way. The module's first "Profinet" interface
        /// gets the parsed address, an optional mask and the IoController/IoDevice mode, and it is
        /// connected to the first network of type "Ethernet", not "Profinet".
        /// </summary>
        public static void ConnectNetworkPortProfinet(HwConfigImportDevice device, Module currentModule, string ipAdressString,
            string subnetMaskString, ISolutionGraph solutionGraph)
        {
            var networkPortControllerModule =
                currentModule.GetNetworkInterfaces(solutionGraph).FirstOrDefault(np => np.NetworkType == "Profinet");
            if (networkPortControllerModule == null)
            {
                return;
            }
            // Address and mask strings are converted with ParseHex, and only the ToString of the
            // result is stored on the interface.
            var deviceIpAdress = ipAdressString.ParseHex();

            // An empty or null mask leaves the interface's existing subnet mask untouched.
            if (!string.IsNullOrEmpty(subnetMaskString))
            {
                var deviceSubnetMask = subnetMaskString.ParseHex();
                networkPortControllerModule.SubnetMask = deviceSubnetMask.ToString();
            }

            networkPortControllerModule.Address = deviceIpAdress.ToString();
            networkPortControllerModule.RunningMode = device.IsMaster ? "IoController" : "IoDevice";

            var profinetNetwork = NetworkHelper.GetNetworks(solutionGraph, "Ethernet").FirstOrDefault();
            if (profinetNetwork == null)
            {
                return;
            }

            NetworkHelper.Connect(solutionGraph, networkPortControllerModule, profinetNetwork);
        }

        #endregion

        /// <summary>
        /// Returns the text after the first colon when that text is a valid MLFB. For "abc:XYZ" the
        /// colon index is 3 and the length is 7, so the length is 7-3-1=3 and the substring
        /// starting at 4 is "XYZ". Without a colon, or when the tail fails the check, the method
        /// returns false and possibleMlfb is the empty string, or the rejected tail.
        /// </summary>
        public static bool ContainsMlfbWithColonBefore(string importMlfb, out string possibleMlfb)
        {
            possibleMlfb = string.Empty;
            if (importMlfb.Contains(":"))
            {
                var substringLength = importMlfb.Length - importMlfb.IndexOf(":", System.StringComparison.Ordinal) - 1;
                possibleMlfb = importMlfb.Substring(importMlfb.IndexOf(":", System.StringComparison.Ordinal) + 1, substringLength);
                if (Mlfbs.Check(possibleMlfb, true))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Materialises the product service's GSD file list for one device type, so callers get a
        /// snapshot rather than a lazy query.
        /// </summary>
        public static IEnumerable<string> CurrentGsdFilesForDeviceType(DeviceType deviceType, IProductService productService)
        {
            var gsdFileForDeviceType = productService.GetGsdFilesForImport(deviceType.Name);

            // Return Gsd as strings
            return gsdFileForDeviceType.ToList();
        }

        /// <summary>
        /// Strips every space, so "AB 12-3" becomes "AB12-3". This is the normalised form that
        /// GetMlfbToRead returns for catalog lookups. Null input throws instead of passing through.
        /// </summary>
        public static string FormatMlfbForTst(string mlfb)
        {
            if (mlfb is null)
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            return mlfb.Replace(" ", "");
        }

        /// <summary>
        /// Concatenates the GSD files of each device type listed in
        /// HwConfigConstants.DeviceTypesHaveGsdFile. Duplicates across types are kept, and the
        /// outer sequence is evaluated lazily.
        /// </summary>
        public static IEnumerable<string> GetAllGsdFiles(IProductService productService)
        {
            return HwConfigConstants.DeviceTypesHaveGsdFile.SelectMany(deviceType => productService.GetGsdFilesForImport(deviceType.Name).ToList());
        }

        /// <summary>
        /// Writes the import log first and disposes the writer before any dialog opens, so the file
        /// named in the message already exists. The error dialog appears when the graph holds no
        /// devices at all or when any device has errors. Otherwise an information dialog appears.
        /// Both texts get the log path formatted in.
        /// </summary>
        public static void DisplayMessageBoxAfterImport(ISolutionGraph graph, IDictionary<Device, HashSet<string>> wrongConfiguredDevicesWithError, IDialogService dialogService, ITextAppComponent textAppComponent, IAppAssemblyService appAssemblyService)
        {
            // The sortable "s" format, after replacing ':' and 'T' with '-', yields a
            // yyyy-MM-dd-HH-mm-ss stamp that is valid in a file name.
            var date = DateTime.Now.ToString("s", DateTimeFormatInfo.InvariantInfo).Replace(":", "-").Replace("T", "-");
            var logFileValue = Path.Combine(appAssemblyService.AssemblyDirectory, $@"Logging\HwConfig_Import_{date}.log");
            using (var log = new ImportLogWriter(textAppComponent))
            {
                log.LogGraphWithErrors(graph, logFileValue, wrongConfiguredDevicesWithError);
            }
            var notHaveErrors = wrongConfiguredDevicesWithError.Any() == false;
            if (graph.GetIdentifiables<Device>().Any() == false || !notHaveErrors)
            {
                dialogService.ShowMessageBox(null, string.Format(textAppComponent.GetText("HwConfig.Error.Details"), logFileValue), textAppComponent.GetText("HwConfig.ImportMessage.Title"),
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                dialogService.ShowMessageBox(null, string.Format(textAppComponent.GetText("HwConfig.ImportMessage.Text"), logFileValue), textAppComponent.GetText("HwConfig.ImportMessage.Title"), MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Collects module MLFBs across all devices, keeping list order and duplicates. Only string
        /// values are considered, and commas and spaces are stripped before validation.
        /// </summary>
        public static IEnumerable<string> GetAllMlfbs(IEnumerable<HwConfigImportDevice> importDeviceTypes)
        {
            List<string> currentMlfbs = new List<string>();
            foreach (var device in importDeviceTypes)
            {
                foreach (var module in device.Modules)
                {
                    if (module.Properties.TryGetValue("MLFB", out object mlfbValue))
                    {
                        if (mlfbValue is string mlfbs)
                        {
                            mlfbs = mlfbs.Replace(",", "").Replace(" ", "");
                            // The one wildcard pattern written here is always excluded, even if
                            // the MLFB check accepts it. The pattern is compared in its
                            // space-stripped form to match the normalised value.
                            if (Mlfbs.Check(mlfbs, false) && mlfbs != "6ES7 390-1???0-0AA0".Replace(" ", ""))
                            {
                                currentMlfbs.Add(mlfbs);
                            }
                        }
                    }
                }
            }

            return currentMlfbs;
        }

        /// <summary>
        /// Maps a GSD-style identifier to an IoSystems device type only when it contains "ET200SP"
        /// or "ET200MP", checked in upper case. Anything else yields null, which ends GSD
        /// resolution in GetMlfbToRead.
        /// </summary>
        private static DeviceType GetDeviceTypeForGsdFile(string importMlfb)
        {
            if (importMlfb.ToUpper().Contains("ET200SP"))
            {
                return new DeviceType("ET200_SP", new DeviceFamily("IoSystems"));
            }
            else if (importMlfb.ToUpper().Contains("ET200MP"))
            {
                return new DeviceType("ET200_MP", new DeviceFamily("IoSystems"));
            }

            return null;
        }

        /// <summary>
        /// Tries three sources in turn and returns the first non-empty device type, or an empty
        /// string or null. First it looks for the first module MLFB that belongs to the "Cpu" or
        /// "Interfacemodule" article group. Next comes the last module with a usable MLFB, with
        /// fuzzy matching as a fallback. Last comes the device's MlfbGsdid, matched against the
        /// "GsdFilesImport" article property.
        /// </summary>
        public static string GetDeviceTypeForHwConfigImportDevice(this HwConfigImportDevice device, IProductService productService)
        {
            var hwConfigImportDeviceType = string.Empty;
            var firstControllerMlfb = GetModulesMlfbList(device, productService)
                .FirstOrDefault(mlfb => productService.IsMemberOfArticleGroup(mlfb, "Cpu") || productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule"));
            string formattedSoftwareForDeviceType;

            if (firstControllerMlfb is null)
            {
                // Here the excluded wildcard pattern is compared after removing commas only, so
                // the spaces in the literal must match the imported text.
                var lastControllerMlfbFromRedundantDevice = device.Modules.Where(mod =>
                        mod.Properties.ContainsKey("MLFB") && !string.IsNullOrEmpty(mod.Properties["MLFB"] as string))
                    .Where(mod => mod.Properties["MLFB"].ToString().Replace(",", "") != "6ES7 390-1???0-0AA0")
                    .LastOrDefault();
                var formattedMlfbFromRedundantDevice = lastControllerMlfbFromRedundantDevice?.Properties.GetKeyValue("MLFB")
                    .ToString().Replace(",", "").Replace(" ", "");
                if (!string.IsNullOrEmpty(formattedMlfbFromRedundantDevice))
                {
                    hwConfigImportDeviceType = GetDeviceTypeForMlfb(GetMlfbToRead(null, formattedMlfbFromRedundantDevice, productService), productService);
                }

                // The variable starts as an empty string, so this fuzzy step runs only when
                // GetDeviceTypeForMlfb actually returned null. It does not run when no module MLFB
                // was found at all.
                if (hwConfigImportDeviceType is null)
                {
                    var mlfbPossibleMatches = MlfbHelper.GetPossibleMlfbs(formattedMlfbFromRedundantDevice,
                        productService.GetAllMlfb(EditionsFilterMode.Use));
                    if (mlfbPossibleMatches.Any())
                    {
                        hwConfigImportDeviceType = GetDeviceTypeForMlfb(GetMlfbToRead(null, mlfbPossibleMatches.FirstOrDefault().SubstituteMlfb, productService),
                            productService);
                    }
                }
            }
            else
            {
                hwConfigImportDeviceType = GetDeviceTypeForMlfb(firstControllerMlfb, productService);
            }

            if (!string.IsNullOrEmpty(hwConfigImportDeviceType))
            {
                return hwConfigImportDeviceType;
            }

            string deviceIdentifier;
            deviceIdentifier = device.MlfbGsdid;
            if (deviceIdentifier is null)
            {
                return hwConfigImportDeviceType;
            }

            // The article whose "GsdFilesImport" value equals the device identifier supplies
            // Item1, and that value is used directly as the device type string.
            formattedSoftwareForDeviceType = productService.GetArticlePropertiesByKey("GsdFilesImport")
                    .FirstOrDefault(p => p.Item2 == ValueWithUnit.Create(deviceIdentifier, Unit.String))?.Item1;

            if (formattedSoftwareForDeviceType is not null)
            {
                hwConfigImportDeviceType = formattedSoftwareForDeviceType;
            }

            return hwConfigImportDeviceType;
        }

        /// <summary>
        /// Resolves each module's MLFB, with commas removed and trimmed, through GetMlfbToRead
        /// without a device type. Unresolvable modules stay in the list as null entries.
        /// </summary>
        public static List<string> GetModulesMlfbList(HwConfigImportDevice device, IProductService productService)
        {
            return device.Modules.Where(module => module.Properties.ContainsKey("MLFB") && module.Properties["MLFB"] != null)
                .Select(module => GetMlfbToRead(null, module.Properties["MLFB"].ToString().Replace(",", "").Trim(), productService)).ToList();
        }

        /// <summary>
        /// Runs the input through GetMlfbToRead again before looking up device type ids. It returns
        /// the first id, or null when the input cannot be resolved or no id exists.
        /// </summary>
        public static string GetDeviceTypeForMlfb(string importMlfb, IProductService productService)
        {
            var mlfbToRead = GetMlfbToRead(null, importMlfb, productService);
            if (mlfbToRead is null)
            {
                return null;
            }

            return productService.GetDeviceTypeIdsForArticle(mlfbToRead, EditionsFilterMode.Use).Select(dt => dt).FirstOrDefault();
        }

        /// <summary>
        /// Gets an accessory type reader for the current module from the service locator and
        /// narrows it to the given graph, device and slot before reading any articles. With a
        /// connection technology, the result is the first article that belongs to the deviceType
        /// article group filtered by that technology. Without one, it is the first additional
        /// accessory. An invalid reader, or no match, yields null.
        /// </summary>
        public static string GetMlfbByCatalogItem(IProductService productService, string connectionTechnology, string deviceType, Module currentModule,
            ISolutionGraph solutionGraph, Device device, Slot currentSlot)
        {
            var articleTypeReader = ServiceLocator.Current.GetInstance<IAccessoryTypeService>().GetAccessoryTypeReader(currentModule.Mlfb);

            if (!articleTypeReader.IsValid)
            {
                return null;
            }
            articleTypeReader.Filter(solutionGraph, device, currentSlot);

            string mlfb;

            if (!string.IsNullOrEmpty(connectionTechnology))
            {
                mlfb = articleTypeReader.GetArticles().FirstOrDefault(p => productService
                    .GetArticleGroupMembers(deviceType, EditionsFilterMode.Use, connectionTechnology)
                    .Contains(p.Mlfb))?.Mlfb;
            }
            else
            {
                mlfb = articleTypeReader.GetAdditionalAccessory().FirstOrDefault();
            }

            return mlfb;
        }

        /// <summary>
        /// Resolves an imported identifier to a catalog MLFB by trying several steps in order, and
        /// the first hit wins. First is the "GsdIdCurrent" article property, excluding "Siplus"
        /// articles. Next is a directly valid MLFB in either check mode, and then a HwConfig ".GS"
        /// file name. The last steps are GSD-id lookups for the given or ET200-derived device type.
        /// The deviceType argument only matters for those final GSD steps.
        /// </summary>
        public static string GetMlfbToRead(DeviceType deviceType, string importMlfb, IProductService productService)
        {
            if (importMlfb is null)
            {
                return null;
            }

            var siemensMlfbForKnownSoftware =
                productService.GetArticlePropertiesByKey("GsdIdCurrent").Where(p => !productService.IsMemberOfArticleGroup(p.Item1, "Siplus"))
                    .FirstOrDefault(p => p.Item2 == ValueWithUnit.Create(importMlfb, Unit.String));

            if (siemensMlfbForKnownSoftware != null)
            {
                return FormatMlfbForTst(siemensMlfbForKnownSoftware.Item1);
            }

            if (Mlfbs.Check(importMlfb.Trim(), true) || Mlfbs.Check(importMlfb.Trim(), false))
            {
                return FormatMlfbForTst(importMlfb.Trim());
            }

            // For ".GS" names the last character is forced to "D" before the lookup, so "ABC.GSX"
            // is looked up as "ABC.GSD".
            if (IsHwConfigMlfb(importMlfb.Trim(), productService))
            {
                var importMlbfWithEndingD = importMlfb.Trim();
                if (!importMlbfWithEndingD.EndsWith("D"))
                {
                    importMlbfWithEndingD = $"{importMlbfWithEndingD[..^1]}D";
                }

                return productService.GetIdByPropertyKeyPropertyValue("HwConfigMlfb", importMlbfWithEndingD).FirstOrDefault();
            }

            if (deviceType is null)
            {
                deviceType = GetDeviceTypeForGsdFile(importMlfb);
            }

            if (deviceType is null)
            {
                return null;
            }

            var mlfbByGsdIdBlanked = productService.GetMlfbByGsdIdBlanked(deviceType.Name, importMlfb.Trim());

            if (mlfbByGsdIdBlanked != null)
            {
                return mlfbByGsdIdBlanked;
            }

            // The greedy pattern takes the text from the first '<' to the last '>' and then drops
            // all angle brackets, so "Foo <ABC>" gives "ABC". With no match, ToString gives an
            // empty string and the method returns null.
            var gsdId = Regex.Match(importMlfb.Trim(), "(?<GsdId>\\<.+\\>)").ToString().Replace("<", "")
                .Replace(">", "");
            if (string.IsNullOrEmpty(gsdId))
            {
                return null;
            }

            return productService.GetMlfbByGsdId(deviceType.Name, gsdId);
        }

        /// <summary>
        /// Reads slot numbers from the first device key containing "SLOT". The fourth
        /// space-separated token is preferred over the second. For example, "a b c 4" gives "4" and
        /// "SLOT 5" gives "5". With no such key, the result is the single slot "2". A one-token key
        /// yields an empty list.
        /// </summary>
        public static List<string> GetNetworkSlots(HwConfigImportDevice device)
        {
            var networkSlots = new List<string>();
            var network = device.Properties.Keys.FirstOrDefault(key => key.Contains("SLOT"));
            if (network == null)
            {
                networkSlots.Add("2");
            }
            else
            {
                var networkArr = network.Split(' ');
                if (networkArr.Length > 3 && !string.IsNullOrEmpty(networkArr[3]))
                {
                    networkSlots.Add(networkArr[3]);
                }
                else if (networkArr.Length > 1 && !string.IsNullOrEmpty(networkArr[1]))
                {
                    networkSlots.Add(networkArr[1]);
                }
            }

            return networkSlots;
        }

        /// <summary>
        /// The out container is always created, even when the method returns false, so callers
        /// never receive null. The method returns false for a null type or when the type has no
        /// HwConfig information.
        /// </summary>
        public static bool TryGetPropertiesForDeviceType(string deviceType, IProductService productService,
            out PropertyGridKeyValueContainerNotificationObject propertyGridKeyValueContainer)
        {
            propertyGridKeyValueContainer = new PropertyGridKeyValueContainerNotificationObject();
            if (deviceType is null)
            {
                return false;
            }

            var actualDeviceType = new DeviceType(deviceType, productService.GetDeviceFamily(deviceType));
            // Get article properties
            var articleProperties = productService.GetHwConfigInformations(actualDeviceType);
            if (!articleProperties.Any())
            {
                return false;
            }

            // Create notification objects
            var propertyGridItems = articleProperties.Select(PropertyGridItemNotificationObjectFactory.CreatePropertyGridItem).ToList();
            propertyGridKeyValueContainer.PropertyGridItems = propertyGridItems;
            var keyValueContainer = new KeyValueContainer<string, object>();

            // Create KeyValueContainer using notification objects
            foreach (var propertyGridItemNotificationObject in propertyGridItems)
            {
                var propertyKey = propertyGridItemNotificationObject.SettingName;
                var value = propertyGridItemNotificationObject.DefaultValue;
                // AddProperty runs only for new keys, and the assignment then always runs. When
                // two items share a SettingName with defaults 1 and 2, the container ends up
                // holding 2.
                if (!keyValueContainer.ContainsKey(propertyKey))
                {
                    keyValueContainer.AddProperty(propertyKey, value);
                }

                keyValueContainer[propertyKey] = value;
            }

            propertyGridKeyValueContainer.KeyValueContainer = keyValueContainer;

            return true;
        }

        /// <summary>
        /// Only names containing ".GS", ignoring case, are candidates. After the last character is
        /// forced to "D", they count as HwConfig MLFBs when any article carries that "HwConfigMlfb"
        /// value.
        /// </summary>
        public static bool IsHwConfigMlfb(string importMlfb, IProductService productService)
        {
            if (importMlfb.Contains(".GS", StringComparison.OrdinalIgnoreCase))
            {
                var importMlbfWithEndingD = importMlfb.Trim();
                if (!importMlbfWithEndingD.EndsWith("D", StringComparison.OrdinalIgnoreCase))
                {
                    importMlbfWithEndingD = $"{importMlbfWithEndingD[..^1]}D";
                }

                var hwConfigMlfbids = productService.GetIdByPropertyKeyPropertyValue("HwConfigMlfb", importMlbfWithEndingD);
                return hwConfigMlfbids.Any();
            }

            return false;
        }

        /// <summary>
        /// The result starts as a copy of the first map, but the HashSet instances are shared with
        /// it. Unions for keys present in both maps therefore also change the sets in the first
        /// map. Keys that appear only in the second map get new sets.
        /// </summary>
        public static Dictionary<Device, HashSet<string>> MergeTwoDictionaryWithErrors(IDictionary<Device, HashSet<string>> firstDictionaryWithErrors,
            Dictionary<Device, HashSet<string>> secondDictionaryWithErrors)
        {
            var result = new Dictionary<Device, HashSet<string>>(firstDictionaryWithErrors);
            foreach (var kvp in secondDictionaryWithErrors)
            {
                if (result.TryGetValue(kvp.Key, out var existingSet))
                {
                    existingSet.UnionWith(kvp.Value);
                }
                else
                {
                    result[kvp.Key] = new HashSet<string>(kvp.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// An MLFB counts as known exactly when the product service recognises it as an article id.
        /// </summary>
        public static bool MlfbIsInSelectionTool(string mlfb, IProductService productService)
        {
            return productService.IdIsArticle(mlfb);
        }

        /// <summary>
        /// For each replacement pair, in order, it overwrites the MLFB of every module whose
        /// comma-free and space-free MLFB contains the key. It also overwrites the device's
        /// MlfbGsdid when that contains the key. Matching is by substring, and later pairs see the
        /// values written by earlier ones.
        /// </summary>
        public static void ReplaceMlbs(IEnumerable<HwConfigImportDevice> importDeviceTypes,
            IEnumerable<KeyValuePair<string, object>> invalidMlfbsRelations)
        {
            if (importDeviceTypes is null)
            {
                return;
            }

            var deviceTypesList = importDeviceTypes.ToList();

            foreach (var invalidMlfbsRelation in invalidMlfbsRelations)
            {
                foreach (var device in deviceTypesList)
                {
                    foreach (var module in device.Modules.Where(mod => mod.Properties.ContainsKey("MLFB") && !string.IsNullOrEmpty(mod.Properties["MLFB"] as string) &&
                                                                       mod.Properties["MLFB"].ToString().Replace(",", "").Replace(" ", "").Contains(invalidMlfbsRelation.Key)))
                    {
                        module.Properties["MLFB"] = invalidMlfbsRelation.Value;
                    }

                    if (device.MlfbGsdid.RemoveSpecialChars().Contains(invalidMlfbsRelation.Key))
                    {
                        // A replacement value that is not a string sets MlfbGsdid to null.
                        device.MlfbGsdid = invalidMlfbsRelation.Value as string;
                    }
                }
            }
        }

        public static void RemoveDevice(ISolutionGraph solutionGraph, Device device)
        {
            ArgumentNullException.ThrowIfNull(solutionGraph);
            ArgumentNullException.ThrowIfNull(device);

            solutionGraph.Remove(device);
        }

        /// <summary>
        /// Returns the MLFB unchanged when it is known. Otherwise it returns the substitute of the
        /// first fuzzy match, or an empty string when nothing matches.
        /// </summary>
        public static string GetMlfbOrSubstitute(string mlfb, IProductService productService)
        {
            string substitutedMlfb;
            if (!MlfbIsInSelectionTool(mlfb, productService))
            {
                var allMlfbList = productService.GetAllMlfb(EditionsFilterMode.Use);
                var mlfbPossibleMatches = MlfbHelper.GetPossibleMlfbs(mlfb, allMlfbList);
                substitutedMlfb = mlfbPossibleMatches.FirstOrDefault()?.SubstituteMlfb ?? string.Empty;
            }
            else
            {
                substitutedMlfb = mlfb;
            }

            return substitutedMlfb;
        }

        /// <summary>
        /// Asserts every device of the graph as a fact and then fires the rules in three stages:
        /// the GeneralInitial group, every other group, and the GeneralFinal group last. Facts are
        /// retracted afterwards. Only violations typed "Error" are passed on, and the devices
        /// involved are removed from the graph.
        /// </summary>
        public static Dictionary<Device, HashSet<string>> VerifyImportedGraph(ISolutionGraph subgraph, IRulesEngineFactory rulesEngineFactory,
            IRuleViolationsInformationService ruleViolationsInformationService)
        {
            var rulesEngine = rulesEngineFactory.Construct(subgraph);

            foreach (var device in subgraph.GetDevices())
            {
                rulesEngine.Assert(device);
            }

            // Fire Rules in order
            var initialGroup = rulesEngine.Groups.Where(g => g.Name == "Cyravex.SelectionTool.Business.Rules.GeneralInitial");
            var finalGroup = rulesEngine.Groups.Where(g => g.Name == "Cyravex.SelectionTool.Business.Rules.GeneralFinal");
            var rulesAfterInitialGroup = rulesEngine.Groups.Except(initialGroup).Except(finalGroup);

            rulesEngine.FireAllRules(initialGroup, rulesAfterInitialGroup, finalGroup);
            rulesEngine.RetractAll();

            var errors = rulesEngine.ConstraintViolations.Where(p => p.RuleType == "Error");
            return RemoveFromGraphDevicesNotComplyingWithRules(subgraph, errors, ruleViolationsInformationService);
        }

        /// <summary>
        /// Removes the device behind each violation and records the rule text under that device.
        /// Module violations are tagged as module errors. Several violations on one device collect
        /// in a single set. A violation whose Object and Parent are both not a Device makes
        /// RemoveDevice throw ArgumentNullException.
        /// </summary>
        public static Dictionary<Device, HashSet<string>> RemoveFromGraphDevicesNotComplyingWithRules(ISolutionGraph subgraph,
            IEnumerable<RuleConstraintViolation> constraintViolations, IRuleViolationsInformationService ruleViolationsInformationService)
        {
            var deviceWithError = new Dictionary<Device, HashSet<string>>();
            foreach (var constraintViolation in constraintViolations)
            {
                var device = constraintViolation.Object as Device ?? constraintViolation.Parent as Device;
                var module = constraintViolation.Object as Module;
                RemoveDevice(subgraph, device);
                AddErrorToDictionaryWithErrors(deviceWithError, device,
                    ruleViolationsInformationService.GetRuleDescriptionText(constraintViolation), module != null ? HwConfigImportErrorType.Module : HwConfigImportErrorType.General);
            }

            return deviceWithError;
        }

        /// <summary>
        /// Builds one entry per distinct device type that the devices resolve to. Each entry holds
        /// the property keys of that type, with every value set to null, so the dictionary serves
        /// as an empty template to be filled in later. Device types with no HwConfig properties are
        /// left out.
        /// </summary>
        public static Dictionary<string, IReadOnlyDictionary<string, object>> GetImportPropertyData(IEnumerable<HwConfigImportDevice> importDevices, IProductService productService)
        {
            var deviceTypes = importDevices.Select(hwConfigImportDevice => GetDeviceTypeForHwConfigImportDevice(hwConfigImportDevice, productService))
                .Where(deviceType => !string.IsNullOrEmpty(deviceType))
                .ToList();

            var importPropertyDataList = new Dictionary<string, IReadOnlyDictionary<string, object>>();

            foreach (var deviceType in deviceTypes.Distinct())
            {
                if (TryGetPropertiesForDeviceType(deviceType, productService, out var keyValueContainer))
                {
                    importPropertyDataList.Add(deviceType, keyValueContainer.KeyValueContainer.GetPropertyDictionary().ToDictionary(kvp => kvp.Key, kvp => (object)null));
                }
            }

            return importPropertyDataList;
        }

        /// <summary>
        /// A missing slot, or a slot value that is not a string, falls back to the given default.
        /// </summary>
        public static string GetSlotPosition(HwConfigImportModule module, string defaultValue = null)
        {
            module.Properties.TryGetValue("SLOT", out var moduleSlotPosition);
            return (moduleSlotPosition as string) ?? defaultValue;
        }

        /// <summary>
        /// Reads the "MemoryCard" entry through the indexer, so the key must exist. A non-empty
        /// string there adds that article as an accessory of the module.
        /// </summary>
        public static void AddMemoryCardToDevice(ISolutionGraph solutionGraph, IReadOnlyDictionary<string, object> importPropertyDataList, Module currentModule)
        {
            if (importPropertyDataList["MemoryCard"] is string memoryCardMlfb && !string.IsNullOrEmpty(memoryCardMlfb))
            {
                solutionGraph.CreateAccessory(currentModule, memoryCardMlfb);
            }
        }

        /// <summary>
        /// Builds an original-to-substitute map from the web article statuses, so a duplicated
        /// OriginalMlfb throws on Add. The map is applied to the graph, and then the graph is
        /// re-verified so that devices still breaking error rules are removed. The same graph
        /// instance is returned.
        /// </summary>
        public static ISolutionGraph SetInitialMlfbSubstitutes(IEnumerable<WebArticleStatus> invalidArticles, ISolutionGraph solutionGraph,
            IProductService productService, IRulesEngineFactory rulesEngineFactory, IRuleViolationsInformationService ruleViolationsInformationService)
        {
            var invalidWebArticles = new Dictionary<string, string>();
            foreach (var webArticle in invalidArticles)
            {
                invalidWebArticles.Add(webArticle.OriginalMlfb, webArticle.SubstituteMlfb);
            }

            MlfbHelper.ReplaceMlfbs(solutionGraph, invalidWebArticles, productService);
            VerifyImportedGraph(solutionGraph, rulesEngineFactory, ruleViolationsInformationService);
            return solutionGraph;
        }

        /// <summary>
        /// Removes commas and spaces, and turns null into an empty string so that Contains checks
        /// can run on it.
        /// </summary>
        private static string RemoveSpecialChars(this string input)
        {
            return input?.Replace(",", "").Replace(" ", "") ?? string.Empty;
        }
    }
}
