/*
 * Base for the configurator view models. Dispose calls the base dispose, then unregisters events
 * and then commands; every register, refresh and unregister hook here is empty until a derived
 * class overrides it.
 */
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;


namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels
{
	public abstract class MdcBaseViewModel : ViewModelBase
	{

		#region ViewModelBase Members

		public override void Dispose()
		{
			base.Dispose();

			UnregistEvents();
			UnregistCommands();
		}


		#endregion ViewModelBase Members

		#region PLAM MIX HELPERS
		internal virtual void RegistCommands()
		{
		}

		internal virtual void RefreshCommand()
		{
		}

		internal virtual void UnregistCommands()
		{
		}

		internal virtual void RegistEvents()
		{
		}

		internal virtual void UnregistEvents()
		{
		}

		#endregion
	}


}
