namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
	/// <summary>
	/// Ident Systems collection.
	/// </summary>
	internal enum IdentSystemType
	{
		/// <summary>
		/// Ident plant configurator
		/// </summary>
		IdentPlantConfiguration,

		/// <summary>
		/// Ident plant communication
		/// </summary>
		IdentCommunication,

		/// <summary>
		/// Ident plant transponder.
		/// </summary>
		IdentTransponder,

		/// <summary>
		/// Rfid systems.
		/// </summary>
		RfidSystems,

		/// <summary>
		/// Code reader systems.
		/// </summary>
		CodeReaderSystems,

		/// <summary>
		/// Hand held readers.
		/// </summary>
		HandheldSystems,

		// Members another version of the configurator branches on (ident sensors, RUGGED field devices);
		// GetIdentTypeSystem maps no device type to them.
		IdentSensor,

		RuggedField,
	}
}
