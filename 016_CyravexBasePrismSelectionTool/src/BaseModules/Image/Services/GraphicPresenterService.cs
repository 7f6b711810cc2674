/*
 * Builds a graphic presenter for a source object by resolving the solution graph and product
 * service from the service locator, wrapping them with the image type in GraphicMetaInfos and
 * handing both to GraphicPresenterFactory.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Services;

public class GraphicPresenterService : IGraphicPresenterService
{
	public IGraphicPresenter? GetGraphicPresenter(object source, string imageType)
	{
		// An unrecognised image type name falls back to Full rather than failing.
		if (!Enum.TryParse(imageType, out ImageTypes parsedImageType))
		{
			parsedImageType = ImageTypes.Full;
		}

		var serviceLocator = ServiceLocator.Current;
		var solutionGraph = serviceLocator.TryGetInstance<ISolutionGraph>();
		// Returns null instead of throwing when either service is not registered.
		if (solutionGraph is null)
		{
			return null;
		}

		var productService = serviceLocator.TryGetInstance<IProductService>();
		if (productService is null)
		{
			return null;
		}

		var metaInfos = new GraphicMetaInfos(solutionGraph, productService, parsedImageType)
		{
			StretchNone = parsedImageType == ImageTypes.UssReportContent
		};

		return GraphicPresenterFactory.GetGraphicPresenter(source, metaInfos);
	}
}
