using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Cyravex.Text;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
    /// <summary>
    /// Provides Dc24VoltNetworkRelated methods.
    /// </summary>
    public static class Dc24VoltNetworkHelper
    {
        /// <summary>
        /// Gets the group service.
        /// </summary>
        /// <value>
        /// The group service.
        /// </value>
        public static IGroupService GroupService => ServiceLocator.Current.GetInstance<IGroupService>();

        /// <summary>
        /// Gets the product service.
        /// </summary>
        /// <value>
        /// The product service.
        /// </value>
        public static IProductService ProductService => ServiceLocator.Current.GetInstance<IProductService>();

        /// <summary>
        /// Gets the solution graph.
        /// </summary>
        /// <value>
        /// The solution graph.
        /// </value>
        public static ISolutionGraph SolutionGraph => ServiceLocator.Current.GetInstance<ISolutionGraph>();

        /// <summary>
        /// Gets the text provider.
        /// </summary>
        /// <value>
        /// The text provider.
        /// </value>
        public static ITextProvider<string> TextProvider => ServiceLocator.Current.GetInstance<ITextProvider<string>>();

        /// <summary>
        /// Changes the article property.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <param name="propertyKey">The property key.</param>
        /// <param name="newValue">The new value.</param>
        public static void ChangeArticleProperty(Article article, string propertyKey, double newValue)
        {
            // The new value is written only when its invariant-culture text differs from the
            // stored string. This avoids setting the property when nothing changed.
            var propertyValue = article.GetProperty(propertyKey) as string;
            var consumptionString = newValue.ToString(CultureInfo.InvariantCulture);

            if (consumptionString != propertyValue)
            {
                article.SetProperty(propertyKey, consumptionString);
            }
        }

        /// <summary>
        /// Gets the adjusted current consumption.
        /// </summary>
        /// <param name="calculationService">The calculation service.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="powerSupply">The power supply.</param>
        /// <param name="networks">The networks.</param>
        /// <returns></returns>
        public static CurrentConsumptionInfo GetAdjustedCurrentConsumption(IDc24VoltCalculationService calculationService, ISolutionGraph solutionGraph, Device powerSupply, params Network.Network[] networks)
        {
            // The consumption of all given networks is summed, and both sums are marked valid
            // whatever the service returns. Concurrency and reserve are then applied once to the
            // total, not per network.
            var currentConsumption = networks.Sum(network => calculationService.GetCurrentConsumption(solutionGraph, network));
            var currentConsumptionMax = networks.Sum(network => calculationService.GetCurrentConsumptionMax(solutionGraph, network));
            var consumption = new CurrentConsumptionInfo(currentConsumption, true, currentConsumptionMax, true);

            // Both values come from string properties on the power supply device. If a property is
            // missing, the defaults are factor 100 and reserve 0, which leave the consumption
            // unchanged.
            var powerSupplyConcurrencyFactor = GetPowerSupplyConcurrencyFactor(powerSupply);
            var powerSupplyReserve = GetPowerSupplyReserve(powerSupply);

            return GetAdjustedCurrentConsumption(consumption, powerSupplyReserve, powerSupplyConcurrencyFactor);
        }

        /// <summary>
        /// Gets the adjusted current consumption.
        /// </summary>
        /// <param name="consumption">The consumption.</param>
        /// <param name="reserve">The reserve.</param>
        /// <param name="concurrencyFactor">The concurrency factor.</param>
        /// <returns></returns>
        public static CurrentConsumptionInfo GetAdjustedCurrentConsumption(CurrentConsumptionInfo consumption, double reserve, int concurrencyFactor)
        {
            // The concurrency factor is a percentage and the reserve is added after scaling. For
            // example, 8 A at factor 75 with 0.5 reserve gives 8 * 75 / 100 + 0.5 = 6.5 A. The
            // validity flags pass through unchanged.
            var currentConsumption = (consumption.CurrentConsumption * concurrencyFactor) / 100.0 + reserve;
            var currentConsumptionMax = (consumption.CurrentConsumptionMax * concurrencyFactor) / 100.0 + reserve;

            return new CurrentConsumptionInfo(currentConsumption, consumption.CurrentConsumptionValid, currentConsumptionMax, consumption.CurrentConsumptionMaxValid);
        }

        private static ICalculationService GetCalculationService(Device device)
        {
            var deviceType = GetDeviceType(device.DeviceTypeId);
            return ServiceLocator.Current.GetInstance<ICalculationServiceLocator>().GetCalculationService(deviceType, ProductService);
        }

        /// <summary>
        /// Calculates the current consumption for the given value.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="article">The device.</param>
        /// <param name="allowUserDefinedValues">if set to <c>true</c> [allow user defined values].</param>
        /// <returns></returns>
        public static CurrentConsumptionInfo GetCurrentConsumptionForArticle(ISolutionGraph solutionGraph, Article article, bool allowUserDefinedValues)
        {
            // Starts as NaN and invalid, so a missing device or a missing calculation service
            // returns "unknown" rather than zero.
            var currentConsumptionInfo = new CurrentConsumptionInfo(Double.NaN, false, Double.NaN, false);
            var device = GetDevice(solutionGraph, article);

            if (null == device)
            {
                return currentConsumptionInfo;
            }

            var calculationService = GetCalculationService(device);

            if (null != calculationService)
            {
                currentConsumptionInfo = calculationService.CalculateCurrentConsumption(article, solutionGraph);
            }

            // Without user-defined values, the calculated result is returned as is, and it may
            // still be NaN or invalid.
            if (!allowUserDefinedValues)
            {
                return currentConsumptionInfo;
            }
            
            var currentConsumptionFromPropertyContainer = GetCurrentConsumptionFromPropertyContainer(article);

            var currentConsumption = currentConsumptionInfo.CurrentConsumption;

            // The value stored on the article is used only where the calculated value is invalid.
            // The returned validity flags still describe the calculated value, so a user-supplied
            // number is never reported as valid.
            if (!currentConsumptionInfo.CurrentConsumptionValid)
            {
                currentConsumption = currentConsumptionFromPropertyContainer.CurrentConsumption;
            }

            var currentConsumptionMax = currentConsumptionInfo.CurrentConsumptionMax;

            if (!currentConsumptionInfo.CurrentConsumptionMaxValid)
            {
                currentConsumptionMax = currentConsumptionFromPropertyContainer.CurrentConsumptionMax;
            }


            return new CurrentConsumptionInfo(currentConsumption, currentConsumptionInfo.CurrentConsumptionValid, currentConsumptionMax, currentConsumptionInfo.CurrentConsumptionMaxValid);
        }

        private static CurrentConsumptionInfo GetCurrentConsumptionForArticles(ISolutionGraph solutionGraph, IEnumerable<Article> articles, bool allowUserDefinedValues)
        {
            // Power supplies and redundancy modules are excluded so that only consumers count
            // toward the load.
            var currentConsumptionInfos = articles
                .Where(article => !IsPowerSupplyOrRedundancyModule(article))
                .Select(article => GetCurrentConsumptionForArticle(solutionGraph, article, allowUserDefinedValues))
                .ToList();

            // An empty input, or one made only of power supplies and redundancy modules, yields
            // NaN and invalid rather than 0.
            if (!currentConsumptionInfos.Any())
            {
                return new CurrentConsumptionInfo(double.NaN, false, double.NaN, false);
            }

            // NaN entries are skipped so one unknown article does not turn the whole sum into NaN.
            // The All check below still marks the total invalid in that case.
            var currentConsumption = currentConsumptionInfos
              .Where(ci => !double.IsNaN(ci.CurrentConsumption))
              .Sum(ci => ci.CurrentConsumption);

            var currentConsumptionValid = currentConsumptionInfos.All(ci => ci.CurrentConsumptionValid);

            var currentConsumptionMax = currentConsumptionInfos
                .Where(ci => !double.IsNaN(ci.CurrentConsumptionMax))
                .Sum(ci => ci.CurrentConsumptionMax);

            var currentConsumptionMaxValid = currentConsumptionInfos.All(ci => ci.CurrentConsumptionMaxValid);
            return new CurrentConsumptionInfo(currentConsumption, currentConsumptionValid, currentConsumptionMax, currentConsumptionMaxValid);
        }

        /// <summary>
        /// Calculates the current consumption for the given device.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="device">The device.</param>
        /// <param name="allowUserDefinedValues">if set to <c>true</c> [allow user defined values].</param>
        /// <returns></returns>
        public static CurrentConsumptionInfo GetCurrentConsumptionForDevice(ISolutionGraph solutionGraph, Device device, bool allowUserDefinedValues)
        {
            var articles = SolutionProductHelper.GetNetworkCompatibleArticles(SolutionGraph, device, ProductService, new[] { "Dc24Volt" }, false);

            return GetCurrentConsumptionForArticles(solutionGraph, articles, allowUserDefinedValues);
        }

        /// <summary>
        /// Calculates the current consumption for the given network.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="dc24VoltNetwork">The dc24VoltNetwork.</param>
        /// <param name="allowUserDefinedValues">if set to <c>true</c> [allow user defined values].</param>
        /// <returns></returns>
        public static CurrentConsumptionInfo GetCurrentConsumptionForNetwork(ISolutionGraph solutionGraph, Network.Network dc24VoltNetwork, bool allowUserDefinedValues)
        {
            var connectedArticles = NetworkHelper.GetConnectedArticles(solutionGraph, dc24VoltNetwork);

            return GetCurrentConsumptionForArticles(solutionGraph, connectedArticles, allowUserDefinedValues);
        }

        private static CurrentConsumptionInfo GetCurrentConsumptionFromPropertyContainer(Article article)
        {
            var currentConsumption = GetDoubleFromPropertyContainer(article, "CurrentConsumption");
            var currentConsumptionMax = GetDoubleFromPropertyContainer(article, "CurrentConsumptionMax");

            // A property is valid only when it is present, since a missing key is returned as NaN.
            return new CurrentConsumptionInfo(currentConsumption, !double.IsNaN(currentConsumption), currentConsumptionMax, !double.IsNaN(currentConsumptionMax));
        }

        /// <summary>
        /// Gets the dc24 volt network error text.
        /// </summary>
        /// <param name="identifiable">The identifiable.</param>
        /// <returns></returns>
        public static string GetDc24VoltNetworkErrorText(Identifiable identifiable)
        {
            var ids = GetDc24VoltNetworkErrorTextIds(identifiable).ToList();
            var text = string.Empty;
            // Texts are joined with CRLF, with no separator after the last one. An empty id list
            // gives an empty string.
            for (var i = 0; i < ids.Count; i++)
            {
                text += TextProvider.GetText(ids[i]);
                if (i != ids.Count - 1)
                {
                    text += "\r\n";
                }
            }

            return text;
        }

        private static IEnumerable<string> GetDc24VoltNetworkErrorTextIds(Identifiable identifiable)
        {
            // A missing property, or one of another type, yields an empty list rather than null.
            var texts = identifiable.GetProperty("Dc24VoltNetworkErrorText") as ScalarTypeList<object>;
            if (texts == null)
            {
                return new List<string>();
            }

            return texts.Select(x => x.ToString()).ToList();
        }

        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="article">The article.</param>
        /// <returns></returns>
        public static Device GetDevice(ISolutionGraph solutionGraph, Article article)
        {
            // Walks incoming edges breadth-first, so the nearest Device above the article is
            // returned. Returns null if there is none.
            return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(solutionGraph, article, null).OfType<Device>().FirstOrDefault();
        }

        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <param name="deviceTypeId">The device type identifier.</param>
        /// <returns></returns>
        public static DeviceType GetDeviceType(string deviceTypeId)
        {
            var deviceFamily = ProductService.GetDeviceFamily(deviceTypeId);
            return SolutionFactory.CreateDeviceType(deviceTypeId, deviceFamily);
        }

        private static double GetDoubleFromPropertyContainer(Article article, string propertyKey)
        {
            var value = article.GetProperty(propertyKey);
            if (value != null)
            {
                // Converted with the invariant culture, so a string such as "1.5" is read the same
                // on any system culture. A value that cannot be converted throws.
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            return double.NaN;
        }

        private static IEnumerable<string> GetErrorTexts(IEnumerable<Tuple<string, string>> messages)
        {
            return messages.Select(tuple => tuple.Item2).Distinct();
        }

        /// <summary>
        /// Gets a value, indicating whether the device is configured to have automatic redundancy.
        /// </summary>
        /// <param name="powerSupplyDevice">The power supply device.</param>
        /// <returns></returns>
        public static bool GetHasAutoRedundancyProperty(Device powerSupplyDevice)
        {
            // A missing or unparsable value counts as no auto redundancy. bool.TryParse accepts
            // "True" or "False" in any letter case, which matches what
            // SetHasAutoRedundancyProperty writes.
            string hasAutoRedundancyString = powerSupplyDevice.GetProperty("HasAutoRedundancy") as string;
            if (hasAutoRedundancyString == null)
            {
                return false;
            }

            if (!bool.TryParse(hasAutoRedundancyString, out bool hasAutoRedundancy))
            {
                return false;
            }

            return hasAutoRedundancy;
        }

        /// <summary>
        /// Gets the manually created redundancy modules.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        public static IEnumerable<Accessory> GetManuallyCreatedRedundancyModules(ISolutionGraph solutionGraph, Device device)
        {
            var redundancyModules = device
                .GetArticlesAllWithOrderOnly<Accessory>(solutionGraph, false)
                .Where(IsRedundancyModule)
                .ToList();

            // Modules wired to a redundancy network are treated as automatically created.
            var connectedRedundancyModules = redundancyModules
                .Where(redundancyModule => IsConnectedToRedundancyNetwork(solutionGraph, redundancyModule));

            var automaticModuleMlfbs = connectedRedundancyModules.Select(m => m.Mlfb);

            // Filtering is by Mlfb, so a manual module that shares an Mlfb with any connected
            // module is excluded too.
            return redundancyModules
                .Where(r => !automaticModuleMlfbs.Contains(r.Mlfb));
        }

        /// <summary>
        /// Gets the network connected to device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns></returns>
        public static IEnumerable<Network.Network> GetNetworkConnectedToDevice(Device device, ISolutionGraph solutionGraph)
        {
            return device
                .GetNetworks(solutionGraph)
                .Where(network => "Dc24Volt" == network.NetworkType && "Dc24VoltRedundancy" != network.NetworkType);
        }

        /// <summary>
        /// Gets the output current value.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns></returns>
        public static double GetOutputCurrentValue(string mlfb)
        {
            // Missing product data yields 0 rather than an error.
            var currentProperty = ProductService.GetPropertyValueById(mlfb, "OutputCurrent", false);
            double current = 0;
            if (null != currentProperty)
            {
                current = currentProperty.AsDouble();
            }

            return current;
        }

        private static double GetOutputVoltageMaxValue(string mlfb)
        {
            var voltageProperty = ProductService.GetPropertyValueById(mlfb, "OutputVoltageMax", false);
            double voltage = 0;
            if (null != voltageProperty)
            {
                voltage = voltageProperty.AsDouble();
            }

            return voltage;
        }

        /// <summary>
        /// Gets the child articles of the given device that have a 24 V DC interface.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        public static IEnumerable<Article> FindConsumers(ISolutionGraph solutionGraph, Device device)
        {
            // Only direct network interfaces are checked for the Dc24Volt type.
            return solutionGraph.GetChildren<Article>(device, false).Where(a => HasD24VInterface(solutionGraph, a));
        }

        private static bool HasD24VInterface(ISolutionGraph solutionGraph, Article article)
        {
            return article.GetNetworkInterfacesDirect(solutionGraph).Any(item => item.NetworkType == "Dc24Volt");
        }

        /// <summary>
        /// Gets the power supply article.
        /// </summary>
        /// <param name="powerSupplyDevice">The power supply device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns></returns>
        public static Article GetPowerSupplyArticle(Device powerSupplyDevice, ISolutionGraph solutionGraph)
        {
            // With racks, only modules plugged into the racks are searched, and the device's own
            // articles are ignored.
            var racks = solutionGraph.GetRacks(powerSupplyDevice).ToList();
            if (racks.Any())
            {
                return racks
                       .SelectMany(rack => rack.GetPluggedModules(solutionGraph))
                       .FirstOrDefault(IsPowerSupply);
            }

            return powerSupplyDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(IsPowerSupply).FirstOrDefault();
        }

        /// <summary>
        /// Gets all power supply articles.
        /// </summary>
        /// <param name="powerSupplyDevice">The power supply device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns></returns>
        public static IEnumerable<Article> GetPowerSupplyArticles(Device powerSupplyDevice, ISolutionGraph solutionGraph)
        {
            var racks = solutionGraph.GetRacks(powerSupplyDevice).ToList();
            if (racks.Any())
            {
                return racks
                   .SelectMany(rack => rack.GetPluggedModules(solutionGraph)
                   .Where(IsPowerSupply));
            }

            return powerSupplyDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(IsPowerSupply);
        }

        private static int GetPowerSupplyConcurrencyFactor(Device powerSupply)
        {
            var dc24VConcurrencyFactor = (string)powerSupply["Dc24VoltConcurrencyFactor"];
            if (dc24VConcurrencyFactor != null)
            {
                // Parsed with the invariant culture, so the stored value must be a plain integer
                // such as "80". A non-numeric value throws FormatException.
                return int.Parse(dc24VConcurrencyFactor, CultureInfo.InvariantCulture);
            }

            return 100;
        }

        private static double GetPowerSupplyOutputCurrentValue(ISolutionGraph solutionGraph, Device powerSupply)
        {
            var powerSupplyArticle = GetPowerSupplyArticle(powerSupply, solutionGraph);
            // No power supply article means a capacity of 0 A, so any positive load fails the
            // sufficiency check.
            return null != powerSupplyArticle ? GetOutputCurrentValue(powerSupplyArticle.Mlfb) : 0;
        }

        private static double GetPowerSupplyReserve(Device powerSupply)
        {
            var loadCurrentReserve = (string)powerSupply["LoadCurrentReserve"];
            if (loadCurrentReserve != null)
            {
                // Parsed with the invariant culture, so a decimal point is expected, as in "0.5".
                // A comma decimal or other text throws FormatException.
                return double.Parse(loadCurrentReserve, CultureInfo.InvariantCulture);
            }

            return 0;
        }

        /// <summary>
        /// Gets the redundancy module information.
        /// </summary>
        /// <param name="powerSupplyDevice">The power supply device.</param>
        /// <param name="graph">The graph.</param>
        /// <returns></returns>
        public static Dc24VoltRedundancyInfo GetRedundancyModuleInfo(Device powerSupplyDevice, ISolutionGraph graph)
        {
            // Throws NullReferenceException if the device has no power supply article.
            return GetRedundancyModuleInfo(GetPowerSupplyArticle(powerSupplyDevice, graph).Mlfb);
        }

        /// <summary>
        /// Gets the redundancy module information.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        /// <returns></returns>
        public static Dc24VoltRedundancyInfo GetRedundancyModuleInfo(string mlfb)
        {
            var outputCurrent = GetOutputCurrentValue(mlfb);
            var outputVoltage = GetOutputVoltageMaxValue(mlfb);
            var deviceTypeIds = ProductService.GetDeviceTypeIdsForArticle(mlfb).ToList();

            // The redundancy module is chosen by the supply's output current in amps. 5 A or less
            // uses the first branch, above 5 up to 10 and above 10 up to 20 use their own module,
            // and above 20 needs two modules. Missing product data reads as 0 A and so falls into
            // the first branch.
            if (outputCurrent <= 5)
            {
                if (deviceTypeIds.Contains("SitopPsu6200"))
                {
                    return new Dc24VoltRedundancyInfo("6EP4346-7RB00-0AX0", 1);
                }

                // An exact comparison with 24: any other maximum output voltage, including 0 when
                // the data is missing, selects the same module as the device type check above.
                if (!outputVoltage.Equals(24d))
                {
                    return new Dc24VoltRedundancyInfo("6EP4346-7RB00-0AX0", 1);
                }

                return new Dc24VoltRedundancyInfo("6EP1964-2BA00", 1);
            }

            if (outputCurrent > 5 && outputCurrent <= 10)
            {
                return new Dc24VoltRedundancyInfo("6EP4346-7RB00-0AX0", 1);
            }

            if (outputCurrent > 10 && outputCurrent <= 20)
            {
                return new Dc24VoltRedundancyInfo("6EP4347-7RB00-0AX0", 1);
            }

            return new Dc24VoltRedundancyInfo("6EP4347-7RB00-0AX0", 2);
        }

        private static bool IsConnectedToRedundancyNetwork(ISolutionGraph solutionGraph, Accessory article)
        {
            return article.GetNetworkInterfaces(solutionGraph)
                .Where(ni => ni.NetworkType == "Dc24VoltRedundancy")
                .Any(ni => NetworkHelper.IsConnected(solutionGraph, ni));
        }

        /// <summary>
        /// Gets a value, indicating whether an element's error status changed in comparison to the given one.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="newErrorList">The new error status.</param>
        /// <returns></returns>
        public static bool IsErrorStatusChanged(Identifiable element, IList<Tuple<string, string>> newErrorList)
        {
            var errorStatus = element.GetProperty("Dc24VoltNetworkErrorStatus") as string;
            var errorTextIds = GetDc24VoltNetworkErrorTextIds(element).ToList();

            var hasError = newErrorList.Any(tuple => tuple.Item1 == "Error");
            var hasWarning = newErrorList.Any(tuple => tuple.Item1 == "Warning");

            // The stored status matches the new list only in these three cases, and Error outranks
            // Warning. A stored "Warning" with a new list holding both kinds counts as a change,
            // because that list must now yield "Error".
            var statusUnchanged = (errorStatus == "Error" && hasError) || (errorStatus == "Warning" && hasWarning && !hasError) || (errorStatus == "Ok" && !hasWarning && !hasError);

            var errorTexts = GetErrorTexts(newErrorList).ToList();

            // Text ids are compared as sets, in both directions, so order and duplicates are
            // ignored. For example, stored {A, B} and new {B, A, A} count as the same list.
            var textlistSame = errorTexts.All(errorTextIds.Contains) && errorTextIds.All(errorTexts.Contains);

            // Returns true if either the status or the set of text ids differs, so callers can
            // skip rewriting properties that would not change.
            return !statusUnchanged || !textlistSame;
        }

        /// <summary>
        /// Determines whether the specified device is a power supply device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        public static bool IsPowerSupply(Device device)
        {
            // Also covers a null device. A device family that cannot be resolved counts as not a
            // power supply.
            if (device?.DeviceTypeId == null)
            {
                return false;
            }

            return ProductService.GetDeviceFamily(device.DeviceTypeId)?.Name == "PowerSupplies";
        }

        /// <summary>
        /// Determines whether the specified article is a power supply device.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns></returns>
        public static bool IsPowerSupply(Article article)
        {
            return IsPowerSupply(ProductService, article);
        }

        /// <summary>
        /// Determines whether the specified article is a power supply device.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="article">The article.</param>
        /// <returns></returns>
        public static bool IsPowerSupply(IProductService productService, Article article)
        {
            return productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
        }

        /// <summary>
        /// Determines whether the specified article is a power supply device or a redundancy module.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns></returns>
        public static bool IsPowerSupplyOrRedundancyModule(Article article)
        {
            return IsPowerSupply(article) || IsRedundancyModule(article);
        }

        /// <summary>
        /// Determines whether the power supply has enough capacity for the selected networks.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="powerSupply">The power supply.</param>
        /// <param name="currentInNetwork">The current in network.</param>
        /// <returns></returns>
        public static bool IsPowerSupplySufficient(ISolutionGraph solutionGraph, Device powerSupply, CurrentConsumptionInfo currentInNetwork)
        {
            // currentInNetwork is expected unadjusted, because concurrency and reserve are applied
            // here.
            var powerSupplyConcurrencyFactor = GetPowerSupplyConcurrencyFactor(powerSupply);
            var powerSupplyReserve = GetPowerSupplyReserve(powerSupply);
            var adjustedCurrentInNetwork = GetAdjustedCurrentConsumption(currentInNetwork, powerSupplyReserve, powerSupplyConcurrencyFactor);
            var currentCapacity = GetPowerSupplyOutputCurrentValue(solutionGraph, powerSupply);

            // Only the nominal consumption is compared with the capacity, not the maximum. A NaN
            // consumption compares false and so reports insufficient.
            return adjustedCurrentInNetwork.CurrentConsumption <= currentCapacity;
        }

        /// <summary>
        /// Determines whether the power supply has enough capacity for the selected networks.
        /// </summary>
        /// <param name="calculationService">The calculation service.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="powerSupply">The power supply.</param>
        /// <param name="networks">The networks.</param>
        /// <returns></returns>
        public static bool IsPowerSupplySufficient(IDc24VoltCalculationService calculationService, ISolutionGraph solutionGraph, Device powerSupply, params Network.Network[] networks)
        {
            // Concurrency and reserve are applied inside GetAdjustedCurrentConsumption, so they
            // must not be applied here again.
            var currentInNetwork = GetAdjustedCurrentConsumption(calculationService, solutionGraph, powerSupply, networks);
            var currentCapacity = GetPowerSupplyOutputCurrentValue(solutionGraph, powerSupply);

            return currentInNetwork.CurrentConsumption <= currentCapacity;
        }

        /// <summary>
        /// Determines whether the specified article is a redundancy module.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns></returns>
        public static bool IsRedundancyModule(IArticle article)
        {
            return GroupService.IsMemberOfGroup(article.Mlfb, "RedundancyModule");
        }

        /// <summary>
        /// Determines whether the given network is a redundancy network.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="network">The network.</param>
        /// <returns></returns>
        public static bool IsRedundancyNetwork(ISolutionGraph solutionGraph, IProductService productService, Network.Network network)
        {
            var connectedArticles = NetworkHelper.GetConnectedArticles(solutionGraph, network).ToList();

            var hasRedundancyModule = connectedArticles.Any(IsRedundancyModule);
            var hasPowerSupply = connectedArticles.Any(IsPowerSupply);

            // A network counts as redundant only when it has both a redundancy module and a power
            // supply among its connected articles.
            return hasRedundancyModule && hasPowerSupply;
        }

        /// <summary>
        /// Determines whether the given network interface is part of a redundancy network.
        /// </summary>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="networkInterface">The network interface.</param>
        /// <returns></returns>
        public static bool IsRedundancyNetworkInterface(ISolutionGraph solutionGraph, IProductService productService, NetworkInterface networkInterface)
        {
            var network = NetworkHelper.GetNetwork(solutionGraph, networkInterface);
            // An interface that is not attached to any network is not a redundancy interface.
            return null != network && IsRedundancyNetwork(solutionGraph, productService, network);
        }

        /// <summary>
        /// Determines whether the specified article is a selectivity module.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns></returns>
        public static bool IsSelectivityModule(IArticle article)
        {
            return GroupService.IsMemberOfGroup(article.Mlfb, "SelectivityModule");
        }

        /// <summary>
        /// Determines whether [is unspecified power supply] [the specified device].
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        public static bool IsUnspecifiedPowerSupply(Device device)
        {
            // Matches the generic type id "PowerSupply" exactly, as opposed to a concrete power
            // supply type.
            return null != device &&
                   device.DeviceTypeId == "PowerSupply";
        }

        /// <summary>
        /// Sets the automatic error property of the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="messageList">The message list.</param>
        public static void SetErrorProperties(Identifiable element, List<Tuple<string, string>> messageList)
        {
            // An empty list resets the element to "Ok" with an empty text list rather than leaving
            // stale entries. IsErrorStatusChanged treats "Ok" with no texts as the match for an
            // empty list.
            if (messageList.Count == 0)
            {
                element.SetProperty("Dc24VoltNetworkErrorStatus", "Ok");
                element.SetProperty("Dc24VoltNetworkErrorText", new ScalarTypeList<object>());
            }
            else
            {
                // Each "Error" entry is moved to the front of messageList. The caller's list is
                // changed in place, and the texts built from it below follow that order.
                var hasError = false;
                for (var i = 0; i < messageList.Count; i++)
                {
                    var tuple = messageList[i];
                    if (tuple.Item1.Equals("Error"))
                    {
                        hasError = true;
                        messageList.RemoveAt(i);
                        messageList.Insert(0, tuple);
                    }
                }

                // GetErrorTexts keeps only the text ids (Item2) and drops duplicates, keeping the
                // first occurrence. The severity (Item1) survives only as the single status value
                // written below.
                var texts = GetErrorTexts(messageList);
                // The status is "Error" if any entry has severity "Error". Otherwise a non-empty
                // list always yields "Warning", whatever the other severities are.
                element.SetProperty("Dc24VoltNetworkErrorStatus", hasError ? "Error" : "Warning");
                element.SetProperty("Dc24VoltNetworkErrorText", new ScalarTypeList<object>(texts));
            }
        }

        /// <summary>
        /// Sets the HasAutoRedundancy property.
        /// </summary>
        /// <param name="powerSupply">Power supply.</param>
        /// <param name="hasAutoRedundancy">Do we have auto redundancy?</param>
        public static void SetHasAutoRedundancyProperty(Device powerSupply, bool hasAutoRedundancy)
        {
            if (null == powerSupply)
            {
                throw new ArgumentNullException("powerSupply");
            }

            // Stored with bool.ToString, as "True" or "False", which GetHasAutoRedundancyProperty
            // parses back.
            powerSupply.SetProperty("HasAutoRedundancy", hasAutoRedundancy.ToString());
        }

        public static IEnumerable<Accessory> GetSelectivityModules(ISolutionGraph solutionGraph)
        {
            return solutionGraph.GetDevices()
                .SelectMany(d => SolutionGraph.GetAccessories(d))
                .Where(IsSelectivityModule);
        }

        public static IEnumerable<NetworkInterface> GetDc24VNetworkInterface(ISolutionGraph solutionGraph, Article article)
        {
            return article.GetNetworkInterfacesDirect(solutionGraph)
                .Where(networkInterface => "Dc24Volt" == networkInterface.NetworkType);
        }
    }
}
