/*
 * Reports an error when a device's output address space exceeds its maximum, with both values
 * computed by the calculation service for the configured device type. The check runs only on
 * devices that have an interface-module article in a rack, and only when both limits can be
 * computed. When one particular article number is plugged, the current value is first lowered for
 * each energy meter. A violation carries both values in bytes, and the device and its graph are
 * then retracted.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.Base.Helper;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseAddressSpaceOutputExceededRule : BaseDeviceRule
{
    private readonly string _deviceType;

    protected BaseAddressSpaceOutputExceededRule(string deviceType)
    {
        _deviceType = deviceType;
        RuleType = "Error";
    }

    /// <summary>
    /// Subtracts 42 bytes for each plugged module that is in the EnergyMeter group and not in the
    /// Siplus group; for example, three such meters turn 300 bytes into 174 bytes.
    /// </summary>
    private ValueWithUnit ChangedAddressSpaceByEnergyMeters(IEnumerable<Module> pluggedModules, ValueWithUnit addressSpace)
    {
        var energyMeters = pluggedModules.Where(module =>
            ProductService.IsMemberOfArticleGroup(module.Mlfb, "EnergyMeter")
            && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "Siplus"));

        return addressSpace - (energyMeters.Count() * 42).As(Unit.Byte);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // Devices without any interface module in their racks are not checked at all.
        if (!device.GetArticlesAllPluggedInRacks<Article>(deviceGraph)
                .Any(x => ProductService.IsMemberOfArticleGroup(x.Mlfb, "Interfacemodule")))
        {
            return;
        }

        var addressSpaceOutputCurrent = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Current", device, deviceGraph);
        var addressSpaceOutputMax = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Max", device, deviceGraph);

        // A null value means a limit could not be calculated, so no verdict is given.
        if (addressSpaceOutputCurrent.IsNull || addressSpaceOutputMax.IsNull)
        {
            return;
        }

        var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

        // The energy-meter reduction applies only when this exact article number is among the
        // plugged modules.
        if (pluggedModules.FirstOrDefault(module => module.Mlfb == "6ES7155-6AR01-0AN0") != null)
        {
            addressSpaceOutputCurrent = ChangedAddressSpaceByEnergyMeters(pluggedModules, addressSpaceOutputCurrent);
        }

        // Equality counts as within the limit, so only a strictly larger current value is
        // reported.
        if (addressSpaceOutputCurrent <= addressSpaceOutputMax)
        {
            return;
        }

        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[] { addressSpaceOutputCurrent.AsUnit(Unit.Byte), addressSpaceOutputMax.AsUnit(Unit.Byte) }
        });
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    /// <summary>
    /// Resolved anew on every access through the helper, keyed by the device type passed to the
    /// constructor.
    /// </summary>
    protected ICalculationService CalculationService => CalculationServiceHelper.GetCalculationService(_deviceType, this, CalculationServiceLocator);

    /// <summary>
    /// Both the base condition and IterateDevices must hold, and IterateDevices is given a filter
    /// on the configured device type id.
    /// </summary>
    public override bool When()
    {
        return base.When() && IterateDevices(d => _deviceType == d.DeviceTypeId);
    }
}
