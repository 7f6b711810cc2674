/*
 * Page view model for a list of units bound to the "AsiUnits" user-selection list. It adds a
 * command that appends a new element to that list. Its description-visibility flag is pushed down
 * to every unit of type AsiUnitViewModel.
 */
using System.Linq;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;

public class AsiSystemPageViewModel : PageViewModel
{
	public AsiSystemPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) 
		: base(core, compositionModel, "PlantConfigurator", "/Talnedor.Product;component/PlantConfigurator/Views/Icons/")
	{
		CreateNewUnitCommand = new DelegateCommand(OnCreateNewUnitCommandExecute);
	}

	public DelegateCommand CreateNewUnitCommand { get; private set; }

	public override string Description => null;

	/// <summary>
	/// Returning false here means this page is not disabled when it is invisible.
	/// </summary>
	public override bool DisableIfInvisible => false;

	public override bool ShowDescription
	{
		get => base.ShowDescription;
		set
		{
			base.ShowDescription = value;
			// The value is read back through the base getter after it has been stored. Units that
			// are not AsiUnitViewModel are filtered out and keep their own flag.
			Units.Where(unit => unit is AsiUnitViewModel).Cast<AsiUnitViewModel>().ForEach(unit => unit.ShowDescription = ShowDescription);
			RaisePropertyChanged("ShowDescription");
		}
	}

	[UserSelectionListAttribute("AsiUnits")] public ObservableUserSelectionList Units { get; set; }

	private void OnCreateNewUnitCommandExecute()
	{
		// The new element is created through the bound list itself; the command takes no parameter
		// and always adds exactly one element.
		Units.CreateNewElement();
	}
}
