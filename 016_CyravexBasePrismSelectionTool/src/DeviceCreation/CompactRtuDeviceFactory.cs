using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

/// <summary>Factory for creating compact RTU devices.</summary>
internal class CompactRtuDeviceFactory : BasicDeviceFactory
{
	/// <summary>Initializes a new instance of the <see cref="CompactRtuDeviceFactory"/> class.</summary>
	/// <param name="localeAppComponent">The locale app component.</param>
	/// <param name="accessoryTypeService">The accessory type service.</param>
	/// <param name="productService">The product service.</param>
	/// <param name="solutionGraph">The solution graph.</param>
	/// <param name="modifyExistingDevice">Indicates whether an existing device should be modified.</param>
	public CompactRtuDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph,
		bool modifyExistingDevice)
		: base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
	{
	}

	/// <inheritdoc/>
	protected override string DeviceType => "CompactRtu";
}
