namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator
{
	/// <summary>
	/// Constants for code reader configurator; <value>structural names of properties and groups</value>
	/// </summary>
	internal struct CodeReaderConstants
	{
		/// <summary>
		/// Prefix of code reader configurator
		/// </summary>
		public const string ConfiguratorPrefix = "CodeReaderConfigurator";

		/// <summary>
		/// Path to the icons used in the code reader configurator
		/// </summary>
		public const string ConfiguratorIconPath = @"/Tst.Product;component/IdentConfigurator/Views/Icons/";

		/// <summary>
		/// Constants for the system group of code reader configurator; <value>structural names of properties and groups</value>
		/// </summary>
		public struct System
		{
			/// <summary>
			/// Prefix of the system group
			/// </summary>
			private const string SystemPrefix = "CodeReaderConfigurator.System";

			/// <summary>
			/// Constants for the quality group of the system group; <value>structural names of properties and groups</value>
			/// </summary>
			public struct Quality
			{
				/// <summary>
				/// Prefix of the quality group
				/// </summary>
				private const string QualityPrefix = "CodeReaderConfigurator.System.Quality.";

				/// <summary>
				/// Id of the quality value "Dmc verification with high quality"
				/// </summary>
				public const string DmcGood = "CodeReaderConfigurator.System.Quality.DmcGood";

				/// <summary>
				/// Id of the quality value "Dmc verification with medium quality"
				/// </summary>
				public const string DmcMedium = "CodeReaderConfigurator.System.Quality.DmcMedium";

				/// <summary>
				/// Id of the quality value "Dmc verification with low quality"
				/// </summary>
				public const string DmcBad = "CodeReaderConfigurator.System.Quality.DmcBad";

				/// <summary>
				/// Id of the quality value "Barcode verification with high quality"
				/// </summary>
				public const string BarcodeGood = "CodeReaderConfigurator.System.Quality.BarcodeGood";

				/// <summary>
				/// Id of the quality value "Barcode verification with medium quality"
				/// </summary>
				public const string BarcodeMedium = "CodeReaderConfigurator.System.Quality.BarcodeMedium";

				/// <summary>
				/// Id of the quality value "Barcode verification with low quality"
				/// </summary>
				public const string BarcodeBad = "CodeReaderConfigurator.System.Quality.BarcodeBad";

				/// <summary>
				/// Id of the quality value "Text reading with high quality"
				/// </summary>
				public const string TextGood = "CodeReaderConfigurator.System.Quality.TextGood";

				/// <summary>
				/// Id of the quality value "Text reading with low quality"
				/// </summary>
				public const string TextBad = "CodeReaderConfigurator.System.Quality.TextBad";

				/// <summary>
				/// Id of the quality value "Dmc with verification"
				/// </summary>
				public const string VerificationDmc = "CodeReaderConfigurator.System.Quality.VerificationDmc";

				/// <summary>
				/// Id of the quality value "Barcode with verification"
				/// </summary>
				public const string VerificationBarcode = "CodeReaderConfigurator.System.Quality.VerificationBarcode";
			}

			/// <summary>
			/// Constants for the stationary or mobile group of the system group; <value>structural names of properties and groups</value>
			/// </summary>
			public struct StationaryOrMobile
			{
				/// <summary>
				/// Prefix of the stationary or mobile group;
				/// </summary>
				private const string StationaryOrMobilePrefix = "CodeReaderConfigurator.System.StationaryOrMobile.";

				/// <summary>
				/// Id of the value "Stationary"
				/// </summary>
				public const string Stationary = "CodeReaderConfigurator.System.StationaryOrMobile.Stationary";

				/// <summary>
				/// Id of the value "Mobile"
				/// </summary>
				public const string Mobile = "CodeReaderConfigurator.System.StationaryOrMobile.Mobile";
			}
		}
	}
}
