using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

/// <summary>
/// The helper for the maximum module count rule. This helper class can be replaced once the
/// maximum module count rule has been migrated to a new rule type.
/// </summary>
internal class MaxModuleCountRuleHelper
{
    private readonly ICalculationService _calculationService;
    private readonly IProductService _productService;

    /// <summary>
    /// Initializes a new instance of the <see cref="MaxModuleCountRuleHelper"/> class.
    /// </summary>
    /// <param name="productService">The product services to use for looking up article properties.</param>
    /// <param name="calculationService">The service to calculate a value from a rule.</param>
    public MaxModuleCountRuleHelper(IProductService productService, ICalculationService calculationService)
    {
        _productService = productService;
        _calculationService = calculationService;
    }

    /// <summary>
    /// Checks whether the given set of racks contains a central rack.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the given list of racks contains a central rack.
    /// </returns>
    public bool HasCentralRack(IEnumerable<Rack>? racks)
    {
        // Only the presence of a first rack is checked; the first rack is treated as the central
        // rack.
        if (racks is null)
            return false;

        return racks.FirstOrDefault() is not null;
    }

    /// <summary>
    /// Checks whether the given graph contains a slot on the given rack on position 1.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the given rack has a slot on position 1.
    /// </returns>
    public bool HasFirstSlot(ISolutionGraph graph, Rack centralRack)
    {
        var slot = graph.GetSlot(centralRack, 1);
        return slot is not null;
    }

    /// <summary>
    /// Checks whether maximum module count in the central rack was violated.
    /// Returns the interface module and the maximum module count allowed, if the
    /// rule is violated, otherwise <c>null</c>.
    /// </summary>
    /// <param name="deviceGraph">The solution containing module placements.</param>
    /// <param name="device">The device to be checked.</param>
    /// <returns>The interface module and the maximum module count; <c>null</c>, if no violation occurred.</returns>
    public object[]? HasMaximumModuleCountViolation(ISolutionGraph deviceGraph, Device device)
    {
        // Returns the interface module and its limit only when the placed module count read from
        // the calculation service exceeds the limit from the interface module's properties.
        var racks = deviceGraph.GetRacks(device)?.ToList();
        if (racks is null)
            return null;

        if (!HasCentralRack(racks))
            return null;

        var centralRack = racks[0];

        if (!HasFirstSlot(deviceGraph, centralRack))
            return null;

        var slot1 = deviceGraph.GetSlot(centralRack, 1);
        var interfaceModule = deviceGraph.GetModule(slot1);
        if (interfaceModule is null)
            return null;

        if (!_productService.IsMemberOfArticleGroup(interfaceModule.Mlfb, "Interfacemodule"))
            return null;

        var maximumModuleCount = _productService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxModuleCount")
            .AsInt();

        // The calculated value is parsed invariantly with any number style; a value that does not
        // parse skips the check rather than reporting a violation.
        if (!int.TryParse(_calculationService.CalculateValueWithUnit("Limits.ModuleCount.Current", device, deviceGraph)
                .ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var placedModuleCount))
        {
            return null;
        }

        // Reaching the limit exactly is allowed; for example, 32 placed modules with a limit of 32
        // pass.
        if (placedModuleCount <= maximumModuleCount)
            return null;

        return [interfaceModule, maximumModuleCount];

    }
}
