/*
 * Computes and arranges 24 V DC supply data for the devices, articles, network interfaces and
 * networks of a solution graph by passing each query to a calculator chosen for the device.
 * Consumer questions, such as current draw, load currents and 1L/2L supply, go to an
 * IDc24VoltCalculator picked from the device. Supply questions, such as output current, interface
 * counts and reserves, go to an IDc24VoltSupplyCalculator picked from the device type ids of an
 * article or device. The aggregate methods walk the graph to the relevant interfaces and add up
 * the per-interface results. CreateNetworkInterfaces adds separate 2L infeed interfaces to plugged
 * articles until the measured maximum consumption fits a limit, using CreateAndGetNetworkInterface
 * to try each step and RemoveNetworkInterfaces to roll it back.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;
using Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;
using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System;

namespace Cyravex.SelectionTool.Business.Calculation
{
	/// <summary>
	/// Every public method resolves its calculator from the passed device, article or interface at
	/// call time, so results follow the current contents of the graph.
	/// </summary>
	public class Dc24VoltCalculationService : IDc24VoltCalculationService
    {
        /// <summary>
        /// Display names given by GetNameForInterface to new interfaces of type Dc24VoltPowerSupply
        /// and Dc24VoltRedundancy.
        /// </summary>
        private const string NamePowerSupply = "PS";
        private const string NameRedundancy = "Redundancy";
        /// <summary>
        /// Passed to every calculator constructed here. It is used to map article numbers to device
        /// type ids and to read device families and article properties.
        /// </summary>
        private readonly IProductService _productService;

        public Dc24VoltCalculationService(IProductService productService)
		{
            _productService = productService;
		}

        /// <summary>
        /// The calculator chosen for the device's type answers this through its own property.
        /// </summary>
        public bool AreCurrentsDefinedByUser(Device device)
        {
            return GetConsumerCalculator(device).AreCurrentsDefinedByUser;
        }

        public NetworkInterface CreateAndGetNetworkInterface(ISolutionGraph solutionGraph, Article article, string interfaceType)
        {
            // Takes the highest position among the article's existing interfaces, treating an
            // unset position as -1, and adds one. With no interfaces, DefaultIfEmpty gives -1, so
            // the first interface gets 0. Example: positions 0, 2 and null give a maximum of 2, so
            // the new interface gets 3. The value is computed before Add so the new interface does
            // not count itself.
            int maxPosition = article.GetNetworkInterfaces(solutionGraph).Select(ni => ni.PositionInArticle ?? -1).DefaultIfEmpty(-1).Max() + 1;

            // Both lookups throw InvalidOperationException for an unknown interfaceType. They run
            // before anything is created, so a bad type leaves the article untouched.
            var ifcName = GetNameForInterface(interfaceType);
            var ifcType = GetNetworkType(interfaceType);

            var networkInterface = SolutionFactory.CreateNetworkInterface(ifcName, ifcType, 0, false);
            // Sets the CreatedByAutoRule flag and records which of the four 24 V types the
            // interface is. GetFirstDc24VoltNetworkInterfaceOnDevice, HasDc24VoltType and
            // IsConsumerNetworkInterface read Dc24VoltInterfaceType back later.
            networkInterface.SetBooleanProperty("CreatedByAutoRule", true);
            networkInterface.SetProperty("Dc24VoltInterfaceType", interfaceType);
            article.Add(networkInterface, solutionGraph);
            // The position is assigned after Add, once the interface belongs to the article.
            networkInterface.PositionInArticle = maxPosition;

            return networkInterface;
        }

        public void CreateNetworkInterfaces(ISolutionGraph graph, Device device, ValueWithUnit maxConsumption)
        {
            // Starts from the first 2L interface found on a module in the device's racks. A device
            // without one gets nothing added.
            var networkInterface = GetFirstDc24VoltNetworkInterfaceOnDevice(graph, device, "Dc24Volt2L");
            if (networkInterface == null)
            {
                return;
            }

            // Articles are tried in the reverse of the order GetArticlesAllPluggedInRacks returns
            // them, so the last-returned article is offered a separate infeed first.
            var articles = device.GetArticlesAllPluggedInRacks<Article>(graph).Reverse().ToList();
            // Set false at the start of each pass and true only when an added interface is kept. A
            // pass that keeps nothing ends the loop, so it stops even if the limit is never
            // reached.
            var isComputationStable = true;

            // Runs while the maximum consumption on the tracked interface, in amperes, is above
            // the limit. Example: with a limit of 8 A and 12 A on the tracked 2L, giving an
            // article its own 2L might leave 7 A on the old one. The new interface is then kept
            // and becomes the tracked one, and the next pass measures it instead.
            while (GetCurrentConsumptionMax(graph, networkInterface).As(Unit.Ampere) > maxConsumption && isComputationStable)
            {
                isComputationStable = false;
                foreach (var article in articles)
                {
                    var calculator = GetConsumerCalculator(graph, article);
                    // Only articles whose consumer calculator allows a 2L infeed are tried; all
                    // others are skipped.
                    if (calculator.CanHaveInfeed2L(graph, article))
                    {
                        // The new interface and the InfeedBySeparateDc24VoltPowerSupply flag are
                        // both set before measuring again, because the re-measure reads the
                        // changed graph.
                        var newInterface = CreateAndGetNetworkInterface(graph, article, "Dc24Volt2L");
                        article.SetProperty("InfeedBySeparateDc24VoltPowerSupply", true);
                        // The previously tracked interface is measured again. If it is still above
                        // the limit, this article's split did not help enough, so both changes are
                        // rolled back and the next article is tried.
                        if (GetCurrentConsumptionMax(graph, networkInterface).As(Unit.Ampere) > maxConsumption)
                        {
                            //interface removal needed because values have changed, undo changes
                            RemoveNetworkInterfaces(graph, newInterface.Yield());
                            article.SetProperty("InfeedBySeparateDc24VoltPowerSupply", false);
                            continue;
                        }

                        // The change is kept. The new interface becomes the one measured next, and
                        // the loop starts a new pass from the first article.
                        networkInterface = newInterface;
                        isComputationStable = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Both article lists come from the consumer calculator chosen by the device type.
        /// </summary>
        public IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
        {
            return GetConsumerCalculator(device).GetArticlesWithMandatorySeparateInfeed(solutionGraph, device);
        }

        public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device)
        {
            return GetConsumerCalculator(device).GetArticlesWithOptionalSeparateInfeed(solutionGraph, device);
        }

        private IDc24VoltSupplyCalculator GetSupplyCalculator(Article article)
        {
            return GetSupplyCalculator(article.Mlfb);
        }

        private IDc24VoltSupplyCalculator GetSupplyCalculator(Device device)
        {
            // A device carries a single type id, wrapped here in a one-item list.
            return GetSupplyCalculator([.. device.DeviceTypeId.Yield()]);
        }

        /// <summary>
        /// The product service maps the article number to its device type ids with
        /// EditionsFilterMode.None, and the resulting list decides the calculator.
        /// </summary>
        private IDc24VoltSupplyCalculator GetSupplyCalculator(string mlfb)
        {
            return GetSupplyCalculator([.. _productService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.None)]);
        }

        private IDc24VoltSupplyCalculator GetSupplyCalculator(IList<string> deviceTypes)
        {
            // The SitopPsu8600 calculator is chosen only when that id is the sole type id. An
            // article mapping to it and to other types falls through to the repository search.
            if (deviceTypes.Count == 1 && deviceTypes.Contains("SitopPsu8600"))
            {
                return new Dc24VoltCalculatorSitopPsu8600(_productService);
            }

            // Otherwise the first repository supply calculator whose DeviceTypeId is among the ids
            // is used, so repository order matters when several match. When none matches, the
            // default supply calculator is returned.
            var calculator = ServiceLocator.Current.GetInstance<IDc24VoltCalculatorRepository>().GetSupplyCalculators()
                   .FirstOrDefault(c => deviceTypes.Contains(c.DeviceTypeId));
            if (calculator != null)
            {
                return calculator;
            }
            return new Dc24VoltDefaultSupplyCalculator(_productService);
        }

        private IDc24VoltCalculator GetConsumerCalculator(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // Resolves the interface to its article, then resolves that article to its device, and
            // picks the calculator by the device.
            var article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
            return GetConsumerCalculator(solutionGraph, article);
        }

        private IDc24VoltCalculator GetConsumerCalculator(Device device)
        {
            // The switch check and the Panel family check run before the type id switch. A device
            // recognised by either gets that calculator, whatever its type id.
            if (SwitchHelper.IsSwitch(_productService, device))
            {
                return new Dc24VoltCalculatorSwitch(_productService);
            }
            // A null family gives a null name, which fails the comparison instead of throwing.
            if (_productService.GetDeviceFamily(device.DeviceTypeId)?.Name == "Panel")
            {
                return new Dc24VoltCalculatorPanel(_productService);
            }

            // Known type ids map directly to concrete calculators, and several ids share one, such
            // as ET200_MP with S7_1500.
            switch (device.DeviceTypeId)
            {
                //Calculation for different DeviceTypes
                case "S7_1200":
                    return new Dc24VoltCalculatorS71200(_productService);
                case "S7_1200_G2":
                    return new Dc24VoltCalculatorS71200G2(_productService);
                case "ET200_MP":
                case "S7_1500":
                    return new Dc24VoltCalculatorS71500Et200Mp(_productService);
                case "S7_1500_Drive_Controller":
                    return new Dc24VoltCalculatorS71500DriveController(_productService);
                case "ET200_AL":
                    return new Dc24VoltCalculatorEt200Al(_productService);
                case "ET200_SP":
                    return new Dc24VoltCalculatorEt200Sp(_productService);
                case "ET200_SP_HA":
                    return new Dc24VoltCalculatorEt200SpHa(_productService);
                case "ET200_PRO":
                    return new Dc24VoltCalculatorEt200Pro(_productService);
                case "ET200_BL":
                    return new Dc24VoltCalculatorEt200Bl(_productService);
                case "OtherDevice":
                    return new Dc24VoltCalculatorOtherDevice(_productService);
                case "IWLAN":
                    return new Dc24VoltCalculatorIwlan(_productService);
                case "NetworkSecurity":
                    return new Dc24VoltCalculatorNetworkSecurity(_productService);
                case "ET200_ECOPN":
                    return new Dc24VoltCalculatorEt200EcoPn(_productService);
                case "ET200_CLEAN":
                    return new Dc24VoltCalculatorEt200Clean(_productService);
                case "ET200_ISP":
                case "S7_400":
                    return new Dc24VoltCalculatorEt200iSp(_productService);
                case "Im174":
                case "Y_LINK":
                    return new Dc24VoltDefaultCalculatorWithoutRack(_productService);
                case "NetworkTransitions":
                    return new Dc24VoltCalculatorNetworkTransitions(_productService);
                case "OpticalLinkModules":
                    return new Dc24VoltCalculatorOpticalLinkModules(_productService);
                case "ET200_M":
                case "S7_300":
                    return new Dc24VoltCalculatorS7300Et200M(_productService);
                case "ET200_S":
                    return new Dc24VoltCalculatorEt200S(_productService);
                case "MS_M200D":
                    return new Dc24VoltCalculatorMsM200D(_productService);
                case "DalrilinRelais":
                    return new Dc24VoltCalculatorSignalConverters(_productService);
                case "FieldDataEnablement":
                    return new Dc24VoltCalculatorSimaticFde(_productService);
                case "SimaticRtlsGateway":
                    return new Dc24VoltCalculatorSimaticRtlsGateway(_productService);
                case "SIMATIC_CFU":
                    return new Dc24VoltCalculatorSimaticCfu(_productService);
                case "RemoteNetworksDevice":
                    return new Dc24VoltCalculatorRemoteCommunication(_productService);
                case "LOGO8":
                    return new Dc24VoltCalculatorLogo8(_productService);
                default:
                    //create and store new instances
                    var calculators = ServiceLocator.Current.GetAllInstances<IDc24VoltCalculator>();
                    var cachedCalculators = ServiceLocator.Current.GetInstance<IDc24VoltCalculatorRepository>().GetCalculators();
                    return calculators.Concat(cachedCalculators).FirstOrDefault(c => c.IsCalculatorFor(device))
                        ?? new Dc24VoltDefaultCalculator(_productService);
            }
        }

        private IDc24VoltCalculator GetConsumerCalculator(ISolutionGraph solutionGraph, Article article)
        {
            // Uses the device the article belongs to in the graph, so every article on one device
            // gets the same kind of calculator.
            return GetConsumerCalculator(solutionGraph.GetDevice(article));
        }

        private static IEnumerable<NetworkInterface> GetConsumerNetworkInterfaces(ISolutionGraph solutionGraph, Network network)
        {
            // Keeps only the network's interfaces whose Dc24VoltInterfaceType is 1L or 2L,
            // dropping supply and redundancy interfaces.
            return NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).Where(IsConsumerNetworkInterface);
        }

        private static IEnumerable<NetworkInterface> GetDc24VoltNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
        {
            return device.GetNetworkInterfaces(solutionGraph, "Dc24Volt");
        }

        private static IEnumerable<NetworkInterface> GetDc24VoltNetworkInterfaces(ISolutionGraph solutionGraph, Article article)
        {
            // Keeps interfaces whose NetworkType is Dc24Volt. This excludes Dc24VoltRedundancy
            // interfaces but includes 1L, 2L and power supply ones.
            return article.GetNetworkInterfaces(solutionGraph).Where(ni => ni.NetworkType == "Dc24Volt");
        }

        private static NetworkInterface GetFirstDc24VoltNetworkInterfaceOnDevice(ISolutionGraph graph, Device device, string interfaceType)
        {
            // Searches only Module articles plugged in racks, in the order the extension returns
            // them, and compares the stored type property by its ToString value. Returns null when
            // nothing matches.
            return device.GetArticlesPluggedInRacks<Module>(graph).ToList().SelectMany(module => module.GetNetworkInterfaces(graph)).Select(ni => new { ni, prop = ni.GetProperty("Dc24VoltInterfaceType") }).Where(a => a.ni.NetworkType == "Dc24Volt" && a.prop != null && a.prop.ToString() == interfaceType).Select(a => a.ni).FirstOrDefault();
        }

        private string GetNameForInterface(string interfaceType)
        {
            // Maps the four known interface types to display names; any other value throws.
            switch (interfaceType)
            {
                case "Dc24VoltPowerSupply":
                    return NamePowerSupply;
                case "Dc24VoltRedundancy":
                    return NameRedundancy;
                case "Dc24Volt1L":
                    return "1L+";
                case "Dc24Volt2L":
                    return "2L+";
                default:
                    throw new InvalidOperationException("Unknown Type of NetworkInterface.");
            }
        }

        private string GetNetworkType(string interfaceType)
        {
            // The 1L, 2L and power supply types share the Dc24Volt network type, while redundancy
            // interfaces get their own Dc24VoltRedundancy type.
            switch (interfaceType)
            {
                case "Dc24Volt1L":
                case "Dc24Volt2L":
                case "Dc24VoltPowerSupply":
                    return "Dc24Volt";
                case "Dc24VoltRedundancy":
                    return "Dc24VoltRedundancy";
                default:
                    throw new InvalidOperationException("Unknown Type of NetworkInterface.");
            }
        }

        private static bool HasDc24VoltType(NetworkInterface networkInterface, string type)
        {
            // Uses an as-cast, so a property stored as a non-string value never matches.
            // IsConsumerNetworkInterface instead compares the ToString value.
            return networkInterface.GetProperty("Dc24VoltInterfaceType") as string == type;
        }

        private static bool IsConsumerNetworkInterface(NetworkInterface networkInterface)
        {
            // A missing property gives null, which is not treated as a consumer interface.
            string networkType = networkInterface.GetProperty("Dc24VoltInterfaceType")?.ToString();
            return networkType == "Dc24Volt1L" || networkType == "Dc24Volt2L";
        }

        public double GetCurrentConsumption(ISolutionGraph solutionGraph, Network network)
        {
            // Adds up the consumption of every 1L and 2L interface on the network and returns 0
            // when there are none.
            return GetConsumerNetworkInterfaces(solutionGraph, network).Select(ni => GetCurrentConsumption(solutionGraph, ni)).DefaultIfEmpty(0).Sum();
        }

        public double GetCurrentConsumption(ISolutionGraph solutionGraph, Device device)
        {
            // Counts only the 1L and 2L interfaces among the device's 24 V interfaces.
            return GetDc24VoltNetworkInterfaces(solutionGraph, device)
                .Where(ni => IsConsumerNetworkInterface(ni))
                .Select(ni => GetCurrentConsumption(solutionGraph, ni))
                .DefaultIfEmpty(0).Sum();
        }

        public double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // Each interface is answered by the calculator of the device that owns its article. A
            // network that mixes devices therefore sums results from different calculators.
            var calculator = GetConsumerCalculator(solutionGraph, networkInterface);
            return calculator.GetCurrentConsumption(solutionGraph, networkInterface);
        }

        public double GetCurrentConsumptionOwn(ISolutionGraph solutionGraph, Article article)
        {
            var calculator = GetConsumerCalculator(solutionGraph, article);
            // Only the article is passed on, so the calculator works without the graph here.
            return calculator.GetCurrentConsumptionOwn(article);
        }

        public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            var calculator = GetConsumerCalculator(solutionGraph, networkInterface);
            return calculator.GetCurrentConsumption1L(solutionGraph, networkInterface);
        }

        public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            var calculator = GetConsumerCalculator(solutionGraph, networkInterface);
            return calculator.GetCurrentConsumption2L(solutionGraph, networkInterface);
        }

        public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            var calculator = GetConsumerCalculator(solutionGraph, articleInSegment);
            return calculator.GetCurrentConsumption(solutionGraph, articleInSegment);
        }

        public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, Article article)
        {
            var calculator = GetConsumerCalculator(solutionGraph, article);
            return calculator.GetCurrentConsumption1L(article);
        }

        public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            // Unlike the network overload, this sums every Dc24Volt interface on the article,
            // including power supply ones, not just 1L and 2L.
            return GetDc24VoltNetworkInterfaces(solutionGraph, articleInSegment).Select(ni => GetCurrentConsumptionMax(solutionGraph, ni)).DefaultIfEmpty(0).Sum();
        }

        public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, Network network)
        {
            // Sums the maxima over the network's 1L and 2L interfaces only, giving 0 when there
            // are none.
            return GetConsumerNetworkInterfaces(solutionGraph, network).Select(ni => GetCurrentConsumptionMax(solutionGraph, ni)).DefaultIfEmpty(0).Sum();
        }

        public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, Device device)
        {
            // Sums the maxima over all of the device's 24 V interfaces, without the consumer
            // filter used by the device overload of GetCurrentConsumption.
            return GetDc24VoltNetworkInterfaces(solutionGraph, device).Select(ni => GetCurrentConsumptionMax(solutionGraph, ni)).DefaultIfEmpty(0).Sum();
        }

        public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // CreateNetworkInterfaces uses this per-interface maximum to decide when to stop
            // adding 2L infeeds.
            var calculator = GetConsumerCalculator(solutionGraph, networkInterface);
            _ = HasDc24VoltType(networkInterface, "Dc24Volt2L");
            return calculator.GetCurrentConsumptionMax(solutionGraph, networkInterface);
        }

        public double GetCurrentConsumptionMax1L(ISolutionGraph solutionGraph, Article article)
        {
            var calculator = GetConsumerCalculator(solutionGraph, article);
            return calculator.GetCurrentConsumptionMax1L(article, solutionGraph);
        }

        public double GetCurrentConsumptionMax2L(ISolutionGraph solutionGraph, Article article)
        {
            var calculator = GetConsumerCalculator(solutionGraph, article);
            return calculator.GetCurrentConsumptionMax2L(article, solutionGraph);
        }

        public double GetLoadCurrent1L(ISolutionGraph solutionGraph, Article article)
        {
            // Load currents are read and written through the same calculator choice, so
            // SetLoadCurrent1L and GetLoadCurrent1L for one article go to one implementation.
            var calculator = GetConsumerCalculator(solutionGraph, article);
            return calculator.GetLoadCurrent1L(solutionGraph, article);
        }

        public double GetLoadCurrent2L(ISolutionGraph solutionGraph, Article article)
        {
            var calculator = GetConsumerCalculator(solutionGraph, article);
            return calculator.GetLoadCurrent2L(solutionGraph, article);
        }

        public ValueWithUnit GetOutputCurrent(ISolutionGraph graph, Device device)
        {
            // Picks the supply calculator by device type, then uses the first device interface
            // that this calculator treats as supplying. A device with no such interface yields a
            // null value in amperes rather than zero.
            IDc24VoltSupplyCalculator calculator = GetSupplyCalculator(device);
            NetworkInterface networkInterface = device.GetNetworkInterfaces(graph).FirstOrDefault(n => calculator.IsPowerSupplyingInterface(graph, n));
            if (networkInterface != null)
            {
                return calculator.GetOutputCurrent(graph, networkInterface);
            }

            return ValueWithUnit.CreateNull(Unit.Ampere);
        }

        public bool HasOtherSupplyVoltage(ISolutionGraph solutionGraph, Article article)
        {
            return GetConsumerCalculator(solutionGraph, article).HasOtherSupplyVoltage(article);
        }

        public bool IsDataValid(Device device)
        {
            return GetConsumerCalculator(device).IsDataValid(device);
        }

        public bool IsOutputCurrentExceeded(IEnumerable<double> currentConsumptions, string baseOnArticle, out ValueWithUnit maxOutputCurrent)
        {
            // A null or empty article number throws before the product service is queried.
            if (string.IsNullOrEmpty(baseOnArticle))
            {
                throw new ArgumentNullException(nameof(baseOnArticle));
            }
            // The article's OutputCurrent property is both returned through the out value and used
            // as the limit.
            ValueWithUnit outputCurrent = _productService.GetArticlePropertyValue(baseOnArticle, "OutputCurrent");
            maxOutputCurrent = outputCurrent;
            // Returns true if any single consumption is strictly above the limit, comparing the
            // plain numbers from AsDouble; an empty list gives false. Example: a limit of 10 with
            // consumptions 4 and 10.5 gives true, while 10 alone gives false.
            return currentConsumptions.Any(item => item > outputCurrent.AsDouble());
        }

        public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            // All four 1L/2L supply questions are answered per article by the consumer calculator
            // of its device.
            return GetConsumerCalculator(solutionGraph, article).IsSuppliedBy1L(solutionGraph, article);
        }

        public bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
        {
            return GetConsumerCalculator(solutionGraph, article).IsSuppliedBy2L(solutionGraph, article);
        }

        public bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return GetConsumerCalculator(solutionGraph, article).IsSupplyFor1L(solutionGraph, article);
        }

        public bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article)
        {
            return GetConsumerCalculator(solutionGraph, article).IsSupplyFor2L(solutionGraph, article);
        }

        public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            return GetConsumerCalculator(solutionGraph, article).NeedsNetworkInterface1L(solutionGraph, article);
        }

        public bool NeedsNetworkInterface2L(ISolutionGraph solutionGraph, Article article)
        {
            // A separate 2L interface is needed only when the calculator allows a 2L infeed and
            // the article carries InfeedBySeparateDc24VoltPowerSupply set to true, as
            // CreateNetworkInterfaces sets it.
            if (!GetConsumerCalculator(solutionGraph, article).CanHaveInfeed2L(solutionGraph, article))
            {
                return false;
            }

            var propertyValue = article.GetProperty("InfeedBySeparateDc24VoltPowerSupply");
            // A missing flag means false. Convert.ToBoolean accepts a bool or a "true"/"false"
            // string and throws FormatException for any other string.
            return propertyValue != null ? Convert.ToBoolean(propertyValue, CultureInfo.InvariantCulture) : false;
        }

        public int NumberOfNetworkInterfacesNeededForArticle(ISolutionGraph solutionGraph, Article article, string interfaceType)
        {
            // Interface counts are answered by the supply calculator, not the consumer one.
            var calculator = GetSupplyCalculator(article);
            return calculator.NumberOfNetworkInterfacesNeededForArticle(article, interfaceType, solutionGraph);
        }

        public int NumberOfNetworkInterfacesNeededForArticle(string mlfb, string interfaceType)
        {
            var calculator = GetSupplyCalculator(mlfb);
            // Builds a bare Article from the article number and passes a null graph, so the
            // calculator answers without any graph context.
            return calculator.NumberOfNetworkInterfacesNeededForArticle(new Article(mlfb), interfaceType, null);
        }

        public bool MayOnlyProvideOneConsumerPerSupplyInterface(ISolutionGraph solutionGraph, Article article)
        {
            var calculator = GetSupplyCalculator(article);
            return calculator.MayOnlyProvideOneConsumerPerSupplyInterface(solutionGraph, article);
        }

        public bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article)
        {
            return GetConsumerCalculator(solutionGraph, article).CanHaveLoadCurrent2L(solutionGraph, article);
        }


        private bool IsDc24VPowerSupply(Article article)
        {
            // The && skips the supply calculator lookup, and its product service query, unless the
            // helper already sees a power supply.
            return Dc24VoltNetworkHelper.IsPowerSupply(_productService, article) && GetSupplyCalculator(article).SupportsDc24Volt(article);
        }

        public bool IsDc24VPowerSupply(string articleMlfb)
        {
            // Wraps the article number in a new Article that is not part of any graph.
            Article article = new Article(articleMlfb);
            return IsDc24VPowerSupply(article);
        }

        public void RemoveNetworkInterfaces(ISolutionGraph solutionGraph, IEnumerable<NetworkInterface> networkInterfaces)
        {
            // Each interface is disconnected from its network and removed from the graph, in the
            // order given. CreateNetworkInterfaces uses this to roll back a rejected 2L interface.
            foreach (var ifc in networkInterfaces)
            {
                NetworkHelper.DisconnectAndRemoveNetworkInterface(solutionGraph, ifc);
            }
        }

        public void SetLoadCurrent1L(ISolutionGraph solutionGraph, Article article, double value)
        {
            var calculator = GetConsumerCalculator(solutionGraph, article);
            // Writes the value through the consumer calculator of the article's device, which
            // GetLoadCurrent1L reads back through the same lookup.
            calculator.SetLoadCurrent1L(article, value);
        }

        public void SetLoadCurrent2L(ISolutionGraph solutionGraph, Article article, double value)
        {
            var calculator = GetConsumerCalculator(solutionGraph, article);
            calculator.SetLoadCurrent2L(article, value);
        }

        public bool SupportsDetailedCalculation(Device device)
        {
            return GetConsumerCalculator(device).SupportsDetailedCalculation(device);
        }

        public bool IsPowerSupplyingInterface(ISolutionGraph graph, NetworkInterface networkInterface)
        {
            // An interface with no owning device counts as not supplying; otherwise the supply
            // calculator of its device decides.
            var device = NetworkHelper.GetDeviceForNetworkInterface(graph, networkInterface);
            return device != null && GetSupplyCalculator(device).IsPowerSupplyingInterface(graph, networkInterface);
        }

        public bool IsPowerSupply(ISolutionGraph graph, Device device)
        {
            // A device counts as a power supply if any of its interfaces supplies power, and
            // otherwise if the helper recognises the device itself.
            if (device.GetNetworkInterfaces(graph).Any(n => IsPowerSupplyingInterface(graph, n)))
            {
                return true;
            }
            return Dc24VoltNetworkHelper.IsPowerSupply(device);
        }

        public int GetPersistentConcurrencyFactor(Device powerSupply)
        {
            // The concurrency factor and the load current reserve both come from the supply
            // calculator for the power supply's device type.
            var calculator = GetSupplyCalculator(powerSupply);
            return calculator.GetPersistentConcurrencyFactor(powerSupply);
        }

        public ValueWithUnit GetPersistentLoadCurrentReserve(Device powerSupply)
        {
            var calculator = GetSupplyCalculator(powerSupply);
            return calculator.GetPersistentLoadCurrentReserve(powerSupply);
        }

        public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
        {
            // Candidates for redundant interfaces come from the consumer calculator chosen by the
            // device type.
            return GetConsumerCalculator(device).GetArticlesWhichShouldHaveRedundantNetworkInterfaces(solutionGraph, device);
        }
    }
}
