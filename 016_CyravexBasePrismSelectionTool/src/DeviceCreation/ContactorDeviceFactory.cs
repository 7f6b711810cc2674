using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

/// <summary>Factory for creation of contactor devices.</summary>
internal class ContactorDeviceFactory : BasicDeviceFactory
{
	/// <summary>Initializes a new instance of the <see cref="ContactorDeviceFactory"/> class.</summary>
	/// <param name="localeAppComponent">Locale Service</param>
	/// <param name="accessoryTypeService">Accessory Type Service</param>
	/// <param name="productService">Product Service</param>
	/// <param name="solutionGraph">Solution Graph of the Factory</param>
	/// <param name="modifyExistingDevice">Flag for modifying an existing device</param>
	public ContactorDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice)
		: base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
	{
	}

	/// <inheritdoc/>
	protected override string DeviceType => "Contactor";
}
