/*
 * Adds 24 V DC power supply units to a configured solution graph and wires them into power and
 * Profinet networks. CreateDevices drives the flow for each project. The 1L DC interfaces of a
 * project's devices share one new Dc24Volt network fed by a single supply, while each 2L interface
 * gets its own network and supply. Supplies are picked from the product catalogue by predicates
 * built from the user's PowerSupply page options and the current each network needs. A rules
 * engine is given devices, fired and then cleared, and the names of created supplies are kept per
 * project so that only those devices later get Profinet addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;

using Cyravex.Business.Configuration;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Collections;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Net;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder;

/// <summary>
/// The constructor reads the options and builds the rules engine once, so an instance keeps the
/// Model values it saw at construction.
/// </summary>
internal class PowerSupplyDeviceCreator : DeviceCreator
{
    /// <summary>
    /// Same collector as the one passed to the base; used only in the constructor to find the IO
    /// controller.
    /// </summary>
    private readonly DeviceCollector _deviceCollector;
    /// <summary>
    /// First collected device that IoControllerHelper accepts as IO controller, or null when none
    /// is found; it is passed unchanged to SetIoController.
    /// </summary>
    private readonly Device _ioController;
    /// <summary>
    /// Percentage from the ConcurrencyFactor option; GetMaxPossibleCurrent divides it by 100, so 80
    /// means 0.8.
    /// </summary>
    private int _concurrencyFactor;
    private IDc24VoltCalculationService _dc24VoltCalcService;
    private IRulesEngine _engine;
    /// <summary>
    /// Raw InputVoltage option text, compared in GetPredicates against the InputTension ids.
    /// </summary>
    private string _phase;
    /// <summary>
    /// Device type converted from the ProductLine option; a catalogue entry must have exactly this
    /// DeviceType to be chosen.
    /// </summary>
    private string _productLine;
    private bool _redundancy;


    /// <summary>
    /// Maps each project to the names of the supply devices created in it. BuildPowerSupplyDevice
    /// fills it and CreateProfinetNetworkInterfaces reads it, so a project with no created supply
    /// gets no Profinet setup.
    /// </summary>
    private Dictionary<Project, List<string>> ProjectDeviceNameDictionary { get; set; } = new Dictionary<Project, List<string>>();

    public PowerSupplyDeviceCreator(ResultCalculatorBase resultCalculator, CompositionToProjectMapping compositionToProjectMapping, DeviceCollector deviceCollector)
        : base(resultCalculator, compositionToProjectMapping, deviceCollector)
    {
        _deviceCollector = deviceCollector;

        // Options must be loaded before any predicate or current calculation reads them, and the
        // engine must exist before CreateDevices asserts devices.
        LoadServices();
        LoadSelectedOptions();
        InitializeRulesEngine();
        
        // Runs once, before any supply has been created, so no supply created here can become the
        // controller.
        _ioController = _deviceCollector.Devices.FirstOrDefault(device => IoControllerHelper.CanBeIoController(this.SolutionGraph, this.ServiceWrapper.ProductService, device));
    }

    /// <summary>
    ///     Create Power Supply device
    /// </summary>
    private Device BuildPowerSupplyDevice(Project project, IEnumerable<Predicate<PowerSupplyData>> predicates)
    {
        // Keeps the catalogue entries that pass every predicate. With GetPredicates these match
        // the product line, exclude Siplus articles, match the input voltage and must be
        // sufficient for the required current.
        var validPowerSupplies = Dc24VoltUpdatePsPropertiesHelper.GetAllConcretePowerSupplyData(this.ServiceWrapper.ProductService).ToList().Where(
            powerSupply => predicates.All(p =>  p(powerSupply))).ToList();

        validPowerSupplies.Sort();

        // The pick is decided by ascending Mlfb; because OrderBy is stable, the Sort above only
        // affects entries that share an Mlfb.
        var cheapestReplacement = validPowerSupplies
            .OrderBy(ps => ps.Mlfb)
            .FirstOrDefault();

        // When no entry matches, an error is recorded and null is returned, and the caller then
        // skips adding and connecting.
        if (null == cheapestReplacement)
        {
            this.AddErrorMessage("PlantConfigurator.ErrorMessage.NoSufficientPowerSupplyFound");
            return null;
        }

        var deviceName = CreateDeviceName(project, cheapestReplacement.DeviceType);
        var powerSupply = AddNewDevice(cheapestReplacement.DeviceType, deviceName, project);

        // Records the name so that CreateProfinetNetworkInterfaces can later find this device
        // among the project's devices.
        if (ProjectDeviceNameDictionary.ContainsKey(project))
        {
            ProjectDeviceNameDictionary[project].Add(deviceName);
        }
        else
        {
            ProjectDeviceNameDictionary.Add(project, new List<string> { deviceName });
        }

        var psArticle = Cyravex.Business.SelectionTool.Helper.SolutionProductHelper.CreateArticle(cheapestReplacement.Mlfb, this.ServiceWrapper.ProductService, cheapestReplacement.DeviceType);
        powerSupply.Add(psArticle, this.SolutionGraph);
        psArticle.IsOrder = true;

        // Runs the rules on the new device alone and retracts it, before the caller connects the
        // supply's network interfaces.
        CreateNetworkInterfacesForDevices(powerSupply.Yield());

        // Stored as the integer percentage in text form, for example "80".
        powerSupply.SetProperty("Dc24VoltConcurrencyFactor", this._concurrencyFactor.ToString(), true);

        return powerSupply;
    }


    /// <summary>
    /// Connects nothing unless the network is one of the Dc24Volt types. A SitopPsu8600 gets only
    /// its last interface connected, and any other supply gets all of its interfaces, of any type.
    /// </summary>
    private void ConnectPowerSupplyIntoPowerNetwork(Device powerSupply, Network network)
    {
        if (!NetworkTypes.Dc24VoltTypes.Contains(network.NetworkType))
        {
            return;
        }

        var allNetworkInterfacesPowerSupply = powerSupply.GetNetworkInterfaces(this.SolutionGraph);
            
        if (powerSupply.DeviceTypeId.Equals("SitopPsu8600"))
        {
            NetworkHelper.Connect(this.SolutionGraph, allNetworkInterfacesPowerSupply.LastOrDefault(), network);
            return;
        }

        foreach (var networkInterface in allNetworkInterfacesPowerSupply)
        {
            NetworkHelper.Connect(this.SolutionGraph, networkInterface, network);
        }
    }

    /// <summary>
    ///     Connect Power supply into network
    /// </summary>
    private void CreateAndConnectPowerSupply(Project project, Network network)
    {
        // The current is computed from the loads already on the network, so both callers connect
        // the interfaces before this call.
        var requiredCurrent = GetRequiredOutputCurrent(network);
        var predicates = GetPredicates(requiredCurrent);

        var powerSupply = BuildPowerSupplyDevice(project, predicates);
        if (null != powerSupply)
        {
            // The supply joins the collector, so CreatePowerSuppliesForProject_2L, which runs
            // after the 1L step, also iterates over supplies created there.
            DeviceCollector.AddDevice(powerSupply);
            ConnectPowerSupplyIntoPowerNetwork(powerSupply, network);
            // Stored as "True" or "False", following bool.ToString.
            powerSupply.SetProperty("HasAutoRedundancy", this._redundancy.ToString(), true);
        }
    }

    /// <summary>
    ///     Create devices
    /// </summary>
    public override void CreateDevices(IResultWorker worker)
    {
        // Runs the rules for every collected device first, so their Dc24Volt interfaces exist
        // before the 1L pass reads them.
        CreateNetworkInterfacesForDevices(this.DeviceCollector.AllDevices);

        var projects = this.SolutionGraph.GetAllProjectsInGraph().ToList();
        projects.ForEach(project =>
        {
            CreatePowerSuppliesForProject_1L(project);
            CreatePowerSuppliesForProject_2L(project);
        });

        // A second pass asserts every supply in the collector, including those created above, then
        // fires the rules and retracts them.
        GetAllPowerSupplies().ToList().ForEach(d => _engine.Assert(d));
        ExecuteRulesEngine();

        // Profinet setup runs only after every project has its supplies.
        projects.ForEach(CreateProfinetNetworkInterfaces);
    }

    private void CreateNetworkInterfacesForDevices(IEnumerable<Device> devices)
    {
        // ExecuteRulesEngine retracts all facts afterwards, so no run sees devices asserted by an
        // earlier one.
        devices.ForEach(d => _engine.Assert(d));
        ExecuteRulesEngine();
    }

    /// <summary>
    ///     Create powersupply devices for given project
    /// </summary>
    private void CreatePowerSuppliesForDevice_2L(Project project, Device device)
    {
        // With a required current of 0, this checks that at least one entry passes the product
        // line, Siplus and input filters. It also keeps GetMaxPossibleCurrent from calling Last on
        // an empty list.
        if (!GetConformPowerSupplies(Dc24VoltUpdatePsPropertiesHelper.GetAllConcretePowerSupplyData(this.ServiceWrapper.ProductService), GetPredicates(0)).Any())
        {
            this.AddErrorMessage("PlantConfigurator.ErrorMessage.NoSufficientPowerSupplyFound");
            return;
        }

        // Interfaces are bounded by the most one supply can serve. For example, a strongest supply
        // of 40 A with concurrency 80 gives 40 / 0.8 = 50 A.
        _dc24VoltCalcService.CreateNetworkInterfaces(this.SolutionGraph, device, GetMaxPossibleCurrent());
        
        // Each 2L interface gets its own network and supply in
        // CreatePowerSupplyForNetworkInterface.
        foreach (var ni in device.GetNetworkInterfaces(this.SolutionGraph, "Dc24Volt").Where(ni => ni.GetProperty("Dc24VoltInterfaceType").ToString() == "Dc24Volt2L"))
        {
            CreatePowerSupplyForNetworkInterface(project, ni);        
        }
    }
        
    private void CreatePowerSuppliesForProject_1L(Project project)
    {
        // Includes every collected device of the project, not only devices created by this class.
        var firstLevelDevices = this.DeviceCollector.AllDevices.Where(device => this.SolutionGraph.GetProject(device) == project).ToList();
        if(!firstLevelDevices.Any())
        {
            return;
        }

        // A project whose devices have no 1L interface gets no network and no supply.
        var dcNetworkInterfaces = firstLevelDevices.SelectMany(GetAll1LInterfacesForDevice).ToList();
        if (!dcNetworkInterfaces.Any())
        {
            return;
        }
        
        // One shared network for all of the project's 1L interfaces, so a single supply is sized
        // for their combined load.
        var dc24VoltNetwork = NetworkHelper.CreateNetworkInLocalGraph(this.SolutionGraph, "Dc24Volt", this.ServiceWrapper.CurrentCulture, this.ServiceWrapper.ProductService);
        foreach (var networkInterface in dcNetworkInterfaces)
        {
            NetworkHelper.Connect(this.SolutionGraph, networkInterface, dc24VoltNetwork);
        }
        CreateAndConnectPowerSupply(project, dc24VoltNetwork);
    }

    private void CreatePowerSuppliesForProject_2L(Project project)
    {
        foreach (var device in this.DeviceCollector.AllDevices
                     .Where(device => this.SolutionGraph.GetProject(device) == project).ToList())
        {
            // Devices whose type id contains Sitop, such as SitopPsu8600, are skipped and get no
            // 2L supplies of their own.
            if (!device.DeviceTypeId.Contains("Sitop"))
            {
                CreatePowerSuppliesForDevice_2L(project, device);
            }
        }
    }

    
    private void CreatePowerSupplyForNetworkInterface(Project project, NetworkInterface ni)
    {
        // Unlike the 1L case, each call makes a new network that holds only this one interface.
        var dc24VoltNetwork = NetworkHelper.CreateNetworkInLocalGraph(this.SolutionGraph, "Dc24Volt", this.ServiceWrapper.CurrentCulture, this.ServiceWrapper.ProductService);
        
        NetworkHelper.Connect(this.SolutionGraph, ni, dc24VoltNetwork);
        CreateAndConnectPowerSupply(project, dc24VoltNetwork);
    }

    /// <summary>
    ///     Create network interfaces for Profinet networks
    /// </summary>
    private void CreateProfinetNetworkInterfaces(Project project)
    {
        var projectDevices = ProjectHelper.GetDevices(this.SolutionGraph, project, false).ToList();
        if (!projectDevices.Any())
        {
            return;
        }

        if (!ProjectDeviceNameDictionary.ContainsKey(project))
        {
            return;
        }

        // Matches by name, so any project device whose name equals a recorded supply name is
        // included.
        var devicesWithPsu = projectDevices.Where(d => ProjectDeviceNameDictionary[project].Contains(d.Name));

        // Takes the first Ethernet network in the whole graph. When there is none, address is
        // null, but the loop continues before using it.
        var profinetNetwork = NetworkHelper.GetNetworks(this.SolutionGraph, "Ethernet").FirstOrDefault();
        var address = this.GetHighestIpAddress(profinetNetwork);

        foreach (var device in devicesWithPsu)
        {
            // Modules still get interfaces and ports even when no Ethernet network exists.
            foreach (var module in device.GetArticlesAllWithOrderOnly<Module>(this.SolutionGraph, false))
            {
                Cyravex.Business.SelectionTool.Helper.SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(module, this.SolutionGraph, this.ServiceWrapper.ProductService);
            }

            if (null == profinetNetwork)
            {
                continue;
            }

            var networkInterface = device.GetNetworkInterfaces(this.SolutionGraph, "Profinet").FirstOrDefault();
            if (networkInterface == null)
            {
                continue;
            }

            // Each device with a Profinet interface takes the current address, and the next one
            // gets it after IncrementAddress. Devices without such an interface use up no address.
            networkInterface.Address = address.ToString();
            networkInterface.SubnetMask = IpAddressHelper.SubnetMasks.ClassC.ToString();

            NetworkHelper.Connect(this.SolutionGraph, networkInterface, profinetNetwork);
            address = IpAddressHelper.IncrementAddress(address);
            SetIoContollerAndIoDevices(device);
        }
    }


    /// <summary>
    /// RetractAll clears the facts after firing, so the next batch of asserted devices starts
    /// empty.
    /// </summary>
    private void ExecuteRulesEngine()
    {
        _engine.FireAllRules();
        _engine.RetractAll();
    }

    /// <summary>
    /// Lazily yields only the Dc24Volt interfaces whose Dc24VoltInterfaceType is exactly
    /// Dc24Volt1L; the 2L filter is written inline in CreatePowerSuppliesForDevice_2L.
    /// </summary>
    private IEnumerable<NetworkInterface> GetAll1LInterfacesForDevice(Device device)
    {
        var networkInterfaces = device.GetNetworkInterfaces(this.SolutionGraph, "Dc24Volt");
        foreach (var networkInterface in networkInterfaces)
        {
            if (networkInterface.GetProperty("Dc24VoltInterfaceType").ToString() == "Dc24Volt1L")
            {
                yield return networkInterface;
            }
        }
    }
        
    /// <summary>
    ///     Get all power supply devices
    /// </summary>
    private IEnumerable<Device> GetAllPowerSupplies()
    {
        // A device counts as a supply only when its type id is listed in
        // DeviceTypes.PowerSupplies.All.
        return this.DeviceCollector.AllDevices.Where(device => DeviceTypes.PowerSupplies.All.Contains(device.DeviceTypeId));
    }



    /// <summary>
    ///     With the list of predicates (depending on settings) the PowerSupplyData will be selected
    /// </summary>
    private IEnumerable<PowerSupplyData> GetConformPowerSupplies(IEnumerable<PowerSupplyData> powerSupplies, IEnumerable<Predicate<PowerSupplyData>> predicates)
    {
        // Lazy filter; an entry must satisfy every predicate, and an empty predicate list lets
        // every entry through.
        return powerSupplies.Where(ps => predicates.All(p => p(ps)));
    }

    /// <summary>
    /// Returns null without a network. Otherwise it gathers every non-empty Profinet address of the
    /// connected devices and asks FindNextFreeIp for a free address between the base IP option and
    /// 255.255.255.255. IPAddress.Parse throws on a malformed stored address.
    /// </summary>
    private IPAddress GetHighestIpAddress(Network network)
    {
        if (null == network)
        {
            return null;
        }

        var connectedDevices = NetworkHelper.GetConnectedDevices(this.SolutionGraph, network);

        var highestExistingAddresses = new List<IPAddress>();
        foreach (var device in connectedDevices)
        {
            var profinetNetworkInterfaces = device.GetNetworkInterfaces(this.SolutionGraph, "Profinet")
                .Where(i => !string.IsNullOrEmpty(i.Address)).ToList();
            if (profinetNetworkInterfaces.Any())
            {
                highestExistingAddresses.AddRange(profinetNetworkInterfaces.Select(networkInterface => IPAddress.Parse(networkInterface.Address)).ToList());
            }
        }

        var baseIpAddressValue = StructureHelper.GetBaseIpAddressOption(Model);
        return IpAddressHelper.FindNextFreeIp(highestExistingAddresses, IPAddress.Parse(baseIpAddressValue.Value), IPAddress.Broadcast);
    }

    private ValueWithUnit GetMaxPossibleCurrent()
    {
        var allPowerSupplies = Dc24VoltUpdatePsPropertiesHelper.GetAllConcretePowerSupplyData(this.ServiceWrapper.ProductService).ToList();
        var predicates = GetPredicates(0);
        
        var conformPowerSupplies = GetConformPowerSupplies(allPowerSupplies, predicates);
        
        var mostPowerfulPSU = GetMostPowerfulPowerSupply(conformPowerSupplies.ToList());

        // Dividing by the concurrency fraction makes the result larger than the supply's output
        // whenever the factor is below 100.
        return mostPowerfulPSU.OutputCurrent.As(Unit.Ampere) / (_concurrencyFactor / 100.0);
    }

    /// <summary>
    ///     Get most powerful available power supply 
    /// </summary>
    public PowerSupplyData GetMostPowerfulPowerSupply(List<PowerSupplyData> powerSupplies)
    {
        // Sorts the caller's list in place by PowerSupplyData's own ordering and returns its last
        // entry; Last throws on an empty list.
        powerSupplies.Sort();
        return powerSupplies.Last();
    }


    /// <summary>
    ///     Create predicates for filtering PowerSupplies 
    /// </summary>
    private IEnumerable<Predicate<PowerSupplyData>> GetPredicates(double outputCurrent)
    {
        // The lambdas read the option fields when they are evaluated. OnePhaseAC accepts
        // OnePhaseAc or OnePhaseAcDc, ThreePhaseAC accepts only ThreePhaseAc, and both
        // OnePhaseACOrDC and DC accept OnePhaseAcDc or Dc. OneAndTwoPhaseAC accepts only
        // OneTwoPhaseAc, and any other option text matches nothing.
        return new List<Predicate<PowerSupplyData>>
        {
            ps => ps.DeviceType == this._productLine,
            ps => !this.ServiceWrapper.ProductService.IsMemberOfArticleGroup(ps.Mlfb, "Siplus"),
            ps =>
            {
                var matchesInput = (this._phase == "InputTension.OnePhaseAC" &&
                                    (ps.InputVoltageType == InputVoltageType.OnePhaseAc || ps.InputVoltageType == InputVoltageType.OnePhaseAcDc))
                                   || (this._phase == "InputTension.ThreePhaseAC" && ps.InputVoltageType == InputVoltageType.ThreePhaseAc)
                                   || (this._phase == "InputTension.OnePhaseACOrDC" && (ps.InputVoltageType == InputVoltageType.OnePhaseAcDc || ps.InputVoltageType == InputVoltageType.Dc))
                                   || (this._phase == "InputTension.OneAndTwoPhaseAC" && ps.InputVoltageType == InputVoltageType.OneTwoPhaseAc)
                                   || (this._phase == "InputTension.DC" && (ps.InputVoltageType == InputVoltageType.OnePhaseAcDc || ps.InputVoltageType == InputVoltageType.Dc));

                return matchesInput;
            },
            ps => Dc24VoltUpdatePsPropertiesHelper.IsPowerSupplySufficient(ps, outputCurrent)
        };
    }

    /// <summary>
    ///     Get required output current
    /// </summary>
    private double GetRequiredOutputCurrent(Network network)
    {
        // Fetched from the service locator on each call instead of reusing _dc24VoltCalcService.
        var dc24VoltCalculationService = ServiceLocator.Current.GetInstance<ICalculationServiceLocator>().GetDc24VoltCalculationService(this.ServiceWrapper.ProductService);
        
        var ioCurrent = dc24VoltCalculationService.GetCurrentConsumption(this.SolutionGraph, network);
        var ioCurrentMax = dc24VoltCalculationService.GetCurrentConsumptionMax(this.SolutionGraph, network);
        var currentConsumptionInfo = new CurrentConsumptionInfo(ioCurrent, true, ioCurrentMax, true);
        
        // Takes the larger of typical and maximum consumption, so 3 A and 5 A give 5 A.
        // GetRequiredCurrent then applies the concurrency factor, with 0 as its first argument.
        var maxIoCurrent = Math.Max(currentConsumptionInfo.CurrentConsumption, currentConsumptionInfo.CurrentConsumptionMax);
        return Dc24VoltUpdatePsPropertiesHelper.GetRequiredCurrent(0, maxIoCurrent, this._concurrencyFactor);
    }

    private void InitializeRulesEngine()
    {
        var rulesEngineFactory = ServiceLocator.Current.GetInstance<IRulesEngineFactory>();
        var equipmentIdentifierService = new NullEquipmentIdentifierService(ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());

        // Only the graph, the product, locale, change tracking and group services, a new
        // TransactionNotificationService and the wrapped equipment identifier service are
        // supplied; every other argument is null.
        this._engine = rulesEngineFactory.Construct(this.SolutionGraph, this.ServiceWrapper.ProductService, this.ServiceWrapper.LocaleAppComponent, null,
            this.ServiceWrapper.ChangeTrackingService,
            null,
            null,
            this.ServiceWrapper.GroupService,
            null,
            null,
            new TransactionNotificationService(),
            null,
            equipmentIdentifierService,
            null,
            null,
            null,
            null,
            null,
            null,
            null);
    }

    /// <summary>
    ///     Load selected options
    /// </summary>
    private void LoadSelectedOptions()
    {
        // All four options are read from the PowerSupply page of the Model.
        var productLine = UserSelectionStructureHelper.GetStringOnPage(this.Model, "PowerSupply", "ProductLine").Value;
        this._productLine = Dc24VoltUpdatePsPropertiesHelper.ConvertFromTextIdToDeviceType(productLine);
        this._redundancy = UserSelectionStructureHelper.GetBoolOnPage(this.Model, "PowerSupply", "Redundancy").Value;
        this._phase =  UserSelectionStructureHelper.GetStringOnPage(this.Model, "PowerSupply", "InputVoltage").Value;
        var concurrencyFactor = UserSelectionStructureHelper.GetStringOnPage(this.Model, "PowerSupply", "ConcurrencyFactor").Value;
        // Used by GetRequiredOutputCurrent, GetMaxPossibleCurrent and the
        // Dc24VoltConcurrencyFactor property.
        this._concurrencyFactor = Dc24VoltUpdatePsPropertiesHelper.ConcurrencyStringToInt(concurrencyFactor);
    }

    /// <summary>
    ///     load services
    /// </summary>
    private void LoadServices()
    {
        // This instance creates the 2L interfaces in CreatePowerSuppliesForDevice_2L.
        this._dc24VoltCalcService = ServiceLocator.Current.GetInstance<ICalculationServiceLocator>().GetDc24VoltCalculationService(this.ServiceWrapper.ProductService);
    }

    /// <summary>
    ///     Set the controller (and device) to the network interfaces (of 'Profinet' network) of a given device
    /// </summary>
    private void SetIoContollerAndIoDevices(Device device)
    {
        // Marks the device as an IO device first. The controller found at construction is assigned
        // only if IoControllerHelper then reports the device as one.
        IoControllerHelper.SetIoDevice(this.SolutionGraph, this.ServiceWrapper.ProductService, device, true);

        if (IoControllerHelper.IsIoDevice(this.SolutionGraph, this.ServiceWrapper.ProductService, device))
        {
            IoControllerHelper.SetIoController(this.SolutionGraph, this.ServiceWrapper.ProductService, device, this._ioController);
        }
    }
}
