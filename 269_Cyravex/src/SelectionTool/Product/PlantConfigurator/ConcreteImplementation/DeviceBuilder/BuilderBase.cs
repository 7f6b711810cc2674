/*
 * Builds one device in the solution graph by creating racks and plugging modules into them one at
 * a time, and takes back any module that leaves the device in an illegal state. AddModule drives
 * the flow. It may first plug a required left neighbour, then asks the subclass for a slot and
 * checks module count, width and address space through the calculation service. While the subclass
 * reports the load power as exceeded, it raises the power supply step by step. A successful plug
 * sets CurrentModule, which AddAccessory, AddGraphPathValues and AddModuleUserSelection then write
 * to, so those calls need a module to have been added first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Collections.Generic;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    /// <summary>
    /// Subclasses provide the slot layout, the slot chosen for each module, the rack order quantity
    /// and the load-power check. The remaining virtual hooks default to allowing everything.
    /// </summary>
    internal abstract class BuilderBase
    {
        /// <summary>
        /// Holds the plugged modules in plug order; RemoveNecessaryLeftModule relies on the last
        /// entry other than the power supply being the most recently added module.
        /// </summary>
        private readonly IList<Module> _modules = new List<Module>();
        private ICalculationService _calculationService;
        /// <summary>
        /// Power supply module chosen by TryUpgradePowerSupply. It is null until the first
        /// successful upgrade, and once set it is also an entry of _modules.
        /// </summary>
        private Module _powerSupply;

        /// <summary>
        /// Creates a new ordered device under the parent project before delegating, so the device
        /// is already in the graph when the width limit and the catalog filter are set up.
        /// </summary>
        protected BuilderBase(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, DeviceInfo deviceInfo, Project parent)
            : this(serviceWrapper, solutionGraph, deviceInfo, CreateDevice(solutionGraph, parent, deviceInfo))
        {
        }

        protected BuilderBase(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, DeviceInfo deviceInfo, Device device)
        {
            ServiceWrapper = serviceWrapper;
            SolutionGraph = solutionGraph;
            DeviceInfo = deviceInfo;
            Device = device;
            // Must run after DeviceInfo and ServiceWrapper are assigned, because the width limit
            // reads both.
            MaxWidth = CalculateMaxWidth();
            CatalogFilter = new CatalogFilterWrapper(serviceWrapper.ProductService, solutionGraph, Device);
        }

        /// <summary>
        /// Resolved from the service locator for the device type on first use, then cached for the
        /// builder's lifetime.
        /// </summary>
        protected ICalculationService CalculationService => _calculationService ?? (_calculationService = GetCalculationService());
        protected CatalogFilterWrapper CatalogFilter { get; private set; }
        public Module CurrentModule { get; private set; }
        public Slot CurrentSlot { get; set; }
        public Device Device { get; private set; }
        protected DeviceInfo DeviceInfo { get; private set; }
        private double MaxWidth { get; set; }
        public ReadOnlyCollection<Module> Modules => new ReadOnlyCollection<Module>(_modules);
        protected ServiceWrapper ServiceWrapper { get; private set; }
        public ISolutionGraph SolutionGraph { get; private set; }

        protected abstract int RackOrderQuantity { get; }

        public Accessory AddAccessory(string mlfb)
        {
            // Accessories attach to the most recently plugged module, so at least one successful
            // AddModule call must come first.
            if (null == CurrentModule)
                throw new PlantConfiguratorException("Tried to add accessory before adding module.");

            Accessory accessory = SolutionGraph.CreateAccessory(CurrentModule, mlfb);
            CreateNetworkInterfaces(accessory);

            return accessory;
        }

        protected void AddFailsafeProperty()
        {
            var failsafe = DeviceInfo.Failsafe.IsTruthy();
            Device.AddProperty("Failsafe", failsafe);
        }

        /// <summary>
        /// Writes the serialized graph path values onto CurrentModule under the accessory type's
        /// name. Unlike AddAccessory, it does not check that a module exists.
        /// </summary>
        public void AddGraphPathValues(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, AccessoryTypeItem ati)
        {
            var graphPathSerializer = new GraphPathSerializer();
            var graphPathValuesFormatted = graphPathSerializer.Serialize(graphPathValues);
            CurrentModule.SetProperty(ati.AccessoryType, graphPathValuesFormatted, true);
        }

        /// <summary>
        /// Returns true only when the module is plugged, passes every limit and can be carried by
        /// the power supply. On any failure the module, and any left neighbour plugged for it, are
        /// taken out again and false is returned.
        /// </summary>
        public bool AddModule(string mlfb)
        {
            var necessaryModulePlugged = false;
            var necessaryLeftModule = GetNecessaryLeftModule(mlfb);

            if (!string.IsNullOrEmpty(necessaryLeftModule))
            {
                // Recursive: the neighbour goes through the full plug and limit checks itself and
                // may pull in its own left neighbour.
                necessaryModulePlugged = AddModule(necessaryLeftModule);
            }

            if (!CanPlugModule(mlfb))
            {
                if (necessaryModulePlugged)
                {
                    RemoveNecessaryLeftModule();
                }
                return false;
            }

            var module = CreateModule(mlfb);
            if (!TryPlug(module))
            {
                if (necessaryModulePlugged)
                {
                    RemoveNecessaryLeftModule();
                }
                return false;
            }
            _modules.Add(module);

            // The module is already in the graph here, so the limit calculations include it.
            // Rollback removes it from both the list and the graph before dropping the neighbour,
            // so RemoveNecessaryLeftModule then finds the neighbour as the last entry.
            if (ConfigurationIsIllegal())
            {
                _modules.Remove(module);
                SolutionGraph.Remove(module);
                if (necessaryModulePlugged)
                {
                    RemoveNecessaryLeftModule();
                }
                return false;
            }

            SetModuleProperties(module);

            // Each successful upgrade moves to a supply with strictly more current. The loop
            // therefore ends either when the load fits or when no stronger supply is left.
            while (LoadPowerExceeded())
            {
                if (!CanUpgradePowerSupply() || !TryUpgradePowerSupply())
                {
                    _modules.Remove(module);
                    SolutionGraph.Remove(module);
                    if (necessaryModulePlugged)
                    {
                        RemoveNecessaryLeftModule();
                    }
                    return false;
                }
            }

            CreateNetworkInterfaces(module);
            CurrentModule = module;
            // Subclass hook, called only after the module has passed every check.
            OnModulePlugged(module);

            return true;
        }

        /// <summary>
        /// Applies the default value of every property that the device type's article filter
        /// exposes for the module. Device types without a filter, or filters that yield no items,
        /// leave the module unchanged.
        /// </summary>
        private void SetModuleProperties(Module module)
        {
            var articlePropertyFilter = ArticlePropertyFilterFactory.GetArticlePropertyFilter(Device.DeviceTypeId);
            var filteredPropertyItems =
                articlePropertyFilter?.GetFilteredPropertyItems(
                    module,
                    SolutionGraph,
                    ServiceWrapper.ProductService,
                    ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());

            if (filteredPropertyItems?.PropertyGridItems == null)
            {
                return;
            }

            foreach (var propertyGridItem in filteredPropertyItems.PropertyGridItems)
            {
                module.SetProperty(propertyGridItem.SettingName, propertyGridItem.DefaultValue, true);
            }

            // Removed even if one of the defaults above set it.
            module.RemoveProperty("EquipmentLabel");
        }

        protected void AddModuleUserSelection(IEnumerable<KeyValuePair<string, string>> userSelections)
        {
            var formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
            UserSelectionPersistenceHelper.SetUserSelectionsProperty(CurrentModule, formattedUserSelections);
        }

        /// <summary>
        /// Compares calculated input and output address usage against their maxima; exceeding
        /// either one is enough.
        /// </summary>
        protected virtual bool AddressSpaceExceeded()
        {
            var inputCurrent = CalculateIntValue("Limits.AdressSpaceIn.Current");
            var inputMax = CalculateIntValue("Limits.AdressSpaceIn.Max");

            var outputCurrent = CalculateIntValue("Limits.AdressSpaceOut.Current");
            var outputMax = CalculateIntValue("Limits.AdressSpaceOut.Max");

            return inputCurrent > inputMax || outputCurrent > outputMax;
        }

        protected double CalculateDoubleValue(string calculationType)
        {
            var vwu = CalculationService.CalculateValueWithUnit(calculationType, Device, SolutionGraph);
            return vwu.AsDouble();
        }

        protected int CalculateIntValue(string calculationType)
        {
            var vwu = CalculationService.CalculateValueWithUnit(calculationType, Device, SolutionGraph);
            return vwu.AsInt();
        }

        /// <summary>
        /// Takes the largest rack length for the device type, scales it by 1000 and caps it at the
        /// device info limit. For example, a largest length of 0.5 gives 500, and with a
        /// DeviceInfo.MaxWidth of 400 the result is 400.
        /// </summary>
        private double CalculateMaxWidth()
        {
            return Math.Min(
                Mlfbs.GetRacksForDeviceType(DeviceInfo.DeviceType.Name, ServiceWrapper.ProductService)
                    .Max(mlfb => GetRackLength(mlfb)) * 1000,
                DeviceInfo.MaxWidth);
        }

        /// <summary>
        /// A slot qualifies only when it is empty, the product service allows the module there for
        /// this device type, and the subclass's extra restrictions pass.
        /// </summary>
        protected bool CanPlugInto(Slot slot, Module module)
        {
            return !slot.HasModule(SolutionGraph) // no module in that slot
                   & ServiceWrapper.ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceInfo.DeviceType.Name, SolutionGraph)
                   && CanPlugWithAdditionalPlugRestrictions(slot, module); // Module is placeable in this slot
        }

        protected virtual bool CanPlugModule(string mlfb)
        {
            return true;
        }

        protected virtual bool CanPlugWithAdditionalPlugRestrictions(Slot slot, Module module)
        {
            return true;
        }

        protected virtual bool CanUpgradePowerSupply()
        {
            return true;
        }

        protected abstract void CreateSlots(Rack rack);

        private bool ConfigurationIsIllegal()
        {
            // Evaluated in this order with short-circuiting, so the later calculations are skipped
            // once a limit is hit.
            return ModuleCountExceeded() || IsDeviceTooLong() || AddressSpaceExceeded();
        }

        private static Device CreateDevice(ISolutionGraph solutionGraph, Project target, DeviceInfo deviceInfo)
        {
            var device = SolutionFactory.CreateDevice(deviceInfo.Name, deviceInfo.DeviceType.Name);
            device.IsOrder = true;
            ProjectHelper.AddDevice(solutionGraph, target, device);

            return device;
        }

        private static Module CreateModule(string mlfb)
        {
            var module = SolutionFactory.CreateModule(mlfb);
            module.IsOrder = true;
            return module;
        }

        private void CreateNetworkInterfaces(Article article)
        {
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ServiceWrapper.ProductService);
        }

        private Tuple<string, double> CreatePowerSupplyData(string mlfb)
        {
            // Pairs an article number with its backplane bus supply current, the value used to
            // rank power supplies.
            return Tuple.Create(mlfb, ServiceWrapper.GetDoublePropertyValue(mlfb, "CurrentSupplyBackplaneBus"));
        }

        /// <summary>
        /// Creates a rack of the article chosen by GetRackMlfb and places it in the device at the
        /// given position. Only then does the subclass create its slots, so the slots belong to a
        /// rack that is already in the graph.
        /// </summary>
        protected Rack CreateRack(bool isOrder = true, string rackType = "Central", int rackPositionInDevice = 0)
        {
            var rack = SolutionFactory.CreateRack(GetRackMlfb());
            rack.AddProperty("RackLength", "Auto");
            rack.IsOrder = isOrder;
            rack.ProposedOrderQuantity = RackOrderQuantity;
            rack.RackType = rackType;
            Device.Add(rack, SolutionGraph, rackPositionInDevice);
            CreateNetworkInterfaces(rack);
            CreateSlots(rack);

            return rack;
        }

        protected virtual string GetRackMlfb()
        {
            // Defaults to the first rack article listed for the device type, or null when there is
            // none.
            return Mlfbs.GetRacksForDeviceType(DeviceInfo.DeviceType.Name, ServiceWrapper.ProductService)
                .FirstOrDefault();
        }

        protected abstract Slot GetPluggableSlot(Module module);

        private ICalculationService GetCalculationService()
        {
            return ServiceLocator.Current.GetInstance<ICalculationServiceLocator>().GetCalculationService(DeviceInfo.DeviceType,
                ServiceWrapper.ProductService);
        }

        /// <summary>
        /// Returns the weakest supply when none is plugged yet; otherwise returns the first supply
        /// with strictly more backplane current than the current one. With supplies rated 1.0, 2.5
        /// and 4.0 and the 2.5 one plugged, it returns the 4.0 article; with the 4.0 one plugged,
        /// it returns null.
        /// </summary>
        private string GetLargerPowerSupplyMlfb()
        {
            var powerData = GetPowerSupplyData().ToList();

            if (null == _powerSupply && powerData.Any())
            {
                return powerData.First().Item1;
            }

            var currentPowerSupplyData = powerData.First(data => data.Item1 == _powerSupply.Mlfb);
            var currentPowerValue = currentPowerSupplyData.Item2;
            var nextPowerModuleData = powerData.FirstOrDefault(data => data.Item2 > currentPowerValue);

            if (nextPowerModuleData == null)
            {
                return null;
            }

            return nextPowerModuleData.Item1;
        }

        protected virtual string GetNecessaryLeftModule(string currentModuleMlfb)
        {
            return null;
        }

        private IEnumerable<Tuple<string, double>> GetPowerSupplyData()
        {
            // Candidates are the device type's members of the PowerModule24V article group, sorted
            // ascending by supply current so that the first entry is the weakest.
            var powerModules = ServiceWrapper.GetArticleGroupMembers(DeviceInfo.DeviceType.Name, "PowerModule24V");
            var powerData = powerModules.Select(CreatePowerSupplyData)
                .OrderBy(data => data.Item2);

            return powerData;
        }

        /// <summary>
        /// Prefers LengthUsable over Width and returns -1 when an article has neither, so such a
        /// rack only sets the maximum if no rack has either property.
        /// </summary>
        private double GetRackLength(string mlfb)
        {
            if (ServiceWrapper.HasProperty(mlfb, "LengthUsable"))
            {
                return ServiceWrapper.GetDoublePropertyValue(mlfb, "LengthUsable");
            }

            if (ServiceWrapper.HasProperty(mlfb, "Width"))
            {
                return ServiceWrapper.GetDoublePropertyValue(mlfb, "Width");
            }

            return -1;
        }

        protected virtual bool IsDeviceTooLong()
        {
            return CalculateDoubleValue("Limits.DeviceDimensionModules.Width") > MaxWidth;
        }

        protected virtual bool ModuleCountExceeded()
        {
            // Both limits come back from the calculation service as values with units and are
            // compared directly.
            var maxModuleCountValue = CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Max", Device, SolutionGraph);
            var moduleCount = CalculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", Device, SolutionGraph);
            return moduleCount > maxModuleCountValue;
        }

        protected virtual void OnModulePlugged(Module module)
        {
        }

        /// <summary>
        /// Removes the module other than the power supply that was appended last; only correct
        /// when the failing module is not in the list.
        /// </summary>
        private void RemoveNecessaryLeftModule()
        {
            var lastModule = _modules.LastOrDefault(m => m != _powerSupply);
            if (lastModule == null)
            {
                return;
            }

            _modules.Remove(lastModule);
            SolutionGraph.Remove(lastModule);
        }

        private bool TryPlug(Module module)
        {
            // CurrentSlot is overwritten on every attempt, including attempts for power supplies,
            // and is null after a failed one.
            CurrentSlot = GetPluggableSlot(module);

            if (null == CurrentSlot)
                return false;

            CurrentSlot.Add(module, SolutionGraph);
            return true;
        }

        /// <summary>
        /// Swaps the plugged power supply for the next stronger one. Returns false when there is no
        /// stronger supply or when the swap breaks a limit.
        /// </summary>
        private bool TryUpgradePowerSupply()
        {
            var mlfb = GetLargerPowerSupplyMlfb();
            if (mlfb == null)
            {
                return false;
            }

            if (null != _powerSupply)
            {
                // Taken out of the graph first so that its slot is free for the replacement.
                SolutionGraph.Remove(_powerSupply);
            }

            var powerModule = CreateModule(mlfb);

            if (!TryPlug(powerModule))
            {
                throw new PlantConfiguratorException("Could not plug PowerSupply.");
            }

            // On failure the new supply is removed and the old one is plugged back into whatever
            // slot the subclass picks for it. When there was no old supply, nothing is restored.
            if (ConfigurationIsIllegal())
            {
                SolutionGraph.Remove(powerModule);
                if (null == _powerSupply)
                {
                    return false;
                }
                if (!TryPlug(_powerSupply))
                {
                    throw new PlantConfiguratorException("Could not restore old PowerSupply.");
                }
                return false;
            }

            CreateNetworkInterfaces(powerModule);
            _modules.Remove(_powerSupply);
            _powerSupply = powerModule;
            // The old supply has been removed from _modules above.
            _modules.Add(_powerSupply);
            return true;
        }

        /// <summary>
        /// AddModule keeps upgrading the power supply for as long as this returns true.
        /// </summary>
        protected abstract bool LoadPowerExceeded();
    }
}
