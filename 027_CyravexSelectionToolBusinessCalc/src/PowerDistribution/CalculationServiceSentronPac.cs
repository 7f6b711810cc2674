/*
 * Computes Sentron PAC device limits from the device's first unplugged rack and the modules
 * plugged into it. Width and height come from the rack alone. Depth pairs the rack depth with the
 * deepest plugged module's depth, and weight gathers the rack's weight with every plugged module's
 * weight. When the device has no rack, each calculator returns a null value in meters or grams;
 * otherwise it hands the collected values to
 * CalculationHelper.CalculateTotalSumFromPropertiesInDouble. Current consumption for one article
 * uses the DC 24 V helper's normal-from-max conversion.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Calculation.PowerDistribution;

internal class CalculationServiceSentronPac : CalculationServiceBase
{
	public CalculationServiceSentronPac(IProductService productService)
		: base(productService)
	{
	}

	public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
	{
		switch (valueName)
		{
		// Both width names map to the rack width, so DeviceDimensionModules.Width here does not
		// read the modules. Unknown names throw with a message that names only the value, not the
		// product type.
		case "Limits.DeviceDimension.Width":
		case "Limits.DeviceDimensionModules.Width":
			return CalculateDeviceDimensionWidth(device, solutionGraph);
		case "Limits.DeviceDimension.Height":
			return CalculateDeviceDimensionHeight(device, solutionGraph);
		case "Limits.DeviceDimension.Depth":
			return CalculateDeviceDimensionDepth(device, solutionGraph);
		case "Limits.Weight.Current":
			return CalculateDeviceWeight(device, solutionGraph);
		default:
			throw new CalculationServiceException("Calculation Panel for " + valueName + " not possible!");
		}
	}

	private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
	{
		// The rack is found with GetArticlesUnplugged rather than a WithOrderOnly query, and only
		// the first rack found is used.
		Rack rack = (from candidate in device.GetArticlesUnplugged<Rack>(solutionGraph)
			select candidate).FirstOrDefault();
		if (null == rack)
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));
		}
		ValueWithUnit articlePropertyValue = ProductService.GetArticlePropertyValue(rack.Mlfb, "Weight");
		List<ValueWithUnit> list = (from article in rack.GetPluggedModules(solutionGraph)
			select ProductService.GetArticlePropertyValue(article.Mlfb, "Weight")).ToList();
		// The rack's weight is put at index 0, ahead of the module weights. For example, a 500 g
		// rack with 120 g and 80 g modules gives the list 500, 120, 80 in grams.
		list.Insert(0, articlePropertyValue);
		return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(list, Unit.Gram);
	}

	private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
	{
		Rack rack = (from candidate in device.GetArticlesUnplugged<Rack>(solutionGraph)
			select candidate).FirstOrDefault();
		if (null == rack)
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
		}
		ValueWithUnit articlePropertyValue = ProductService.GetArticlePropertyValue(rack.Mlfb, "Depth");
		// Null plugged-module entries are skipped before their depths are looked up.
		List<ValueWithUnit> list = (from pluggedModule in rack.GetPluggedModules(solutionGraph).Where((Module pluggedModule) => null != pluggedModule)
			select ProductService.GetArticlePropertyValue(pluggedModule.Mlfb, "Depth")).ToList();
		// The helper receives exactly two values: the rack depth and the largest module depth. For
		// example, a 0.06 m rack with 0.02 m and 0.03 m modules gives 0.06 and 0.03. With no
		// plugged modules, DefaultIfEmpty makes the second entry a null meter value.
		List<ValueWithUnit> obj = new List<ValueWithUnit>
		{
			articlePropertyValue,
			(from x in list.DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter))
				select x).Max()
		};
		Unit unit = Unit.Meter;
		return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(obj, unit);
	}

	private CalculationResult CalculateDeviceDimensionHeight(Device device, ISolutionGraph solutionGraph)
	{
		Rack rack = (from candidate in device.GetArticlesUnplugged<Rack>(solutionGraph)
			select candidate).FirstOrDefault();
		if (null == rack)
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
		}
		ValueWithUnit articlePropertyValue = ProductService.GetArticlePropertyValue(rack.Mlfb, "Height");
		// Height is the rack's height alone, wrapped in a one-item list so it passes through the
		// same helper and unit handling as the other values.
		List<ValueWithUnit> obj = new List<ValueWithUnit> { articlePropertyValue };
		Unit unit = Unit.Meter;
		return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(obj, unit);
	}

	private CalculationResult CalculateDeviceDimensionWidth(Device device, ISolutionGraph solutionGraph)
	{
		Rack rack = (from candidate in device.GetArticlesUnplugged<Rack>(solutionGraph)
			select candidate).FirstOrDefault();
		if (null == rack)
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
		}
		ValueWithUnit articlePropertyValue = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
		List<ValueWithUnit> obj = new List<ValueWithUnit> { articlePropertyValue };
		Unit unit = Unit.Meter;
		return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(obj, unit);
	}

	public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
	{
		// Every limit name returns an empty table for this device type.
		return new DataTable();
	}

	public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
	{
		return CalculationHelperDc24V.CalculateNormalFromMax(CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article));
	}
}
