namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects
{
	using System;

	/// <summary>
	/// Currently knowned and developed ipc configurator modes
	/// </summary>
	public enum ConfiguratorModes
	{
		/// <summary>
		/// Standard type/mode = default mode
		/// </summary>
		Standard,

		/// <summary>
		/// Type/mode to see ipc option surcharges after option selection
		/// </summary>
		WithFixPriceChange,

		/// <summary>
		/// Type/mode, that offers the user different purchase options
		/// </summary>
		Preview,

		/// <summary>
		/// Mode for development only,
		/// </summary>
		Debug = 99,

		/// <summary>
		/// Mode in which the configuration is only shown (the option view models read it; another version's member).
		/// </summary>
		ReadOnly,
	}
}
