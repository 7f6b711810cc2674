/*
 * Basic factory for the "OtherDevice" type. Article numbers the product service does not know as
 * articles can be added, and are marked with Maker set to "Other".
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	internal class OtherDeviceFactory : BasicDeviceFactory
	{
		protected override string DeviceType => "OtherDevice";

		public OtherDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice) : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
		{
		}

		/// <summary>
		/// The base factory adds the article first. Only free-form numbers, those that are not a
		/// known article id, get the "Other" maker; catalogue articles come back unchanged.
		/// </summary>
		public override Article AddArticle(string mlfb)
		{
			var article = base.AddArticle(mlfb);
			if (ProductService.IdIsArticle(mlfb))
			{
				return article;
			}
			article.SetProperty("Maker", "Other");
			return article;
		}
	}
}
