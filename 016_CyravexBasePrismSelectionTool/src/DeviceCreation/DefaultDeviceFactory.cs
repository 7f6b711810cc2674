using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	/// <summary>
	/// The factory for a default device, created by its device type id.
	/// </summary>
	internal sealed class DefaultDeviceFactory : BasicDeviceFactory
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultDeviceFactory"/> class.
		/// </summary>
		/// <param name="localeAppComponent">The locale app component.</param>
		/// <param name="accessoryTypeService">The accessory type service.</param>
		/// <param name="productService">The product service.</param>
		/// <param name="solutionGraph">The solution graph.</param>
		/// <param name="deviceTypeId">The ID of the device type.</param>
		/// <param name="modifyExistingDevice">if set to <see langword="true" /> [modify existing device].</param>
		public DefaultDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, string deviceTypeId, bool modifyExistingDevice)
			: base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
		{
			// The type id is fixed at construction; the property has no setter.
			DeviceType = deviceTypeId;
		}

		/// <summary>
		/// Gets the device type.
		/// </summary>
		protected override string DeviceType { get; }
	}
}
