namespace Cyravex.SelectionTool.Business.Rules.Base;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.Helper;
using Cyravex.Shared.Units;

/// <summary>
/// Checks if the used address space input exceeds the available addresspace input.
/// </summary>
public abstract class BaseAddressSpaceInputExceededRule : BaseDeviceRule
{
    private readonly string _deviceType;

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseAddressSpaceInputExceededRule"/> class.
    /// </summary>
    /// <param name="deviceType">The specified device type.</param>
    protected BaseAddressSpaceInputExceededRule(string deviceType)
    {
        // An exceeded input address space is reported as a warning, not an error.
        RuleType = RuleTypes.Warning;
        _deviceType = deviceType;
    }

    /// <summary>
    /// Returns the changed address space by used energy meters.
    /// </summary>
    /// <param name="pluggedModules">The specified plugged modules.</param>
    /// <param name="addressSpace">The specified address space.</param>
    /// <returns>The changed address space by used energy meters.</returns>
    private ValueWithUnit ChangedAddressSpaceByEnergyMeters(
        IEnumerable<Module> pluggedModules,
        ValueWithUnit addressSpace)
    {
        var energyMeters = pluggedModules.Where(
            module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "EnergyMeter")
                      && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Siplus"));

        // Each non-Siplus energy meter lowers the used input space by 42 bytes; for example, 3
        // meters from 200 bytes leave 74 bytes.
        return addressSpace - energyMeters.Count().As(Unit.Number) * 42.As(Unit.Byte);
    }

    /// <summary>
    /// Estimates, if the condition for this rule is true or false, by checking the devices.
    /// </summary>
    /// <param name="deviceGraph">The subgraph of the current device.</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // hasModule is never reset, so once a slot with a module is found, later slots count as
        // well.
        var hasModule = false;
        var device = GetDevice(deviceGraph);

        // Devices without an interface module are skipped entirely.
        if (!HasInterfaceModule(deviceGraph, device))
        {
            return;
        }

        var slots = GetSlots(deviceGraph, device);

        foreach (var slot in slots)
        {
            foreach (var unused in slot.GetArticlesAll(deviceGraph))
            {
                if (unused is Module)
                {
                    hasModule = true;
                }
            }

            if (!hasModule)
            {
                continue;
            }

            // The values are device-wide, so they are computed at the first slot that holds a
            // module, and the loop then returns.
            var currentAddressSpaceIn = CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceIn.Current",
                device,
                deviceGraph);
            var maxAddressSpaceIn = CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceIn.Max",
                device,
                deviceGraph);

            var pluggedModules = device
                .GetArticlesPluggedInRacks<Module>(deviceGraph)
                .ToList();

            // The energy meter adjustment applies only when this specific module is plugged in.
            var redLampSignalert = pluggedModules
                .FirstOrDefault(module => module.Mlfb == "6ES7155-6AR01-0AN0");

            if (redLampSignalert != null)
            {
                currentAddressSpaceIn = ChangedAddressSpaceByEnergyMeters(pluggedModules, currentAddressSpaceIn);
            }

            // If either value cannot be calculated, no violation is raised.
            if (currentAddressSpaceIn.IsNull || maxAddressSpaceIn.IsNull)
            {
                return;
            }

            // Equal to the maximum is still allowed.
            if (currentAddressSpaceIn <= maxAddressSpaceIn)
            {
                return;
            }

            ConstraintViolations.Add(
                new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[]
                    {
                        currentAddressSpaceIn.AsUnit(Unit.Byte),
                        maxAddressSpaceIn.AsUnit(Unit.Byte)
                    }
                });

            // One violation at most per device; later slots are not examined.
            return;
        }
    }

    /// <summary>
    /// Determines whether the specified device contains an interfacemodule.
    /// </summary>
    /// <param name="deviceGraph">The subgraph of the current device.</param>
    /// <param name="device">The specified device.</param>
    /// <returns><c>True</c> if the device contains an interfacemodule, else <c>false</c>.</returns>
    private bool HasInterfaceModule(ISolutionGraph deviceGraph, Device device)
    {
        return device.GetArticlesAllPluggedInRacks<Article>(deviceGraph)
            .Any(x => ProductService.IsMemberOfArticleGroup(x.Mlfb, "Interfacemodule"));
    }

    /// <summary>
    /// Gets the slots.
    /// </summary>
    /// <param name="deviceGraph">The subgraph of the current device.</param>
    /// <param name="device">The specified device.</param>
    /// <returns>Slots contained in the specified device.</returns>
    private static IEnumerable<Slot> GetSlots(ISolutionGraph deviceGraph, Device device)
    {
        // Each rack's slots are materialized before flattening them into one sequence.
        return deviceGraph.GetRacks(device)
            .Select(rack => deviceGraph.GetSlots(rack).ToList())
            .SelectMany(slots => slots);
    }

    /// <summary>
    /// Gets the calculation service.
    /// </summary>
    /// <value>
    /// The calculation service.
    /// </value>
    protected Cyravex.Business.SelectionTool.Services.ICalculationService CalculationService =>
        CalculationServiceHelper.GetCalculationService(
            _deviceType,
            this,
            CalculationServiceLocator);

    /// <summary>
    /// Condition for the Rule
    /// </summary>
    /// <returns>
    /// <c>True</c> if the rule was triggered, otherwise <c>false</c>.
    /// </returns>
    public override bool When()
    {
        // Each subclass instance checks only devices of the type passed to its constructor.
        return base.When()
               && IterateDevices(d => _deviceType == d.DeviceTypeId);
    }
}
