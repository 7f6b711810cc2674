/*
 * Holds a mutable pair of description and value strings, both set through the constructor.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels.Popups
{
	public class DetailsPopupTableTuple
	{
		public DetailsPopupTableTuple(string description, string value)
		{
			Description = description;
			Value = value;
		}

		public string Description { get; set; }
		public string Value { get; set; }
	}
}
