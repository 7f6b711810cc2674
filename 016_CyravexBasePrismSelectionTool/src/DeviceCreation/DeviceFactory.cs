using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	/// <summary>
	/// The device factory base.
	/// </summary>
	public abstract class DeviceFactory : DeviceFactoryBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceFactory"/> class.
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
		protected DeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice)
			: base(solutionGraph, modifyExistingDevice)
		{
			LocaleAppComponent = localeAppComponent;
			AccessoryTypeService = accessoryTypeService;
			ProductService = productService;
		}

		/// <summary>
		/// Gets the accessoryTypeService.
		/// </summary>
		protected IAccessoryTypeService AccessoryTypeService { get; }

		/// <summary>
		/// Gets the locale app component.
		/// </summary>
		protected ILocaleAppComponent LocaleAppComponent { get; }

		/// <summary>
		/// Gets the product service.
		/// </summary>
		protected IProductService ProductService { get; }

		/// <summary>
		/// Adds the accessory.
		/// </summary>
		/// <param name="parent">
		/// The parent.
		/// </param>
		/// <param name="mlfb">
		/// The mlfb.
		/// </param>
		/// <param name="deviceType">
		/// The device type.
		/// </param>
		protected override void AddAccessory(Article parent, string mlfb, string deviceType)
		{
			// Accessories attach only to modules; any other parent is ignored without error.
			if (parent is not Module module)
			{
				return;
			}

			Accessory accessory = SolutionGraph.CreateAccessory(module, mlfb);
			// Like articles, an accessory gets its interfaces and ports only after it exists in
			// the graph.
			SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, SolutionGraph, ProductService);
		}

		/// <inheritdoc/>
		public override bool CanAddArticle(string articleMlfb)
		{
			// Only type "M" can be added. "R", "A" and every unknown type are refused.
			string articleType = ProductService.GetArticleType(articleMlfb);
			return articleType switch
			{
				"R" => false,
				"A" => false,
				"M" => true,
				_ => false,
			};
		}

		/// <summary>
		/// creates the article.
		/// </summary>
		/// <param name="mlfb">
		/// The mlfb.
		/// </param>
		/// <param name="deviceType">
		/// The device type.
		/// </param>
		/// <returns>
		/// The <see cref="Article"/>.
		/// </returns>
		/// <exception cref="DeviceFactoryException">
		/// Throws as soon as mlfb is not set correctly or the device type is not set correctly.
		/// </exception>
		protected override Article CreateArticle(string mlfb, string deviceType)
		{
			// Null and empty are both rejected before any product lookup.
			if (string.IsNullOrEmpty(mlfb))
			{
				throw new DeviceFactoryException("Mlfb is not set.");
			}

			if (string.IsNullOrEmpty(deviceType))
			{
				throw new DeviceFactoryException("DeviceType is not set.");
			}

			return SolutionProductHelper.CreateArticle(mlfb, ProductService, deviceType);
		}
	}
}
