/*
 * Computes panel device limit values from the articles a device holds in the solution graph.
 * CalculateAsResult maps a limit name to one private calculator. Each calculator collects the
 * device's articles, looks up one catalogue property per article by its Mlfb through the inherited
 * ProductService, and hands the values to a shared helper. Current consumption goes through the DC
 * 24 V helper instead, both for a whole device and for a single article. CalculateDetails offers a
 * detailed table only for the current consumption limit.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Calculation.Panel;

internal class CalculationServicePanel : CalculationServiceBase
{
	public CalculationServicePanel(IProductService productService)
		: base(productService)
	{
	}

	public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
	{
		// The Sketch and DeviceDimension names for width and height resolve to the same
		// calculator, so both limits report the same value. Any other name, including a Sketch
		// depth, throws with the device's product type in the message.
		switch (valueName)
		{
		case "Limits.DeviceDimension.Width":
		case "Limits.Sketch.Width":
			return CalculateDeviceDimensionWidth(device, solutionGraph);
		case "Limits.DeviceDimension.Height":
		case "Limits.Sketch.Height":
			return CalculateDeviceDimensionHeight(device, solutionGraph);
		case "Limits.DeviceDimension.Depth":
			return CalculateDeviceDimensionDepth(device, solutionGraph);
		case "Limits.Weight.Current":
			return CalculateDeviceWeight(device, solutionGraph);
		case "Limits.CurrentConsumption":
			return CalculateCurrentConsumptionSummary(device, solutionGraph);
		default:
			throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!");
		}
	}

	public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
	{
		// The per-article consumption is passed through CalculateMaxFromNormal before it is
		// returned, while the Pac service applies CalculateNormalFromMax to the same per-article
		// figure.
		return CalculationHelperDc24V.CalculateMaxFromNormal(CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article));
	}

	private CalculationResult CalculateCurrentConsumptionSummary(Device device, ISolutionGraph solutionGraph)
	{
		// Only unplugged modules with order are counted, and the helper is told not to include a
		// summed current (withSumCurrent: false).
		IEnumerable<Module> articlesUnpluggedWithOrderOnly = device.GetArticlesUnpluggedWithOrderOnly<Module>(solutionGraph);
		return CalculationHelperDc24V.CalculateCurrentConsumptionSummary(ProductService, articlesUnpluggedWithOrderOnly, withSumCurrent: false);
	}

	public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
	{
		if (valueName == "Limits.CurrentConsumption")
		{
			return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForModuleInDevice(solutionGraph, device, ProductService);
		}
		// Every other limit name yields an empty table rather than an exception.
		return new DataTable();
	}

	private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
	{
		// ToList enumerates the graph query once, so the emptiness check and the property lookups
		// read the same articles. With no articles, a null meter value is returned without calling
		// the helper.
		List<Article> list = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
		if (!list.Any())
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
		}
		return CalculationHelper.CalculateDimensionInDouble(list.Select((Article module) => ProductService.GetArticlePropertyValue(module.Mlfb, "Depth")));
	}

	private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
	{
		List<Article> list = currentDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
		if (!list.Any())
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
		}
		return CalculationHelper.CalculateDimensionInDouble(list.Select((Article module) => ProductService.GetArticlePropertyValue(module.Mlfb, "Height")));
	}

	private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
	{
		List<Article> list = currentDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
		if (!list.Any())
		{
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
		}
		// Width goes to CalculateTotalSumFromPropertiesInDouble with meters, whereas height and
		// depth use CalculateDimensionInDouble, so the article widths are combined by a different
		// helper.
		return CalculationHelper.CalculateTotalSumFromPropertiesInDouble((from module in list
			select ProductService.GetArticlePropertyValue(module.Mlfb, "Width")).ToList(), Unit.Meter);
	}

	private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
	{
		List<Article> list = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
		if (!list.Any())
		{
			// An empty device gives a null weight in grams, and the non-empty case is reported in
			// grams as well.
			return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));
		}
		return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(list.Select((Article module) => ProductService.GetArticlePropertyValue(module.Mlfb, "Weight")), Unit.Gram);
	}
}
