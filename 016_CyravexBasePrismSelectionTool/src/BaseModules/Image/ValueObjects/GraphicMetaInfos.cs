/*
 * Collects the services and display options a graphic presenter needs. Every constructor chains to
 * the product-service constructor first, so a null product service is rejected before any other
 * argument is checked. Each null service argument is reported as GraphicPresenterException
 * wrapping ArgumentNullException. The remaining properties are optional settings with defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

public class GraphicMetaInfos
{
	/// <summary>
	/// Sets only GraphicService; SolutionGraph stays null with this overload.
	/// </summary>
	public GraphicMetaInfos(IGraphicService graphicService, IProductService productService, ImageTypes imageType) : this(productService, imageType)
	{
		GraphicService = graphicService ?? throw new GraphicPresenterException("graphic service is not set.", new ArgumentNullException(nameof(graphicService)));
	}

	/// <summary>
	/// Sets only SolutionGraph; GraphicService stays null. This is the overload
	/// GraphicPresenterService uses.
	/// </summary>
	public GraphicMetaInfos(ISolutionGraph solutionGraph, IProductService productService, ImageTypes imageType) : this(productService, imageType)
	{
		SolutionGraph = solutionGraph ?? throw new GraphicPresenterException("solution graph is not set.", new ArgumentNullException(nameof(solutionGraph)));
	}

	public GraphicMetaInfos(IGraphicService graphicService,
	                        IProductService productService,
	                        ISolutionGraph solutionGraph,
	                        ImageTypes imageType) : this(productService, imageType)
	{
		// GraphicService is checked before SolutionGraph, so when both are null the
		// graphic-service error is the one thrown.
		GraphicService = graphicService ??
		                 throw new GraphicPresenterException("graphic service is not set.", new ArgumentNullException(nameof(graphicService)));

		SolutionGraph = solutionGraph ?? throw new GraphicPresenterException("solution graph is not set.", new ArgumentNullException(nameof(solutionGraph)));
	}

	public GraphicMetaInfos(IProductService productService, ImageTypes imageType)
	{
		ProductService = productService ?? throw new GraphicPresenterException("product service is not set.", new ArgumentNullException(nameof(productService)));
		ImageType = imageType;
		// Empty slots are included unless a caller turns this off after construction.
		WithEmptySlot = true;
	}

	public IEnumerable<object>? AdditionalInfos { get; set; }

	public ICalculationServiceLocator? CalculationServiceLocator { get; set; }

	public bool CompactNetworkComponents { get; set; }

	public SlotOrientations DeviceRackOrientation { get; set; } = SlotOrientations.Horizontal;

	public SubImageHorizontalAlignment DeviceRackHorizontalAlignment { get; set; }

	public SubImageVerticalAlignment DeviceRackVerticalAlignment { get; set; }

	public bool DisplaySlotNumbers { get; set; }

	public bool ExcludeNetworkComponents { get; set; }

	public string? FallbackIdentifier { get; set; }

	public IGraphicService GraphicService { get; }

	/// <summary>
	/// Only code in this assembly can change the image type after construction.
	/// </summary>
	public ImageTypes ImageType { get; internal set; }

	public bool IncludeDirectlyPluggedModules { get; set; }

	internal IEnumerable<Article>? NetworkCompatibleArticles { get; set; }

	public Size? PreferedSize { get; set; }

	public IProductService ProductService { get; private set; }

	public bool ShowDeviceArticlesBeforeRacks { get; set; }

	public ISolutionGraph SolutionGraph { get; private set; }

	public bool StretchNone { get; set; }

	public IEnumerable<string>? SupportedNetworkTypes { get; set; }

	/// <summary>
	/// Scale starts at 1 and MinimumNetworkComponentSize at 16 when not set.
	/// </summary>
	public double Scale { get; set; } = 1;

	public double MinimumNetworkComponentSize { get; set; } = 16;

	public bool WithEmptySlot { get; set; }
}
