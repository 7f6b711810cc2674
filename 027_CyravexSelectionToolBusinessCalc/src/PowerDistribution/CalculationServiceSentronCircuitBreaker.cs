/*
 * Reports sketch width and height for a Sentron circuit-breaker device from a single module's
 * catalogue properties. CalculateAsResult selects the width or height calculator by limit name.
 * Both calculators read the first ordered module of the device and look up one property for its
 * Mlfb through the product service. A missing module or a missing property produces a null
 * millimeter value marked Incomplete rather than an exception.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Data;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Calculation.PowerDistribution;

internal class CalculationServiceSentronCircuitBreaker : CalculationServiceBase
{
	public CalculationServiceSentronCircuitBreaker(IProductService productService)
		: base(productService)
	{
	}

	public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
	{
		// Only the two Sketch names are accepted. DeviceDimension names throw here, with the
		// product type in the message.
		if (!(valueName == "Limits.Sketch.Width"))
		{
			if (valueName == "Limits.Sketch.Height")
			{
				return CalculateModuleHeight(device, solutionGraph, ProductService);
			}
		}
		else
		{
			return CalculateModuleWidth(device, solutionGraph, ProductService);
		}
		throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!");
	}

	private static CalculationResult CalculateModuleHeight(Device device, ISolutionGraph solutionGraph, IProductService productService)
	{
		// Arguments are checked before the graph is queried, so a null device, graph or service
		// fails with ArgumentNullException rather than inside the query.
		ArgumentNullException.ThrowIfNull(device, "device");
		ArgumentNullException.ThrowIfNull(solutionGraph, "solutionGraph");
		ArgumentNullException.ThrowIfNull(productService, "productService");
		// Only the first module is used, so when the device holds several modules the others do
		// not affect the height.
		Module module = (from article in device.GetArticlesAllWithOrderOnly<Module>(solutionGraph)
			select article).FirstOrDefault();
		if (null == module)
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliMeter), CalculationStatus.Incomplete);
		}
		ValueWithUnit articlePropertyValue = productService.GetArticlePropertyValue(module.Mlfb, "Height");
		if (articlePropertyValue.IsNull)
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliMeter), CalculationStatus.Incomplete);
		}
		// A found value is returned as the product service supplies it, with its own unit and no
		// explicit status. Only the null fallbacks are fixed to millimeters.
		return new CalculationResult(articlePropertyValue);
	}

	private static CalculationResult CalculateModuleWidth(Device device, ISolutionGraph solutionGraph, IProductService productService)
	{
		ArgumentNullException.ThrowIfNull(device, "device");
		ArgumentNullException.ThrowIfNull(solutionGraph, "solutionGraph");
		ArgumentNullException.ThrowIfNull(productService, "productService");
		// Width mirrors the height calculator step for step and differs only in the property name
		// it looks up.
		Module module = (from article in device.GetArticlesAllWithOrderOnly<Module>(solutionGraph)
			select article).FirstOrDefault();
		if (null == module)
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliMeter), CalculationStatus.Incomplete);
		}
		ValueWithUnit articlePropertyValue = productService.GetArticlePropertyValue(module.Mlfb, "Width");
		if (articlePropertyValue.IsNull)
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliMeter), CalculationStatus.Incomplete);
		}
		return new CalculationResult(articlePropertyValue);
	}

	public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
	{
		throw new NotImplementedException();
	}

	public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
	{
		throw new NotImplementedException();
	}
}
