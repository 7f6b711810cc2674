namespace Cyravex.Talnedor.Product.IdentConfigurator.Data
{
	using System.Collections.Generic;

	/// <summary>
	/// Interface for model that describes the module additional model data.
	/// </summary>
	internal interface IIdentModel
	{
		/// <summary>
		/// Gets the identifier of RFID reader module.
		/// </summary>
		string RfidReaderMlfb { get; }

		/// <summary>
		/// Gets the mlfb for Code reader module.
		/// </summary>
		string CodeReaderMlfb { get; }

		/// <summary>
		/// Gets the communication module identifier.
		/// </summary>
		string CommunicationModuleMlfb { get; }

		/// <summary>
		/// Gets the communication module identifier.
		/// </summary>
		string CommunicationModuleArticleId { get; }

		/// <summary>
		/// Gets the power supply connection.
		/// </summary>
		string PreassembledPowerCableMlfb { get; }

		/// <summary>
		/// Gets non module link.
		/// </summary>
		string GetNonModuleConnection { get; }

		/// <summary>
		/// Gets the handheld reader head modules.
		/// </summary>
		IEnumerable<string> HandheldReaderHeadModules { get; }

		/// <summary>
		/// Gets the antennas for handheld reader.
		/// </summary>
		string HandheldReaderAntenna { get; }
	}
}
