/*
 * For each effective input voltage type fact, looks up the product lines for that voltage in
 * RuleData. It asserts one AvailablePowerSupplyProductLineFact per line, keyed by the fact's
 * controller id. The private AvailableProductLine pair carries the controller id and line from the
 * projection into Create.
 */
using System;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// Evaluates available power supply product lines depending on the effective voltage type
/// </summary>
internal class AvailablePowerSupplyProductLinesRule : Rule<RuleData>
{
    protected override Evaluator GetEval()
    {
        return For<EffectivePowerSupplyInputVoltageTypeFact>()
            .SelectMany(f => Data.PowerSupplyProductLines(f.InputVoltageType)
                .Select(productLine => new AvailableProductLine(f.ControllerId, productLine)))
            .Assert<AvailablePowerSupplyProductLineFact>(Create);
    }

    private static void Create(
        AvailablePowerSupplyProductLineFact productLineFact,
        AvailableProductLine productLine,
        int sort)
    {
        productLineFact.ControllerId = productLine.ControllerId;
        productLineFact.Value = productLine.ProductLine;
    }

    /// <summary>
    /// Immutable holder used only between the SelectMany projection and Create in this rule.
    /// </summary>
    private sealed class AvailableProductLine
    {
        public AvailableProductLine(Guid controllerId, PowerSupplyProductLine productLine)
        {
            ControllerId = controllerId;
            ProductLine = productLine;
        }

        public Guid ControllerId { get; }

        public PowerSupplyProductLine ProductLine { get; }
    }
}
