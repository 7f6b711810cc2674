namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator
{
	/// <summary>
	/// Structural names for the Rfid Configurator
	/// </summary>
	internal struct RfidConstants
	{
		/// <summary>
		/// The prefix for the properties of this configurator
		/// </summary>
		public const string ConfiguratorPrefix = "RfidConfigurator";

		/// <summary>
		/// The path to the icons in the resources
		/// </summary>
		public const string ConfiguratorIconPath = @"/Tst.Product;component/IdentConfigurator/Views/Icons/";

		/// <summary>
		/// Reader communication view for define values; 'Communication module'
		/// </summary>
		public const string CommunicationModule = "RfidConfigurator.CommunicationPage.ReaderCommunicationType.CommunicationModule";

		/// <summary>
		/// Reader communication view for define values; 'Other'
		/// </summary>
		public const string Other = "RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other";

		/// <summary>
		/// Transponder and reader view for define headline; 'Select reader'
		/// </summary>
		public const string ReaderMlfb = "RfidConfigurator.TransponderAndReaderPage.ReaderMlfb";

		/// <summary>
		/// Properties view for define specific text; 'System'
		/// </summary>
		public const string System = "RfidConfigurator.PropertiesPage.System";

		/// <summary>
		/// The values of the Field data targets; 'Field engineering data'
		/// </summary>
		public struct FieldDataTargets
		{
			/// <summary>
			/// Enum value for Data Volume
			/// </summary>
			public const string DataVolume = "RfidConfigurator.FieldData.Target.DataVolume";

			/// <summary>
			/// Enum value for Speed
			/// </summary>
			public const string Speed = "RfidConfigurator.FieldData.Target.Speed";
		}

		/// <summary>
		/// Requirements of fields for the view
		/// </summary>
		public struct PropertiesPage
		{
			/// <summary>
			/// The properties prefix.
			/// </summary>
			private const string PropertiesPagePrefix = "RfidConfigurator.PropertiesPage";

			/// <summary>
			/// The CommunicationType collection.
			/// </summary>
			public struct CommunicationType
			{
				/// <summary>
				/// The prefix for the structural name
				/// </summary>
				private const string CommunicationTypePrefix = "RfidConfigurator.PropertiesPage.CommunicationType.";

				/// <summary>
				/// The S71200 ID
				/// </summary>
				public const string S71200 = "RfidConfigurator.PropertiesPage.CommunicationType.S71200";

				/// <summary>
				/// The S7400 ID
				/// </summary>
				public const string S7400 = "RfidConfigurator.PropertiesPage.CommunicationType.S7400";

				/// <summary>
				/// The S7300 ID
				/// </summary>
				public const string S7300 = "RfidConfigurator.PropertiesPage.CommunicationType.S7300";

				/// <summary>
				/// The S71500 ID
				/// </summary>
				public const string S71500 = "RfidConfigurator.PropertiesPage.CommunicationType.S71500";

				/// <summary>
				/// The ET200 Pro ID
				/// </summary>
				public const string Et200Pro = "RfidConfigurator.PropertiesPage.CommunicationType.Et200Pro";

				/// <summary>
				/// The profibus ID
				/// </summary>
				public const string Profibus = "RfidConfigurator.PropertiesPage.CommunicationType.Profibus";

				/// <summary>
				/// The profinet ID
				/// </summary>
				public const string Profinet = "RfidConfigurator.PropertiesPage.CommunicationType.Profinet";

				/// <summary>
				/// The ethernet/TCP-IP ID
				/// </summary>
				public const string EthernetTcpIp = "RfidConfigurator.PropertiesPage.CommunicationType.EthernetTcpIp";

				/// <summary>
				/// The other ID
				/// </summary>
				public const string Other = "RfidConfigurator.PropertiesPage.CommunicationType.Other";
			}

			/// <summary>
			/// System constants.
			/// </summary>
			public struct System
			{
				/// <summary>
				/// The prefix of the collection.
				/// </summary>
				private const string SystemPrefix = "RfidConfigurator.PropertiesPage.System.";

				/// <summary>
				/// The RF200 ID
				/// </summary>
				public const string Rf200 = "RfidConfigurator.PropertiesPage.System.RF200";

				/// <summary>
				/// The RF300 ID
				/// </summary>
				public const string Rf300 = "RfidConfigurator.PropertiesPage.System.RF300";

				/// <summary>
				/// The RF600 ID
				/// </summary>
				public const string Rf600 = "RfidConfigurator.PropertiesPage.System.RF600";

				/// <summary>
				/// The RF1000 ID
				/// </summary>
				public const string Rf1000 = "RfidConfigurator.PropertiesPage.System.RF1000";
			}

			/// <summary>
			/// Transponder size constants.
			/// </summary>
			public struct TransponderSize
			{
				/// <summary>
				/// The prefix of the collection.
				/// </summary>
				private const string TransponderSizePrefix = "RfidConfigurator.PropertiesPage.TransponderSize.";

				/// <summary>
				/// The up to 20 x 20 ID
				/// </summary>
				public const string UpTo20X20 = "RfidConfigurator.PropertiesPage.TransponderSize.UpTo20X20";

				/// <summary>
				/// The up to 50 x 50 ID
				/// </summary>
				public const string UpTo50X50 = "RfidConfigurator.PropertiesPage.TransponderSize.UpTo50X50";

				/// <summary>
				/// The more than 50 x 50 ID
				/// </summary>
				public const string MoreThan50X50 = "RfidConfigurator.PropertiesPage.TransponderSize.MoreThan50X50";
			}

			/// <summary>
			/// Transponder temperature constants.
			/// </summary>
			public struct TransponderTemperature
			{
				/// <summary>
				/// The transponder temperature prefix.
				/// </summary>
				private const string TransponderTemperaturePrefix = "RfidConfigurator.PropertiesPage.TransponderTemperature.";

				/// <summary>
				/// The up to 100 ID
				/// </summary>
				public const string UpTo100 = "RfidConfigurator.PropertiesPage.TransponderTemperature.UpTo100";

				/// <summary>
				/// The more than 100 ID
				/// </summary>
				public const string MoreThan100 = "RfidConfigurator.PropertiesPage.TransponderTemperature.MoreThan100";
			}
		}
	}
}
