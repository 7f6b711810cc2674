using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	/// <summary>
	/// The basic.
	/// </summary>
	internal abstract class BasicDeviceFactory : DeviceFactory
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BasicDeviceFactory"/> class.
		/// </summary>
		/// <param name="localeAppComponent">
		/// The locale app component.
		/// </param>
		/// <param name="accessoryTypeService">
		/// The accessory type service.
		/// </param>
		/// <param name="productService">
		/// The product service.
		/// </param>
		/// <param name="solutionGraph">
		/// The solution graph.
		/// </param>
		/// <param name="modifyExistingDevice">
		/// The modify existing device.
		/// </param>
		protected BasicDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice)
			: base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
		{
		}

		/// <summary>
		/// Adds an article to the device.
		/// </summary>
		/// <param name="mlfb">
		/// The mlfb.
		/// </param>
		/// <returns>
		/// The <see cref="Article"/>.
		/// </returns>
		public override Article AddArticle(string mlfb)
		{
			// Ensures a device exists; Device is dereferenced right after.
			FactoryHasDevice();
			Article article = SolutionProductHelper.CreateArticle(mlfb, ProductService, DeviceType);
			// The article inherits the device's order flag before it is added to the graph.
			article.IsOrder = Device!.IsOrder;
			Device.Add(article, SolutionGraph);
			// Interfaces and ports are set after Device.Add, once the article is part of the
			// solution graph.
			SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
			return article;
		}
	}
}
