using System.Text.Json.Serialization;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
	/// <summary>
	/// Condition that reads a special registry value to check if configurator runs in development mode.
	/// Defaults to the live experience (production).
	/// </summary>
	public sealed class DevelopmentCondition : ConditionBase
	{
		private const string CyravexKeyName = @"Software\Cyravex";
		private const string DevelopmentWordName = "Development";

		public override bool Evaluate(IServiceLocator serviceLocator)
		{
			// The registry is resolved through the locator so tests can substitute IRegistry.
			IRegistry registry = serviceLocator.GetInstance<IRegistry>();
			object keyValue = registry.GetKeyValue(CyravexKeyName, DevelopmentWordName);

			if (keyValue == null)
			{
				return false;
			}
			// A value that does not parse leaves 0, so only an exact 1 enables development mode.
			int.TryParse(keyValue.ToString(), out int developmentValue);
			return developmentValue == 1;
		}

		public override string ToString()
		{
			return DevelopmentWordName;
		}
	}
}
