/*
 * Answers Sentron power-distribution limit queries by delegating each one to a CalculationHelper
 * method. Each call passes the device, the solution graph and the inherited ProductService.
 * CalculateAsResult picks the method from the limit name, and CalculateDetails returns a detailed
 * DataTable for the dimension and weight groups. The private methods hold no logic of their own,
 * so their results depend entirely on those helpers.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Data;

namespace Cyravex.SelectionTool.Business.Calculation.PowerDistribution;

internal class CalculationServiceSentron : CalculationServiceBase
{
	public CalculationServiceSentron(IProductService productService)
		: base(productService)
	{
	}

	public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
	{
		// Width is tested first and handled in the else branch, and the remaining names are
		// checked in turn. A name that matches nothing, including one that differs only in letter
		// case, falls through to the exception below.
		if (!(valueName == "Limits.DeviceDimension.Width"))
		{
			if (valueName == "Limits.DeviceDimensionModules.Width")
			{
				return CalculateDeviceDimensionModuleWidth(device, solutionGraph);
			}
			if (valueName == "Limits.DeviceDimension.Height")
			{
				return CalculateDeviceDimensionHeight(device, solutionGraph);
			}
			if (valueName == "Limits.DeviceDimension.Depth")
			{
				return CalculateDeviceDimensionDepth(device, solutionGraph);
			}
			if (valueName == "Limits.Weight.Current")
			{
				return CalculateDeviceWeight(device, solutionGraph);
			}
		}
		else
		{
			return CalculateDeviceDimensionWidth(device, solutionGraph);
		}
		// The message reads the device's ProductType, so the device must be non-null even on this
		// failure path.
		throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!");
	}

	public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
	{
		throw new NotImplementedException();
	}

	public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
	{
		// Detail names are group names without the Width/Height/Depth or Current suffix that
		// CalculateAsResult uses. Any unmatched name gets an empty table.
		if (!(valueName == "Limits.DeviceDimension"))
		{
			if (valueName == "Limits.Weight")
			{
				return DetailedCalculationHelper.CalculateDetailedModuleWeight(device, solutionGraph, ProductService);
			}
		}
		else
		{
			return DetailedCalculationHelper.CalculateDetailedModuleDimensions(device, solutionGraph, ProductService);
		}
		return new DataTable();
	}

	private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
	{
		return CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);
	}

	private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
	{
		return CalculationHelper.CalculateDimensionHeight(currentDevice, solutionGraph, ProductService);
	}

	private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
	{
		return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
	}

	private CalculationResult CalculateDeviceDimensionModuleWidth(Device device, ISolutionGraph solutionGraph)
	{
		// DeviceDimensionModules.Width goes to a different helper than DeviceDimension.Width, so
		// the two widths can differ.
		return CalculationHelper.CalculateDimensionModulesWidth(device, solutionGraph, ProductService);
	}

	private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
	{
		return CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);
	}
}
