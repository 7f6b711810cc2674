/*
 * Reports each unplugged rack of a device whose width falls below the device's module width limit.
 * The limit comes from the calculation service under "Limits.DeviceDimensionModules.Width". Each
 * rack's width is read from product data, preferring "LengthUsable" over "Width".
 */
using System.Collections.Generic;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

/// <summary>
/// Helper class for rack width calculations.
/// </summary>
internal class RackWidthHelper
{
    private readonly ICalculationService _calculationService;
    private readonly IProductService _productService;

    public RackWidthHelper(IProductService productService, ICalculationService calculationService)
    {
        _productService = productService;
        _calculationService = calculationService;
    }

    /// <summary>
    /// Lazy iterator, so the limit is only computed on first enumeration. Racks with no width value
    /// are never reported.
    /// </summary>
    public IEnumerable<RackWidthResult> GetRackWidthFailureResult(ISolutionGraph deviceGraph, Device device)
    {
        IEnumerable<Rack> racks = device.GetArticlesUnplugged<Rack>(deviceGraph);

        Cyravex.Shared.Units.ValueWithUnit widthStringRaw =
            _calculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);

        double widthString = widthStringRaw.AsDouble();

        // This is a 1-based position counted over all racks, reported or not. For example, an
        // unnamed third rack of width 500 under a limit of 600 is reported as "Rack 3".
        int counter = 1;
        foreach (Rack rack in racks)
        {
            var rackWidthRaw = _productService.GetArticlePropertyValue(rack.Mlfb, "LengthUsable");
            if (rackWidthRaw.IsNull)
            {
                rackWidthRaw = _productService.GetArticlePropertyValue(rack.Mlfb, "Width");
            }

            double rackWidth = rackWidthRaw.AsDouble();

            string name;
            if (!rackWidthRaw.IsNull && rackWidth < widthString)
            {
                name = "Rack " + counter;
                if (!string.IsNullOrEmpty(rack.Name))
                {
                    name = rack.Name;
                }

                yield return new RackWidthResult(name, rackWidth, widthString);
            }

            counter++;
        }
    }
}
