/*
 * Reads the identification-type string option from the start page of a user-selection graph.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper
{
	internal static class IdentPlantStructureHelper
	{
		/// <summary>
		/// The option may have no value set.
		/// </summary>
		public static UserSelectionConfiguratorOptionalString GetIdentificationTypeOption(IGraph model)
		{
			return UserSelectionStructureHelper.GetStringOnPage(model, "StartPage", "IdentificationType");
		}
	}
}
