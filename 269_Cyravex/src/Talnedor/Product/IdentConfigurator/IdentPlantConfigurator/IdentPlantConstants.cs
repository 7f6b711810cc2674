namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator
{
	/// <summary>
	/// Structural names for the Ident Plant Configurator
	/// </summary>
	internal struct IdentPlantConstants
	{
		/// <summary>
		/// The ident plant configurator prefix.
		/// </summary>
		public const string ConfiguratorPrefix = "IdentPlantConfigurator";

		/// <summary>
		/// The root name; 'Root'
		/// </summary>
		public const string RootProjectNameId = "IdentPlantConfigurator.RootProjectNameId1";

		/// <summary>
		/// The waiting popup title; 'Please wait...'
		/// </summary>
		public const string WaitingPopupTitle = "IdentPlantConfigurator.WaitingPopupTitle";

		/// <summary>
		/// The waiting popup text; 'The Ident Plant is being configured...'
		/// </summary>
		public const string WaitingPopupText = "IdentPlantConfigurator.WaitingPopupText";

		/// <summary>
		/// The path to the icons in the resources
		/// </summary>
		public const string ConfiguratorIconPath = @"/Tst.Product;component/IdentConfigurator/Views/Icons/";

		/// <summary>
		/// Collection of all text ids for error messages.
		/// </summary>
		public struct ErrorMessages
		{
			/// <summary>
			/// The calculation error. Text id: 'IdentPlantConfigurator.CalculationError'
			/// </summary>
			public const string CalculationError = "IdentPlantConfigurator.CalculationError";

			/// <summary>
			/// The identification type error. Text id: 'IdentPlantConfigurator.IdentificationTypeError'
			/// </summary>
			public const string IdentificationTypeError = "IdentPlantConfigurator.IdentificationTypeError";

			/// <summary>
			/// The Communications device error. Text id: 'IdentPlantConfigurator.InterfaceDeviceNotCreated'
			/// </summary>
			public const string CommunicationDeviceError = "IdentPlantConfigurator.InterfaceDeviceNotCreated";
		}

		/// <summary>
		/// Collection of Ident Types
		/// </summary>
		public struct IdentificationTypes
		{
			/// <summary>
			/// The ident plant option of ident technology type. Text id: 'Rfid'.
			/// </summary>
			public const string Rfid = "Rfid";

			/// <summary>
			/// The ident plant option of ident technology type. Text id: 'OpticalIdentification'.
			/// </summary>
			public const string OpticalIdentification = "OpticalIdentification";
		}
	}
}
