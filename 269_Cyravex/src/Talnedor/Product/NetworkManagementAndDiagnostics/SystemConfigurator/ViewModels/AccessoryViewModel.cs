/*
 * Wraps a configurator list element as an accessory view model and exposes the selected value of
 * its Mlfb text option as a read-only Mlfb property.
 */
using System.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ViewModels
{
	public class AccessoryViewModel : ListElementViewModel
	{
		public AccessoryViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement element) : base(core, element) { }


		public string Mlfb
		{
			get => MlfbOption.SelectedValue;
		}


		[UserSelectionTextOption("Mlfb", OptionStringDisplayTypes.ShortDescriptionWithValue, false)]
		public TextOptionViewModel MlfbOption { get; set; }


		protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnOptionChanged(sender, e);

			// Mlfb has no setter and is read from MlfbOption, so a change notification is raised
			// for it after any option change to keep bindings on it current.
			RaisePropertyChanged(nameof(Mlfb));
		}
	}
}
