using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.Shared.Units;
using Accessory = Cyravex.Business.SelectionTool.Model.Accessory;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using DeviceProperties = Cyravex.Business.SelectionTool.RulePrototype.DeviceProperties;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;

internal class Et200SpDevice : DeviceBase, IEt200SpDevice
{
    private readonly global::Cyravex.Business.SelectionTool.Model.Device _device;
    /// <summary>
    /// Filled on the first read of PluggedInterfaceModules and not cleared anywhere in this class,
    /// so modules plugged afterwards are not seen through this instance.
    /// </summary>
    private IReadOnlyList<IPluggedModule>? _interfaceModules;
    private IReadOnlyList<IRack>? _racks;

    public Et200SpDevice(global::Cyravex.Business.SelectionTool.Model.Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper) : base(device, ruleEngineServiceWrapper)
    {
        _device = device;
        DeviceId = device.Id;
    }

    public string DeviceId { get; }

    /// <summary>
    /// Keeps only plugged modules in the "Interfacemodule" article group;
    /// IsEngineeringSystemIntegrationPossible depends on the list order because it uses only the
    /// first entry.
    /// </summary>
    public IReadOnlyList<IPluggedModule> PluggedInterfaceModules
        => _interfaceModules ??= _device.GetArticlesPluggedInRacks<global::Cyravex.Business.SelectionTool.Model.Module>(
                SolutionGraph)
            .Where(iM => ProductService.IsMemberOfArticleGroup(iM.Mlfb, "Interfacemodule"))
            .Select(ToPluggedModule)
            .ToList();

    public IReadOnlyList<IRack> Racks
        => _racks ??= SolutionGraph.GetRacks(_device)
            .Select(ToRack)
            .ToList();

    /// <summary>
    /// Unlike the two cached lists, this is rebuilt from GetArticlesAllPluggedInRacks on every
    /// enumeration.
    /// </summary>
    public IEnumerable<IPluggedModule> PluggedModules =>
        _device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph)
            .Select(ToPluggedModule);

    public ValueWithUnit AddressSpace => CalculationService.CalculateValueWithUnit("Limits.AdressSpaceIn.Current", _device, SolutionGraph);

    public ValueWithUnit MaxAddressSpace => CalculationService.CalculateValueWithUnit("Limits.AdressSpaceIn.Max", _device, SolutionGraph);

    public IDeviceProperties DeviceProperties => new DeviceProperties(_device);

    public bool IsPropertyTrue(string propertyKey)
    {
        return _device.GetProperty(propertyKey).IsTruthy();
    }

    public ValueWithUnit EnergyMeterBytes
    {
        get
        {
            // Counts modules in the EnergyMeter group that are not also in the Siplus group and
            // reserves 42 bytes for each, so three such modules give 126 bytes.
            var modules = _device.GetArticlesPluggedInRacks<Module>(SolutionGraph).ToList();

            return modules.Where(module =>
                    ProductService.IsMemberOfArticleGroup(module.Mlfb, "EnergyMeter") &&
                    !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Siplus")
            ).Count().As(Unit.Number) * 42.As(Unit.Byte);
        }
    }

    public string GetDefaultBaseUnitMlfbFor20MmCoverModule(bool isPluggedInExGroup)
    {
        return Et200SpHelper.GetDefaultBaseUnitMlfbFor20MmCoverModule(isPluggedInExGroup, ProductService);
    }

    public string GetUniversalPowerCableForReverseStarterIlm()
    {
        return Et200SpHelper.GetUniversalPowerCableForReverseStarterIlm(ProductService);
    }

    private const string IntegrationKey = "IntegrationToEngineeringSystem";
    private const string IntegrationDefaultValue = "NoChoice";
    public bool IsEngineeringSystemIntegrationPossible(IModule module)
    {
        // With no interface module plugged, every module is accepted.
        if (PluggedInterfaceModules.Count == 0) 
            return true;

        // A missing or non-string property falls back to the default value, and the default value
        // also makes every module acceptable.
        var parameterValue = _device.GetProperty(IntegrationKey) as string ?? IntegrationDefaultValue;
        if(parameterValue == IntegrationDefaultValue)
            return true;

        var selectedInterfaceModule = PluggedInterfaceModules[0].Mlfb;

        return IntegrationToEngineeringSystemHelper.IsIntegrationPossible(module.Mlfb, parameterValue, selectedInterfaceModule, ProductService);
    }

    public void AdjustGeneratedAccessoryCount(string mlfb, int count)
    {
        var existing = _device.GetArticlesUnplugged<Accessory>(SolutionGraph)
            .Where(a => a.Mlfb == mlfb && a.GetKeyValueAsBool("CreatedByAutoRule"))
            .ToList();

        if (count == 0)
        {
            SolutionGraph.Remove(existing);
            return;
        }

        if (existing.Count == 0)
        {
            CreateUnpluggedAccessory(mlfb, count);
            return;
        }

        // Differences are settled against the existing total: for quantities 2 and 3 and a count
        // of 7, the first entry grows from 2 to 4; for a count of 1, a surplus of 4 is trimmed.
        var currentTotal = existing.Sum(a => a.ProposedOrderQuantity);
        if (currentTotal < count)
        {
            existing[0].ProposedOrderQuantity += count - currentTotal;
        }
        else if (currentTotal > count)
        {
            TrimUnpluggedAccessories(existing, currentTotal - count);
        }
    }

    private void CreateUnpluggedAccessory(string mlfb, int count)
    {
        var accessory = new Accessory(mlfb)
        {
            IsOrder = Device.IsOrder,
            ProposedOrderQuantity = count
        };
        // The flag is what lets later AdjustGeneratedAccessoryCount calls find and adjust this
        // accessory.
        accessory.SetProperty("CreatedByAutoRule", true);
        _device.Add(accessory, SolutionGraph);
    }

    /// <summary>
    /// Walks entries in list order, removing whole entries until the remainder fits inside one:
    /// quantities 2 and 3 with 4 to remove drop the first and leave the second at 1; an entry
    /// exactly equal to the remainder is removed and the loop stops.
    /// </summary>
    private void TrimUnpluggedAccessories(System.Collections.Generic.List<Accessory> existing, int toRemove)
    {
        foreach (var entry in existing)
        {
            if (entry.ProposedOrderQuantity > toRemove)
            {
                entry.ProposedOrderQuantity -= toRemove;
                break;
            }

            toRemove -= entry.ProposedOrderQuantity;
            SolutionGraph.Remove(entry);

            if (toRemove == 0)
                break;
        }
    }

}
