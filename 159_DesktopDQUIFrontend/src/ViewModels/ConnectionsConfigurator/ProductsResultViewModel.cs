/*
 * Holds the resulting products of a DRIVE-CLiQ connection configuration in a bindable list, which
 * starts empty.
 */
using System.ComponentModel;
using Shared.DQ.DomainModel;
using Desktop.DQ.UI.Backend.Models;

namespace Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator
{
	public class ProductsResultViewModel : ConnectionConfiguratorViewModelBase
	{
		public BindingList<DriveCliqResultProduct> ResultProducts { get; set; }

		public ProductsResultViewModel() : base(null)
		{
			ResultProducts = new BindingList<DriveCliqResultProduct>();
		}
	}
}
