/*
 * Text resource keys for the headers of the option sections, grouped in a nested struct so callers
 * write Constants.OptionsHeaders.General and similar.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ValueObjects
{
	internal static class Constants
	{
		public struct OptionsHeaders
		{
			public const string General = "Settings.Headers.General";
			public const string PriceSettings = "Settings.Headers.PriceSettings";
			public const string EditionManager = "Settings.Headers.EditionManager";
			public const string Tutorials = "Settings.Headers.Tutorials";
			public const string Feedback = "Settings.Headers.Feedback";
			public const string Informations = "Settings.Headers.Informations";
			public const string Update = "Settings.Headers.Update";
		}
	}
}
