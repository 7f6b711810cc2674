/*
 * Basic device factory for the "HandheldSystems" type id. It takes the three services separately
 * and sets only the type id used by the base class.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	internal class HandheldSystemsDeviceFactory : BasicDeviceFactory
	{
		public HandheldSystemsDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice) : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
		{
		}

		protected override string DeviceType => "HandheldSystems";
	}
}
