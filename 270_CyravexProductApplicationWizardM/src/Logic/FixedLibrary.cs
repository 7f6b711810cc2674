using System;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic;

/// <summary>
/// The facts that hold whatever the user chooses: the choices offered and the defaults the rules fall back to.
/// It is the base of the user's library, so resetting the user's facts leaves these in place.
/// </summary>
internal class FixedLibrary : Library
{
    /// <summary>Concurrency factors offered, in percent of the summed load (the default is 80).</summary>
    private static readonly int[] ConcurrencyFactors = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

    private readonly RuleData _ruleData;

    public FixedLibrary(RuleData ruleData)
    {
        _ruleData = ruleData;
    }

    public void Init()
    {
        var sorting = 0;
        foreach (var controllerType in _ruleData.GetControllerTypes())
        {
            var fact = FactPool.Get<AvailableControllerTypeFact>();
            fact.ControllerType = controllerType;
            fact.Sorting = sorting++;
            Add(fact);
        }

        foreach (var voltageType in Enum.GetValues<PowerSupplyInputVoltageType>())
        {
            var fact = FactPool.Get<AvailablePowerSupplyInputVoltageTypeFact>();
            fact.InputVoltageType = voltageType;
            Add(fact);
        }

        foreach (var factor in ConcurrencyFactors)
        {
            var fact = FactPool.Get<AvailableConcurrencyFactorsFact>();
            fact.Value = factor;
            Add(fact);
        }

        var controllerCount = FactPool.Get<DefaultControllerCountFact>();
        controllerCount.Count = 1;
        Add(controllerCount);

        var autoCreate = FactPool.Get<DefaultPowerSupplyAutoCreateFact>();
        autoCreate.AutoCreate = true;
        Add(autoCreate);

        Add(FactPool.Get<DefaultConcurrencyFactorFact>());
        Add(FactPool.Get<DefaultLocationTagFact>());
        Add(FactPool.Get<DefaultUnitTagFact>());
        Add(FactPool.Get<DefaultPowerSupplyInputVoltageTypeFact>());
        Add(FactPool.Get<DefaultPowerSupplyProductLineFact>());
    }
}
