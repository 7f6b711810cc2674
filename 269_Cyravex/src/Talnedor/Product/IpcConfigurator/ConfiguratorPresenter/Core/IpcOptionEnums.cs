namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Core
{
	/// <summary>
	/// Defines the types of the available ipc enums, which differs, by name or type mainly
	/// </summary>
	internal enum IpcOptionEnums
	{
		/// <summary>
		/// Ipc option types that uses an spefic header
		/// </summary>
		IpcTypeHeader,

		/// <summary>
		/// Ipc option types that uses an spefic header
		/// </summary>
		IpcParentOptionHeader,

		/// <summary>
		/// Ipc option types that uses an spefic header
		/// </summary>
		IpcSelectedOptionHeader,

		/// <summary>
		/// Ipc option types that uses an spefic header
		/// </summary>
		IpcOptionText,

		/// <summary>
		/// Ipc option types that uses an spefic header
		/// </summary>
		IpcInvalidOption,
	}
}
